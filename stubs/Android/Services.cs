// Stand-ins for the outside services the Droid head calls: Google Mobile Ads (Android.Gms.Ads),
// Microsoft AppCenter, Plugin.CurrentActivity and the Android part of Plugin.InAppBilling. Ads
// print what the phone would show; the crash service writes errors to standard error.
using System;
using Android.Content;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        public static void Initialize(Context context, string applicationId)
        {
        }
    }

    public class AdRequest : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize : Java.Lang.Object
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }
        public bool IsLoaded { get; private set; }

        public void LoadAd(AdRequest request)
        {
            // Marks the ad loaded at once with no request to the ad network, unlike Google's
            // InterstitialAd, which loads asynchronously and can fail.
            IsLoaded = true;
        }

        public void Show()
        {
            Phone.Current.Print("(interstitial ad " + AdUnitId + " shown)");
            IsLoaded = false;
        }
    }

    public class AdView : Android.Views.View
    {
        bool loaded;

        public AdView(Context context) : base(context)
        {
        }

        public AdSize AdSize { get; set; }
        public string AdUnitId { get; set; }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public override string ToString()
        {
            return "(ad banner " + AdUnitId + (loaded ? "" : ", not loaded") + ")";
        }
    }
}

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>
        /// Start ignores its secret and services, so no AppCenter service runs.
        /// </summary>
        public static void Start(string appSecret, params Type[] services)
        {
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception)
        {
            Console.Error.WriteLine("Crashes.TrackError: " + exception);
        }
    }
}

namespace Plugin.CurrentActivity
{
    public class CrossCurrentActivity
    {
        public static CrossCurrentActivity Current { get; } = new CrossCurrentActivity();

        public Android.App.Activity Activity { get; set; }
    }
}

namespace Plugin.InAppBilling
{
    public static class InAppBillingImplementation
    {
        public static void HandleActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
        }
    }
}
