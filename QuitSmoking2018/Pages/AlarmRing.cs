/*
 * Alarm page that shows the current and next alarm times and a smoked switch. Each toggle of the
 * switch loads the program-hour record matched by the alarm id and saves the switch state to it.
 * The OK button opens the main page.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuitSmoking2018.Classes;
using QuitSmoking2018.Models;

namespace QuitSmoking2018.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlarmRing : ContentPage
    {
   
        /// <summary>
        /// Key the switch handler uses to find its program-hour record. It is set once from the
        /// constructor argument.
        /// </summary>
        public string UniqueAlarmId { get; set; }

        public AlarmRing(string currentDate, string nextDate, string uniqueAlarmId, string isSmokedText)
        {
            InitializeComponent();
            PublicMethodsAccess.SetCultureToUSEnglish();

          
                // Only iOS gets the shared background colour. Other platforms keep the page
                // default.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    this.BackgroundColor = PublicDataAccess.BackgroundColor;
                }


            UniqueAlarmId = uniqueAlarmId;

            txtAlarm.Text = QuitSmoking2018.Resources.Lang.En.SystemStrings.AlarmRing_Alarm;
            txtCigTime.Text = QuitSmoking2018.Resources.Lang.En.SystemStrings.AlarmRing_CigTime;
            btnOk.Text = QuitSmoking2018.Resources.Lang.En.SystemStrings.AlarmRing_btnOk;
            txtCurrentAlarm.Text = string.Format(QuitSmoking2018.Resources.Lang.En.SystemStrings.AlarmRing_AlarmIndex, currentDate);
            txtNextAlarm.Text =string.Format(QuitSmoking2018.Resources.Lang.En.SystemStrings.AlarmRing_NextAlarmAt,nextDate);

            txtIsSmokedText.Text = isSmokedText;
           

            // The four labels and the switch get their layout and text direction set in one call.
            PublicMethodsAccess.BuildLayoutAndTextAligmentDirection(new List<object> { txtAlarm, txtCigTime ,txtCurrentAlarm, txtNextAlarm, txtIsSmokedText, toggledIsSmoked});

            imageLogo.Source = ImageSource.FromResource("QuitSmoking2018.Resources.Images.alarmImage.png");
            btnOk.TextColor = PublicDataAccess.FontColor;

        }

        async void OnOK(object sender, EventArgs e)
        {
            // This pushes a new MainPage rather than popping, so this page stays on the stack
            // beneath it.
            await Navigation.PushAsync(new MainPage());
        }

        async void Switch_Toggled(object sender, ToggledEventArgs e)
        {
           
            var programHour = await App.Database.GetProgramHourByUniqueAlarmId(UniqueAlarmId);
            // The record's IsChecked follows every toggle, on or off.
            programHour.IsChecked = toggledIsSmoked.IsToggled;
            // The update takes a list, so the single record is wrapped in one.
            await App.Database.UpdateProgramHour(new List<ProgramHour> { programHour });
        }
    }
}
