/*
 * Lets the user choose how alarms are delivered (no alarm, a notification, or an alarm box with a
 * chosen sound) and offers reset, share and rate actions. The constructor copies the stored
 * settings from PublicDataAccess.mainProgram into switches. The switches' Toggled handlers keep
 * each group of switches mutually exclusive and show or hide the matching option panels. Nothing
 * is written back while the page is open. OnDisappearing copies the switch states into mainProgram
 * through SetNewAlarm and saves them to App.Database, unless the page is being left through
 * Cancel, a reset, or share/rate, each of which sets a flag beforehand.
 */
using Plugin.InAppBilling.Abstractions;
using Plugin.InAppBilling;
using System;
using System.Threading.Tasks;
using QuitSmoking2018.Classes;
using System.Collections.Generic;
using System.Linq;
using QuitSmoking2018.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuitSmoking2018.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OptionsPagexaml : ContentPage
    {
        #region Fields

        /// <summary>
        /// True only while the constructor restores stored settings, so the sound handlers skip the
        /// preview for the switch the constructor turns on.
        /// </summary>
        bool IsFirstTime { get; set; }
        /// <summary>
        /// Set by Cancel before navigating so OnDisappearing discards the changes; OnDisappearing
        /// clears it again afterwards.
        /// </summary>
        public bool IsCancelClicked { get; set; }
        /// <summary>
        /// Set after a confirmed reset so OnDisappearing does not save the blank program; nothing
        /// on this page clears it.
        /// </summary>
        public bool IsResetApplication { get; set; }
        /// <summary>
        /// Set by share and rate, whose external screens make this page disappear; OnDisappearing
        /// then neither saves nor shows the loader, and clears the flag.
        /// </summary>
        public bool IsShareOrRateClicked { get; set; }

        #endregion

        #region Constructors

        public OptionsPagexaml()
        {
            InitializeComponent();
            PublicMethodsAccess.SetCultureToUSEnglish();

            try
            {

                // Must be set before the switches below change, because setting IsToggled raises
                // the Toggled handlers further down, which test this flag.
                IsFirstTime = true;

                if (Device.RuntimePlatform == Device.iOS)
                {
                    BackgroundColor = PublicDataAccess.BackgroundColor;
                }

                // NotificationType is stored as an int and compared with enum casts. Any other
                // value leaves every mode switch off, and saving unchanged then writes NoAlarm
                // (see SetNewAlarm).
                switch (PublicDataAccess.mainProgram.NotificationType)
                {
                    case (int)NotificationTypeEnum.NoAlarm:
                        toggledNoAlarm.IsToggled = true;
                        break;
                    case (int)NotificationTypeEnum.Clock:
                        toggledAlarmNotification.IsToggled = true;

                        toggledIsNotificationTypeVibration.IsToggled = PublicDataAccess.mainProgram.IsNotificationTypeVibration;
                        toggledIsNotificationTypeSound.IsToggled = PublicDataAccess.mainProgram.IsNotificationTypeSound;
                        break;
                    case (int)NotificationTypeEnum.AlarmBox:
                        toggledAlarmBox.IsToggled = true;

                        // Maps AlarmSound 1 to 4 onto the four sound switches, the same mapping
                        // SetNewAlarm writes back. A value outside 1 to 4 leaves all four off, and
                        // a later save stores 4.
                        switch (PublicDataAccess.mainProgram.AlarmSound)
                        {
                            case 1:
                                defaultToggledSound.IsToggled = true;
                                break;

                            case 2:
                                alarmSound1.IsToggled = true;
                                break;

                            case 3:
                                alarmSound2.IsToggled = true;
                                break;

                            case 4:
                                noTone.IsToggled = true;
                                break;
                        }

                        toggledIsAlarmBoxVibration.IsToggled = PublicDataAccess.mainProgram.IsNotificationTypeBoxVibration;
                        break;

                }

                // Cleared here as well because the sound handlers only clear it when a sound
                // switch was turned on. If it stayed true, the user's first sound pick would play
                // no preview.
                IsFirstTime = false;

                // Runs after the switches are set, so it does not depend on which option panels
                // the handlers made visible.
                BuildText();

                // box3 is hidden on iOS, and on Android only when the device reports version 10 or
                // higher.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    box3.IsVisible = false;
                }
                else
                {

                    if (DependencyService.Get<ICustomActions>().IsAndroidVersion_10_Or_Higher())
                    {
                        box3.IsVisible = false;
                    }

                }

                adOptions.AdUnitId = PublicAdsIds.OptionsPagexaml;

                if (PublicDataAccess.DisableAds)
                    adOptions.IsVisible = false;

            }

            catch (Exception ex)
            {
                // A constructor cannot await, so it blocks until the error is logged; the page
                // still opens with whatever was set before the exception.
                App.LogError(ex).Wait();
            }

        }

        #endregion

        #region Events / Methods Functions

        /// <summary>
        /// Fills every label and button from the English SystemStrings resources, then passes those
        /// controls to PublicMethodsAccess.BuildLayoutAndTextAligmentDirection.
        /// </summary>
        private void BuildText()
        {

            lblAlarmBoxVibration.Text = QuitSmoking2018.Resources.Lang.En.SystemStrings.AlarmOptions_AlarmBoxVibration;
            txtNotificationVibration.Text = QuitSmoking2018.Resources.Lang.En.SystemStrings.AlarmOptions_NotificationVibration;
            txtNotificationSound.Text = QuitSmoking2018.Resources.Lang.En.SystemStrings.AlarmOptions_NotificationSound;
            btnHeaderCancel.Text = QuitSmoking2018.Resources.Lang.En.SystemStrings.OptionsPagexaml_BtnCancel;
            btnHeaderSave.Text = QuitSmoking2018.Resources.Lang.En.SystemStrings.OptionsPagexaml_BtnSave;
            BtnResetApp.Text = QuitSmoking2018.Resources.Lang.En.SystemStrings.OptionsPagexaml_ResetApplication;
            BtnShareThisApp.Text = QuitSmoking2018.Resources.Lang.En.SystemStrings.OptionsPagexaml_SHAREThisApp;
            BtnRateThisApp.Text = QuitSmoking2018.Resources.Lang.En.SystemStrings.OptionsPagexaml_RAteThis;
            txtOptions.Text = QuitSmoking2018.Resources.Lang.En.SystemStrings.OptionsPagexaml_Options;
            txtAlarm.Text = QuitSmoking2018.Resources.Lang.En.SystemStrings.OptionsPagexaml_Alarm;
            txtNoAlarm.Text = QuitSmoking2018.Resources.Lang.En.SystemStrings.AlarmOptions_NoAlarm;
            txtAlarmNotification.Text = QuitSmoking2018.Resources.Lang.En.SystemStrings.AlarmOptions_AlarmNotification;
            txtAlarmBox.Text = QuitSmoking2018.Resources.Lang.En.SystemStrings.AlarmOptions_AlarmBox;
            txtSound1.Text = QuitSmoking2018.Resources.Lang.En.SystemStrings.AlarmOptions_Sound1;
            txtSound2.Text = QuitSmoking2018.Resources.Lang.En.SystemStrings.AlarmOptions_Sound2;
            txtSound3.Text = QuitSmoking2018.Resources.Lang.En.SystemStrings.AlarmOptions_Sound3;
            txtNoTone.Text = QuitSmoking2018.Resources.Lang.En.SystemStrings.AlarmOptions_NoSound;

            // Only the controls in this list are passed on; a new label or panel must be added
            // here to receive the same handling.
            PublicMethodsAccess.BuildLayoutAndTextAligmentDirection(new List<object> { txtOptions, txtAlarm, txtNoAlarm, txtAlarmNotification, txtAlarmBox, txtSound1, txtSound2, txtSound3, txtNoTone, alarmbox3, alarmbox2, box3, box2, box1, alarmboxNotificationOptions, toggledIsNotificationTypeVibration, txtNotificationVibration, txtNotificationSound, toggledIsNotificationTypeSound, alarmbox5, lblAlarmBoxVibration, toggledIsAlarmBoxVibration });

            BtnResetApp.TextColor = PublicDataAccess.FontColor;
            BtnShareThisApp.TextColor = PublicDataAccess.FontColor;
            BtnRateThisApp.TextColor = PublicDataAccess.FontColor;

        }

        /// <summary>
        /// The three mode switches behave as a radio group: turning one on turns the other two off.
        /// Turning one off does nothing, so all three can end up off, which SetNewAlarm saves as
        /// NoAlarm.
        /// </summary>
        void switcher_toggledNoAlarm(object sender, ToggledEventArgs e)
        {
            if (toggledNoAlarm.IsToggled)
            {
                toggledAlarmNotification.IsToggled = false;
                toggledAlarmBox.IsToggled = false;

                alarmbox1.IsVisible = false;
                alarmbox2.IsVisible = false;
                alarmbox3.IsVisible = false;

                alarmboxNotification.IsVisible = false;
                alarmboxNotificationOptions.IsVisible = false;
                alarmboxNotification2.IsVisible = false;
            }
        }

        /// <summary>
        /// The notification option panels appear only on Android, and alarmboxNotification2 only
        /// below Android 10. Turning the switch off hides all three panels.
        /// </summary>
        private void switcher_toggledAlarmNotification(object sender, ToggledEventArgs e)
        {
            if (toggledAlarmNotification.IsToggled)
            {
                toggledNoAlarm.IsToggled = false;
                toggledAlarmBox.IsToggled = false;
                alarmbox1.IsVisible = false;
                alarmbox2.IsVisible = false;
                alarmbox3.IsVisible = false;
                alarmbox4.IsVisible = false;
                alarmbox5.IsVisible = false;

                if (Device.RuntimePlatform == Device.Android)
                {
                    alarmboxNotification.IsVisible = true;
                    alarmboxNotificationOptions.IsVisible = true;

                    if (!DependencyService.Get<ICustomActions>().IsAndroidVersion_10_Or_Higher())
                    {
                        alarmboxNotification2.IsVisible = true;

                    }

                }
            }
            else
            {
                alarmboxNotification.IsVisible = false;
                alarmboxNotificationOptions.IsVisible = false;
                alarmboxNotification2.IsVisible = false;
            }
        }

        /// <summary>
        /// Shows the five alarm-box panels (sound choices and box vibration) and hides the
        /// notification panels; turning the switch off hides the five again.
        /// </summary>
        private void switcher_toggledAlarmBox(object sender, ToggledEventArgs e)
        {
            if (toggledAlarmBox.IsToggled)
            {
                toggledNoAlarm.IsToggled = false;
                toggledAlarmNotification.IsToggled = false;

                alarmbox1.IsVisible = true;
                alarmbox2.IsVisible = true;
                alarmbox3.IsVisible = true;
                alarmbox4.IsVisible = true;
                alarmbox5.IsVisible = true;
                alarmboxNotification.IsVisible = false;
                alarmboxNotificationOptions.IsVisible = false;
                alarmboxNotification2.IsVisible = false;
            }
            else
            {
                alarmbox1.IsVisible = false;
                alarmbox2.IsVisible = false;
                alarmbox3.IsVisible = false;
                alarmbox4.IsVisible = false;
                alarmbox5.IsVisible = false;
            }
        }

        /// <summary>
        /// The three sound handlers share one pattern. Each plays its own preview unless the
        /// constructor is restoring settings, then turns the other sound switches off. Those
        /// switches' handlers re-enter but act only when switched on, so no loop forms.
        /// </summary>
        private async void switcher_toggledSoundDefault(object sender, ToggledEventArgs e)
        {
            if (defaultToggledSound.IsToggled)
            {
                if (!IsFirstTime)
                    await DependencyService.Get<IAudio>().PlayMp3File("1");
                else
                    IsFirstTime = false;

                alarmSound1.IsToggled = false;
                alarmSound2.IsToggled = false;
                noTone.IsToggled = false;
            }
        }

        private async void switcher_toggledSoundAlarm1(object sender, ToggledEventArgs e)
        {
            if (alarmSound1.IsToggled)
            {
                if (!IsFirstTime)
                    await DependencyService.Get<IAudio>().PlayMp3File("2");
                else
                    IsFirstTime = false;

                defaultToggledSound.IsToggled = false;
                alarmSound2.IsToggled = false;
                noTone.IsToggled = false;
            }

        }

        private async void switcher_toggledSoundAlarm2(object sender, ToggledEventArgs e)
        {
            if (alarmSound2.IsToggled)
            {
                if (!IsFirstTime)
                    await DependencyService.Get<IAudio>().PlayMp3File("3");
                else
                    IsFirstTime = false;

                defaultToggledSound.IsToggled = false;
                alarmSound1.IsToggled = false;
                noTone.IsToggled = false;
            }

        }

        /// <summary>
        /// Selecting no tone plays nothing and leaves IsFirstTime untouched.
        /// </summary>
        private void switcher_toggledSoundNoAlarm(object sender, ToggledEventArgs e)
        {
            if (noTone.IsToggled)
            {
                defaultToggledSound.IsToggled = false;
                alarmSound1.IsToggled = false;
                alarmSound2.IsToggled = false;
            }
        }

        /// <summary>
        /// Keeps the default behaviour. Leaving by the back button still goes through
        /// OnDisappearing, which saves when no flag is set.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }

        protected override async void OnDisappearing()
        {
            // Share and rate open an external screen, so no loader is shown for them.
            if (!IsShareOrRateClicked)
                indicatorLoading.IsVisible = true;

            // Only a plain leave (Save, back, or a declined reset) persists the choices.
            if (!IsCancelClicked && !IsResetApplication && !IsShareOrRateClicked)
            {
                // Runs on the UI thread before the background task, because it reads the switches
                // and writes their states into mainProgram, which the save then stores.
                SetNewAlarm();

                // Database work runs off the UI thread. It is awaited so the loader stays visible
                // until the save and ResetPublicData finish. Errors are logged, not rethrown.
                await Task.Run(async () =>
                {
                    try
                    {
                        await App.Database.SaveMainProgramAsync(PublicDataAccess.mainProgram);
                        await App.Database.ResetPublicData();
                    }
                    catch (Exception ex)
                    {
                        await App.LogError(ex);
                    }

                });

            }

            // IsResetApplication is not cleared here, so once a reset is confirmed this page
            // instance never saves again.
            IsShareOrRateClicked = false;
            IsCancelClicked = false;
            indicatorLoading.IsVisible = false;

            base.OnDisappearing();
        }

        /// <summary>
        /// The notification switch takes precedence over the alarm-box switch. With neither on,
        /// NoAlarm is stored. Each mode writes only its own fields, so settings of the unselected
        /// mode keep their earlier values. Example: alarm box on with no sound switch on stores
        /// AlarmSound 4 through the final else.
        /// </summary>
        private void SetNewAlarm()
        {
            if (toggledAlarmNotification.IsToggled)
            {
                PublicDataAccess.mainProgram.NotificationType = (int)NotificationTypeEnum.Clock;
                PublicDataAccess.mainProgram.IsNotificationTypeVibration = toggledIsNotificationTypeVibration.IsToggled;
                PublicDataAccess.mainProgram.IsNotificationTypeSound = toggledIsNotificationTypeSound.IsToggled;
            }
            else
            {

                if (toggledAlarmBox.IsToggled)
                {
                    PublicDataAccess.mainProgram.NotificationType = (int)NotificationTypeEnum.AlarmBox;
                    PublicDataAccess.mainProgram.IsNotificationTypeBoxVibration = toggledIsAlarmBoxVibration.IsToggled;

                    if (defaultToggledSound.IsToggled)
                    {
                        PublicDataAccess.mainProgram.AlarmSound = 1;
                    }
                    else if (alarmSound1.IsToggled)
                    {
                        PublicDataAccess.mainProgram.AlarmSound = 2;
                    }
                    else if (alarmSound2.IsToggled)
                    {
                        PublicDataAccess.mainProgram.AlarmSound = 3;
                    }
                    else
                    {
                        PublicDataAccess.mainProgram.AlarmSound = 4;
                    }
                }
                else
                {
                    PublicDataAccess.mainProgram.NotificationType = (int)NotificationTypeEnum.NoAlarm;
                }

            }
        }

        /// <summary>
        /// Only navigates. Because no flag is set, the resulting OnDisappearing performs the save.
        /// </summary>
        private async void OnSaveClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new MainPage());
        }

        /// <summary>
        /// The flag must be set before the push, since pushing triggers OnDisappearing.
        /// </summary>
        private async void OnCancelClicked(object sender, EventArgs e)
        {
            IsCancelClicked = true;
            await Navigation.PushAsync(new MainPage());
        }

        private async void OnResetClicked(object sender, EventArgs e)
        {
            // DisplayAlert returns true when the accept button (ResetYes) is chosen.
            bool IsReset = await DisplayAlert(PublicDataAccess.IsRightToLeft ? QuitSmoking2018.Resources.Lang.En.SystemStrings.OptionsPagexaml_Reset : QuitSmoking2018.Resources.Lang.En.SystemStrings.OptionsPagexaml_Reset,
                PublicDataAccess.IsRightToLeft ? QuitSmoking2018.Resources.Lang.En.SystemStrings.OptionsPagexaml_ResetConfirm : QuitSmoking2018.Resources.Lang.En.SystemStrings.OptionsPagexaml_ResetConfirm,
                PublicDataAccess.IsRightToLeft ? QuitSmoking2018.Resources.Lang.En.SystemStrings.OptionsPagexaml_ResetYes : QuitSmoking2018.Resources.Lang.En.SystemStrings.OptionsPagexaml_ResetYes,
                PublicDataAccess.IsRightToLeft ? QuitSmoking2018.Resources.Lang.En.SystemStrings.OptionsPagexaml_ResetNo : QuitSmoking2018.Resources.Lang.En.SystemStrings.OptionsPagexaml_ResetNo);

            try
            {

                if (IsReset)
                {
                    // The loader is hidden again only on failure; on success the page is left and
                    // OnDisappearing hides it.
                    indicatorLoading.IsVisible = true;

                    // Deletes the current program and then clears the whole database, both off the
                    // UI thread.
                    await Task.Run(async () =>
                    {
                        await App.Database.DeleteMainProgramAsync(PublicDataAccess.mainProgram);
                        await App.Database.ClearAllDb();
                    });

                    PublicDataAccess.mainProgram = null;

                    // Set before any navigation so that OnDisappearing does not save the fresh
                    // program over the cleared database.
                    IsResetApplication = true;

                    // A new MainProgram with Id -1 replaces the old object, so later code never
                    // meets a null mainProgram.
                    PublicDataAccess.mainProgram = new MainProgram { Id = -1 };

                    if (Device.RuntimePlatform == Device.iOS)
                        await DependencyService.Get<IAlarmHandler>().CheckAlarms();

                    // If any program rows still exist, the first becomes current and MainPage is
                    // pushed. Otherwise the whole navigation stack is replaced by a new
                    // NavigationPage rooted at Languages.
                    List<MainProgram> mainProgram = await App.Database.GetMainProgramsAsync();

                    if (mainProgram != null && mainProgram.Count() > 0)
                    {
                        PublicDataAccess.mainProgram = mainProgram[0];

                        await Navigation.PushAsync(new MainPage());
                    }
                    else
                    {
                        Application.Current.MainPage = new NavigationPage(new Languages());
                    }
                }
                else
                {
                    // A declined reset leaves the flags clear, so pushing MainPage saves the
                    // current switch states just as Save would.
                    await Navigation.PushAsync(new MainPage());
                }

            }
            catch (Exception ex)
            {
                await App.LogError(ex);
                indicatorLoading.IsVisible = false;
            }
        }

        /// <summary>
        /// Marks the disappearance as share-driven so the page keeps its unsaved choices and skips
        /// the loader.
        /// </summary>
        private void OnShared(object sender, EventArgs e)
        {
            IsShareOrRateClicked = true;
            DependencyService.Get<ICustomActions>().ShareThisApp();
        }

        /// <summary>
        /// Same handling as share: the flag stops OnDisappearing from saving while the rating
        /// screen covers the page.
        /// </summary>
        private void OnRate(object sender, EventArgs e)
        {
            IsShareOrRateClicked = true;
            DependencyService.Get<ICustomActions>().RateThisApp();
        }

        #endregion

    }
}
