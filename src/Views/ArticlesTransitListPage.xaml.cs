/*
 * A content page whose only code loads its XAML, tagged with a ViewModel attribute naming
 * ArticlesTransitListViewModel.
 */
namespace GarlaRio.Views;
using DPI.DPIFac.Mobile.Common.Vmmv.Attributes;
using GarlaRio.Models;
using GarlaRio.Properties;
using GarlaRio.ViewModels;

[ViewModel(typeof(ArticlesTransitListViewModel))]
public partial class ArticlesTransitListPage : ContentPage {
	public ArticlesTransitListPage() {
		// Builds the controls declared in the page's XAML; without this call the page stays empty.
		InitializeComponent();
	}
}
