/*
 * Launcher activity shown with the splash theme. It immediately starts MainActivity and finishes,
 * and NoHistory keeps it out of the back stack.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

namespace ClockInOut.Droid
{
    [Activity(Label = "AG Clocking", MainLauncher = true, NoHistory = true, Theme = "@style/Theme.Splash", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class SplashScreen : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var mainActivity = new Intent(this, typeof(MainActivity));
            this.StartActivity(mainActivity);
            Finish();
        }
    }
}
