// Stand-in for the shared library (assembly Common): its common pages and the footer.
using CommunityToolkit.Mvvm.DependencyInjection;
using DPI.DPIFac.Mobile.Common.ViewModels;
using DPI.DPIFac.Mobile.Common.Vmmv.Attributes;
using DPI.DPIFac.Mobile.Common.Xamlib.Behaviors;

namespace DPI.DPIFac.Mobile.Common.Views;

[ViewModel(typeof(ErrorViewModel))]
public class ErrorPage : ContentPage
{
  public ErrorPage() => PageLayout.Build(this, "Erreur", PageLayout.Bound(new Label { TextColor = Colors.Red }, Label.TextProperty, nameof(ViewModelBase.Message)));
}

[ViewModel(typeof(AppSettingsViewModel))]
public class AppSettingsPage : ContentPage
{
  public AppSettingsPage() => PageLayout.Build(this, "Paramètres",
    PageLayout.Bound(new Label { TextColor = Colors.Red }, Label.TextProperty, nameof(ViewModelBase.Message)),
    PageLayout.Bound(new Entry { Placeholder = "Adresse du serveur", Keyboard = Keyboard.Url }, Entry.TextProperty, nameof(AppSettingsViewModel.EndPointUrl)),
    PageLayout.Bound(new Entry { Placeholder = "Dossier" }, Entry.TextProperty, nameof(AppSettingsViewModel.DossierName)),
    PageLayout.Bound(new Button { Text = "Enregistrer" }, Button.CommandProperty, nameof(AppSettingsViewModel.SaveCommand)));
}

/// <summary>The signed-in user and the dossier, at the foot of a page.</summary>
public class AppFooterPart : ContentView
{
  public AppFooterPart()
  {
    var settings = Ioc.Default.GetService<AppSettings>();
    Content = new Label { Text = $"{settings?.UserName} - {settings?.DossierName}", FontSize = 11, HorizontalTextAlignment = TextAlignment.Center };
  }
}

internal static class PageLayout
{
  public static void Build(ContentPage page, string title, params View[] views)
  {
    page.Title = title;
    page.Behaviors.Add(new LinkViewModelBehavior());
    page.Behaviors.Add(new ViewModelLifecycleBehavior());
    page.Behaviors.Add(new ViewModelNavigationBehavior());
    var stack = new VerticalStackLayout { Padding = 20, Spacing = 10 };
    foreach (var view in views) stack.Add(view);
    page.Content = stack;
  }

  public static View Bound(View view, BindableProperty property, string path)
  {
    view.SetBinding(property, path);
    return view;
  }
}
