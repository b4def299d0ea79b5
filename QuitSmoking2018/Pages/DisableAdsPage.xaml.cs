/*
 * Shows a page where the user can buy one in-app product that turns ads off. The constructor sets
 * the culture, fills the labels and button from localized strings, and on iOS applies the shared
 * background color. Tapping the button checks connectivity and connects to the billing service. It
 * first looks for an existing purchase of the product and only starts a new purchase if none is
 * found. A matching purchase marks the shared main program record as donated and saves it, and the
 * page then opens MainPage unless the billing connection failed.
 */
using QuitSmoking2018.Classes;
using QuitSmoking2018.Resources.Lang.En;
using System;
using System.Linq;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuitSmoking2018.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisableAdsPage : ContentPage
    {
        public DisableAdsPage()
        {
            InitializeComponent();
            // Runs before BuildText, which reads the localized strings.
            PublicMethodsAccess.SetCultureToUSEnglish();
            BuildText();
            if (Device.RuntimePlatform == Device.iOS)
            {
                BackgroundColor = PublicDataAccess.BackgroundColor;
            }
        }

        private void PayUs(object sender, EventArgs e)
        {
            InAppBilling();
        }
        private async void InAppBilling()
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    var productId = PublicAdsIds.DonateAppId;
                    var connected = await CrossInAppBilling.Current.ConnectAsync(ItemType.InAppPurchase);

                    // Returning here still runs the finally block but skips the navigation to
                    // MainPage.
                    if (!connected) return;

                    //check purchases
                    var isContinue = true;
                    var purchases = await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.InAppPurchase);

                    // A matching purchase already in the Purchased state restores the flag without
                    // charging again, and isContinue becomes false so PurchaseAsync is never
                    // called.
                    if (purchases.Any())
                        foreach (var purchase in purchases)
                            if (purchase != null
                                && purchase.ProductId == productId
                                && purchase.State == Plugin.InAppBilling.Abstractions.PurchaseState.Purchased)
                            {
                                // Sets both the donate flag and the in-memory ad switch before
                                // saving the record.
                                PublicDataAccess.mainProgram.IsDonate = true;
                                PublicDataAccess.DisableAds = true;
                                await App.Database.SaveMainProgramAsync(PublicDataAccess.mainProgram);
                                isContinue = false;
                                break;
                            }

                    if (isContinue)
                    {
                        //try to purchase item
                        var purchase = await CrossInAppBilling.Current.PurchaseAsync(
                            productId, ItemType.InAppPurchase, "apppayload");
                        // Only a non-null result for the requested product in the Purchased state
                        // counts. Anything else leaves the record unchanged.
                        if (purchase != null
                            && purchase.ProductId == productId
                            && purchase.State == Plugin.InAppBilling.Abstractions.PurchaseState.Purchased)
                        {
                            var id = purchase.Id;
                            var token = purchase.PurchaseToken;
                            var state = purchase.State;

                            PublicDataAccess.mainProgram.IsDonate = true;
                            await App.Database.SaveMainProgramAsync(PublicDataAccess.mainProgram);
                            //purchased!
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors from connecting, querying or purchasing are logged, and execution
                    // continues to the disconnect and the navigation.
                    App.LogError(ex);
                }
                finally
                {
                    //Disconnect, it is okay if we never connected
                    await CrossInAppBilling.Current.DisconnectAsync();
                }

                await Navigation.PushAsync(new MainPage());
            }
            else
            {
                // Offline, no billing call is made and the page stays open.
                await DisplayAlert("Warning!", "No internet connection..", "Ok");

            }
        }

        private void BuildText()
        {
            txtOptions.Text = SystemStrings.DisableAdsPage_DisableAds;
            txt1.Text = SystemStrings.DisableAdsPage_Disc1;
            btnPayss.Text = SystemStrings.DisableAdsPage_Disc2;

            // Only the two labels get the layout and text direction. The button only gets its
            // color.
            PublicMethodsAccess.BuildLayoutAndTextAligmentDirection(
                new System.Collections.Generic.List<object>() { txtOptions, txt1 });

            btnPayss.TextColor = PublicDataAccess.FontColor;
        }
    }
}
