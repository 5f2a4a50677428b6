// Stand-in for the shared library (assembly Common): behaviors, converters, styles, texts, article contracts.
using System.Globalization;
using System.Reflection;
using CommunityToolkit.Mvvm.DependencyInjection;
using DPI.DPIFac.Mobile.Common.ViewModels;
using DPI.DPIFac.Mobile.Common.Vmmv;
using DPI.DPIFac.Mobile.Common.Vmmv.Attributes;
using DPI.DPIFac.Mobile.Common.Vmmv.Navigation;
using DPI.DPIFac.Mobile.Common.Xamlib.Converters;

namespace DPI.DPIFac.Mobile.Common.Xamlib.Behaviors
{
  /// <summary>Sets the page's view model from its [ViewModel] attribute.</summary>
  public class LinkViewModelBehavior : Behavior<Page>
  {
    protected override void OnAttachedTo(Page page)
    {
      base.OnAttachedTo(page);
      var type = page.GetType().GetCustomAttribute<ViewModelAttribute>()?.ViewModelType;
      if (type != null) page.BindingContext = Ioc.Default.GetRequiredService(type);
    }
  }

  /// <summary>Hands the page's Appearing to its view model.</summary>
  public class ViewModelLifecycleBehavior : Behavior<Page>
  {
    protected override void OnAttachedTo(Page page)
    {
      base.OnAttachedTo(page);
      page.Appearing += OnAppearing;
    }

    private static async void OnAppearing(object? sender, EventArgs e)
    {
      if (((Page)sender!).BindingContext is IPageLifecycleAware viewModel) await viewModel.Appearing();
    }
  }

  /// <summary>Hands the parameters of the navigation that made the page to its view model.</summary>
  public class ViewModelNavigationBehavior : Behavior<Page>
  {
    protected override void OnAttachedTo(Page page)
    {
      base.OnAttachedTo(page);
      var parameters = Ioc.Default.GetRequiredService<INavigationService>().TakeParameters();
      (page.BindingContext as ViewModelBase)?.OnNavigatedTo(parameters ?? new());
    }
  }

  public static class LabelBehavior
  {
    public static readonly BindableProperty HideIfEmptyProperty = BindableProperty.CreateAttached("HideIfEmpty", typeof(bool), typeof(LabelBehavior), false,
      propertyChanged: (bindable, _, _) =>
      {
        void Update(object? sender, EventArgs e) => ((Label)bindable).IsVisible = !GetHideIfEmpty(bindable) || !string.IsNullOrEmpty(((Label)bindable).Text);
        bindable.PropertyChanged += Update;
        Update(null, EventArgs.Empty);
      });

    public static bool GetHideIfEmpty(BindableObject view) => (bool)view.GetValue(HideIfEmptyProperty);

    public static void SetHideIfEmpty(BindableObject view, bool value) => view.SetValue(HideIfEmptyProperty, value);
  }
}

namespace DPI.DPIFac.Mobile.Common.Xamlib.Converters
{
  public class QuFormatter : IValueConverter
  {
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => (value as decimal?)?.ToString("0.###", culture);

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
  }

  public class NotConverter : IValueConverter
  {
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => !(bool)value!;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
  }
}

namespace DPI.DPIFac.Mobile.Common.Xamlib.Theme
{
  public class DpiStyle : ResourceDictionary
  {
    public DpiStyle()
    {
      Add("WarningLabelStyle", Make<Label>(Label.TextColorProperty, Colors.Red));
      Add("SelectableItem", Make<StackLayout>(StackLayout.SpacingProperty, 0d));
      Add("FillAndRightLabelStyle", Make<Label>(Label.HorizontalTextAlignmentProperty, TextAlignment.End));
      Add("BigInstructionText", Make<Label>(Label.FontSizeProperty, 18d));
      Add("SmallButton", Make<Button>(Button.FontSizeProperty, 12d));
      Add("SearchTextEntryStyle", Make<Entry>(VisualElement.WidthRequestProperty, 220d));
      Add("ViewContentPadding", new Thickness(10));
      Add("ViewContentPaddingV", new Thickness(0, 10));
      Add("ViewContentPaddingH", new Thickness(10, 0));
      Add("ListItemPadding2", new Thickness(10, 5));
      Add("QuFormatter", new QuFormatter());
      Add("NotConverter", new NotConverter());
    }

    private static Style Make<T>(BindableProperty property, object value) => new(typeof(T)) { Setters = { new Setter { Property = property, Value = value } } };
  }
}

namespace DPI.DPIFac.Mobile.Common
{
  /// <summary>The app-wide resources; DpiStyle holds them all here.</summary>
  public class CommonApp : ResourceDictionary { }
}

namespace DPI.DPIFac.Mobile.Common.Properties
{
  public static class Resources
  {
    public static string NothingToDisplay => "Rien à afficher";
  }
}

namespace DPI.DPIFac.Mobile.Common.Models
{
  public interface IRefArticle { }

  public interface IVentilation { }

  public interface ISerialLot { }

  public interface IMyAppContext { }

  public class MyAppContext : IMyAppContext { }
}

namespace DPI.DPIFac.Mobile.Common.AppHelpers
{
  public static class FormatHelper
  {
    public static string CasierText(string? codeStock, string? codeCasier, bool isDefault = false)
      => (Join(" / ", codeStock, codeCasier) ?? "") + (isDefault ? " (par défaut)" : "");

    public static string? References(string? refArticle, string? refArtFou, string? refArtFab)
      => Join(" - ", refArticle, Prefix("Fourn. ", refArtFou), Prefix("Fabr. ", refArtFab));

    public static string? LibelleAndVentilText(string? libelle, string? codeVentil1, string? codeVentil2, string? codeVentil3)
      => Join(" ", libelle, Join("/", codeVentil1, codeVentil2, codeVentil3) is { } codes ? $"({codes})" : null);

    /// <summary>Lot and serial numbers that are set, on one line or, with multiLine, one a line.</summary>
    public static string? SerialLotText(string? numLot, string? numSerie, bool multiLine)
      => Join(multiLine ? "\n" : " - ", Prefix("Lot ", numLot), Prefix("N° série ", numSerie));

    public static string LabelData(string? label, string? data)
      => string.IsNullOrEmpty(label) ? data ?? "" : $"{label} : {data}";

    private static string? Prefix(string prefix, string? value) => string.IsNullOrWhiteSpace(value) ? null : prefix + value;

    private static string? Join(string separator, params string?[] parts)
      => string.Join(separator, parts.Where(p => !string.IsNullOrWhiteSpace(p))) is { Length: > 0 } text ? text : null;
  }
}
