using DPI.DPIFac.Mobile.Common;
using DPI.DPIFac.Mobile.Common.Services.Dialogs;
using DPI.DPIFac.Mobile.Common.Vmmv;
using DPI.DPIFac.Mobile.Common.Vmmv.Navigation;
using DPI.DPIFac.Mobile.Common.ViewModels;
using Microsoft.Extensions.Logging;

namespace GarlaRio.ViewModels;

public class StartViewModel : ViewModelBase, IPageLifecycleAware
{
	private readonly ISignInService _signInService;
	private readonly ILogger<StartViewModel> _logger;

	public StartViewModel(INavigationService navigationService, IPageDialogService pageDialogService,
		ISignInService signInService,
		ILogger<StartViewModel> logger, ILogger<ViewModelBase> loggerViewModelBase)
		: base(navigationService, pageDialogService, loggerViewModelBase)
	{
		_signInService = signInService;
		_logger = logger;

    Title = Properties.Resources.AppTitle;
	}

	public async Task Appearing()
	{
		try
		{
			await Startup();
		}
		catch (Exception ex)
		{
			// Any failure during startup, including a thrown server check, falls back to the login
			// page so the app never stays stuck on the start screen.
			await NavigationService.Navigate2AbsAsync(ViewNames.Login);
			_logger.LogError("An unexpected error occured: {ex}", ex);
		}
	}

	private async Task Startup()
	{
		var status = await _signInService.ValidateEndPointUrl();

		switch (status.Status)
		{
			case ServerAccessStatus.NotAvailable:
				// The message is escaped, so an ampersand or equals sign inside it stays in the parameter.
				var p = new NavigationParameters($"Message={Uri.EscapeDataString(status.Message ?? "")}");
				await NavigationService.Navigate2AbsAsync(ViewNames.Error, p);
				break;

			case ServerAccessStatus.UnknownUrl:
			// Any status not handled here is treated like an unknown URL: settings open with the
			// server message and then go on to login.
			default:
				p = new NavigationParameters($"NextPage={ViewNames.Login}&Message={Uri.EscapeDataString(status.Message ?? "")}");
				await NavigationService.Navigate2AbsAsync(ViewNames.AppSettings, p);
				break;

			case ServerAccessStatus.Valid:
				// Only reached when the server URL checked out; a failed re-sign-in replaces the
				// stack with login so back cannot return here.
				var success = await _signInService.TryResignInAsync();
				if (!success)
				{
					// user's token in secure storage is null, is invalid
					// or failed to get a fresh one with the refreshToken
          // it's a fresh start or new sign in is required
          await NavigationService.Navigate2NewRootAsync(ViewNames.Login);
					break;
				}

				// all is well - sign was done already, move "forward"
				p = new NavigationParameters("Start=true");
        await NavigationService.Navigate2NewRootAsync(ViewNames.AppHome, p);
				break;
		}
	}
}
