/*
 * Registers the app's services, pages and view models with the dependency-injection container in
 * one call. Pages are transient, so each resolution builds a new page. View models and LocalStore
 * are singletons, so their state lasts across page visits and is shared by every consumer.
 */
using GarlaRio.Models;
using GarlaRio.ViewModels;
using GarlaRio.Views;
using DPI.DPIFac.Mobile.Common;
using DPI.DPIFac.Mobile.Common.Vmmv;
using DPI.DPIFac.Mobile.Common.Vmmv.Navigation;
using Microsoft.Extensions.DependencyInjection;
using DPI.DPIFac.Mobile.Common.Models;

namespace GarlaRio.Extensions;

internal static class ConfigureServices
{
	public static IServiceCollection AddAppServices(this IServiceCollection services)
	{
		// IProxy and the concrete Proxy are registered separately, so resolving each gives a
		// different transient instance.
		services.AddTransient<IProxy, Proxy>();
		services.AddTransient<Proxy>();

		services.AddTransient<IMyAppContext, MyAppContext>();
		services.AddTransient<MyAppContext>();

		services.AddSingleton<LocalStore>();

		// Chaining works because AddViews returns the same collection it was given.
		AddViews(services)
			.AddViewModels();

		return services;
	}

	private static IServiceCollection AddViewModels(this IServiceCollection services)
	{
		services.AddSingleton<ArticlesTransitListViewModel>();
		services.AddSingleton<GetArticleViewModel>();
		services.AddSingleton<GetCasierViewModel>();
		services.AddSingleton<HomeViewModel>();
		services.AddSingleton<LoginViewModel>();
		services.AddSingleton<StartViewModel>();

		return services;
	}

	private static IServiceCollection AddViews(this IServiceCollection services)
	{
		services.AddTransient<ArticlesTransitListPage>();
		services.AddTransient<GetArticlePage>();
		services.AddTransient<GetCasierPage>();
		services.AddTransient<HomePage>();
		services.AddTransient<LoginPage>();
		services.AddTransient<StartPage>();

		return services;
	}
}
