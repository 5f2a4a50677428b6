/*
 * Adds the app's own Mapster rule: when an ArticleTransitDto is mapped to a StorageItem, ImageUrl
 * is built by the proxy from the article reference and its image flag.
 */
using Mapster;
using DPI.DPIFac.Mobile.Common;
using Microsoft.Extensions.DependencyInjection;
using GarlaRio.Dtos;
using GarlaRio.Models;

namespace GarlaRio;

internal static class ConfigureServices
{
  //*****************************************************************************
  public static IServiceCollection AddMappersLocal(this IServiceCollection services)
  {
    TypeAdapterConfig<ArticleTransitDto, StorageItem>
      .NewConfig()
      .Map(dst => dst.ImageUrl, src => Proxy.Instance.ImageUrl(src.RefArticle, src.HasImage, ""));

    return services;
  }
}
