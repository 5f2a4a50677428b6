/*
 * Reuses the shared login view model and changes only where the app goes after sign-in. It opens
 * the home page as a new navigation root, so the login page leaves the back stack. It also sends a
 * Start flag set to true, the same flag StartViewModel sends when re-sign-in succeeds.
 */
using DPI.DPIFac.Mobile.Common;
using DPI.DPIFac.Mobile.Common.Services.Dialogs;
using DPI.DPIFac.Mobile.Common.Vmmv.Navigation;
using Microsoft.Extensions.Logging;

namespace GarlaRio.ViewModels;

public class LoginViewModel : DPI.DPIFac.Mobile.Common.ViewModels.LoginViewModelBase
{	
	public LoginViewModel(INavigationService navigationService, IPageDialogService pageDialogService, AppSettings appSettings, ISignInService signInService, ILogger<DPI.DPIFac.Mobile.Common.ViewModels.LoginViewModelBase> loggerLoginBase, ILogger<DPI.DPIFac.Mobile.Common.ViewModels.ViewModelBase> loggerViewModelBase)
		: base(navigationService, pageDialogService, appSettings, signInService, loggerLoginBase, loggerViewModelBase)
	{
	}

	protected override Task<INavigationResult> NavigateToAppEntryPage()
	{
		// The parameter key must match the "Start" name that the home page reads.
		var param = new NavigationParameters { { "Start", true } };
		return NavigationService.Navigate2NewRootAsync(ViewNames.AppHome, param);
	}
}
