// Stand-in for the Plugin.Maui.Audio package, not served here: a host with no sound; the app plays nothing itself.
namespace Plugin.Maui.Audio;

public static class AudioExtensions
{
  public static MauiAppBuilder AddAudio(this MauiAppBuilder builder) => builder;
}
