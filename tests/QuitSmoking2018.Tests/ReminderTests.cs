/*
 * Saves a program through the phone's wizard so its reminders begin today, then reads the
 * ProgramHour rows back from the phone's database file. Each test shifts one reminder's time and
 * then either restarts the phone, which arms reminders again from the database, or fires that
 * reminder's alarm directly. Checks read the phone's printed output, its screen, its list of armed
 * alarm times and fresh database reads. Build.VERSION.SdkInt is static, so a test that changes it
 * sets it back to P in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.OS;
using QuitSmoking2018.Data;
using QuitSmoking2018.Droid.Classes;
using QuitSmoking2018.Models;
using QuitSmoking2018.Resources.Lang.En;
using Xunit;

namespace QuitSmoking2018.Tests
{
    /// <summary>
    /// Reminders on the device stand-in: programs whose waking hours start now and that start
    /// today, with a reminder moved to fall within the test's time.
    /// </summary>
    public class ReminderTests
    {
        /// <summary>
        /// The typed lines set the waking hours to begin at the current minute and switch on
        /// starting today, before SaveProgram picks the alarm options and saves. The first day's
        /// reminders therefore fall later today.
        /// </summary>
        static Database SaveProgramStartingNow(TestPhone phone, params string[] alarmOptions)
        {
            phone.Type("English", "Next", "Next", "timeFrom " + DateTime.Now.ToString("HH:mm"), "toggledToday", "Next");
            phone.SaveProgram(alarmOptions);
            return new Database(phone.DatabasePath);
        }

        /// <summary>
        /// Ordering by AlarmOrder makes hours[0] and hours[1] the current and next links of the
        /// reminder chain. Each call reads the table again, so asserts made after a fire or a
        /// restart see the app's updates, while a list taken earlier keeps the old values.
        /// </summary>
        static List<ProgramHour> Hours(Database database)
        {
            return database.GetProgramHourList().Result.OrderBy(h => h.AlarmOrder).ToList();
        }

        static MainProgram Program(Database database)
        {
            return database.GetMainProgramsAsync().Result[0];
        }

        /// <summary>Whole seconds, as the app compares reminders with the clock.</summary>
        static DateTime Seconds(double fromNow)
        {
            // Drops the ticks below the second, so 12:00:04.730 becomes 12:00:04.000.
            var time = DateTime.Now.AddSeconds(fromNow);
            return time.AddTicks(-(time.Ticks % TimeSpan.TicksPerSecond));
        }

        static ProgramHour Move(Database database, ProgramHour hour, double fromNow)
        {
            // Sets the time on the passed object as well as in the table, so a caller's earlier
            // list already holds the moved time. The return value lets a test move and fire in one
            // call.
            hour.ReminderDate = Seconds(fromNow);
            database.UpdateProgramHour(new List<ProgramHour> { hour }).Wait();
            return hour;
        }

        /// <summary>AlarmManager keeps whole milliseconds of the reminder's time.</summary>
        static void AssertArmed(TestPhone phone, params DateTime[] reminders)
        {
            // The count check stops extra armed alarms from passing. Each expected time must then
            // match some armed time within 1 ms.
            Assert.Equal(reminders.Length, phone.Phone.Alarms.Count);
            foreach (var reminder in reminders)
                Assert.Contains(phone.Phone.Alarms, armed => Math.Abs((armed - reminder).TotalMilliseconds) < 1);
        }

        /// <summary>The alarm fires now, as AlarmManager delivers a reminder that is due.</summary>
        static void Fire(TestPhone phone, ProgramHour hour)
        {
            // Arms the hour's UniqueAlarmId for the current moment, so the phone delivers it at
            // once as that reminder's alarm.
            new Alarm().SetAlarm(Android.App.Application.Context, DateTime.Now, hour.UniqueAlarmId);
            // Delivered once no longer pending; the tests' other reminders are far ahead.
            TestPhone.WaitUntil(() => phone.Phone.Alarms.All(armed => armed > DateTime.Now.AddMinutes(1)));
            phone.Type("wait 1");
        }

        [Theory]
        [InlineData(BuildVersionCodes.P)]
        [InlineData((BuildVersionCodes)25)]
        public void ADueReminderNotifiesOnceFinishesItsHourAndArmsTheNext(BuildVersionCodes sdk)
        {
            // This value is static and shared by all tests, so the finally block sets it back to
            // P.
            Build.VERSION.SdkInt = sdk;
            try
            {
                using (var phone = new TestPhone())
                {
                    var database = SaveProgramStartingNow(phone, "toggledAlarmNotification");
                    var hours = Hours(database);
                    Move(database, hours[0], 4);
                    phone.Restart();

                    phone.WaitFor("(notification 1331: " + SystemStrings.Alarm_CigaretteNotification + " - " + SystemStrings.Alarm_CigaretteTimeNow + ", with sound)", true);
                    phone.WaitFor("(vibrate 800 ms)", true);
                    phone.WaitFor("(wake lock released", true);
                    // Posts under one id are one notification on the phone.
                    Assert.Single(Regex.Matches(phone.Output.ToString(), @"\(notification (\d+):").Select(m => m.Groups[1].Value).Distinct());
                    Assert.True(Hours(database)[0].IsFinished);
                    AssertArmed(phone, hours[1].ReminderDate);
                    Assert.Equal(1, Program(database).CurrentDayNumber);
                }
            }
            finally
            {
                Build.VERSION.SdkInt = BuildVersionCodes.P;
            }
        }

        [Fact]
        public void TheAlarmBoxRingsOpensAlarmRingWhoseSwitchIsSavedAndCounted()
        {
            using (var phone = new TestPhone())
            {
                var database = SaveProgramStartingNow(phone, "toggledAlarmBox", "alarmSound2");
                var hour = Move(database, Hours(database)[0], 4);
                phone.Restart();

                phone.WaitFor("== AlarmRing ==");
                Assert.Contains("(sound: play tone3)", phone.Output.ToString());
                Assert.Contains(string.Format(SystemStrings.AlarmRing_AlarmIndex, hour.ReminderDate.ToString("hh:mm tt")), phone.Screen);
                Assert.Contains(string.Format(SystemStrings.AlarmRing_NextAlarmAt, Hours(database)[1].ReminderDate.ToString("hh:mm tt")), phone.Screen);

                // The switch is written at once, so IsChecked is already set before btnOk is
                // tapped.
                phone.Type("toggledIsSmoked");
                Assert.True(Hours(database)[0].IsChecked);
                phone.Type("btnOk");
                phone.WaitFor(string.Format(SystemStrings.MainPage_TotalSmokedCigg, 1));
            }
        }

        [Fact]
        public void ARebootArmsTheFirstFutureReminderBeforeTheAppStarts()
        {
            using (var phone = new TestPhone())
            {
                var database = SaveProgramStartingNow(phone);
                var hours = Hours(database);
                // A minute in the past, which makes hours[1] the first future reminder the restart
                // should arm.
                Move(database, hours[0], -60);
                phone.Restart();

                AssertArmed(phone, hours[1].ReminderDate);
                // StartsWith shows that the alarm line is printed before anything the app's
                // screens print.
                Assert.StartsWith("(alarm set for " + phone.Phone.Alarms[0].ToString("yyyy-MM-dd HH:mm:ss") + ")", phone.Output.ToString());
            }
        }

        [Fact]
        public void ARebootArmsNothingWhenAllRemindersArePastOrNoProgramIsSaved()
        {
            using (var phone = new TestPhone())
            {
                phone.Restart();
                Assert.DoesNotContain("(alarm set", phone.Output.ToString());

                var database = SaveProgramStartingNow(phone);
                // Writes every row's time directly as DateTime ticks, which puts all reminders a
                // minute in the past.
                database.database.Connection.Execute("UPDATE [ProgramHour] SET [ReminderDate] = ?", Seconds(-60).Ticks);
                phone.Restart();
                Assert.DoesNotContain("(alarm set", phone.Output.ToString());
                Assert.Empty(phone.Phone.Alarms);
            }
        }

        [Fact]
        public void EarlyRemindersAreArmedAgainLateOrSilentOnesOnlyAdvanceAndTheLastFinishesTheProgram()
        {
            using (var phone = new TestPhone())
            {
                var database = SaveProgramStartingNow(phone, "toggledAlarmNotification");
                var hours = Hours(database);

                // Fired while hours[1] is still ahead, so it stays unfinished and is armed again
                // beside hours[0].
                Fire(phone, hours[1]);
                Assert.False(Hours(database)[1].IsFinished);
                AssertArmed(phone, hours[0].ReminderDate, hours[1].ReminderDate);

                // Ten minutes late: the hour is finished and the chain moves on to hours[1] with
                // no notification, even though notifications are on.
                Fire(phone, Move(database, hours[0], -600));
                Assert.True(Hours(database)[0].IsFinished);
                AssertArmed(phone, hours[1].ReminderDate);
                Assert.DoesNotContain("(notification", phone.Output.ToString());

                var program = Program(database);
                // With NoAlarm saved, a fired reminder only advances the program. It finishes its
                // hour and sets the current day, with neither a notification nor AlarmRing.
                program.NotificationType = (int)NotificationTypeEnum.NoAlarm;
                database.SaveMainProgramAsync(program).Wait();
                Fire(phone, Move(database, hours[2], -60));
                Assert.True(Hours(database)[2].IsFinished);
                Assert.Equal(hours[2].ProgramDayId, Program(database).CurrentDayNumber);
                Assert.DoesNotContain("(notification", phone.Output.ToString());
                Assert.DoesNotContain("AlarmRing", phone.Output.ToString());

                Assert.False(Program(database).IsFinished);
                // Firing the last reminder in the chain marks the whole program finished.
                Fire(phone, Move(database, hours[hours.Count - 1], -60));
                Assert.True(Program(database).IsFinished);
            }
        }
    }
}
