// Stand-in for the stock web API: state in memory, seeded from seed.json (or --seed=FILE); start with --urls http://127.0.0.1:PORT.
using System.Text.Json;
using System.Text.Json.Nodes;

StockServer.Build(args).Run();

public record SignIn(string UserName, string Password);

public static class StockServer
{
  private static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

  public static WebApplication Build(string[] args)
  {
    var app = WebApplication.CreateBuilder(args).Build();
    var seed = JsonNode.Parse(File.ReadAllText(app.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json")))!;
    JsonArray transit = seed["transit"]!.AsArray(), stock = seed["stock"]!.AsArray();
    var tokens = new HashSet<string>();
    static bool Same(JsonNode? a, JsonNode? b) => string.Equals((string?)a ?? "", (string?)b ?? "", StringComparison.OrdinalIgnoreCase);
    static bool Fields(JsonNode a, JsonNode b, params string[] names) => names.All(n => Same(a[n], b[n]));

    // Runs a stock call for a signed-in caller of the seeded dossier, one at a time.
    IResult Stock(HttpContext http, string dossier, Func<IResult> job)
    {
      lock (seed)
      {
        if (!tokens.Contains(http.Request.Headers.Authorization.ToString().Replace("Bearer ", "")))
          return Results.Text("Session expirée : reconnectez-vous.", statusCode: 401);
        return Same(dossier, seed["dossier"]) ? job() : Results.Text($"Dossier {dossier} inconnu.", statusCode: 404);
      }
    }

    app.MapGet("/ping", () => Results.Json("ok"));
    app.MapPost("/auth/token", (SignIn s) =>
    {
      lock (seed)
      {
        if (!seed["users"]!.AsArray().Any(u => Same(u!["userName"], s.UserName) && (string?)u["password"] == s.Password))
          return Results.Text("Utilisateur ou mot de passe incorrect.", statusCode: 401);
        var token = Guid.NewGuid().ToString("N");
        tokens.Add(token);
        return Results.Json(token);
      }
    });
    app.MapGet("/auth/check", (HttpContext http) => Stock(http, (string)seed["dossier"]!, () => Results.Json("ok")));
    app.MapGet("/{dossier}/instock/stocks/transit/articles", (HttpContext http, string dossier) => Stock(http, dossier, () => Results.Json(transit)));
    app.MapGet("/{dossier}/instock/articles/ref={refArticle}/casiers/date-situ=0", (HttpContext http, string dossier, string refArticle)
      => Stock(http, dossier, () => Results.Json(stock.Where(s => Same(s!["refArticle"], refArticle)))));
    app.MapGet("/{dossier}/instock/articles/ref={refArticle}/image", (string refArticle)
      => transit.Any(t => Same(t!["refArticle"], refArticle) && (bool?)t["hasImage"] == true) ? Results.Bytes(BlankPng, "image/png") : Results.NotFound());
    // A move: the quantity leaves the transit line (gone at zero) for the bin's stock of the article.
    app.MapPatch("/{dossier}/instock/msts", (HttpContext http, string dossier, JsonObject m) => Stock(http, dossier, () =>
    {
      var qu = (decimal)m["qu"]!;
      var line = transit.FirstOrDefault(t => Fields(t!, m, "refArticle", "codeVentil1", "codeVentil2", "codeVentil3", "numLot", "numSerie"));
      if (line == null || qu <= 0 || (decimal)line["quCas"]! < qu)
        return Results.Text($"L'article {m["refArticle"]} n'est pas en transit pour une quantité de {qu}.", statusCode: 409);
      if (!seed["bins"]!.AsArray().Any(b => Fields(b!, m, "codeStock", "codeCasier")))
        return Results.Text($"Le casier {m["codeStock"]} / {m["codeCasier"]} n'existe pas.", statusCode: 404);
      line["quCas"] = (decimal)line["quCas"]! - qu;
      if ((decimal)line["quCas"]! == 0) transit.Remove(line);
      var bin = stock.FirstOrDefault(s => Fields(s!, m, "refArticle", "codeStock", "codeCasier"));
      if (bin == null) stock.Add(bin = new JsonObject { ["refArticle"] = (string?)line["refArticle"], ["codeStock"] = (string?)m["codeStock"], ["codeCasier"] = (string?)m["codeCasier"], ["quStock"] = 0m });
      bin["quStock"] = (decimal)bin["quStock"]! + qu;
      return Results.Json("ok");
    }));
    return app;
  }
}
