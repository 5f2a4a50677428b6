// Stand-in for the CommunityToolkit.Maui package, not served here: the app uses nothing of it but its registration.
namespace CommunityToolkit.Maui;

public static class AppBuilderExtensions
{
  public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
}
