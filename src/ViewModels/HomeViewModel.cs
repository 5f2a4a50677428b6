using CommunityToolkit.Mvvm.Input;
using DPI.DPIFac.Mobile.Common.Services.Dialogs;
using DPI.DPIFac.Mobile.Common.ViewModels;
using DPI.DPIFac.Mobile.Common.Vmmv.Navigation;
using Microsoft.Extensions.Logging;

namespace GarlaRio.ViewModels;

public partial class HomeViewModel(INavigationService navigationService, IPageDialogService pageDialogService, ILogger<ViewModelBase> loggerViewModelBase)
	: ViewModelBase(navigationService, pageDialogService, loggerViewModelBase, Properties.Resources.AppTitle)
{
	[RelayCommand]
	private Task OpenTransitList() => NavigationService.Navigate2AbsAsync(ViewNames.AppRoot);
}
