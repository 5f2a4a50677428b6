// Stand-in for the shared library (assembly Common): the web API client and string helpers.
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using CommunityToolkit.Mvvm.DependencyInjection;

namespace DPI.DPIFac.Mobile.Common.Web
{
  /// <summary>JSON over HTTP with the kept sign-in token; a refusal raises the server's message.</summary>
  public class WebApiClient(string baseUrl)
  {
    private static readonly HttpClient Http = new();

    public Task<T> GetAsync<T>(string path) => SendAsync<T>(HttpMethod.Get, path, null);

    public Task<T> PostAsync<T>(string path, object body) => SendAsync<T>(HttpMethod.Post, path, body);

    public Task<T> PatchAsync<T>(string path, object body) => SendAsync<T>(HttpMethod.Patch, path, body);

    private async Task<T> SendAsync<T>(HttpMethod method, string path, object? body)
    {
      using var request = new HttpRequestMessage(method, $"{baseUrl.TrimEnd('/')}/{path}");
      if (body != null) request.Content = JsonContent.Create(body);
      var token = Ioc.Default.GetService<AppSettings>()?.Token;
      if (!string.IsNullOrEmpty(token)) request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
      using var response = await Http.SendAsync(request);
      var text = await response.Content.ReadAsStringAsync();
      if (!response.IsSuccessStatusCode)
        throw new HttpRequestException(text.Length > 0 ? text : response.ReasonPhrase, null, response.StatusCode);
      return JsonSerializer.Deserialize<T>(text, JsonSerializerOptions.Web)!;
    }
  }

  public static class QueryBuilder
  {
    public static string UrlEncode(string value) => Uri.EscapeDataString(value);
  }
}

namespace DPI.Sys
{
  public static class StringExtensions
  {
    public static string GetValueOrEmpty(this string? value) => value ?? "";

    public static string ToUpperOrEmpty(this string? value) => value?.ToUpperInvariant() ?? "";
  }
}
