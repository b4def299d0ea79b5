/*
 * Types the first-run wizard page by page through TestPhone, as a user would. It checks the screen
 * text, the static PublicDataAccess.mainProgram that each page fills, and, after Save, the rows in
 * the phone's database. Tests cover the language choice, the limits on cigarettes and custom days,
 * the exclusive schedule switches, back navigation that changes an earlier choice, waking hours
 * past midnight and the alarm options. The Android 10 test sets the static Build.VERSION.SdkInt
 * and sets it back to P in finally.
 */
using System;
using System.Linq;
using Android.OS;
using QuitSmoking2018.Classes;
using QuitSmoking2018.Data;
using QuitSmoking2018.Models;
using QuitSmoking2018.Resources.Lang.En;
using Xunit;

namespace QuitSmoking2018.Tests
{
    /// <summary>
    /// The first-run wizard, typed on the device stand-in as a new user would.
    /// </summary>
    public class WizardTests
    {
        [Fact]
        public void ChoosingALanguageStoresItAsTheOnlyRowAndOpensTheCigarettesPage()
        {
            using (var phone = new TestPhone())
            {
                // Arabic turns on right-to-left and the ar-JO culture, and the page's ad banner
                // switches to its Arabic unit.
                phone.Type("العربية");
                Assert.StartsWith("== HowManyCigarettesDoYouSmoke ==", phone.Screen);
                Assert.True(PublicDataAccess.IsRightToLeft);
                Assert.Equal("ar-JO", SystemStrings.Culture.Name);
                Assert.Contains("(ad banner ADMOB_UNIT_ID_HOW_MANY_CIGARETTES_ANDROID_ARABIC)", phone.Screen);

                // Going back and choosing English replaces the stored language, so the table then
                // holds one row, en-us.
                phone.Type("back", "English");
                var languages = new Database(phone.DatabasePath).GetLanguageModelList().Result;
                Assert.Equal("en-us", Assert.Single(languages).Code);
                Assert.False(PublicDataAccess.IsRightToLeft);
                Assert.Contains("(ad banner ADMOB_UNIT_ID_HOW_MANY_CIGARETTES_ANDROID)", phone.Screen);
            }
        }

        /// <summary>
        /// Blank and non-numeric input get the ErrorMsg2 text, while numbers outside 1 to 91 get
        /// ErrorNum. The message is looked up by the key name given in the row.
        /// </summary>
        [Theory]
        [InlineData("", "ChooseQuittingSchedule_ErrorMsg2")]
        [InlineData("twenty", "ChooseQuittingSchedule_ErrorMsg2")]
        [InlineData("0", "HowManyCigarettesDoYouSmoke_ErrorNum")]
        [InlineData("92", "HowManyCigarettesDoYouSmoke_ErrorNum")]
        public void CigarettesPerDayOutsideOneTo91GiveTheErrorAlertAndStay(string typed, string message)
        {
            using (var phone = new TestPhone())
            {
                phone.Type("English", "numberOfCigPerDay " + typed, "Next");
                Assert.Contains(SystemStrings.ResourceManager.GetString(message), phone.Screen);

                // Ok closes the alert and stays on the same page. 91 is the largest accepted
                // count, and it reaches SmokePerDay.
                phone.Type("Ok", "numberOfCigPerDay 91", "Next");
                Assert.StartsWith("== ChooseQuittingSchedule ==", phone.Screen);
                Assert.Equal(91, PublicDataAccess.mainProgram.SmokePerDay);
            }
        }

        [Fact]
        public void QuittingScheduleSwitchesAreExclusiveAndCustomDaysTakeThePagesBranches()
        {
            using (var phone = new TestPhone())
            {
                phone.Type("English", "Next", "toggledCustom");
                // The custom days field starts empty and is shown as an empty quoted value.
                Assert.Contains("\"\"", phone.Screen);

                phone.Type("Next");
                // An empty field gives ErrorMsg1 and zero gives ErrorMsg2. 1000 raises no alert
                // but is shown back as 900, and the page stays.
                Assert.Contains(SystemStrings.ChooseQuittingSchedule_ErrorMsg1, phone.Screen);
                phone.Type("Ok", "txtCustomDays 0", "Next");
                Assert.Contains(SystemStrings.ChooseQuittingSchedule_ErrorMsg2, phone.Screen);
                phone.Type("Ok", "txtCustomDays 1000", "Next");
                Assert.Contains("\"900\"", phone.Screen);
                Assert.StartsWith("== ChooseQuittingSchedule ==", phone.Screen);

                phone.Type("txtCustomDays 45", "Next");
                Assert.StartsWith("== WakingHours ==", phone.Screen);
                Assert.Equal((int)MainProgram.ProgramTypes.Custom, PublicDataAccess.mainProgram.ProgramType);
                Assert.Equal(45, PublicDataAccess.mainProgram.ProgramTypeCustomDays);

                // Choosing Hard clears the custom days, and Next stores Days20 as the type.
                phone.Type("back", "toggledHard");
                Assert.DoesNotContain("\"45\"", phone.Screen);
                phone.Type("Next");
                Assert.Equal((int)MainProgram.ProgramTypes.Days20, PublicDataAccess.mainProgram.ProgramType);
            }
        }

        [Fact]
        public void WakingHoursPastMidnightAndACustomStartDayReachTheProgram()
        {
            using (var phone = new TestPhone())
            {
                phone.Type("English", "Next", "Next", "timeFrom 22:00", "timeTo 06:00");
                // An end time before the start time is read as the next day and shown with 12-hour
                // times.
                Assert.Contains(string.Format(SystemStrings.WakingHours_NextDay, "10:00 PM", "06:00 AM"), phone.Screen);

                phone.Type("toggledCustom", "pickerMonth " + SystemStrings.March, "pickerDay 5", "Next");
                Assert.StartsWith("== AlarmOptions ==", phone.Screen);
                var program = PublicDataAccess.mainProgram;
                Assert.Equal(new TimeSpan(22, 0, 0), program.WakingUpFrom);
                Assert.Equal(new TimeSpan(6, 0, 0), program.WakingUpTo);
                Assert.True(program.IsNextDay);
                Assert.True(program.IsCustomStartFrom);
                Assert.False(program.IsStartFromToday);
                // Only the month and day are picked, so the year is the current one.
                Assert.Equal((DateTime.Now.Year, 3, 5), (program.CustomStartFromYear, program.CustomStartFromMonth, program.CustomStartFromDay));

                // Going back and choosing today turns the custom start off.
                phone.Type("back", "toggledToday", "Next");
                Assert.True(PublicDataAccess.mainProgram.IsStartFromToday);
                Assert.False(PublicDataAccess.mainProgram.IsCustomStartFrom);
            }
        }

        [Fact]
        public void SaveStoresTheAlarmBoxProgramWithItsDaysAndTwoCigaretteReminders()
        {
            using (var phone = new TestPhone())
            {
                // 12 a day on the Extreme schedule with default waking hours, then the alarm box.
                // Choosing a sound plays a preview tone at once.
                phone.Type("English", "numberOfCigPerDay 12", "Next", "toggledExtreme", "Next", "Next", "toggledAlarmBox");
                phone.Type("alarmSound1");
                Assert.Contains("(sound: play tone2)", phone.Output.ToString());

                phone.SaveProgram("toggledAlarmTimeNumCiggTwo");
                var database = new Database(phone.DatabasePath);
                var program = Assert.Single(database.GetMainProgramsAsync().Result);
                Assert.Equal(((int)NotificationTypeEnum.AlarmBox, 2, false), (program.NotificationType, program.AlarmSound, program.IsAlarmRingSmokeOneCigarette));
                // Not starting today makes the start tomorrow.
                Assert.Equal(DateTime.Today.AddDays(1), program.ProgramStartAt);

                var days = database.GetProgramDays().Result;
                var hours = database.GetProgramHourList().Result;
                // This schedule has ten days. With two cigarettes a reminder, each day's count is
                // halved and rounded up, so 5 gives (5 + 1) / 2 = 3 reminders.
                Assert.Equal(Enumerable.Range(1, 10), days.Select(d => d.DayNumber));
                Assert.Equal(days.Sum(d => (d.TotalCigarettes + 1) / 2), hours.Count);
                // AlarmOrder numbers all reminders without gaps, starting from 2.
                Assert.Equal(Enumerable.Range(2, hours.Count), hours.Select(h => h.AlarmOrder).OrderBy(o => o));
                Assert.Equal("1,2", hours.First(h => h.ProgramDayId == 1).NumberWithinDayTwoCigg);
            }
        }

        [Fact]
        public void TheAlarmBoxIsHiddenFromAndroid10On()
        {
            // From Q (Android 10) the alarm options page leaves the alarm box out. The finally
            // block sets P back for later tests.
            Build.VERSION.SdkInt = BuildVersionCodes.Q;
            try
            {
                using (var phone = new TestPhone())
                {
                    phone.Type("English", "Next", "Next", "Next");
                    Assert.StartsWith("== AlarmOptions ==", phone.Screen);
                    Assert.DoesNotContain(SystemStrings.AlarmOptions_AlarmBox, phone.Screen);
                }
            }
            finally
            {
                Build.VERSION.SdkInt = BuildVersionCodes.P;
            }
        }
    }
}
