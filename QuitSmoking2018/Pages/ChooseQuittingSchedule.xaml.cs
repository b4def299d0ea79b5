/*
 * Lets the user pick one of four quitting schedules with switches, checks a custom day count,
 * saves the choice on the shared PublicDataAccess.mainProgram and then opens the WakingHours page.
 * The constructor sets the text, applies the iOS background colour and sets up the ad banner. The
 * Toggled handlers switch off the other options whenever one is turned on, and show the
 * custom-days panel only for the custom option. OnNext reads the switches in a fixed order to
 * decide what to store.
 */
using System;
using System.Collections.Generic;
using QuitSmoking2018.Classes;
using QuitSmoking2018.Models;
using QuitSmoking2018.Resources.Lang.En;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuitSmoking2018.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChooseQuittingSchedule
    {
        /// <summary>
        /// Any exception here is logged and then swallowed, so the page is still created, perhaps
        /// partly set up. The custom panel starts hidden whatever the switches show.
        /// </summary>
        public ChooseQuittingSchedule()
        {
            try
            {
                InitializeComponent();

                PublicMethodsAccess.SetCultureToUSEnglish();

                BuildText();

                if (Device.RuntimePlatform == Device.iOS)
                {
                    BackgroundColor = PublicDataAccess.BackgroundColor;
                    txtCustomDays.BackgroundColor = PublicDataAccess.BackgroundColor;
                }

                adPage.AdUnitId = PublicAdsIds.ChooseQuittingSchedule;


                // The ad unit id is assigned before this check, so a disabled ad keeps its id and
                // is only hidden.
                if (PublicDataAccess.DisableAds)
                {
                    adPage.IsVisible = false;
                }

                pnlCustom.IsVisible = false;
            }
            catch (Exception ex)
            {
               App.LogError(ex).Wait();
            }
        }

        void OnShared(object sender, EventArgs e)
        {
            // Sharing is handled by whichever platform implementation of ICustomActions is
            // registered with DependencyService.
            DependencyService.Get<ICustomActions>().ShareThisApp();
        }

        async void OnNext(object s, EventArgs e)
        {

            try
            {
                // Disabling Next blocks repeated taps while alerts or navigation are awaited.
                // Every early return below turns it back on.
                btnNext.IsEnabled = false;

                // The switches are checked in the order normal, hard, extreme, custom, and the
                // first one that is on wins. If none is on, ProgramType keeps its earlier value
                // and navigation still goes ahead.
                if (toggledNormal.IsToggled)
                {
                    PublicDataAccess.mainProgram.ProgramType = (int)MainProgram.ProgramTypes.Days30;
                }
                else
                {
                    if (toggledHard.IsToggled)
                    {
                        PublicDataAccess.mainProgram.ProgramType = (int)MainProgram.ProgramTypes.Days20;
                    }
                    else
                    {
                        if (toggledExtreme.IsToggled)
                        {
                            PublicDataAccess.mainProgram.ProgramType = (int)MainProgram.ProgramTypes.Days10;
                        }
                        else
                        {
                            if (toggledCustom.IsToggled)
                            {

                                if (string.IsNullOrEmpty(txtCustomDays.Text))
                                {
                                    await DisplayAlert(SystemStrings.ChooseQuittingSchedule_Error, SystemStrings.ChooseQuittingSchedule_ErrorMsg1, SystemStrings.ChooseQuittingSchedule_Ok);

                                    btnNext.IsEnabled = true;
                                    return;
                                }
                                try
                                {
                                    // Convert.ToInt32 throws for non-numeric text or values
                                    // outside the int range. The catch below handles both by
                                    // writing "900" into the box, so "abc" becomes "900".
                                    int customDays = Convert.ToInt32(txtCustomDays.Text);

                                    if (customDays <= 0)
                                    {
                                        await DisplayAlert(SystemStrings.ChooseQuittingSchedule_Error, SystemStrings.ChooseQuittingSchedule_ErrorMsg2, SystemStrings.ChooseQuittingSchedule_Ok);
                                        btnNext.IsEnabled = true;
                                        return;
                                    }

                                    // Values over 900 are clamped in the box but not saved, so the
                                    // user must tap Next again. For example, 1200 becomes "900"
                                    // and the second tap stores 900.
                                    if (customDays > 900)
                                    {
                                        txtCustomDays.Text = "900";
                                        btnNext.IsEnabled = true;
                                        return;
                                    }

                                    PublicDataAccess.mainProgram.ProgramType = (int)MainProgram.ProgramTypes.Custom;

                                    // ProgramTypeCustomDays is written only on the custom path.
                                    // The preset paths leave any earlier custom value in place.
                                    PublicDataAccess.mainProgram.ProgramTypeCustomDays = customDays;
                                }
                                catch (Exception)
                                {
                                    txtCustomDays.Text = "900";
                                    btnNext.IsEnabled = true;
                                    return;
                                }
                            }
                        }
                    }
                }

                // The button is turned back on after the push returns, and also after an exception
                // has been logged.
                await Navigation.PushAsync(new WakingHours());
            }
            catch (Exception ex)
            {
               await App.LogError(ex);
            }

            btnNext.IsEnabled = true;
        }


        /// <summary>
        /// Loads the localized strings into the page controls.
        /// </summary>
        void BuildText() {
            this.btnNext.Text = SystemStrings.ButtonNext;
            this.btnCustom.Text = SystemStrings.ChooseQuittingSchedule_Custom;
            this.txtTooltip.Text = SystemStrings.ShareButton;

            this.txtchooseQuitting.Text = SystemStrings.ChooseQuittingSchedule_Title;
            this.btnNormal.Text = SystemStrings.ChooseQuittingSchedule_Normal;
            this.btnHard.Text = SystemStrings.ChooseQuittingSchedule_Hard;
            this.btnExtreme.Text = SystemStrings.ChooseQuittingSchedule_Extreme;

            // Passes the headings, switches, containers and entry so their layout and text
            // alignment direction can be set in one call.
            PublicMethodsAccess.BuildLayoutAndTextAligmentDirection(new List<object>{ txtchooseQuitting, btnNormal, btnHard,btnExtreme, btnCustom,allPlace, toggledNormal, toggledHard,toggledExtreme,toggledCustom,normalPlace,hardPlace,extremePlace,customPlace,txtCustomDays });

            this.btnNext.TextColor = PublicDataAccess.FontColor;
        }

        /// <summary>
        /// Turning a switch on sets the others to off, which raises their Toggled handlers. Those
        /// handlers do nothing while off, except the custom one, which hides its panel. Turning a
        /// switch off here changes nothing else, so it is possible to have no switch on.
        /// </summary>
        void toggledNormal_Toggled(object sender, ToggledEventArgs e)
        {
            if (toggledNormal.IsToggled) {
                toggledCustom.IsToggled = false;
                toggledExtreme.IsToggled = false;
                toggledHard.IsToggled = false;
                pnlCustom.IsVisible = false;
            }
        }

        void toggledHard_Toggled(object sender, ToggledEventArgs e)
        {
            if (toggledHard.IsToggled) {
                toggledCustom.IsToggled = false;
                toggledExtreme.IsToggled = false;
                toggledNormal.IsToggled = false;
                pnlCustom.IsVisible = false;
            }
        }

        void toggledExtreme_Toggled(object sender, ToggledEventArgs e)
        {
            if (toggledExtreme.IsToggled) {
                toggledCustom.IsToggled = false;
                toggledHard.IsToggled = false;
                toggledNormal.IsToggled = false;
                pnlCustom.IsVisible = false;
            }
        }

        /// <summary>
        /// Shows the custom-days panel and focuses its entry so the user can type a count.
        /// Switching custom off hides the panel again.
        /// </summary>
        void toggledCustom_Toggled(object sender, ToggledEventArgs e)
        {
            if (toggledCustom.IsToggled)
            {
                toggledNormal.IsToggled = false;
                toggledHard.IsToggled = false;
                toggledExtreme.IsToggled = false;
                pnlCustom.IsVisible = true;
                txtCustomDays.Focus();
            }
            else {
                pnlCustom.IsVisible = false;
            }
        }


    }
}
