/*
 * Lets the user choose how the quit program alerts them (no alarm, a notification or an alarm box
 * with a chosen sound) and whether the alarm rings after one cigarette or after two. The toggle
 * handlers make each group of switches act like radio buttons: turning one on switches its
 * siblings off and shows or hides the matching option panels. OnSave copies the switch states into
 * PublicDataAccess.mainProgram and awaits BuildProgram through Task.Factory.StartNew. Only if that
 * finishes without fault does it replace the app's main page with a new navigation page.
 * BuildProgram sets a start date and saves and builds the program only while mainProgram has no
 * positive Id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Xml.Serialization;
using QuitSmoking2018.Classes;
using QuitSmoking2018.Models;
using QuitSmoking2018.Resources.Lang.En;
using Xamarin.Forms.Xaml;
using System.Globalization;
namespace QuitSmoking2018.Pages
{
	[XamlCompilationAttribute(XamlCompilationOptions.Compile)]
	public partial class AlarmOptions : ContentPage
	{
		public AlarmOptions()
		{
			try
			{
				// BuildText and the visibility changes below write to XAML-named controls, so they
				// must run after InitializeComponent.
				InitializeComponent();

				PublicMethodsAccess.SetCultureToUSEnglish();
				// Only the first three alarm box panels are hidden here; switcher_toggledAlarmBox
				// shows all five once that option is turned on.
				alarmbox1.IsVisible = false;
				alarmbox2.IsVisible = false;
				alarmbox3.IsVisible = false;

				if (Device.RuntimePlatform == Device.iOS)
				{
					this.BackgroundColor = PublicDataAccess.BackgroundColor;

				}

				BuildText();


				// On iOS and on Android 10 or higher, layout3 and the notification panels are
				// hidden, so the notification choice is not offered there.
				if (Device.RuntimePlatform == Device.iOS)
				{
					layout3.IsVisible = false;
					alarmboxNotification.IsVisible = false;
					alarmboxNotificationOptions.IsVisible = false;
				}
				else if (DependencyService.Get<ICustomActions>().IsAndroidVersion_10_Or_Higher())
				{
					layout3.IsVisible = false;
					alarmboxNotification.IsVisible = false;
					alarmboxNotificationOptions.IsVisible = false;
				}


				adPage.AdUnitId = PublicAdsIds.AlarmOptions;
				if (PublicDataAccess.DisableAds)
				{
					adPage.IsVisible = false;
				}

			}
			catch (Exception ex)
			{
				// Wait blocks the constructor until the error is logged, and the exception is
				// swallowed so the page is still created.
				App.LogError(ex).Wait();
			}
		}
		/// <summary>
		/// Only turning the switch on has an effect, so the user can end with all three alarm
		/// switches off; OnSave then falls through to NoAlarm.
		/// </summary>
		private void switcher_toggledNoAlarm(object sender, ToggledEventArgs e)
		{

			if (toggledNoAlarm.IsToggled)
			{
				// Switching a sibling off raises its Toggled event, and that handler runs its own
				// else branch to hide its panels as well.
				toggledAlarmNotification.IsToggled = false;
				toggledAlarmBox.IsToggled = false;
				alarmbox1.IsVisible = false;
				alarmbox2.IsVisible = false;
				alarmbox3.IsVisible = false;
				alarmbox4.IsVisible = false;
				alarmbox5.IsVisible = false;
				alarmboxNotification.IsVisible = false;
				alarmboxNotificationOptions.IsVisible = false;
				alarmboxNotification2.IsVisible = false;
			}
		}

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

				// Notification options are shown only on Android, and alarmboxNotification2 only
				// below Android 10.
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
		/// The sound switches form one group, and each preview number matches the value OnSave
		/// stores in AlarmSound: 1 default, 2 and 3; noTone plays nothing and is saved as 4.
		/// </summary>
		private void switcher_toggledSoundDefault(object sender, ToggledEventArgs e)
		{
			if (defaultToggledSound.IsToggled)
			{
				DependencyService.Get<IAudio>().PlayMp3File("1");
				alarmSound1.IsToggled = false;
				alarmSound2.IsToggled = false;
				noTone.IsToggled = false;

			}
		}
		private void switcher_toggledSoundAlarm1(object sender, ToggledEventArgs e)
		{
			if (alarmSound1.IsToggled)
			{
				DependencyService.Get<IAudio>().PlayMp3File("2");
				defaultToggledSound.IsToggled = false;
				alarmSound2.IsToggled = false;
				noTone.IsToggled = false;

			}
		}
		private void switcher_toggledSoundAlarm2(object sender, ToggledEventArgs e)
		{

			if (alarmSound2.IsToggled)
			{
				DependencyService.Get<IAudio>().PlayMp3File("3");
				defaultToggledSound.IsToggled = false;
				alarmSound1.IsToggled = false;
				noTone.IsToggled = false;

			}
		}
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
		/// Only the "one" switch is saved, so having both switches off saves the same false value
		/// as choosing "two".
		/// </summary>
		private void switcher_toggledAlarmTimeNumCigg1(object sender, ToggledEventArgs e)
		{

			if (toggledAlarmTimeNumCiggOne.IsToggled)
				toggledAlarmTimeNumCiggTwo.IsToggled = false;
		}
		private void switcher_toggledAlarmTimeNumCigg2(object sender, ToggledEventArgs e)
		{

			if (toggledAlarmTimeNumCiggTwo.IsToggled)
				toggledAlarmTimeNumCiggOne.IsToggled = false;
		}

		async void OnSave(object sender, EventArgs e)
		{
			try
			{
				// The spinner runs and the button stays disabled until the page is replaced or an
				// error re-enables it, which blocks a second save while one is running.
				indicatorLoading.IsRunning = true;
				btnSave.IsEnabled = false;
				// If both switches were somehow on, notification wins, because it is checked
				// first.
				if (toggledAlarmNotification.IsToggled)
				{
					PublicDataAccess.mainProgram.NotificationType = (int)NotificationTypeEnum.Clock;
					PublicDataAccess.mainProgram.IsNotificationTypeVibration = toggledIsNotificationTypeVibration.IsToggled;
					PublicDataAccess.mainProgram.IsNotificationTypeSound = toggledIsNotificationTypeSound.IsToggled;
				}
				else if (toggledAlarmBox.IsToggled)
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
						// Reached for noTone and also when no sound switch is on, so both cases
						// save 4.
						PublicDataAccess.mainProgram.AlarmSound = 4;
					}
				}
				else
				{
					PublicDataAccess.mainProgram.NotificationType = (int)NotificationTypeEnum.NoAlarm;
				}

				// Saved whatever notification type was chosen.
				PublicDataAccess.mainProgram.IsAlarmRingSmokeOneCigarette = toggledAlarmTimeNumCiggOne.IsToggled;

				// Unwrap makes the awaited task finish when BuildProgram itself finishes, not when
				// it has merely started. OnlyOnRanToCompletion skips the page swap if BuildProgram
				// fails. The continuation is then cancelled, so awaiting it throws
				// TaskCanceledException into the catch below.
				await Task.Factory.StartNew(async () =>
				{
					await BuildProgram();


				}).Unwrap().ContinueWith((task) =>
				{


					// FromCurrentSynchronizationContext runs this continuation on the UI context,
					// which is needed to replace MainPage; on iOS the bar and page backgrounds are
					// also tinted.
					if (Device.RuntimePlatform == Device.iOS)
					{
						Xamarin.Forms.Application.Current.MainPage = new NavigationPage(new MainPage())
						{
							BarBackgroundColor = PublicDataAccess.BackgroundColor,
						};
						Application.Current.MainPage.BackgroundColor = PublicDataAccess.BackgroundColor;

					}
					else
					{
						Xamarin.Forms.Application.Current.MainPage = new NavigationPage(new MainPage());
					}

				}, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());
			}
			catch (Exception ex)
			{
				// Re-enabling the controls here lets the user retry after any failure, including a
				// failed BuildProgram.
				await App.LogError(ex);
				indicatorLoading.IsRunning = false;
				btnSave.IsEnabled = true;
			}

		}
		void OnShared(object sender, EventArgs e)
		{
			DependencyService.Get<ICustomActions>().ShareThisApp();

		}
		/// <summary>
		/// Fills every label from SystemStrings, then passes the listed labels, layouts and
		/// switches to BuildLayoutAndTextAligmentDirection.
		/// </summary>
		void BuildText()
		{
			txtTooltip.Text = SystemStrings.ShareButton;

			txtCigaretteTimeAlarm.Text = SystemStrings.AlarmOptions_Title;
			txtNoAlarm.Text = SystemStrings.AlarmOptions_NoAlarm;
			txtAlarmNotif.Text = SystemStrings.AlarmOptions_AlarmNotification;
			txtAlarmbox.Text = SystemStrings.AlarmOptions_AlarmBox;
			txtSound1.Text = SystemStrings.AlarmOptions_Sound1;
			txtSound2.Text = SystemStrings.AlarmOptions_Sound2;
			txtSound3.Text = SystemStrings.AlarmOptions_Sound3;
			txtNoTone.Text = SystemStrings.AlarmOptions_NoSound;
			btnSave.Text = SystemStrings.AlarmOptions_BtnSave;
			lblAlarmBoxVibration.Text = SystemStrings.AlarmOptions_AlarmBoxVibration;
			txtNotificationVibration.Text = SystemStrings.AlarmOptions_NotificationVibration;
			txtNotificationSound.Text = SystemStrings.AlarmOptions_NotificationSound;

			lblAlarmTimeNumCigg.Text = SystemStrings.WakingHours_AlarmTimeNumCigg;
			lblAlarmTimeNumCiggOne.Text = SystemStrings.WakingHours_AlarmTimeNumCiggOne;
			lblAlarmTimeNumCiggTwo.Text = SystemStrings.WakingHours_AlarmTimeNumCiggTwo;

			PublicMethodsAccess.BuildLayoutAndTextAligmentDirection(new List<object>() { txtCigaretteTimeAlarm, txtNoAlarm, txtAlarmNotif, lblAlarmBoxVibration, txtSound2,txtNotificationSound,txtNotificationVibration,
				layout1, layout2, layout3, alarmbox3, alarmbox2, alarmbox4, alarmbox5, toggledNoAlarm, toggledAlarmNotification,alarmboxNotificationOptions,toggledIsNotificationTypeVibration,toggledIsNotificationTypeSound,
				txtAlarmbox, toggledAlarmBox, txtSound1, defaultToggledSound, alarmSound1,  txtSound3, alarmSound2, txtNoTone, noTone,toggledIsAlarmBoxVibration,
				AllPage,
				AlarmTimeNumCigg1,lblAlarmTimeNumCigg,
				AlarmTimeNumCigg2,lblAlarmTimeNumCiggOne,toggledAlarmTimeNumCiggOne,
				AlarmTimeNumCigg3,lblAlarmTimeNumCiggTwo,toggledAlarmTimeNumCiggTwo,
			});

			btnSave.TextColor = PublicDataAccess.FontColor;
		}
		/// <summary>
		/// Does nothing when mainProgram already has a positive Id, so only a program that has not
		/// been saved yet gets a start date and is built.
		/// </summary>
		public async Task BuildProgram()
		{

			if (PublicDataAccess.mainProgram.Id <= 0)
			{
				try
				{
					//set the cultureinfo to the date and time user engine
					CultureInfo cinfo = CultureInfo.GetCultureInfo(PublicMethodsAccess.GetDateTimeCultureString());
					// Year, month and day are formatted in the user's date culture, and
					// ToEnglishNumber turns the result back into integers for a Gregorian midnight
					// date.
					if (PublicDataAccess.mainProgram.IsStartFromToday)
					{
						//today
						PublicDataAccess.mainProgram.ProgramStartAt = new DateTime(ExtnestionGeneric.ToEnglishNumber(DateTime.Now.Year.ToString(cinfo)), ExtnestionGeneric.ToEnglishNumber(DateTime.Now.Month.ToString(cinfo)),
							ExtnestionGeneric.ToEnglishNumber(DateTime.Now.Day.ToString(cinfo)), 0, 0, 0, new GregorianCalendar(GregorianCalendarTypes.USEnglish));
					}
					else if (PublicDataAccess.mainProgram.IsCustomStartFrom)
					{

						// Uses the current year with the stored month and day. An impossible day,
						// such as 31 in a 30-day month or 29 February in a non-leap year, makes
						// the DateTime constructor throw; the catch below logs and rethrows it.
						DateTime date = new DateTime(ExtnestionGeneric.ToEnglishNumber(DateTime.Now.Year.ToString(cinfo)), PublicDataAccess.mainProgram.CustomStartFromMonth,
							PublicDataAccess.mainProgram.CustomStartFromDay, new GregorianCalendar(GregorianCalendarTypes.USEnglish));

						PublicDataAccess.mainProgram.ProgramStartAt = date;

					}
					else
					{
						//tommorow

						PublicDataAccess.mainProgram.ProgramStartAt = new DateTime(ExtnestionGeneric.ToEnglishNumber(DateTime.Now.Year.ToString(cinfo)),
							ExtnestionGeneric.ToEnglishNumber(DateTime.Now.Month.ToString(cinfo)),
							ExtnestionGeneric.ToEnglishNumber(DateTime.Now.Day.ToString(cinfo)), 0, 0, 0, new GregorianCalendar(GregorianCalendarTypes.USEnglish)).AddDays(1);
					}

					// These three awaited steps run in order, and a failure in one skips the ones
					// after it.
					await App.Database.SaveMainProgramAsync(PublicDataAccess.mainProgram);
					await App.Database.ResetPublicData();
					await App.Database.BuildApplicationProgram();
				}
				catch (Exception ex)
				{
					await App.LogError(ex);
					// Rethrowing faults the task that OnSave awaits, so navigation is skipped and
					// the save button comes back.
					throw;
				}
			}



		}
	}
}
