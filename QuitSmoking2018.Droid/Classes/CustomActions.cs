/*
 * Performs platform actions for the shared UI through the DependencyService: sharing the app's
 * store link with a chooser, opening that link, and checking the Android version. Activities are
 * started from Forms.Context.
 */
using System;
using Android.Content;
using Android.Net;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using QuitSmoking2018.Classes;
using QuitSmoking2018.Data;
using QuitSmoking2018.Resources.Lang;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(QuitSmoking2018.Droid.Classes.CustomActions))]

namespace QuitSmoking2018.Droid.Classes
{
    public class CustomActions : ICustomActions
    {
        public void ShareThisApp()
        {
            var sharingIntent = new Intent(Android.Content.Intent.ActionSend);
            sharingIntent.SetType("text/plain");
            // The shared text is the store link only; the subject is a fixed literal.
            var shareBody = PublicAdsIds.ApplicationURL;

            sharingIntent.PutExtra(Android.Content.Intent.ExtraSubject, "Subject");
            sharingIntent.PutExtra(Android.Content.Intent.ExtraText, shareBody);

            var newIntent = Android.Content.Intent.CreateChooser(sharingIntent, "Share via");
            // NewTask lets the chooser start from a context that may not be an activity.
            newIntent.AddFlags(ActivityFlags.NewTask);
            Forms.Context.StartActivity(newIntent);
        }

        public void RateThisApp()
        {
            // ActionView hands the link to whichever app handles that URL, such as a store app or
            // a browser.
            var androidIntent = new Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(PublicAdsIds.ApplicationURL));

            Forms.Context.StartActivity(androidIntent);
        }

        public bool IsAndroidVersion_10_Or_Higher()
        {
            // Q is API level 29, the Android 10 release.
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Q)
            {
                return true;
            }

            return false;
        }
    }
}
