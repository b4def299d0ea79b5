/*
 * Drives the home screen, which lists the program days and shows the quit schedule, the alarm
 * status and the total number of cigarettes smoked. The constructor disables the list's companions
 * and shows a loading indicator. OnAppearing then fills the texts, checks in-app purchases on
 * Android, may show an interstitial ad, registers alarms per platform and loads the days, and only
 * at its end turns the controls back on. Tapping a day or Options disables the controls again
 * before navigating, so the next OnAppearing is what re-enables them. The day details page can
 * push a new total back through the "updateCount" message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Connectivity;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using QuitSmoking2018.Classes;
using QuitSmoking2018.Models;
using QuitSmoking2018.Pages;
using QuitSmoking2018.Resources.Lang.En;
using Xamarin.Forms;

namespace QuitSmoking2018
{
    /// <summary>
    /// A view whose only added state is an ad unit id string.
    /// </summary>
    public class AdControlBanner : View
	{
		public string AdUnitId { get; set; }
    }

    /// <summary>
    /// One-way mapping from a value's string form to a layout option. "End" gives End, "Start" and
    /// any other string give Start, and null gives StartAndExpand.
    /// </summary>
    public class TextAlignmentConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value != null)
			{
				switch (value.ToString())
				{
					case "End":
						return LayoutOptions.End;

					case "Start":
						return LayoutOptions.Start;

					default:
						return LayoutOptions.Start;
				}
			}

			return LayoutOptions.StartAndExpand;
		}

		/// <summary>
		/// Returns null for any input, so nothing is converted back.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
	}

    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            try
            {
                InitializeComponent();

                PublicMethodsAccess.SetCultureToUSEnglish();

                if (Device.RuntimePlatform == Device.iOS)
                {

                    // On iOS the list and the page both take the shared background color.
                    ItemsListView.BackgroundColor = PublicDataAccess.BackgroundColor;
                    BackgroundColor = PublicDataAccess.BackgroundColor;
                }

                adMainPage.AdUnitId = PublicAdsIds.MainPage;

                // The loading indicator is shown and Donate and Options are disabled until
                // OnAppearing has loaded the day list.
                indicatorLoading.IsVisible = true;

                txtDonate.IsEnabled = false;
                txtOptions.IsEnabled = false;

                // The back button is hidden and OnBackButtonPressed consumes the hardware back
                // key, so this page cannot be left by going back.
                NavigationPage.SetHasBackButton(this, false);

                // When ViewDayDetails sends "updateCount" with an int, the total label is
                // rewritten with it. For right-to-left layouts two leading spaces are added, as
                // BuildText does.
                MessagingCenter.Subscribe<ViewDayDetails, int>(this, "updateCount", async (obj, item) =>
                {
                    if (!PublicDataAccess.IsRightToLeft)
                    {
                        totalSmokedCig.Text = string.Format(SystemStrings.MainPage_TotalSmokedCigg, item.ToString());
                    }
                    else
                    {
                        totalSmokedCig.Text = "  " + string.Format(SystemStrings.MainPage_TotalSmokedCigg, item.ToString());
                    }
                });
            }
            catch (Exception exception)
            {
                // Wait blocks the constructor until the error has been logged.
                App.LogError(exception).Wait();
            }
        }

        /// <summary>
        /// Sets the labels for the current text direction, with two leading spaces when it is
        /// right-to-left. The donate text is empty once the program is marked as donated. The five
        /// controls are then passed to the shared helper that applies layout and alignment
        /// direction.
        /// </summary>
        private void BuildText()
        {
            if (!PublicDataAccess.IsRightToLeft)
            {
                txtDonate.Text = PublicDataAccess.mainProgram.IsDonate ? "" : SystemStrings.DisableAdsPage_DisableAds;
                txtOptions.Text = SystemStrings.MainPage_Options;
                txtTitle.Text = SystemStrings.MainPage_Title;
            }
            else
            {
                txtDonate.Text = PublicDataAccess.mainProgram.IsDonate ? "" : ("  " + SystemStrings.DisableAdsPage_DisableAds);
                txtOptions.Text = "  " + SystemStrings.MainPage_Options;
                txtTitle.Text = "  " + SystemStrings.MainPage_Title;
            }

            var objList = new List<object>();
            objList.Add(ItemsListView);
            objList.Add(txtTitle);
            objList.Add(quttingSchText);
            objList.Add(alarmStatus);
            objList.Add(totalSmokedCig);

            PublicMethodsAccess.BuildLayoutAndTextAligmentDirection(objList);
        }

        protected override bool OnBackButtonPressed()
        {
            return true;
        }

        /// <summary>
        /// Clearing the selection fires this handler again with null, and the pattern check returns
        /// early on that. Clearing it also lets the same day be tapped again later.
        /// </summary>
        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            if (!(args.SelectedItem is ProgramDay item))
                return;

            PublicDataAccess.SelectedDayId = item.DayNumber;
            ItemsListView.SelectedItem = null;

            // The list and both buttons are disabled to block a second navigation while the day
            // loads. OnAppearing turns them back on when this page shows again.
            ItemsListView.IsEnabled = false;
            indicatorLoading.IsVisible = true;

            txtDonate.IsEnabled = false;
            txtOptions.IsEnabled = false;

            // The day and its smoked total are read one after the other on the thread pool, both
            // for SelectedDayId.
            var pday = await System.Threading.Tasks.Task.Run(() =>
            {
                return App.Database.GetProgramDay(PublicDataAccess.SelectedDayId);
            });
            var totalSmoked = await System.Threading.Tasks.Task.Run(() =>
            {
                return App.Database.GetTotalSmoked(PublicDataAccess.SelectedDayId);
            });

            await Navigation.PushAsync(new ViewDayDetails(pday, totalSmoked));
        }

        private async void OnOptionsClicked(object sender, EventArgs e)
        {
            ItemsListView.IsEnabled = false;
            indicatorLoading.IsVisible = true;

            txtDonate.IsEnabled = false;
            txtOptions.IsEnabled = false;
   
            await Navigation.PushAsync(new OptionsPagexaml());
        }

        /// <summary>
        /// The order matters here: billing runs before ShowAds, so a purchase found in CheckBilling
        /// sets DisableAds before the ad check.
        /// </summary>
        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();

                PublicMethodsAccess.MainPageStarter(out string scheduleText, out string alarmText);

                quttingSchText.Text = scheduleText;
                alarmStatus.Text = alarmText;

                BuildText();

                // This is async void and is not awaited, so the total label may update after the
                // rest of this method.
                TotalSmokedMethod();

                if (Device.RuntimePlatform == Device.Android)
                {
                    await CheckBilling();
                }
                else
                {
                    // Outside Android the donate link is emptied and stays disabled.
                    txtDonate.Text = "";
                    txtDonate.IsEnabled = false;
                }
                
                ShowAds();

                if (PublicDataAccess.DisableAds)
                {
                    adMainPage.IsVisible = false;
                }
            }
            catch (Exception e)
            {
                await App.LogError(e);
            }


            // Alarm registration runs outside the try block. On Android it goes to a thread-pool
            // thread, and on iOS RegisterIOSAlarms is started without being awaited.
            if (Device.RuntimePlatform == Device.Android)
            {
                ThreadPool.QueueUserWorkItem(o =>
                {
                    LoadCheckAlarms();
                });
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                RegisterIOSAlarms();
            }

            List<ProgramDay> list = await App.Database.GetProgramDays();

            ItemsListView.ItemsSource = list;

            ItemsListView.IsEnabled = true;
            indicatorLoading.IsVisible = false;

            txtOptions.IsEnabled = true;

            // Donate is re-enabled only while ads are still on, so after a purchase it stays
            // disabled.
            if (!PublicDataAccess.DisableAds)
            {
                txtDonate.IsEnabled = true;
            }

        }

        private void LoadCheckAlarms()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                RegisterIOSAlarms();
            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                DependencyService.Get<IAlarmHandler>().CheckAlarms();
            }
        }

        /// <summary>
        /// Reads the overall smoked total, with no day argument, and stores the formatted text in
        /// TotalSmokedCig as well as in the label.
        /// </summary>
        private async void TotalSmokedMethod()
        {
            var totalSmoked = await App.Database.GetTotalSmoked();

            if (!PublicDataAccess.IsRightToLeft)
            {
                TotalSmokedCig = string.Format(SystemStrings.MainPage_TotalSmokedCigg, totalSmoked.ToString());
            }
            else
            {
                TotalSmokedCig = "  " + string.Format(SystemStrings.MainPage_TotalSmokedCigg, totalSmoked.ToString());
            }

            totalSmokedCig.Text = TotalSmokedCig;
        }

        public string TotalSmokedCig { get; set; }

        private async void OnDonateAsync(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new DisableAdsPage());
        }

        /// <summary>
        /// Shows at most one interstitial while IsWatchAd stays true. If no ad is ready, it calls
        /// ResetAd and shows nothing, and a later appearance tries again.
        /// </summary>
        public void ShowAds()
        {
             if (PublicDataAccess.DisableAds)
            {
                return;
            }
            
            if (!PublicDataAccess.IsWatchAd)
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
        }

        /// <summary>
        /// Always calls CheckAlarms first. Then, if the first main program uses Clock
        /// notifications, it registers reminder dates that come after DateTime.Now.NowGreg(), in
        /// list order, for at most 20 of them. For example, with 30 future entries only the first
        /// 20 are registered.
        /// </summary>
        public async void RegisterIOSAlarms()
        {
            await DependencyService.Get<IAlarmHandler>().CheckAlarms();

            var list = await App.Database.GetMainProgramsAsync();

            if (list != null)
            {
                if (list != null)
                {
                    if (list.ToList().Count() > 0)
                    {
                        if (list[0].NotificationType == (int)NotificationTypeEnum.Clock)
                        {
                            var sdt = await App.Database.GetProgramHourListStatic();
                            int cnt1 = 0;

                            foreach (var psh in sdt)
                            {
                                if (cnt1 >= 20)
                                {
                                    break;
                                }
                                if (psh.ReminderDate > DateTime.Now.NowGreg())
                                {
                                    cnt1 = cnt1 + 1;
                                    DependencyService.Get<IAlarmHandler>().CheckAlarms(psh.ReminderDate, "");
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// The condition comes down to being connected and either ads are on or no donation is
        /// recorded. With DisableAds and IsDonate both true, nothing is checked. The first purchase
        /// in the Purchased state marks the program as donated, turns ads off and saves the
        /// program.
        /// </summary>
        private async Task CheckBilling()
        {
            if ((CrossConnectivity.Current.IsConnected && !PublicDataAccess.DisableAds) || (CrossConnectivity.Current.IsConnected && !PublicDataAccess.mainProgram.IsDonate && PublicDataAccess.DisableAds))
            {

                try
                {
                    var appId = PublicAdsIds.DonateAppId;
                    var connected = await CrossInAppBilling.Current.ConnectAsync();
                    if (!connected)
                        return;


                    var items = await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.InAppPurchase);

                    if (items.Any())
                    {
                        foreach (var item in items)
                        {
                            if (item.State == PurchaseState.Purchased)
                            {
                                PublicDataAccess.mainProgram.IsDonate = true;
                                PublicDataAccess.DisableAds = true;

                                await App.Database.SaveMainProgramAsync(PublicDataAccess.mainProgram);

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

                // Reached even after a logged exception, so the donate text always reflects the
                // current IsDonate value.
                txtDonate.Text = PublicDataAccess.mainProgram.IsDonate ? "" : SystemStrings.DisableAdsPage_DisableAds;
            }

        }
    }
}
