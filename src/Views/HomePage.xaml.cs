/*
 * Code-behind of the home page; it declares HomeViewModel as its view model.
 */
namespace GarlaRio.Views;

[ViewModel(typeof(HomeViewModel))]
public partial class HomePage : ContentPage {
	public HomePage() {
		InitializeComponent();
	}
}
