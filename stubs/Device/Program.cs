// Stand-in for the phone: starts the app as Android's MainApplication would, prints the page after each action
// and reads the next (README).
using CommunityToolkit.Mvvm.Input;
using DPI.DPIFac.Mobile.Common.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Dispatching;

var work = new Work();
SynchronizationContext.SetSynchronizationContext(work);
DispatcherProvider.SetCurrent(work);
var services = GarlaRio.MauiProgram.CreateMauiApp().Services;
var app = (Application)services.GetRequiredService<IApplication>();
((IApplication)app).CreateWindow(null).Handler = new Host(new MauiContext(services));
var root = (IPageController)((IShellContentController)Shell.Current.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();
root.SendAppearing();
for (var line = ""; line != "quit";)
{
  Console.Write(await Screen.Settle() + "\n> ");
  line = Console.ReadLine()?.Trim() ?? "quit";
  var (verb, arg) = (line.Split(' ')[0], line.Split(' ', 2).ElementAtOrDefault(1) ?? "");
  var page = Shell.Current.CurrentPage;
  var views = Screen.Views(page).ToList();
  T? Find<T>(string text) where T : Element => views.OfType<T>().FirstOrDefault(v => Screen.Text(v).Contains(text.Split('=')[0], StringComparison.OrdinalIgnoreCase));
  try
  {
    switch (verb)
    {
      case "tap": ((IButtonController?)Find<Button>(arg))?.SendClicked(); break;
      case "type": Find<Entry>(arg)!.Text = arg.Split('=', 2)[1]; break;
      case "enter": ((IEntryController?)Find<Entry>(arg))?.SendCompleted(); break;
      case "select":
        var list = views.OfType<CollectionView>().First();
        list.SelectedItem = list.ItemsSource.Cast<object>().First(i => Screen.Item(list, i).Contains(arg, StringComparison.OrdinalIgnoreCase));
        break;
      case "refresh": views.OfType<RefreshView>().First().IsRefreshing = true; break;
      case "back": await Shell.Current.GoToAsync(".."); break;
    }
  }
  catch (Exception ex)
  {
    Console.WriteLine($"? {line}: {ex.Message}");
  }
}

static class Screen
{
  public static IEnumerable<Element> Views(Element e) => e is VisualElement { IsVisible: false } ? []
    : new[] { e }.Concat(e is CollectionView ? [] : ((IVisualTreeElement)e).GetVisualChildren().OfType<Element>().SelectMany(Views));

  /// <summary>A list item as its ItemTemplate shows it.</summary>
  public static string Item(CollectionView list, object item)
  {
    var view = (View)list.ItemTemplate.CreateContent();
    view.BindingContext = item;
    return string.Join(" | ", Texts(view));
  }

  /// <summary>The non-empty texts of an element and the visible ones under it.</summary>
  private static IEnumerable<string> Texts(Element e) => Views(e).Select(Text).Where(t => t.Length > 0);

  public static string Text(Element e) => e switch
  {
    Label l => l.Text ?? "",
    Image { Source: UriImageSource u } => $"[image {u.Uri}]",
    Button b => $"<{b.Text}>",
    Entry t => $"[{t.Placeholder}: {(t.IsPassword && t.Text?.Length > 0 ? "***" : t.Text)}]",
    CollectionView c => c.ItemsSource?.Cast<object>().Any() == true
      ? string.Join("\n", c.ItemsSource.Cast<object>().Select(i => "- " + Item(c, i)))
      : c.EmptyView as string ?? "",
    _ => "",
  };

  public static string Show(Page page) => $"== {page.Title} ==\n" + string.Join("\n", Texts(page));

  /// <summary>The current page once nothing runs and it has not changed for a while.</summary>
  public static async Task<string> Settle()
  {
    string last = "", now;
    for (int quiet = 0, i = 0; quiet < 3 && i < 300; i++, last = now)
    {
      await Task.Delay(100);
      var page = Shell.Current.CurrentPage;
      now = Show(page);
      var busy = Work.Running > 0 || page.BindingContext is ViewModelBase { IsLongRunning: true } || page.BindingContext?.GetType().GetProperties()
        .Any(p => p.GetValue(page.BindingContext) is IAsyncRelayCommand { IsRunning: true }) == true;
      quiet = busy || now != last ? 0 : quiet + 1;
    }
    return last;
  }
}

/// <summary>Runs continuations on the thread pool, counting the async void handlers (such as Appearing) at work,
/// and dispatched actions at once.</summary>
class Work : SynchronizationContext, IDispatcherProvider, IDispatcher
{
  public static int Running;
  public override void OperationStarted() => Interlocked.Increment(ref Running);
  public override void OperationCompleted() => Interlocked.Decrement(ref Running);
  /// <summary>
  /// Posts go to any pool thread, whereas on Android MAUI continuations return to the single UI
  /// thread.
  /// </summary>
  public override void Post(SendOrPostCallback callback, object? state)
    => ThreadPool.QueueUserWorkItem(_ => { SetSynchronizationContext(this); callback(state); });
  public IDispatcher GetForCurrentThread() => this;
  /// <summary>
  /// Always false, and Dispatch runs the action at once on the caller's thread, unlike MAUI's
  /// dispatcher, which queues work onto the UI thread when called from elsewhere.
  /// </summary>
  public bool IsDispatchRequired => false;
  public bool Dispatch(Action action) { action(); return true; }
  public bool DispatchDelayed(TimeSpan delay, Action action) { Task.Delay(delay).ContinueWith(_ => action()); return true; }
  /// <summary>
  /// Throws, unlike MAUI, whose dispatcher returns a working timer.
  /// </summary>
  public IDispatcherTimer CreateTimer() => throw new NotSupportedException();
}

/// <summary>The platform's part of the app: hands the app's services to what the framework makes.</summary>
class Host(IMauiContext context) : IElementHandler
{
  public IMauiContext? MauiContext => context;
  public object? PlatformView => null;
  public IElement? VirtualView { get; private set; }
  public void SetMauiContext(IMauiContext mauiContext) { }
  public void SetVirtualView(IElement view) => VirtualView = view;
  /// <summary>
  /// Property changes are dropped and PlatformView is null, unlike MAUI handlers, which map each
  /// change onto a native view.
  /// </summary>
  public void UpdateValue(string property) { }
  public void Invoke(string command, object? args = null) { }
  public void DisconnectHandler() { }
}
