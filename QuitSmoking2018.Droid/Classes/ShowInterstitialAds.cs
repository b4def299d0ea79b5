/*
 * Gives shared code access, through the dependency service, to the interstitial ad held statically
 * on MainActivity. It shows the ad only once loaded, reports whether it is ready, and passes reset
 * on to MainActivity.
 */
using System;
using QuitSmoking2018.Classes;
using QuitSmoking2018.Droid;

[assembly: Xamarin.Forms.Dependency(typeof(QuitSmoking2018.Droid.Classes.ShowInterstitialAds))]

namespace QuitSmoking2018.Droid.Classes
{
    public class ShowInterstitialAds : IShowInterstitialAds
    {
        public void ShowAd()
        {
            // An ad that has not loaded yet is not shown, so calling ShowAd too early does
            // nothing.
            if (MainActivity.mInterstitialAd.IsLoaded)
            {
                MainActivity.mInterstitialAd.Show();
            }

        }

        public void ResetAd()
        {
            MainActivity.ResetAd();
        }

        public Boolean IsAdReady()
        {
            if (MainActivity.mInterstitialAd.IsLoaded)
            {
                return true;
            }
            return false;
        }

    }
}
