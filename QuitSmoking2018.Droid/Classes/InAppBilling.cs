/*
 * Runs a single in-app purchase of one fixed product. It connects to the billing service, requests
 * the purchase, and then disconnects. OnCreate only calls the base, so the purchase flow starts
 * only when InAppBillingX is called.
 */
using Android.App;
using Android.OS;
using Plugin.InAppBilling;
using System;

namespace QuitSmoking2018.Droid.Classes
{
    public class InAppBilling : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Because this is async void, callers cannot await it. Any exception is caught below, and
        /// the disconnect in finally still runs.
        /// </summary>
        public async void InAppBillingX()
        {
            try
            {
                const String productId = "quit.smokingin89_appbilling";

                var connected = await CrossInAppBilling.Current.ConnectAsync(Plugin.InAppBilling.Abstractions.ItemType.InAppPurchase);
                // Returning here still passes through finally, so DisconnectAsync runs even when
                // the connection failed.
                if (!connected)
                {
                    //Not connected..
                    return;
                }

                //try to purchase item
                var purchase = await CrossInAppBilling.Current.PurchaseAsync(productId, Plugin.InAppBilling.Abstractions.ItemType.InAppPurchase, "apppayload");
                if (purchase != null)
                {
                    var id = purchase.Id;
                    var token = purchase.PurchaseToken;
                    var state = purchase.State;
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                //always disconnect when done!
                await CrossInAppBilling.Current.DisconnectAsync();
            }
        }
    }
}
