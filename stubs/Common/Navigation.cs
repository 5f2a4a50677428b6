// Stand-in for the shared library (assembly Common): navigation over Shell, its parameters, and the page contracts.
using System.Web;

namespace DPI.DPIFac.Mobile.Common.Vmmv
{
  public interface IPageLifecycleAware
  {
    Task Appearing();
  }
}

namespace DPI.DPIFac.Mobile.Common.Vmmv.Attributes
{
  [AttributeUsage(AttributeTargets.Class)]
  public class ViewModelAttribute(Type viewModelType) : Attribute
  {
    public Type ViewModelType { get; } = viewModelType;
  }
}

namespace DPI.DPIFac.Mobile.Common.Services.Dialogs
{
  public interface IPageDialogService { }

  public class PageDialogService : IPageDialogService { }
}

namespace DPI.DPIFac.Mobile.Common.Vmmv.Navigation
{
  public class NavigationParameters : Dictionary<string, object>
  {
    public NavigationParameters() { }

    public NavigationParameters(string query)
    {
      var values = HttpUtility.ParseQueryString(query);
      foreach (var key in values.AllKeys.OfType<string>()) this[key] = values[key]!;
    }
  }

  public interface INavigationResult
  {
    bool Success { get; }
    Exception? Exception { get; }
  }

  public record NavigationResult(bool Success, Exception? Exception) : INavigationResult;

  public interface INavigationService
  {
    /// <summary>The last navigation's parameters, for the page it makes.</summary>
    NavigationParameters? TakeParameters();
    Task<INavigationResult> Navigate2AbsAsync(string route, NavigationParameters? parameters = null);
    Task<INavigationResult> Navigate2NewRootAsync(string route, NavigationParameters? parameters = null);
    Task<INavigationResult> GoBackAsync();
  }

  public class NavigationService : INavigationService
  {
    private NavigationParameters? _parameters;

    public NavigationParameters? TakeParameters() => Interlocked.Exchange(ref _parameters, null);

    public Task<INavigationResult> Navigate2AbsAsync(string route, NavigationParameters? parameters = null)
      => GoToAsync(route, parameters);

    /// <summary>Puts the page on the Shell's root page, with no way back to the pages left.</summary>
    public Task<INavigationResult> Navigate2NewRootAsync(string route, NavigationParameters? parameters = null)
      => GoToAsync($"//{Shell.Current.CurrentItem.CurrentItem.CurrentItem.Route}/{route}", parameters);

    public Task<INavigationResult> GoBackAsync() => GoToAsync("..", null);

    private async Task<INavigationResult> GoToAsync(string route, NavigationParameters? parameters)
    {
      try
      {
        _parameters = parameters;
        await Shell.Current.GoToAsync(route);
        return new NavigationResult(true, null);
      }
      catch (Exception ex)
      {
        return new NavigationResult(false, ex);
      }
    }
  }
}
