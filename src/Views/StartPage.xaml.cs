/*
 * Code-behind of the start page; it declares StartViewModel as its view model.
 */
namespace GarlaRio.Views;

[ViewModel(typeof(StartViewModel))]
public partial class StartPage : ContentPage {
	public StartPage() {
		InitializeComponent();
	}
}
