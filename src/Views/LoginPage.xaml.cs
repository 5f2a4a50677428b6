using DPI.DPIFac.Mobile.Common.Vmmv.Attributes;
using GarlaRio.ViewModels;

namespace GarlaRio.Views;

[ViewModel(typeof(LoginViewModel))]
public partial class LoginPage : ContentPage {
	public LoginPage() {
		InitializeComponent();
	}
}
