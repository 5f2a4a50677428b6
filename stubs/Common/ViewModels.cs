// Stand-in for the shared library (assembly Common): the view model bases and the view models of its own pages.
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DPI.DPIFac.Mobile.Common.Services.Dialogs;
using DPI.DPIFac.Mobile.Common.Vmmv.Navigation;
using Microsoft.Extensions.Logging;

namespace DPI.DPIFac.Mobile.Common.ViewModels;

public partial class ViewModelBase(INavigationService navigationService, IPageDialogService pageDialogService, ILogger<ViewModelBase> logger,
  string? title = null) : ObservableObject
{
  [ObservableProperty] public partial string? Title { get; set; } = title;
  [ObservableProperty] public partial string? Message { get; set; }
  [ObservableProperty] public partial bool IsLongRunning { get; set; }
  [ObservableProperty] public partial bool IsRefreshing { get; set; }

  public INavigationService NavigationService => navigationService;

  public virtual void OnNavigatedTo(NavigationParameters parameters) => Message = parameters.GetValueOrDefault("Message") as string;

  /// <summary>Runs a job with the busy indicator on; a failure shows in Message.</summary>
  protected async Task RunAsync(Func<Task> job)
  {
    Message = null;
    IsLongRunning = true;
    try
    {
      await job();
    }
    catch (Exception ex)
    {
      logger.LogWarning("{ex}", ex);
      Message = ex.Message;
    }
    finally
    {
      IsLongRunning = false;
      IsRefreshing = false;
    }
  }
}

public abstract partial class LoginViewModelBase(INavigationService navigationService, IPageDialogService pageDialogService, AppSettings appSettings,
  ISignInService signInService, ILogger<LoginViewModelBase> logger, ILogger<ViewModelBase> loggerViewModelBase)
  : ViewModelBase(navigationService, pageDialogService, loggerViewModelBase)
{
  [ObservableProperty] public partial string? UserName { get; set; } = appSettings.UserName;
  [ObservableProperty] public partial string? Password { get; set; }

  protected abstract Task<INavigationResult> NavigateToAppEntryPage();

  [RelayCommand]
  private Task SignIn() => RunAsync(async () =>
  {
    if (string.IsNullOrWhiteSpace(UserName) || string.IsNullOrEmpty(Password))
    {
      Message = "Saisissez l'utilisateur et le mot de passe.";
      return;
    }
    await signInService.SignInAsync(UserName.Trim(), Password);
    Password = null;
    await NavigateToAppEntryPage();
  });
}

public class ErrorViewModel(INavigationService navigationService, IPageDialogService pageDialogService, ILogger<ViewModelBase> logger)
  : ViewModelBase(navigationService, pageDialogService, logger);

public partial class AppSettingsViewModel(INavigationService navigationService, IPageDialogService pageDialogService, AppSettings appSettings, ILogger<ViewModelBase> logger)
  : ViewModelBase(navigationService, pageDialogService, logger)
{
  private string? _nextPage;

  [ObservableProperty] public partial string? EndPointUrl { get; set; } = appSettings.EndPointUrl;
  [ObservableProperty] public partial string? DossierName { get; set; } = appSettings.DossierName;

  public override void OnNavigatedTo(NavigationParameters parameters)
  {
    base.OnNavigatedTo(parameters);
    _nextPage = parameters.GetValueOrDefault("NextPage") as string;
  }

  [RelayCommand]
  private Task Save() => RunAsync(async () =>
  {
    appSettings.EndPointUrl = EndPointUrl?.Trim();
    appSettings.DossierName = DossierName?.Trim();
    appSettings.Save();
    await NavigationService.Navigate2NewRootAsync(_nextPage!);
  });
}
