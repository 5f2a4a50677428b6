/*
 * Gives each navigable page a route name taken from its type name with nameof, so renaming a page
 * class changes its route.
 */
namespace GarlaRio;

public static class ViewNames
{
	public const string Start = nameof(Views.StartPage);
	/// <summary>
	/// Error and AppSettings come from the common library's views, not this app's.
	/// </summary>
	public const string Error = nameof(DPI.DPIFac.Mobile.Common.Views.ErrorPage);
	public const string Login = nameof(Views.LoginPage);
	public const string AppSettings = nameof(DPI.DPIFac.Mobile.Common.Views.AppSettingsPage);
	public const string Home = nameof(Views.HomePage);
	public const string AppRoot = nameof(Views.ArticlesTransitListPage);
	public const string GetArticle = nameof(Views.GetArticlePage);
	public const string BrowseArticle = nameof(Views.BrowseArticlesPage);
	public const string GetCasier = nameof(Views.GetCasierPage);
	public const string BrowseCasier = nameof(Views.BrowseCasiersPage);
	/// <summary>
	/// Resolves to the same value as Home, so both names open HomePage.
	/// </summary>
	public const string AppHome = nameof(Views.HomePage);
}
