/*
 * Chooses the bin for the current article in LocalStore and places the article there through the
 * proxy. The bin comes from LocalStore.Casier, which the article page sets to the default, from
 * the browse page listing the bins the proxy returns for the article, or from a typed code. PutOn
 * then drops the placed article from the shared list and makes its neighbour current.
 */
using DPI.DPIFac.Mobile.Common;

namespace GarlaRio.ViewModels;

/// <summary>The bin that the article of LocalStore goes into; also serves the page that browses bins.</summary>
public partial class GetCasierViewModel(INavigationService navigationService, IPageDialogService pageDialogService,
	LocalStore localStore, Proxy proxy, AppSettings appSettings, ILogger<ViewModelBase> loggerViewModelBase)
	: ViewModelBase(navigationService, pageDialogService, loggerViewModelBase, Properties.Resources.GetCasierTitle), IPageLifecycleAware
{
	[ObservableProperty] public partial string? Search { get; set; }
	[ObservableProperty] public partial IList<CasierQuStock>? Casiers { get; set; }
	[ObservableProperty] public partial CasierQuStock? SelectedCasier { get; set; }

	public StorageItem? Article => localStore.ArtCasier;
	public CasierQuStock? Casier => localStore.Casier;

	public Task Appearing()
	{
		// An empty name refreshes every binding, since Article and Casier read LocalStore, which
		// the other pages change.
		OnPropertyChanged(string.Empty);
		return Task.CompletedTask;
	}

	[RelayCommand]
	private Task BrowseCasier() => RunAsync(async () =>
	{
		Casiers = await proxy.GetCasiersContainingAsync(Article!.RefArticle);
		await NavigationService.Navigate2AbsAsync(ViewNames.BrowseCasier);
	});

	[RelayCommand]
	private async Task SelectCasier()
	{
		if (SelectedCasier == null) return;
		localStore.Casier = SelectedCasier;
		SelectedCasier = null;
		await NavigationService.GoBackAsync();
	}

	/// <summary>A scanned or typed bin: "stock/casier", or a bin of the article's default stock.</summary>
	[RelayCommand]
	private Task ConfirmCasier()
	{
		if (string.IsNullOrWhiteSpace(Search))
		{
			Message = Properties.Resources.EmptyCode;
			return Task.CompletedTask;
		}
		var codes = Search.Split('/', StringSplitOptions.TrimEntries);
		// "S1 / B4" gives stock S1 and bin B4, and a plain "B4" uses the article's default stock.
		// With more slashes, the first part is the stock and the last is the bin.
		return PutOn(new CasierQuStock { CodeStock = codes.Length > 1 ? codes[0] : Article!.CodeStockDef!, CodeCasier = codes[^1] });
	}

	[RelayCommand]
	private Task Confirm() => PutOn(Casier!);

	/// <summary>On success the article leaves the list and the next one is shown.</summary>
	private Task PutOn(CasierQuStock casier) => RunAsync(async () =>
	{
		var article = Article!;
		// If this throws, RunAsync shows the message and the list and the current article stay as
		// they were.
		await proxy.PutArticleOnCasierAsync(appSettings.UserName!, article, casier, article.QuCas);
		var list = localStore.ArtCasiers!;
		var index = list.IndexOf(article);
		list.Remove(article);
		// The next article takes the removed one's place, clamped to the new last index: removing
		// index 2 of 3 leaves 2 items and picks index 1. An empty list gives index -1, and
		// ElementAtOrDefault then gives null.
		localStore.ArtCasier = list.ElementAtOrDefault(Math.Min(index, list.Count - 1));
		localStore.Casier = null;
		Search = null;
		await NavigationService.GoBackAsync();
	});
}
