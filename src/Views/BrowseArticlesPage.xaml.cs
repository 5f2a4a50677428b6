/*
 * Code-behind of the article browse page; it declares GetArticleViewModel as its view model.
 */
namespace GarlaRio.Views;

[ViewModel(typeof(GetArticleViewModel))]
public partial class BrowseArticlesPage : ContentPage {
	public BrowseArticlesPage() {
		InitializeComponent();
	}
}
