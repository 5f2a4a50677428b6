/*
 * Code-behind of the bin entry page; it declares GetCasierViewModel, as the bin browse page does.
 */
namespace GarlaRio.Views;

[ViewModel(typeof(GetCasierViewModel))]
public partial class GetCasierPage : ContentPage {
	public GetCasierPage() {
		InitializeComponent();
	}
}
