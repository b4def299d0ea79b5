/*
 * Collects the user's waking hours and program start choice, then moves on to AlarmOptions. Two
 * time pickers drive a range text that says whether the waking day crosses midnight. Three start
 * toggles (today, tomorrow, custom) turn each other off, and month and day pickers give the custom
 * date. OnNext copies all of it into the shared PublicDataAccess.mainProgram before pushing the
 * next page, so AlarmOptions sees these values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using QuitSmoking2018.Classes;
using QuitSmoking2018.Resources.Lang.En;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuitSmoking2018.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WakingHours : ContentPage
    {
        public WakingHours()
        {
            try
            {
                InitializeComponent();

                PublicMethodsAccess.SetCultureToUSEnglish();

                BuildText();

                if (Device.RuntimePlatform == Device.iOS)
                {
                    BackgroundColor = PublicDataAccess.BackgroundColor;
                }

                adPage.AdUnitId = PublicAdsIds.WakingHours;

                if (PublicDataAccess.DisableAds)
                {
                    adPage.IsVisible = false;
                }

                // Picker indices are zero-based, so January is index 0 and the first of the month
                // is index 0.
                pickerMonth.SelectedIndex = DateTime.Now.Month - 1;
                pickerDay.SelectedIndex = DateTime.Now.Day - 1;
                // Called directly because OnTimeChanged ignores changes made while txtRange is
                // still null.
                BuildRange();
            }
            catch (Exception ex)
            {
                App.LogError(ex).Wait();
            }
        }

        void OnShared(object sender, EventArgs e)
        {
            DependencyService.Get<ICustomActions>().ShareThisApp();
        }

        async void OnNext(object sender, EventArgs e)
        {
            try
            {
                // Disabled during navigation so a second tap cannot push AlarmOptions twice. It is
                // re-enabled afterwards, even if an error was logged.
                btnNext.IsEnabled = false;

                PublicDataAccess.mainProgram.WakingUpFrom = timeFrom.Time;
                PublicDataAccess.mainProgram.WakingUpTo = timeTo.Time;
                PublicDataAccess.mainProgram.IsNextDay = IsNextDay();

                // Neither flag set means the program starts tomorrow.
                PublicDataAccess.mainProgram.IsStartFromToday = toggledToday.IsToggled;
                PublicDataAccess.mainProgram.IsCustomStartFrom = toggledCustom.IsToggled;
                // The custom date always uses the current year. Month and day are stored 1-based,
                // whether or not custom is toggled.
                PublicDataAccess.mainProgram.CustomStartFromYear = DateTime.Now.Year;
                PublicDataAccess.mainProgram.CustomStartFromMonth = pickerMonth.SelectedIndex + 1;
                PublicDataAccess.mainProgram.CustomStartFromDay = pickerDay.SelectedIndex + 1;

                await Navigation.PushAsync(new AlarmOptions());
            }
            catch (Exception ex)
            {
                await App.LogError(ex);
            }

            btnNext.IsEnabled = true;
        }

        /// <summary>
        /// A To time that is not after From means the waking day runs past midnight.
        /// </summary>
        bool IsNextDay()
        {
            // For example, From 07:00 and To 01:00 counts as the next day. Equal times count as
            // the next day too.
            return timeTo.Time <= timeFrom.Time;
        }

        void OnTimeChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to the Time property. txtRange may still be null while
            // InitializeComponent sets the pickers.
            if (e.PropertyName == TimePicker.TimeProperty.PropertyName && txtRange != null)
            {
                BuildRange();
            }
        }

        void BuildRange()
        {
            // A 12-hour format, so 13:30 shows as "01:30 PM".
            var from = DateTime.Today.Add(timeFrom.Time).ToString("hh:mm tt");
            var to = DateTime.Today.Add(timeTo.Time).ToString("hh:mm tt");

            txtRange.Text = string.Format(IsNextDay() ? SystemStrings.WakingHours_NextDay : SystemStrings.WakingHours_SameDay, from, to);
        }

        /// <summary>
        /// Rebuilds the day list for the chosen month in the current year and keeps the previous
        /// day where it can. For example, day 31 (index 30) on switching to February in a non-leap
        /// year is clamped to index 27, which is day 28. An index of -1 becomes 0.
        /// </summary>
        void OnMonthChanged(object sender, EventArgs e)
        {
            var day = pickerDay.SelectedIndex;
            var days = DateTime.DaysInMonth(DateTime.Now.Year, pickerMonth.SelectedIndex + 1);

            pickerDay.ItemsSource = Enumerable.Range(1, days).ToList();
            pickerDay.SelectedIndex = Math.Min(Math.Max(day, 0), days - 1);
        }

        void BuildText()
        {
            btnNext.Text = SystemStrings.ButtonNext;
            txtTooltip.Text = SystemStrings.ShareButton;

            txtWakingHours.Text = SystemStrings.WakingHours_Title;
            txtStartApplicationFrom.Text = SystemStrings.WakingHours_StartApplicationFrom;
            txtFrom.Text = SystemStrings.WakingHours_From;
            txtTo.Text = SystemStrings.WakingHours_To;
            txtToday.Text = SystemStrings.WakingHours_Today;
            txtTomorrow.Text = SystemStrings.WakingHours_Tomorrow;

            pickerMonth.Title = SystemStrings.Month;
            pickerMonth.ItemsSource = new List<string>
            {
                SystemStrings.January, SystemStrings.February, SystemStrings.March, SystemStrings.April,
                SystemStrings.May, SystemStrings.June, SystemStrings.July, SystemStrings.August,
                SystemStrings.September, SystemStrings.October, SystemStrings.November, SystemStrings.December
            };

            // Applies the app's layout and text direction to every label, layout, picker and
            // switch on the page.
            PublicMethodsAccess.BuildLayoutAndTextAligmentDirection(new List<object> { txtWakingHours, txtStartApplicationFrom, txtFrom, txtTo, txtRange, txtToday, txtTomorrow,
                allPlace, fromPlace, toPlace, todayPlace, tomorrowPlace, customPlace, timeFrom, timeTo, toggledToday, toggledTomorrow, toggledCustom, pickerMonth, pickerDay });

            btnNext.TextColor = PublicDataAccess.FontColor;
        }

        /// <summary>
        /// Only switching on has an effect. Switching another toggle off fires its handler with
        /// IsToggled false, which does nothing, so the handlers do not loop.
        /// </summary>
        void toggledToday_Toggled(object sender, ToggledEventArgs e)
        {
            if (toggledToday.IsToggled)
            {
                toggledTomorrow.IsToggled = false;
                toggledCustom.IsToggled = false;
            }
        }

        void toggledTomorrow_Toggled(object sender, ToggledEventArgs e)
        {
            if (toggledTomorrow.IsToggled)
            {
                toggledToday.IsToggled = false;
                toggledCustom.IsToggled = false;
            }
        }

        void toggledCustom_Toggled(object sender, ToggledEventArgs e)
        {
            if (toggledCustom.IsToggled)
            {
                toggledToday.IsToggled = false;
                toggledTomorrow.IsToggled = false;
            }
        }
    }
}
