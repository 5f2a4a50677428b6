/*
 * Lists the articles in transit fetched from the proxy, reloading on each appearing and on the
 * refresh command, with RunAsync putting any failure in Message. Picking one hands the whole list
 * and the pick to the shared LocalStore, which the article page reads, and then opens that page.
 */
namespace GarlaRio.ViewModels;

public partial class ArticlesTransitListViewModel(INavigationService navigationService, IPageDialogService pageDialogService,
	LocalStore localStore, Proxy proxy, ILogger<ViewModelBase> loggerViewModelBase)
	: ViewModelBase(navigationService, pageDialogService, loggerViewModelBase, Properties.Resources.TransitArticles), IPageLifecycleAware
{
	[ObservableProperty] public partial IList<StorageItem>? StorageList { get; set; }
	[ObservableProperty] public partial StorageItem? SelectedStorageItem { get; set; }

	public Task Appearing() => Refresh();

	[RelayCommand]
	private Task Refresh() => RunAsync(async () => StorageList = await proxy.GetArticleTransListAsync());

	/// <summary>Hands the list and the article picked to the article page.</summary>
	[RelayCommand]
	private async Task SelectStorageItem()
	{
		if (SelectedStorageItem == null) return;
		localStore.ArtCasiers = StorageList;
		localStore.ArtCasier = SelectedStorageItem;
		// Cleared so that the list shows no selection when the user comes back.
		SelectedStorageItem = null;
		await NavigationService.Navigate2AbsAsync(ViewNames.GetArticle);
	}
}
