// Stand-in for the stock web API: state in memory, seeded from seed.json (or --seed=FILE); start with --urls http://127.0.0.1:PORT.
using System.Text.Json;
using System.Text.Json.Nodes;

// Serves the routes the app calls from one JSON tree read at start: sign-in adds a random token to
// an in-memory set, and the stock routes check the Bearer header against that set under a lock on
// the tree. A move shifts quantity from a transit line into a bin's stock, so nothing outlives the
// process.
StockServer.Build(args).Run();

public static class StockServer
{
  private static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

  public static WebApplication Build(string[] args)
  {
    var app = WebApplication.CreateBuilder(args).Build();
    var seed = JsonNode.Parse(File.ReadAllText(app.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json")))!;
    JsonArray transit = seed["transit"]!.AsArray(), stock = seed["stock"]!.AsArray();
    var tokens = new HashSet<string>();
    // Codes are kept and matched upper-cased, as the app sends them.
    static bool Same(JsonNode? a, JsonNode? b) => ((string?)a ?? "") == ((string?)b ?? "");
    static bool Fields(JsonNode a, JsonNode b, params string[] names) => names.All(n => Same(a[n], b[n]));

    // Runs a call for a signed-in caller, one at a time.
    IResult Stock(HttpContext http, Func<IResult> job)
    {
      lock (seed)
        return tokens.Contains(http.Request.Headers.Authorization.ToString().Replace("Bearer ", "")) ? job() : Results.Text("Session expirée.", statusCode: 401);
    }

    app.MapGet("/ping", () => Results.Json("ok"));
    app.MapPost("/auth/token", (JsonObject s) =>
    {
      var token = Guid.NewGuid().ToString("N");
      lock (seed)
        return seed["users"]!.AsArray().Any(u => Fields(u!, s, "userName", "password")) && tokens.Add(token)
          ? Results.Json(token) : Results.Text("Utilisateur ou mot de passe incorrect.", statusCode: 401);
    });
    app.MapGet("/auth/check", (HttpContext http) => Stock(http, () => Results.Json("ok")));
    app.MapGet("/{dossier}/instock/stocks/transit/articles", (HttpContext http) => Stock(http, () => Results.Json(transit)));
    app.MapGet("/{dossier}/instock/articles/ref={refArticle}/casiers/date-situ=0", (HttpContext http, string refArticle)
      => Stock(http, () => Results.Json(stock.Where(s => Same(s!["refArticle"], refArticle)))));
    app.MapGet("/{dossier}/instock/articles/ref={refArticle}/image", (string refArticle)
      => transit.Any(t => Same(t!["refArticle"], refArticle) && (bool?)t["hasImage"] == true) ? Results.Bytes(BlankPng, "image/png") : Results.NotFound());
    // A move: the quantity leaves the transit line (gone at zero) for the bin's stock of the article.
    app.MapPatch("/{dossier}/instock/msts", (HttpContext http, JsonObject m) => Stock(http, () =>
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
