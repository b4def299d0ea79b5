/*
 * Supplies the Android view behind the shared AdControlBanner element. The first time an element
 * is attached, it builds one AdView with a fixed banner size and the element's ad unit id, starts
 * loading an ad into it, and hands it to the renderer as its native control.
 */
using Android.Gms.Ads;
using QuitSmoking2018;
using QuitSmoking2018.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(AdControlBanner), typeof(AdViewBannerRenderer))]
namespace QuitSmoking2018.Droid
{
    public class AdViewBannerRenderer : ViewRenderer<AdControlBanner, AdView>
    {
        private AdView adView;
        private AdSize adSize = AdSize.Banner;
        private AdView CreateAdView(string adUnitId)
        {
            // The cached view is returned unchanged, so repeated calls never create or load a
            // second banner.
            if (adView != null)
            {
                return adView;
            }

            adView = new AdView(global::Xamarin.Forms.Forms.Context);
            adView.AdSize = adSize;
            adView.AdUnitId = adUnitId;

            var layoutPara = new global::Android.Widget.LinearLayout.LayoutParams(
            global::Android.Widget.LinearLayout.LayoutParams.WrapContent,
            global::Android.Widget.LinearLayout.LayoutParams.WrapContent);

            adView.LayoutParameters = layoutPara;

            AdRequest adRequest = new AdRequest.Builder().Build();
            adView.LoadAd(adRequest);

            return adView;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<AdControlBanner> e)
        {
            base.OnElementChanged(e);
            // Control is null only until SetNativeControl has run, so a renderer creates and loads
            // its banner at most once.
            if (Control == null)
            {
                CreateAdView(Element.AdUnitId);

                SetNativeControl(adView);
            }
        }
    }
}
