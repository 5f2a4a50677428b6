using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DPI.DPIFac.Mobile.Common.Services.Dialogs;
using DPI.DPIFac.Mobile.Common.ViewModels;
using DPI.DPIFac.Mobile.Common.Vmmv;
using DPI.DPIFac.Mobile.Common.Vmmv.Navigation;
using GarlaRio.Models;
using Microsoft.Extensions.Logging;

namespace GarlaRio.ViewModels;

/// <summary>The article to place, read from LocalStore; also serves the page that browses the other articles.</summary>
public partial class GetArticleViewModel : ViewModelBase, IPageLifecycleAware
{
	private readonly LocalStore _localStore;
	private readonly Proxy _proxy;

	public GetArticleViewModel(INavigationService navigationService, IPageDialogService pageDialogService,
		LocalStore localStore, Proxy proxy, ILogger<ViewModelBase> loggerViewModelBase)
		: base(navigationService, pageDialogService, loggerViewModelBase)
	{
		_localStore = localStore;
		_proxy = proxy;
		Title = Properties.Resources.ArtToPlace;
	}

	[ObservableProperty] public partial string? Search { get; set; }
	[ObservableProperty] public partial StorageItem? SelectedArtCasier { get; set; }

	public bool HasArtCasiers => _localStore.HasArtCasiers && Article != null;
	public IList<StorageItem>? ArtCasiers => _localStore.ArtCasiers;
	public string? ImageArticleUrl => Article?.ImageUrl;
	public string? RefArticle => Article?.RefArticle;
	public string? LibArticle => Article?.LibelleVtl;
	public string? NumLotSerial => Article?.LotSerialText;
	public string? QuStock => Article?.UniteQuText;
	public string? CasierDefText => Article?.CasierDefText;
	private StorageItem? Article => _localStore.ArtCasier;

	/// <summary>True when the code is the article's reference, or its supplier's or maker's.</summary>
	public static bool IsCodeOf(StorageItem article, string code)
		=> new[] { article.RefArticle, article.RefArtFou, article.RefArtFab }
			.Any(r => !string.IsNullOrWhiteSpace(r) && string.Equals(r.Trim(), code.Trim(), StringComparison.OrdinalIgnoreCase));

	public Task Appearing()
	{
		Message = null;
		Show();
		return Task.CompletedTask;
	}

	private void Show() => OnPropertyChanged(string.Empty);

	[RelayCommand]
	private Task Refresh() => RunAsync(async () =>
	{
		var list = await _proxy.GetArticleTransListAsync();
		_localStore.ArtCasier = list.FirstOrDefault(a => Article != null && SameLine(a, Article)) ?? list.FirstOrDefault();
		_localStore.ArtCasiers = list;
		Show();
	});

	[RelayCommand]
	private Task ConfirmArticle()
	{
		if (string.IsNullOrWhiteSpace(Search))
			Message = Properties.Resources.EmptyCode;
		else if (!IsCodeOf(Article!, Search))
			Message = string.Format(Properties.Resources.ArticleMismatch, Search.Trim(), Article!.RefArticle);
		else
			return ConfirmManu();
		return Task.CompletedTask;
	}

	/// <summary>Goes on to the bin page, which proposes the article's default bin.</summary>
	[RelayCommand]
	private Task ConfirmManu()
	{
		Search = null;
		Message = null;
		_localStore.Casier = _localStore.CreateCasierDef(Article!);
		return NavigationService.Navigate2AbsAsync(ViewNames.GetCasier);
	}

	[RelayCommand]
	private Task BrowseArticle() => NavigationService.Navigate2AbsAsync(ViewNames.BrowseArticle);

	[RelayCommand]
	private async Task SelectArtCasier()
	{
		if (SelectedArtCasier == null) return;
		_localStore.ArtCasier = SelectedArtCasier;
		SelectedArtCasier = null;
		await NavigationService.GoBackAsync();
	}

	internal static bool SameLine(StorageItem a, StorageItem b)
		=> (a.RefArticle, a.CodeVentil1, a.CodeVentil2, a.CodeVentil3, a.NumLot, a.NumSerie)
			== (b.RefArticle, b.CodeVentil1, b.CodeVentil2, b.CodeVentil3, b.NumLot, b.NumSerie);
}
