/*
 * Code-behind of the login page; it declares LoginViewModel as its view model.
 */
namespace GarlaRio.Views;

[ViewModel(typeof(LoginViewModel))]
public partial class LoginPage : ContentPage {
	public LoginPage() {
		InitializeComponent();
	}
}
