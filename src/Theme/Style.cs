/*
 * Resource dictionary holding one app colour under the key TitleBarTextColor.
 */
namespace GarlaRio.Theme;

public class Style : ResourceDictionary
{
  public Style()
  {
    Add("TitleBarTextColor", Color.FromArgb("#1F4E79"));
  }
}
