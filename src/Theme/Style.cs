namespace GarlaRio.Theme;

/// <summary>Colours of this app, merged after the common dictionaries.</summary>
public class Style : ResourceDictionary
{
  public Style()
  {
    Add("TitleBarTextColor", Color.FromArgb("#1F4E79"));
  }
}
