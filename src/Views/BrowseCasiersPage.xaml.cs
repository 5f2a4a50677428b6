using DPI.DPIFac.Mobile.Common.Vmmv.Attributes;
using GarlaRio.ViewModels;

namespace GarlaRio.Views;

[ViewModel(typeof(GetCasierViewModel))]
public partial class BrowseCasiersPage : ContentPage {
	public BrowseCasiersPage() {
		InitializeComponent();
	}
}
