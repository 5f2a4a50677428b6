using DPI.DPIFac.Mobile.Common.Vmmv.Attributes;
using GarlaRio.ViewModels;

namespace GarlaRio.Views;

[ViewModel(typeof(HomeViewModel))]
public partial class HomePage : ContentPage {
	public HomePage() {
		InitializeComponent();
	}
}
