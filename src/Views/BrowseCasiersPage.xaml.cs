/*
 * Code-behind of the bin browse page; it declares GetCasierViewModel as its view model.
 */
namespace GarlaRio.Views;

[ViewModel(typeof(GetCasierViewModel))]
public partial class BrowseCasiersPage : ContentPage {
	public BrowseCasiersPage() {
		InitializeComponent();
	}
}
