// Stand-in for the shared library (assembly Common): settings, sign-in, registration and the proxy base.
using System.Text.Json;
using CommunityToolkit.Mvvm.DependencyInjection;
using DPI.DPIFac.Mobile.Common.Models;
using DPI.DPIFac.Mobile.Common.Services.Dialogs;
using DPI.DPIFac.Mobile.Common.ViewModels;
using DPI.DPIFac.Mobile.Common.Views;
using DPI.DPIFac.Mobile.Common.Vmmv.Navigation;
using DPI.DPIFac.Mobile.Common.Web;
using Mapster;
using MapsterMapper;
using Microsoft.Extensions.DependencyInjection;

namespace DPI.DPIFac.Mobile.Common;

public interface IServicesAware
{
  IServiceProvider Services { get; }
}

public static class ServiceCollectionExtensions
{
  public static IServiceCollection AddDpiCommon(this IServiceCollection services)
  {
    services.AddLogging();
    services.AddSingleton(_ => AppSettings.Load());
    services.AddSingleton<ISignInService, SignInService>();
    services.AddSingleton<INavigationService, NavigationService>();
    services.AddSingleton<IPageDialogService, PageDialogService>();
    services.AddSingleton<ErrorViewModel>();
    services.AddSingleton<AppSettingsViewModel>();
    services.AddTransient<ErrorPage>();
    services.AddTransient<AppSettingsPage>();
    return services;
  }

  public static IServiceCollection AddMappersCommon(this IServiceCollection services)
    => services.AddSingleton<IMapper>(new Mapper(TypeAdapterConfig.GlobalSettings));

  /// <summary>No scanner on this host: a scan is typed into the page's entry.</summary>
  public static void InitializedScannerService() { }

  /// <summary>No error reporting service on this host.</summary>
  public static MauiAppBuilder UserAppSentry(this MauiAppBuilder builder, string appName) => builder;
}

/// <summary>Settings and sign-in token, kept in a JSON file: GARLARIO_SETTINGS, else in the local data folder.</summary>
public class AppSettings
{
  public static string FilePath { get; set; } = Environment.GetEnvironmentVariable("GARLARIO_SETTINGS")
    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GarlaRio", "settings.json");

  public string? EndPointUrl { get; set; }
  public string? DossierName { get; set; }
  public string? UserName { get; set; }
  public string? Token { get; set; }

  public static AppSettings Load()
    => File.Exists(FilePath) ? JsonSerializer.Deserialize<AppSettings>(File.ReadAllText(FilePath))! : new();

  public void Save()
  {
    Directory.CreateDirectory(Path.GetDirectoryName(FilePath)!);
    File.WriteAllText(FilePath, JsonSerializer.Serialize(this));
  }
}

public enum ServerAccessStatus { Valid, UnknownUrl, NotAvailable }

public record ServerAccessResult(ServerAccessStatus Status, string? Message);

public interface ISignInService
{
  Task<ServerAccessResult> ValidateEndPointUrl();
  Task<bool> TryResignInAsync();
  Task SignInAsync(string userName, string password);
}

public class SignInService(AppSettings appSettings) : ISignInService
{
  public async Task<ServerAccessResult> ValidateEndPointUrl()
  {
    if (!Uri.TryCreate(appSettings.EndPointUrl, UriKind.Absolute, out var uri) || !uri.Scheme.StartsWith("http"))
      return new(ServerAccessStatus.UnknownUrl, "L'adresse du serveur n'est pas renseignée.");
    try
    {
      await new WebApiClient(appSettings.EndPointUrl).GetAsync<string>("ping");
      return new(ServerAccessStatus.Valid, null);
    }
    catch (Exception ex)
    {
      return new(ServerAccessStatus.NotAvailable, $"Le serveur {appSettings.EndPointUrl} ne répond pas : {ex.Message}");
    }
  }

  public async Task<bool> TryResignInAsync()
  {
    try
    {
      return appSettings.Token != null && await new WebApiClient(appSettings.EndPointUrl!).GetAsync<string>("auth/check") != null;
    }
    catch (HttpRequestException)
    {
      return false;
    }
  }

  public async Task SignInAsync(string userName, string password)
  {
    appSettings.Token = await new WebApiClient(appSettings.EndPointUrl!).PostAsync<string>("auth/token", new { userName, password });
    appSettings.UserName = userName;
    appSettings.Save();
  }
}

public interface IProxy { }

public abstract class ProxyBase(AppSettings appSettings, IMyAppContext appContext, IMapper mapper, string appName) : IProxy
{
  public static ProxyBase Instance => (ProxyBase)Ioc.Default.GetService<IProxy>()!;
  public string EndPointUrl => appSettings.EndPointUrl!;
  public string? DossierName => appSettings.DossierName;
  public IMapper Mapper => mapper;

  /// <summary>The address of the article's image on the server, null when it has none.</summary>
  public string? ImageUrl(string refArticle, bool hasImage, string size)
    => hasImage ? $"{EndPointUrl.TrimEnd('/')}/{DossierName}/{appName}/articles/ref={QueryBuilder.UrlEncode(refArticle)}/image" : null;
}
