/*
 * Calls Database.BuildProgramHours directly, on a new database file in the temp folder, to check
 * each day's cigarette count and reminder times. Whole programs are built with
 * BuildApplicationProgram, and the main page texts come from PublicMethodsAccess.MainPageStarter,
 * both reading PublicDataAccess.mainProgram. The BuildProgramHours arguments run in this order:
 * waking from, waking to, cigarettes a day, the day's date, day number, whether waking ends on the
 * next day, program type, the out count, total days, and whether each reminder is for one
 * cigarette. PublicDataAccess is static, so each test sets the fields it reads.
 */
using System;
using System.IO;
using System.Linq;
using QuitSmoking2018.Classes;
using QuitSmoking2018.Data;
using QuitSmoking2018.Models;
using QuitSmoking2018.Resources.Lang.En;
using Xunit;

namespace QuitSmoking2018.Tests
{
    public class ScheduleRulesTests
    {
        static readonly TimeSpan Eight = new TimeSpan(8, 0, 0);
        static readonly TimeSpan TwentyThree = new TimeSpan(23, 0, 0);

        static Database NewDatabase()
        {
            return new Database(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db3"));
        }

        [Fact]
        public void FirstDayOfThirtySpreadsRemindersEvenlyOverTheWakingHours()
        {
            // The times below are offsets from this midnight, so only the hour arithmetic matters.
            var day = new DateTime(2026, 3, 2);

            var hours = NewDatabase().BuildProgramHours(Eight, TwentyThree, 20, day, 1, false,
                (int)MainProgram.ProgramTypes.Days30, out var cigarettes, 30, true);

            // Day 1 of 30 takes 3 % off, floored: 20 stays 20, one reminder each 45 minutes.
            Assert.Equal(20, cigarettes);
            // 15 waking hours over 20 reminders gives 45 minutes each. The first reminder comes
            // one step after waking, at 8:45, and the twentieth lands on 23:00.
            Assert.Equal(20, hours.Count);
            Assert.Equal(day.AddHours(8).AddMinutes(45), hours[0]);
            Assert.Equal(day.AddHours(23), hours[19]);
        }

        /// <summary>
        /// Rows include the last day of a schedule, a one-a-day smoker and custom day 12 of 10,
        /// each expected to keep one cigarette. With one cigarette a reminder, the reminder count
        /// equals the day's count.
        /// </summary>
        [Theory]
        [InlineData(MainProgram.ProgramTypes.Days30, 17, 30, 20, 8)]
        [InlineData(MainProgram.ProgramTypes.Days30, 30, 30, 20, 1)]
        [InlineData(MainProgram.ProgramTypes.Days20, 10, 20, 20, 10)]
        [InlineData(MainProgram.ProgramTypes.Days10, 3, 10, 20, 14)]
        [InlineData(MainProgram.ProgramTypes.Days10, 10, 10, 1, 1)]
        [InlineData(MainProgram.ProgramTypes.Custom, 1, 10, 20, 18)]
        [InlineData(MainProgram.ProgramTypes.Custom, 1, 100, 5, 4)]
        [InlineData(MainProgram.ProgramTypes.Custom, 12, 10, 20, 1)]
        public void EachDayCutsTheCigarettesByItsScheduleAndNeverBelowOne(MainProgram.ProgramTypes type, int day, int totalDays, int perDay, int expected)
        {
            var hours = NewDatabase().BuildProgramHours(Eight, TwentyThree, perDay, new DateTime(2026, 3, 2), day, false,
                (int)type, out var cigarettes, totalDays, true);

            Assert.Equal(expected, cigarettes);
            Assert.Equal(expected, hours.Count);
        }

        [Fact]
        public void TwoCigarettesAReminderHalveTheRemindersRoundingUp()
        {
            var day = new DateTime(2026, 3, 2);

            var hours = NewDatabase().BuildProgramHours(Eight, TwentyThree, 9, day, 20, false,
                (int)MainProgram.ProgramTypes.Days30, out var cigarettes, 30, false);

            // 9 less 70 % floored (6) is 3: two reminders, 7.5 hours apart.
            Assert.Equal(3, cigarettes);
            // 3 cigarettes taken in pairs round up to 2 reminders. 15 hours over 2 reminders puts
            // them 7.5 hours apart, at 15:30 and 23:00.
            Assert.Equal(new[] { day.AddHours(15.5), day.AddHours(23) }, hours);
        }

        [Fact]
        public void AWakingDayPastMidnightEndsOnTheNextDay()
        {
            var day = new DateTime(2026, 3, 2);

            // Waking from 22:00 to 06:00 is 8 hours, so 4 reminders fall every 2 hours from
            // midnight. They sit 24 to 30 hours after the day's start, so every reminder is dated
            // the next day.
            var hours = NewDatabase().BuildProgramHours(new TimeSpan(22, 0, 0), new TimeSpan(6, 0, 0), 4, day, 1, true,
                (int)MainProgram.ProgramTypes.Days30, out _, 30, true);

            Assert.Equal(new[] { day.AddHours(24), day.AddHours(26), day.AddHours(28), day.AddHours(30) }, hours);
        }

        /// <summary>
        /// A custom 3-day program from 5 a day, waking 8:00 to 23:00. The start switches and the
        /// one-cigarette switch come from the caller.
        /// </summary>
        static MainProgram Program(bool today, bool custom, bool oneCigarette = true)
        {
            return new MainProgram
            {
                ProgramType = (int)MainProgram.ProgramTypes.Custom,
                ProgramTypeCustomDays = 3,
                SmokePerDay = 5,
                WakingUpFrom = Eight,
                WakingUpTo = TwentyThree,
                IsStartFromToday = today,
                IsCustomStartFrom = custom,
                CustomStartFromYear = 2027,
                CustomStartFromMonth = 2,
                CustomStartFromDay = 27,
                IsAlarmRingSmokeOneCigarette = oneCigarette
            };
        }

        /// <summary>
        /// Offset 0 means today and 1 means tomorrow. -1 marks the custom row, whose first day is
        /// the program's custom date.
        /// </summary>
        [Theory]
        [InlineData(true, false, 0)]
        [InlineData(false, false, 1)]
        [InlineData(false, true, -1)]
        public void TheProgramStartsTodayTomorrowOrOnTheCustomDate(bool today, bool custom, int offset)
        {
            var database = NewDatabase();
            // This is static, and the expected day text below is the left-to-right form.
            PublicDataAccess.IsRightToLeft = false;
            PublicDataAccess.mainProgram = Program(today, custom);

            database.BuildApplicationProgram().Wait();

            var first = offset >= 0 ? DateTime.Today.AddDays(offset) : new DateTime(2027, 2, 27);
            var days = database.GetProgramDays().Result;
            Assert.Equal(new[] { first, first.AddDays(1), first.AddDays(2) }, days.Select(d => d.DayDate.Date));
            Assert.Equal(SystemStrings.Database_Day + " : 1", days[0].Text);
            // Each reminder here is for one cigarette, so the number of hour rows equals the sum
            // of the days' cigarettes.
            Assert.Equal(days.Sum(d => d.TotalCigarettes), database.GetProgramHourList().Result.Count);
        }

        [Fact]
        public void RemindersOfAllDaysFormOneAlarmOrderChainNumberedInPairs()
        {
            var database = NewDatabase();
            PublicDataAccess.mainProgram = Program(true, false, false);

            database.BuildApplicationProgram().Wait();

            var hours = database.GetProgramHourList().Result.OrderBy(h => h.AlarmOrder).ToList();
            // AlarmOrder runs without gaps from 2 across all days. Sorting by AlarmOrder gives the
            // same order as sorting by ReminderDate, so the chain is chronological.
            Assert.Equal(Enumerable.Range(2, hours.Count), hours.Select(h => h.AlarmOrder));
            Assert.Equal(hours.OrderBy(h => h.ReminderDate).Select(h => h.Id), hours.Select(h => h.Id));
            // Custom 3 days from 5 a day: 4 cigarettes on day 1, in reminders "1,2" and "3,4".
            Assert.Equal(new[] { "1,2", "3,4" }, hours.Where(h => h.ProgramDayId == 1).Select(h => h.NumberWithinDayTwoCigg));
            // NumberWithinDay keeps the first cigarette of each pair.
            Assert.Equal(new[] { 1, 3 }, hours.Where(h => h.ProgramDayId == 1).Select(h => h.NumberWithinDay));
        }

        [Fact]
        public void ACustomStartStillAheadShowsDayZeroOfTheSchedule()
        {
            // A start that is still in the future: next month, or tomorrow in December.
            var start = DateTime.Today.Month < 12 ? DateTime.Today.AddMonths(1) : DateTime.Today.AddDays(1);
            PublicDataAccess.IsRightToLeft = false;
            PublicDataAccess.mainProgram = Program(false, true);
            PublicDataAccess.mainProgram.CustomStartFromYear = start.Year;
            PublicDataAccess.mainProgram.CustomStartFromMonth = start.Month;
            PublicDataAccess.mainProgram.CustomStartFromDay = start.Day;

            PublicMethodsAccess.MainPageStarter(out var schedule, out var alarm);

            Assert.Equal(SystemStrings.MainPage_Schedule + " " + SystemStrings.MainPage_Custom + " (" + SystemStrings.Main_Day + " 0 " + SystemStrings.MainPage_of + " 3)", schedule);
            // Program leaves NotificationType unset, and the alarm line reads no alarm.
            Assert.Equal(SystemStrings.MainPage_AlarmType + SystemStrings.MainPage_NoAlarm, alarm);
        }

        [Theory]
        [InlineData(true, false)]
        [InlineData(false, false)]
        [InlineData(false, true)]
        public void AProgramStartedInThePastShowsTheDayItHasReached(bool today, bool custom)
        {
            // Two days ago, or for a custom start a year ago, which is past the program's 10 days.
            var start = custom ? DateTime.Today.AddYears(-1) : DateTime.Today.AddDays(-2);
            PublicDataAccess.IsRightToLeft = false;
            PublicDataAccess.mainProgram = Program(today, custom);
            // ProgramStartAt and the custom date both hold the start, so one expected day fits
            // every row without choosing a field per row.
            PublicDataAccess.mainProgram.ProgramTypeCustomDays = 10;
            PublicDataAccess.mainProgram.ProgramStartAt = start;
            PublicDataAccess.mainProgram.CustomStartFromYear = start.Year;
            PublicDataAccess.mainProgram.CustomStartFromMonth = start.Month;
            PublicDataAccess.mainProgram.CustomStartFromDay = start.Day;

            PublicMethodsAccess.MainPageStarter(out var schedule, out _);

            // A start two days ago counts as day 1, so today is day 3. The custom row, a year
            // back, shows the final day, 10.
            Assert.Equal(SystemStrings.MainPage_Schedule + " " + SystemStrings.MainPage_Custom + " (" + SystemStrings.Main_Day + (custom ? " 10 " : " 3 ") + SystemStrings.MainPage_of + " 10)", schedule);
        }
    }
}
