using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.App;

namespace GarlaRio;

/**********************************************************************************************/
[Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, LaunchMode = LaunchMode.SingleTop, ConfigurationChanges=ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
public class MainActivity : MauiAppCompatActivity
{
  /// <summary>
  /// Light mode is forced at the native level too, so Android system surfaces match the light-only
  /// MAUI theme.
  /// </summary>
  protected override void OnCreate(Bundle? savedInstanceState)
  {
    base.OnCreate(savedInstanceState);

    // Définir l'interface en mode clair
    AppCompatDelegate.DefaultNightMode=AppCompatDelegate.ModeNightNo;
  }

  //**************************************************************************
  protected override void OnResume()
  {
    // Both branches set the same mode, so night mode stays off whatever the battery saver state.
    base.OnResume();

    // Vérifiez si le mode d'économie de batterie est activé
    if (IsBatterySaverOn())
    {
      // Si le mode d'économie de batterie est activé, basculez en mode clair
      AppCompatDelegate.DefaultNightMode=AppCompatDelegate.ModeNightNo;
    }
    else
    {
      // Reapplied on every resume in case the system switched to night mode while the app was in
      // the background.
      AppCompatDelegate.DefaultNightMode=AppCompatDelegate.ModeNightNo;
    }
  }

  // Fonction pour vérifier si le mode d'économie de batterie est activé
  //**************************************************************************
  private bool IsBatterySaverOn()
  {
    // The cast assumes the power service is always available; a null service would throw on the
    // next line.
    var powerManager=(Android.OS.PowerManager)GetSystemService(Android.Content.Context.PowerService);
    return powerManager.IsPowerSaveMode;
  }
}
