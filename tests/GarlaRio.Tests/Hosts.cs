using System.Diagnostics;
using System.Text;
using System.Text.Json.Nodes;

namespace GarlaRio.Tests;

/// <summary>The server stand-in on loopback, with the first transitLines of seed.json.</summary>
public sealed class Server(WebApplication app) : IAsyncDisposable
{
  /// <summary>
  /// Start builds this object only after StartAsync, so this is the address the server was started
  /// with.
  /// </summary>
  public string Url { get; } = app.Urls.First();

  public static async Task<Server> Start(int transitLines = int.MaxValue, string url = "http://127.0.0.1:0")
  {
    var seed = JsonNode.Parse(File.ReadAllText("seed.json"))!;
    while (seed["transit"]!.AsArray().Count > transitLines) seed["transit"]!.AsArray().RemoveAt(transitLines);
    // Each server gets its own temporary copy, so moves made in one test never reach seed.json or
    // another server.
    var file = Path.GetTempFileName();
    File.WriteAllText(file, seed.ToJsonString());
    var app = StockServer.Build([$"--urls={url}", $"--seed={file}", "--Logging:LogLevel:Default=None"]);
    await app.StartAsync();
    return new Server(app);
  }

  public ValueTask DisposeAsync() => app.DisposeAsync();
}

/// <summary>The app on the phone stand-in, in its own process; Screen is the page it shows.</summary>
public sealed class Phone : IDisposable
{
  private readonly Process _process;

  public string Screen { get; private set; }

  public static string Settings(string? url)
  {
    var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
    // With a null url no file is written, but the path is still returned; the first-start test
    // relies on this.
    if (url != null) File.WriteAllText(file, $$"""{"EndPointUrl":"{{url}}","DossierName":"DEMO"}""");
    return file;
  }

  /// <summary>A phone signed in as a seeded user, on the transit list.</summary>
  public static Phone OnList(string settings)
  {
    var phone = new Phone(settings);
    phone.Do("type Utilisateur=marie", "type Mot de passe=rio2026", "tap Se connecter", "tap Articles en transit");
    return phone;
  }

  public Phone(string settings)
  {
    // This swaps the tests segment for stubs/Device in the test output path, so the device build
    // has to sit in the matching folder.
    var device = AppContext.BaseDirectory.Replace(Path.Combine("tests", "GarlaRio.Tests"), Path.Combine("stubs", "Device"));
    var start = new ProcessStartInfo("dotnet", Path.Combine(device, "Device.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
    start.Environment["GARLARIO_SETTINGS"] = settings;
    _process = Process.Start(start)!;
    Screen = Read();
  }

  /// <summary>Plays the actions, giving the page shown after the last.</summary>
  public string Do(params string[] actions)
  {
    foreach (var action in actions)
    {
      _process.StandardInput.WriteLine(action);
      Screen = Read();
    }
    return Screen;
  }

  private string Read()
  {
    var text = new StringBuilder();
    // Each page ends with the prompt "\n> ", so reading stops there. This blocks until the prompt
    // arrives, and end of stream throws with the text read so far.
    for (int c; !text.ToString().EndsWith("\n> "); text.Append((char)c))
      if ((c = _process.StandardOutput.Read()) < 0) throw new InvalidOperationException("The phone stopped: " + text);
    return text.ToString();
  }

  public void Dispose()
  {
    // quit lets the process end by itself, so WaitForExit returns.
    _process.StandardInput.WriteLine("quit");
    _process.WaitForExit();
  }
}
