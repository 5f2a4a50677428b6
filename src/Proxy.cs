/*
 * Calls the stock web API for the current dossier. It reads the articles in transit and maps them
 * to StorageItem, lists the casiers that hold a given article, and sends a patch that puts a
 * quantity of an article into a casier. Each call opens a new WebApiClient on the base endpoint
 * URL. The static Instance resolves the registered IProxy from the global container and casts it
 * to Proxy.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using DPI.DPIFac.Mobile.Common;
using DPI.DPIFac.Mobile.Common.Models;
using DPI.DPIFac.Mobile.Common.Web;
using DPI.Sys;
using GarlaRio.Dtos;
using GarlaRio.Models;
using MapsterMapper;

namespace GarlaRio;

public class Proxy : ProxyBase
{
  //***************************************************************************
  public static new Proxy Instance
    => (Proxy)Ioc.Default.GetService<IProxy>()!;

  //***************************************************************************
  public Proxy(AppSettings appSettings, IMyAppContext appContext, IMapper mapper) : base(appSettings, appContext, mapper, "instock")
  {
  }

  //***************************************************************************
  public async Task<IList<StorageItem>> GetArticleTransListAsync()
  {
    var response = await new WebApiClient(EndPointUrl).GetAsync<IList<ArticleTransitDto>>($"{DossierName}/instock/stocks/transit/articles");
    // The DTO list goes through the injected mapper, so each item gets the ImageUrl rule
    // registered in AddMappersLocal.
    return Mapper.Map<IList<StorageItem>>(response);
  }

  //***************************************************************************
  public Task<IList<CasierQuStock>> GetCasiersContainingAsync(string refArticle)
    => new WebApiClient(EndPointUrl)
    .GetAsync<IList<CasierQuStock>>($"{DossierName}/instock/articles/ref={QueryBuilder.UrlEncode(refArticle) }/casiers/date-situ=0");

  //***************************************************************************
  public Task PutArticleOnCasierAsync(string userName, StorageItem article, CasierQuStock casier, decimal qu)
  {
    // The reference, ventilation, stock and casier codes are normalized with ToUpperOrEmpty, while
    // the user, serial and lot values only go through GetValueOrEmpty and are not upper-cased
    // here.
    var msti = new { User=userName.GetValueOrEmpty(),
      RefArticle=article.RefArticle.ToUpperOrEmpty(), CodeVentil1=article.CodeVentil1.ToUpperOrEmpty(), CodeVentil2=article.CodeVentil2.ToUpperOrEmpty(), CodeVentil3=article.CodeVentil3.ToUpperOrEmpty(),
      NumSerie=article.NumSerie.GetValueOrEmpty(), NumLot=article.NumLot.GetValueOrEmpty(),
      CodeStock=casier.CodeStock.ToUpperOrEmpty(), CodeCasier=casier.CodeCasier.ToUpperOrEmpty(), Qu=qu };

    return new WebApiClient(EndPointUrl)
      .PatchAsync<string>($"{DossierName}/instock/msts", msti);
  }
}
