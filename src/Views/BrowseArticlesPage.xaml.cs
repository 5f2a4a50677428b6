using DPI.DPIFac.Mobile.Common.Vmmv.Attributes;
using GarlaRio.ViewModels;

namespace GarlaRio.Views;

[ViewModel(typeof(GetArticleViewModel))]
public partial class BrowseArticlesPage : ContentPage {
	public BrowseArticlesPage() {
		InitializeComponent();
	}
}
