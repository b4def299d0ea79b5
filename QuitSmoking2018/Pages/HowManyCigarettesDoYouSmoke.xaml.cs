/*
 * Onboarding page that asks how many cigarettes the user smokes per day. The constructor sets the
 * culture, fills in localized text, applies the iOS background colour and sets up the ad banner.
 * OnNext checks that the entry is a whole number from 1 to 91, saves it on the shared program
 * object and opens the quitting-schedule page. Invalid input shows an alert and turns the button
 * back on.
 */
using System;
using System.Collections.Generic;
using QuitSmoking2018.Classes;
using QuitSmoking2018.Resources.Lang.En;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuitSmoking2018.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HowManyCigarettesDoYouSmoke : ContentPage
    {
        public HowManyCigarettesDoYouSmoke()
        {
            try
            {
                InitializeComponent();

                PublicMethodsAccess.SetCultureToUSEnglish();

                BuildText();

                if (Device.RuntimePlatform == Device.iOS)
                {
                    this.numberOfCigPerDay.BackgroundColor = PublicDataAccess.BackgroundColor;
                    this.BackgroundColor = PublicDataAccess.BackgroundColor;
                }

                adPage.AdUnitId = PublicAdsIds.HowManyCigarettesDoYouSmoke;

                if (PublicDataAccess.DisableAds)
                {
                    adPage.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                // A constructor cannot await, so the log task is waited on synchronously.
                App.LogError(ex).Wait();
            }
        }
        
        private async void OnNext(object sender, EventArgs e)
        {
            try
            {
                // Turning the button off stops repeated taps from starting a second check or
                // navigation while an alert or PushAsync is awaited. Every early return turns it
                // back on.
                btnNext.IsEnabled = false;

                if (string.IsNullOrEmpty(numberOfCigPerDay.Text))
                {
                    await DisplayAlert(SystemStrings.ChooseQuittingSchedule_Error,
                                            SystemStrings.ChooseQuittingSchedule_ErrorMsg2,
                                            SystemStrings.ChooseQuittingSchedule_Ok);
                    btnNext.IsEnabled = true
                        ;
                    return;
                }

                try
                {
                    // Convert.ToInt32 throws on text such as "abc" or on values beyond int range.
                    // The inner catch turns that into the same alert as empty input.
                    var numberOfCigarettesPerDay = Convert.ToInt32(numberOfCigPerDay.Text);

                    // The accepted range is 1 through 91. For example, "0" and "92" both show the
                    // range alert.
                    if (numberOfCigarettesPerDay > 91 || numberOfCigarettesPerDay <= 0)
                    {
                        await DisplayAlert(SystemStrings.ChooseQuittingSchedule_Error,
                                           SystemStrings.HowManyCigarettesDoYouSmoke_ErrorNum,
                                           SystemStrings.ChooseQuittingSchedule_Ok);

                        btnNext.IsEnabled = true;

                        return;
                    }

                    // The text is parsed a second time here, and it has already passed the range
                    // check.
                    PublicDataAccess.mainProgram.SmokePerDay = Convert.ToInt32(numberOfCigPerDay.Text);

                    await Navigation.PushAsync(new ChooseQuittingSchedule());
                }
                catch
                {
                    // This catch also handles a failure thrown by PushAsync, so a navigation error
                    // shows the input alert rather than being logged.
                    await DisplayAlert(SystemStrings.ChooseQuittingSchedule_Error,
                        SystemStrings.ChooseQuittingSchedule_ErrorMsg2,
                        SystemStrings.ChooseQuittingSchedule_Ok);
                    btnNext.IsEnabled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                await App.LogError(ex);
            }

            // This is reached after a successful push or a logged error, so the button works again
            // when the user comes back to this page.
            btnNext.IsEnabled = true;
        }

        private void OnShared(object sender, EventArgs e)
        {
            // DependencyService supplies the platform's registered ICustomActions implementation.
            DependencyService.Get<ICustomActions>().ShareThisApp();
        }


        private void BuildText()
        {
            btnNext.Text = SystemStrings.ButtonNext;
            this.txtTooltip.Text = SystemStrings.ShareButton;

            this.txtHowMany.Text = SystemStrings.HowManyCigarettesDoYouSmoke_Desc;

            PublicMethodsAccess.BuildLayoutAndTextAligmentDirection(new List<object>()
            {
                txtHowMany,
                numberOfCigPerDay,
                howManyPlaceHolder
            });

            txtHowMany.HorizontalOptions = LayoutOptions.FillAndExpand;
            btnNext.TextColor = PublicDataAccess.FontColor;

        }
    }
}
