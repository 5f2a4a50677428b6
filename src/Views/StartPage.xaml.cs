using DPI.DPIFac.Mobile.Common.Vmmv.Attributes;
using GarlaRio.ViewModels;

namespace GarlaRio.Views;

[ViewModel(typeof(StartViewModel))]
public partial class StartPage : ContentPage {
	public StartPage() {
		InitializeComponent();
	}
}
