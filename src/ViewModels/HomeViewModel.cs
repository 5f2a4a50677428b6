/*
 * View model of the home screen, titled with the app name; its only command goes to the AppRoot
 * route.
 */
namespace GarlaRio.ViewModels;

public partial class HomeViewModel(INavigationService navigationService, IPageDialogService pageDialogService, ILogger<ViewModelBase> loggerViewModelBase)
	: ViewModelBase(navigationService, pageDialogService, loggerViewModelBase, Properties.Resources.AppTitle)
{
	[RelayCommand]
	private Task OpenTransitList() => NavigationService.Navigate2AbsAsync(ViewNames.AppRoot);
}
