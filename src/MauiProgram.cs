using CommunityToolkit.Maui;
using CommunityToolkit.Mvvm.DependencyInjection;
using DPI.DPIFac.Mobile.Common;
using GarlaRio.Extensions;
using GarlaRio.Theme;
using Plugin.Maui.Audio;

namespace GarlaRio;

public static class MauiProgram
{
  //***************************************************************************
  public static MauiApp CreateMauiApp()
  {
    // Registration order matters: services first, then the global provider, then the scanner
    // service.
    var builder=MauiApp.CreateBuilder();

    // AddAudio registers the audio manager used by Plugin.Maui.Audio.
    builder
      .UseMauiApp<App>()
      .UseMauiCommunityToolkit()
      .AddAudio()
      .ConfigureFonts(fonts =>
      {
        // The second argument is the alias used as FontFamily in XAML styles.
        fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
        fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
      });

    //Sentry
    builder
      .UserAppSentry("GarlaRio");

    //Les routes sont enregistrées dans AppShell.cs et non dans MauiProgram.

    builder.Services
      .AddDpiCommon()
      .AddAppServices()
      .AddMappersCommon()
      .AddMappersLocal()
    ;

    //Configures a global service provider that can be accessed via the Ioc.Default property
    Ioc.Default.ConfigureServices(builder.Services.BuildServiceProvider());

    //ScannerService******************************
    //InitializedScannerService must be after builder.Services.BuildServiceProvider()
    DPI.DPIFac.Mobile.Common.ServiceCollectionExtensions.InitializedScannerService();
    //ScannerService******************************

    return builder.Build();
  }
}
