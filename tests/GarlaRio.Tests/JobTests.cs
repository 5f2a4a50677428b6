/*
 * End-to-end scenarios. Each test starts its own Server with fresh seed data, then plays typed,
 * tapped and scanned actions on one or more Phone processes and checks the page text. StartTests
 * covers settings, errors and sign-in. StockTests covers the transit list, confirming an article
 * and putting it into a bin.
 */
namespace GarlaRio.Tests;

public class StartTests
{
  [Fact]
  public async Task FirstStartAsksForTheServerThenSignIn()
  {
    await using var server = await Server.Start();
    using var phone = new Phone(Phone.Settings(null));
    Assert.Contains("== Paramètres ==\nL'adresse du serveur n'est pas renseignée.", phone.Screen);
    Assert.Contains("== Connexion ==", phone.Do($"type Adresse={server.Url}", "type Dossier=DEMO", "tap Enregistrer"));
  }

  [Fact]
  public void AServerThatDoesNotAnswerShowsTheErrorPage()
  {
    // Nothing is expected to listen on port 1; the R&D path checks that the address is shown as it
    // was entered.
    using var phone = new Phone(Phone.Settings("http://127.0.0.1:1/R&D"));
    Assert.Contains("== Erreur ==\nLe serveur http://127.0.0.1:1/R&D ne répond pas", phone.Screen);
  }

  [Fact]
  public async Task SignInNeedsAUserAndItsPassword()
  {
    await using var server = await Server.Start();
    using var phone = new Phone(Phone.Settings(server.Url));
    Assert.Contains("Saisissez l'utilisateur et le mot de passe.", phone.Do("tap Se connecter"));
    // A wrong password keeps the sign-in page and adds the server's 401 text to it.
    Assert.Matches("== Connexion ==(.|\n)*Utilisateur ou mot de passe incorrect.", phone.Do("type Utilisateur=marie", "type Mot de passe=rio", "tap Se connecter"));
    Assert.Contains("== GarlaRio ==\n<Articles en transit>", phone.Do("type Mot de passe=rio2026", "tap Se connecter"));
  }

  [Fact]
  public async Task AKeptSignInLastsUntilTheServerForgetsIt()
  {
    // This is not await using, because the server is disposed partway through and restarted on the
    // same Url.
    var server = await Server.Start();
    var settings = Phone.Settings(server.Url);
    Phone.OnList(settings).Dispose();
    // The settings file kept the sign-in from OnList, so a new phone opens straight on the home
    // page.
    using (var phone = new Phone(settings)) Assert.Contains("== GarlaRio ==", phone.Screen);
    await server.DisposeAsync();
    // The restarted server has an empty token set, so the kept token gets a 401 and the phone
    // falls back to sign-in.
    await using var restarted = await Server.Start(url: server.Url);
    using var again = new Phone(settings);
    Assert.Contains("== Connexion ==", again.Screen);
  }
}

public class StockTests
{
  [Fact]
  public async Task TheListShowsEachTransitArticle()
  {
    await using var server = await Server.Start();
    using var phone = Phone.OnList(Phone.Settings(server.Url));
    Assert.Contains("- MAG / A01 | Vis M6 x 20 | PCE | VIS-M6 - Fourn. F-6020 | 50 | Lot L240\n", phone.Screen);
    Assert.Contains("- MAG / B01 | T-shirt coton (ROUGE/XL) | PCE | TSHIRT | 6\n", phone.Screen);
  }

  [Fact]
  public async Task TheArticleIsConfirmedByItsCodeOrByHand()
  {
    await using var server = await Server.Start();
    using var phone = Phone.OnList(Phone.Settings(server.Url));
    // Selecting L240 shows the VIS-M6 line with its image; later, PERCEUSE shows no image line.
    Assert.Contains($"[image {server.Url}/DEMO/instock/articles/ref=VIS-M6/image]", phone.Do("select L240"));
    Assert.Contains("== Casier de rangement ==", phone.Do("type Scanner=F-6020", "enter Scanner"));
    var screen = phone.Do("back", "back", "select PERCEUSE");
    Assert.Contains("Référence\nPERCEUSE\nLibellé\nPerceuse 18 V\nN° lot / série\nN° série SN-0042\nQuantité\nU : 1\nCasier par défaut\nMAG / A02\n", screen);
    Assert.DoesNotContain("[image", screen);
    // The scanned code is accepted in lower case too.
    Assert.Contains("== Casier de rangement ==", phone.Do("type Scanner=px-18v", "enter Scanner"));
    // An empty scanner entry only asks for a code and stays on the page.
    Assert.Contains("Scannez ou saisissez un code.", phone.Do("back", "back", "select TSHIRT", "enter Scanner"));
    Assert.Matches("== Article à ranger ==(.|\n)*Le code VIS-M6 ne correspond pas à l'article TSHIRT.", phone.Do("type Scanner=VIS-M6", "enter Scanner"));
    Assert.Contains("== Casier de rangement ==", phone.Do("type Scanner=tshirt", "enter Scanner"));
    Assert.Contains("== Casier de rangement ==", phone.Do("back", "tap Confirmation manuelle"));
  }

  [Fact]
  public async Task AnotherArticleCanBePicked()
  {
    await using var server = await Server.Start();
    using var phone = Phone.OnList(Phone.Settings(server.Url));
    // Choosing another article leaves the article page, but it does not land on the list page,
    // which carries the "Touchez" hint.
    Assert.DoesNotContain("Touchez", phone.Do("select TSHIRT", "tap Choisir un autre article"));
    Assert.Contains("Référence\nPERCEUSE\n", phone.Do("select PERCEUSE"));
  }

  [Fact]
  public async Task TheDefaultOrABrowsedBinTakesTheArticle()
  {
    await using var server = await Server.Start();
    using var phone = Phone.OnList(Phone.Settings(server.Url));
    Assert.Contains("Casier proposé\nMAG / A01 (par défaut)\n", phone.Do("select L240", "tap Confirmation manuelle"));
    // Confirming the default bin moves the line, then goes on to the next article.
    Assert.Contains("Référence\nTSHIRT\n", phone.Do("tap Confirmer"));
    // L240's whole quantity moved, so the server dropped the transit line and the list no longer
    // shows it.
    Assert.DoesNotContain("L240", phone.Do("back"));
    Assert.Contains("- MAG / A01 (par défaut) | 170\n- RES / R10 | 500\n", phone.Do("select L241", "tap Confirmation manuelle", "tap Choisir un autre casier"));
    Assert.Contains("Casier proposé\nRES / R10\n", phone.Do("select R10"));
    Assert.DoesNotContain("VIS-M6", phone.Do("tap Confirmer", "back"));
  }

  [Fact]
  public async Task AWrongBinOrARefusedMoveShowsAMessage()
  {
    await using var server = await Server.Start();
    using var phone = Phone.OnList(Phone.Settings(server.Url));
    Assert.Contains("Scannez ou saisissez un code.", phone.Do("select TSHIRT", "tap Confirmation manuelle", "enter Scanner"));
    // Only the bin code is typed, and the message names it within stock MAG; it comes from the
    // server's 404.
    Assert.Contains("Le casier MAG / Z99 n'existe pas.", phone.Do("type Scanner=Z99", "enter Scanner"));
    // A second phone moves TSHIRT first, so the first phone's confirm is refused with the server's
    // 409 message.
    using (var other = Phone.OnList(Phone.Settings(server.Url)))
      other.Do("select TSHIRT", "tap Confirmation manuelle", "tap Confirmer");
    Assert.Matches("== Casier de rangement ==(.|\n)*L'article TSHIRT n'est pas en transit", phone.Do("tap Confirmer"));
  }

  [Fact]
  public async Task MovingTheLastArticleEmptiesTheZone()
  {
    // This is not await using, because the server is disposed before the final refresh.
    var server = await Server.Start(transitLines: 1);
    using var phone = Phone.OnList(Phone.Settings(server.Url));
    // The bin code is accepted in lower case and in stock/bin form. Moving the single line leaves
    // the transit zone empty.
    Assert.Contains("Aucun article dans la zone de transit.", phone.Do("select VIS", "tap Confirmation manuelle", "type Scanner=mag/a01", "enter Scanner"));
    Assert.Contains("Touchez l'article à ranger.\nRien à afficher", phone.Do("back"));
    await server.DisposeAsync();
    // A refresh with the server gone keeps the list page and shows an error that names the
    // loopback address.
    Assert.Matches("== Articles en transit ==\n.*127.0.0.1", phone.Do("refresh"));
  }
}
