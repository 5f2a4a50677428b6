/*
 * Builds the application object: it keeps the injected service provider for later lookups, pins
 * the app to the light theme whatever the system setting is, and opens one window that hosts a new
 * shell.
 */
using DPI.DPIFac.Mobile.Common;
using DPI.DPIFac.Mobile.Common.Xamlib.Theme;
using GarlaRio.Theme;

namespace GarlaRio;

public partial class App : Application, IServicesAware
{
  public IServiceProvider Services { get; private set; }

  //***************************************************************************
  public App(IServiceProvider serviceProvider)
  {
    InitializeComponent();
    Services=serviceProvider;

    Current.UserAppTheme=AppTheme.Light;  //=> Désactivation du thème clair/sombre
  }

  //***************************************************************************
  protected override Window CreateWindow(IActivationState? activationState)
  {
    return new Window(new AppShell());
  }
}
