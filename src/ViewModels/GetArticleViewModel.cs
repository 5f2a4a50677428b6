/*
 * Shows the article held in LocalStore.ArtCasier and lets the user confirm it, either by a scanned
 * or typed code or by hand, before the bin page opens with the article's default bin set. The same
 * view model serves the browse page, where picking another article from LocalStore.ArtCasiers
 * makes it current and goes back. The displayed properties read LocalStore on each get, so after
 * the store changes Show raises one notice that covers them all.
 */
namespace GarlaRio.ViewModels;

/// <summary>The article to place, from LocalStore; also serves the page that browses the others.</summary>
public partial class GetArticleViewModel(INavigationService navigationService, IPageDialogService pageDialogService,
	LocalStore localStore, Proxy proxy, ILogger<ViewModelBase> loggerViewModelBase)
	: ViewModelBase(navigationService, pageDialogService, loggerViewModelBase, Properties.Resources.ArtToPlace), IPageLifecycleAware
{
	[ObservableProperty] public partial string? Search { get; set; }
	[ObservableProperty] public partial StorageItem? SelectedArtCasier { get; set; }

	public bool HasArtCasiers => localStore.HasArtCasiers && Article != null;
	public IList<StorageItem>? ArtCasiers => localStore.ArtCasiers;
	public string? ImageArticleUrl => Article?.ImageUrl;
	public string? RefArticle => Article?.RefArticle;
	public string? LibArticle => Article?.LibelleVtl;
	public string? NumLotSerial => Article?.LotSerialText;
	public string? QuStock => Article?.UniteQuText;
	public string? CasierDefText => Article?.CasierDefText;
	private StorageItem? Article => localStore.ArtCasier;

	/// <summary>True when the code is the article's reference, or its supplier's or maker's.</summary>
	private static bool IsCodeOf(StorageItem article, string code)
		=> new[] { article.RefArticle, article.RefArtFou, article.RefArtFab }
			.Any(r => !string.IsNullOrWhiteSpace(r) && string.Equals(r.Trim(), code.Trim(), StringComparison.OrdinalIgnoreCase));

	public Task Appearing()
	{
		Message = null;
		Show();
		return Task.CompletedTask;
	}

	/// <summary>
	/// An empty property name tells bindings that every property may have changed.
	/// </summary>
	private void Show() => OnPropertyChanged(string.Empty);

	[RelayCommand]
	private Task Refresh() => RunAsync(async () =>
	{
		var list = await proxy.GetArticleTransListAsync();
		// Keeps the same article current after a reload when reference, label and lot text all
		// match, as a tuple compared item by item; otherwise it takes the first, or null on an
		// empty list.
		localStore.ArtCasier = list.FirstOrDefault(a => (a.RefArticle, a.LibelleVtl, a.LotSerialText) == (RefArticle, LibArticle, NumLotSerial)) ?? list.FirstOrDefault();
		localStore.ArtCasiers = list;
		Show();
	});

	[RelayCommand]
	private Task ConfirmArticle()
	{
		// An empty search gives EmptyCode, and a code matching none of the three references gives
		// ArticleMismatch with the expected reference. Only a null Message goes on, so " ab12 "
		// passes for reference "AB12", since the comparison trims and ignores case.
		Message = string.IsNullOrWhiteSpace(Search) ? Properties.Resources.EmptyCode
			: IsCodeOf(Article!, Search) ? null : string.Format(Properties.Resources.ArticleMismatch, Search.Trim(), Article!.RefArticle);
		return Message == null ? ConfirmManu() : Task.CompletedTask;
	}

	[RelayCommand]
	private Task ConfirmManu()
	{
		Search = null;
		Message = null;
		// The bin page starts from the article's default bin, built by LocalStore.
		localStore.Casier = localStore.CreateCasierDef(Article!);
		return NavigationService.Navigate2AbsAsync(ViewNames.GetCasier);
	}

	[RelayCommand]
	private Task BrowseArticle() => NavigationService.Navigate2AbsAsync(ViewNames.BrowseArticle);

	[RelayCommand]
	private async Task SelectArtCasier()
	{
		if (SelectedArtCasier == null) return;
		localStore.ArtCasier = SelectedArtCasier;
		SelectedArtCasier = null;
		await NavigationService.GoBackAsync();
	}
}
