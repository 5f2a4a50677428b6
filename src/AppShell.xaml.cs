/*
 * Sets up the navigation shell and registers each route by name, pairing a string with a page type
 * so that navigating to that string creates the matching page. The shared pages (error, login,
 * settings) are registered first, then the app's own article and casier pages.
 */
using DPI.DPIFac.Mobile.Common;
using DPI.DPIFac.Mobile.Common.Views;
using GarlaRio.Views;

namespace GarlaRio;

public partial class AppShell : Shell
{
  //*************************************************************************************
  public AppShell()
  {
    InitializeComponent();

    //Pages communes
    RegisterRoute("ErrorPage", typeof(ErrorPage));
    RegisterRoute("LoginPage", typeof(LoginPage));
    RegisterRoute("AppSettingsPage", typeof(AppSettingsPage));

    //Pages spécifiques
    RegisterRoute("HomePage", typeof(HomePage));
    // A route string must match the name used when navigating exactly, because a mismatch only
    // shows up when navigation is attempted.
    RegisterRoute("ArticlesTransitListPage", typeof(ArticlesTransitListPage));
    RegisterRoute("GetArticlePage", typeof(GetArticlePage));
    RegisterRoute("BrowseArticlesPage", typeof(BrowseArticlesPage));
    RegisterRoute("GetCasierPage", typeof(GetCasierPage));
    RegisterRoute("BrowseCasiersPage", typeof(BrowseCasiersPage));
  }

  //***************************************************************************
  private void RegisterRoute(string route, Type pageType)
    => Routing.RegisterRoute(route, pageType);
}
