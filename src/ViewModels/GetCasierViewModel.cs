using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DPI.DPIFac.Mobile.Common;
using DPI.DPIFac.Mobile.Common.Services.Dialogs;
using DPI.DPIFac.Mobile.Common.ViewModels;
using DPI.DPIFac.Mobile.Common.Vmmv;
using DPI.DPIFac.Mobile.Common.Vmmv.Navigation;
using GarlaRio.Models;
using Microsoft.Extensions.Logging;

namespace GarlaRio.ViewModels;

/// <summary>The bin that the article of LocalStore goes into; also serves the page that browses the bins holding it.</summary>
public partial class GetCasierViewModel : ViewModelBase, IPageLifecycleAware
{
	private readonly LocalStore _localStore;
	private readonly Proxy _proxy;
	private readonly AppSettings _appSettings;

	public GetCasierViewModel(INavigationService navigationService, IPageDialogService pageDialogService,
		LocalStore localStore, Proxy proxy, AppSettings appSettings, ILogger<ViewModelBase> loggerViewModelBase)
		: base(navigationService, pageDialogService, loggerViewModelBase)
	{
		_localStore = localStore;
		_proxy = proxy;
		_appSettings = appSettings;
		Title = Properties.Resources.GetCasierTitle;
	}

	[ObservableProperty] public partial string? Search { get; set; }
	[ObservableProperty] public partial IList<CasierQuStock>? Casiers { get; set; }
	[ObservableProperty] public partial CasierQuStock? SelectedCasier { get; set; }

	public StorageItem? Article => _localStore.ArtCasier;
	public CasierQuStock? Casier => _localStore.Casier;

	public Task Appearing()
	{
		OnPropertyChanged(string.Empty);
		return Task.CompletedTask;
	}

	[RelayCommand]
	private Task BrowseCasier() => RunAsync(async () =>
	{
		Casiers = await _proxy.GetCasiersContainingAsync(Article!.RefArticle);
		await NavigationService.Navigate2AbsAsync(ViewNames.BrowseCasier);
	});

	[RelayCommand]
	private async Task SelectCasier()
	{
		if (SelectedCasier == null) return;
		_localStore.Casier = SelectedCasier;
		SelectedCasier = null;
		await NavigationService.GoBackAsync();
	}

	/// <summary>The scanned or typed bin, "stock/casier" or a bin of the article's default stock.</summary>
	[RelayCommand]
	private Task ConfirmCasier()
	{
		if (string.IsNullOrWhiteSpace(Search))
		{
			Message = Properties.Resources.EmptyCode;
			return Task.CompletedTask;
		}
		var codes = Search.Split('/', StringSplitOptions.TrimEntries);
		return PutOn(new CasierQuStock { CodeStock = codes.Length > 1 ? codes[0] : Article!.CodeStockDef!, CodeCasier = codes[^1] });
	}

	[RelayCommand]
	private Task Confirm() => PutOn(Casier!);

	/// <summary>Sends the move; the article leaves the list and the next one is proposed on the article page.</summary>
	private Task PutOn(CasierQuStock casier) => RunAsync(async () =>
	{
		var article = Article!;
		await _proxy.PutArticleOnCasierAsync(_appSettings.UserName!, article, casier, article.QuCas);
		var list = _localStore.ArtCasiers!;
		var index = list.IndexOf(article);
		list.Remove(article);
		_localStore.ArtCasier = list.Count > 0 ? list[Math.Clamp(index, 0, list.Count - 1)] : null;
		_localStore.Casier = null;
		Search = null;
		await NavigationService.GoBackAsync();
	});
}
