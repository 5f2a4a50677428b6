using GarlaRio.ViewModels;
using DPI.DPIFac.Mobile.Common.Vmmv.Attributes;

namespace GarlaRio.Views;

/// <summary>
/// Page class for the Get Article page.
/// </summary>
[ViewModel(typeof(GetArticleViewModel))]
public partial class GetArticlePage : ContentPage {

    /// <summary>
    /// Constructor for the Get Article page.
    /// </summary>
    public GetArticlePage() {
        // Must run first; it creates the controls and page behaviors declared in the XAML.
        InitializeComponent();
    }
}
