/*
 * Contract for showing an interstitial ad, resetting it, and asking whether one is ready.
 */
namespace QuitSmoking2018.Classes
{
    public interface IShowInterstitialAds
    {
        void ShowAd();
        void ResetAd();
        bool IsAdReady();
    }
}
