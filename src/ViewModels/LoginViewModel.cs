using SOLRELIO.SOLRELIOFac.Mobile.Common;
using SOLRELIO.SOLRELIOFac.Mobile.Common.Services.Dialogs;
using SOLRELIO.SOLRELIOFac.Mobile.Common.Vmmv.Navigation;
using Microsoft.Extensions.Logging;

namespace GarlaRio.ViewModels;

public class LoginViewModel : SOLRELIO.SOLRELIOFac.Mobile.Common.ViewModels.LoginViewModelBase
{	
	public LoginViewModel(INavigationService navigationService, IPageDialogService pageDialogService, AppSettings appSettings, ISignInService signInService, ILogger<SOLRELIO.SOLRELIOFac.Mobile.Common.ViewModels.LoginViewModelBase> loggerLoginBase, ILogger<SOLRELIO.SOLRELIOFac.Mobile.Common.ViewModels.ViewModelBase> loggerViewModelBase)
		: base(navigationService, pageDialogService, appSettings, signInService, loggerLoginBase, loggerViewModelBase)
	{
	}

	/// <summary>
	/// Sends a fresh root to the home page with Start=true, the same page and flag StartViewModel
	/// uses after a silent re-sign-in, so both ways in look the same to home.
	/// </summary>
	protected override Task<INavigationResult> NavigateToAppEntryPage()
	{
		var param = new NavigationParameters { { "Start", true } };
		return NavigationService.Navigate2NewRootAsync(ViewNames.AppHome, param);
	}
}
