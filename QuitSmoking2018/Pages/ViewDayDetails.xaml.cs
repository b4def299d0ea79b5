/*
 * Shows one program day and its reminders. The constructor fills the header from the given
 * ProgramDay and smoked total, and may show an interstitial ad. On first appearance, the page
 * creates a ProgramHourViewModel as its BindingContext, and the list loads Items through
 * LoadItemsCommand. Toggling a smoked switch recounts the smoked total from Items. On leaving, the
 * items are saved, the overall total is reread from the database, and it is broadcast as
 * "updateCount".
 */
using QuitSmoking2018.Classes;
using QuitSmoking2018.Models;
using QuitSmoking2018.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;

namespace QuitSmoking2018.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewDayDetails : ContentPage
    {
        /// <summary>
        /// Stays null until the first OnAppearing, which is why the handlers check it before use.
        /// </summary>
        ProgramHourViewModel viewModel;
        #region Properties
        /// <summary>
        /// Used only for the header text that the constructor builds.
        /// </summary>
        private int TotalSmoked { get; set; }
        #endregion
        #region Constructor
        public ViewDayDetails(ProgramDay pDay, int totalSmoked)
        {
            try
            {
                InitializeComponent();
                // Runs before BuildText formats any numbers.
                PublicMethodsAccess.SetCultureToUSEnglish();
                adDetails.AdUnitId = PublicAdsIds.ViewDayDetails;
                TotalSmoked = totalSmoked;

                if (Device.RuntimePlatform == Device.iOS)
                {
                    BackgroundColor = PublicDataAccess.BackgroundColor;
                    ItemsListView.BackgroundColor = PublicDataAccess.BackgroundColor;
                }
                // With a null day, the header keeps the placeholder texts from
                // InitializeComponent.
                if (pDay != null)
                {
                    BuildText(pDay.DayNumber.ToString(), pDay.TotalCigarettes.ToString(), pDay.Description, TotalSmoked.ToString());
                }
                // IsWatchAd is set once an interstitial has been shown, so later visits skip it.
                // If no ad is ready, ResetAd is called instead.
                if (!PublicDataAccess.IsWatchAd && !PublicDataAccess.DisableAds)
                {
                    if (DependencyService.Get<IShowInterstitialAds>().IsAdReady())
                    {
                        DependencyService.Get<IShowInterstitialAds>().ShowAd();
                        PublicDataAccess.IsWatchAd = true;
                    }
                    else
                    {
                        DependencyService.Get<IShowInterstitialAds>().ResetAd();
                    }
                }

                if (PublicDataAccess.DisableAds)
                {
                    adDetails.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                App.LogError(ex).Wait();
            }
        }
        #endregion
        async void Save_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopToRootAsync();
        }
        /// <summary>
        /// Counts the checked first cigarettes plus the checked second cigarettes across all Items.
        /// For example, with three reminders where two have IsChecked and one has
        /// IsCheckedCigaretteTwo, the total is 3.
        /// </summary>
        void switcher_toggled(object sender, ToggledEventArgs e)
        {
            if (viewModel != null && viewModel.Items != null)
            {
                if (!PublicDataAccess.IsRightToLeft)
                {
                    totalSmokedCig.Text = string.Format(QuitSmoking2018.Resources.Lang.En.SystemStrings.ViewDayDetails_TotalSmoked, viewModel.Items.Where(x => x.IsChecked).Count() + viewModel.Items.Where(x => x.IsCheckedCigaretteTwo).Count());
                }
                else
                {
                    totalSmokedCig.Text = string.Format(QuitSmoking2018.Resources.Lang.En.SystemStrings.ViewDayDetails_TotalSmoked, viewModel.Items.Where(x => x.IsChecked).Count() + viewModel.Items.Where(x => x.IsCheckedCigaretteTwo).Count());
                }
            }
        }

        #region Methods override
        protected async override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // On first appearance, BeginRefresh sets IsRefreshing and runs the bound
                // LoadItemsCommand. The list's own refresh spinner then replaces indicatorLoading.
                if (viewModel == null)
                {
                    BindingContext = viewModel = new ProgramHourViewModel();
                    ItemsListView.BeginRefresh();
                    indicatorLoading.IsVisible = false;
                }
                else if (viewModel.Items == null || viewModel.Items.Count == 0)
                {
                    viewModel.LoadItemsCommand.Execute(null);
                }
            }
            catch (Exception ex)
            {
                await App.LogError(ex);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }
        protected async override void OnDisappearing()
        {

            try
            {
                // Saves only when there are items. The total is read back from the database after
                // the update, so listeners get the stored count rather than this page's count.
                if (viewModel != null && viewModel.Items != null && viewModel.Items.Count > 0)
                {
                    await App.Database.UpdateProgramHour(viewModel.Items.ToList());
                    int totalSmoked = await App.Database.GetTotalSmoked();
                    MessagingCenter.Send(this, "updateCount", totalSmoked);
                }

                base.OnDisappearing();
            }
            catch (Exception ex)
            {
                await App.LogError(ex);
            }
        }


        /// <summary>
        /// Connects to in-app billing and returns true if any in-app purchase is in the Purchased
        /// state. It returns false if the connection fails or an error is logged. The finally block
        /// disconnects on every path, including the early return.
        /// </summary>
        private async Task<bool> IsDisbaleAds()
        {
            bool isDisableAds = false;
            try
            {
                if (!await CrossInAppBilling.Current.ConnectAsync(Plugin.InAppBilling.Abstractions.ItemType.InAppPurchase))
                    return false;

                var disable = await Plugin.InAppBilling.CrossInAppBilling.Current.GetPurchasesAsync(ItemType.InAppPurchase);

                if (disable.Any())
                {
                    foreach (var item in disable)
                    {
                        if (item.State == PurchaseState.Purchased)
                        {
                            isDisableAds = true;
                            break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                await App.LogError(ex);
            }
            finally
            {
                await CrossInAppBilling.Current.DisconnectAsync();
            }

            return isDisableAds;

        }

      
        #region Private
        /// <summary>
        /// Fills the header texts, then applies the app's layout and text direction to the four
        /// header labels.
        /// </summary>
        void BuildText(string DayNumber, string TotalCigarettes, string Description, string totalSmoked)
        {
            currentDay.Text = string.Format(QuitSmoking2018.Resources.Lang.En.SystemStrings.ViewDayDetails_Day, DayNumber);
            currentDayDate.Text = Description;
            totalCigs.Text = string.Format(QuitSmoking2018.Resources.Lang.En.SystemStrings.ViewDayDetails_TotalCigg, TotalCigarettes);
            totalSmokedCig.Text = string.Format(QuitSmoking2018.Resources.Lang.En.SystemStrings.ViewDayDetails_TotalSmoked, totalSmoked);
            Title = QuitSmoking2018.Resources.Lang.En.SystemStrings.ViewDayDetails_Title;

            PublicMethodsAccess.BuildLayoutAndTextAligmentDirection(new List<Object>() { currentDay, currentDayDate, totalCigs, totalSmokedCig });
        }
        #endregion
        #endregion
    }
}
