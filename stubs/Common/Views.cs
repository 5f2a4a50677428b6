// Stand-in for the shared library (assembly Common): its common pages and the footer.
using DPI.DPIFac.Mobile.Common.ViewModels;
using DPI.DPIFac.Mobile.Common.Vmmv.Attributes;
using DPI.DPIFac.Mobile.Common.Xamlib.Behaviors;

namespace DPI.DPIFac.Mobile.Common.Views;

[ViewModel(typeof(ErrorViewModel))]
public class ErrorPage : ContentPage
{
  public ErrorPage() => PageLayout.Build(this, "Erreur", (new Label { TextColor = Colors.Red }, Label.TextProperty, "Message"));
}

[ViewModel(typeof(AppSettingsViewModel))]
public class AppSettingsPage : ContentPage
{
  public AppSettingsPage() => PageLayout.Build(this, "Paramètres",
    (new Label { TextColor = Colors.Red }, Label.TextProperty, "Message"),
    (new Entry { Placeholder = "Adresse du serveur" }, Entry.TextProperty, "EndPointUrl"),
    (new Entry { Placeholder = "Dossier" }, Entry.TextProperty, "DossierName"),
    (new Button { Text = "Enregistrer" }, Button.CommandProperty, "SaveCommand"));
}

/// <summary>The foot of a page; blank here.</summary>
public class AppFooterPart : ContentView { }

internal static class PageLayout
{
  /// <summary>The page's view model, then its views one under the other, each bound to the view model.</summary>
  public static void Build(ContentPage page, string title, params (View View, BindableProperty Property, string Path)[] views)
  {
    page.Title = title;
    page.Behaviors.Add(new LinkViewModelBehavior());
    page.Behaviors.Add(new ViewModelNavigationBehavior());
    var stack = new VerticalStackLayout { Padding = 20, Spacing = 10 };
    foreach (var (view, property, path) in views)
    {
      view.SetBinding(property, path);
      stack.Add(view);
    }
    page.Content = stack;
  }
}
