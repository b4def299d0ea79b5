/*
 * Hosts the Xamarin.Forms app on Android. OnCreate sets the window features and theme, creates a
 * notification channel on API 26 and later, and starts mobile ads and a shared interstitial ad
 * before loading App. When an alarm launches the activity, its data arrives as intent extras.
 * OnNewIntent stores the newest intent so that OnPostResume can read its dates and push an
 * AlarmRing page. Activity results are passed on to the in-app billing plugin.
 */
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Ads;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Views;
using Plugin.CurrentActivity;
using QuitSmoking2018.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace QuitSmoking2018.Droid
{
    [Activity(Label = "Quit Smoking Slowly", Icon = "@drawable/icon", Theme = "@style/splashscreen", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Static so that ResetAd and other code can reach the current instance without holding the
        /// activity.
        /// </summary>
        public static InterstitialAd mInterstitialAd;

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // Without this, Intent would keep returning the launch intent, and a new alarm's
            // extras would be missed while the activity is already running.
            base.Intent = intent;
        }

        protected override void OnPostResume()
        {
            base.OnPostResume();

            if (Intent.Extras != null)
            {
                string currentDate = Intent.Extras.GetString("currentDate");
                string nextDate = Intent.Extras.GetString("nextDate");
                string uniqueAlarmId = Intent.Extras.GetString("uniqueAlarmId");
                string isSmoked = Intent.Extras.GetString("isSmokedText");


                // The page opens only when both dates are present, while uniqueAlarmId and
                // isSmoked may be null.
                if (!string.IsNullOrEmpty(currentDate) && !string.IsNullOrEmpty(nextDate))
                    global::Xamarin.Forms.Application.Current.MainPage.Navigation.PushAsync(new AlarmRing(currentDate, nextDate, uniqueAlarmId, isSmoked));
                // The extras are stripped so that a later resume with the same intent does not
                // push the page a second time.
                Intent.RemoveExtra("currentDate");
                Intent.RemoveExtra("nextDate");
                Intent.RemoveExtra("uniqueAlarmId");
                Intent.RemoveExtra("isSmokedText");

            }
        }

        private void CreateNotificationChannel()
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
            {
                // Notification channels are new in API 26 (and not a part of the
                // support library). There is no need to create a notification
                // channel on older versions of Android.
                return;
            }

            var channelId = "location_notification123455";
            string name = "LocalNotifications254854";
            string description = "The count from MainActivity.";
            // Default importance lets notifications on this channel make sound without popping up
            // over the screen.
            NotificationChannel channel = new NotificationChannel(channelId, name, NotificationImportance.Default)
            {
                Description = description
            };

            NotificationManager notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
            notificationManager.CreateNotificationChannel(channel);
        }

        protected override void OnCreate(Bundle bundle)
        {

            this.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.Window.RequestFeature(WindowFeatures.ActionBar);

            base.SetTheme(Resource.Style.MainTheme);

            // The window feature and theme are applied before base.OnCreate builds the content,
            // because requesting a feature after content is added throws.
            base.OnCreate(bundle);

            global::Xamarin.Forms.Forms.Init(this, bundle);

            CreateNotificationChannel();

            // Initialize the Mobile Ads Library
            MobileAds.Initialize(this, QuitSmoking2018.Classes.PublicAdsIds.MobileAds);

            // Initialize the Interstitial Ad
            mInterstitialAd = new InterstitialAd(this);
            mInterstitialAd.AdUnitId = QuitSmoking2018.Classes.PublicAdsIds.mInterstitialAd;
            AdRequest.Builder requestbuilder = new AdRequest.Builder();
            mInterstitialAd.LoadAd(requestbuilder.Build());

            // Registered before LoadApplication so that code run by App can already reach this
            // activity through the plugin.
            CrossCurrentActivity.Current.Activity = this;
            LoadApplication(new App());
            base.SetStatusBarColor(global::Android.Graphics.Color.Argb(255, 0, 0, 0));
            global::Xamarin.Forms.Application.Current.On<global::Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);



        }
        /// <summary>
        /// Uses Forms.Context, the activity given to Forms.Init, so this static method needs no
        /// instance and can build a freshly loaded replacement ad.
        /// </summary>
        public static void ResetAd()
        {
            // Initialize the Interstitial Ad
            mInterstitialAd = new InterstitialAd(global::Xamarin.Forms.Forms.Context);
            mInterstitialAd.AdUnitId = QuitSmoking2018.Classes.PublicAdsIds.mInterstitialAd;
            AdRequest.Builder requestbuilder = new AdRequest.Builder();
            mInterstitialAd.LoadAd(requestbuilder.Build());
        }
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Every result is forwarded so that the billing plugin can finish any purchase flow it
            // started.
            Plugin.InAppBilling.InAppBillingImplementation.HandleActivityResult(requestCode, resultCode, data);
        }
    }
}
