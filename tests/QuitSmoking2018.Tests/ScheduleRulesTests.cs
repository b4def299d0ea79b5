using System;
using System.IO;
using QuitSmoking2018.Data;
using QuitSmoking2018.Models;
using Xunit;

namespace QuitSmoking2018.Tests
{
    public class ScheduleRulesTests
    {
        static Database NewDatabase()
        {
            return new Database(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db3"));
        }

        [Fact]
        public void FirstDayOfThirtySpreadsRemindersEvenlyOverTheWakingHours()
        {
            var day = new DateTime(2026, 3, 2);

            var hours = NewDatabase().BuildProgramHours(new TimeSpan(8, 0, 0), new TimeSpan(23, 0, 0), 20, day, 1, false,
                (int)MainProgram.ProgramTypes.Days30, out var cigarettes, 30, true);

            // Day 1 of 30 takes 3 % off, floored: 20 stays 20, one reminder each 45 minutes.
            Assert.Equal(20, cigarettes);
            Assert.Equal(20, hours.Count);
            Assert.Equal(day.AddHours(8).AddMinutes(45), hours[0]);
            Assert.Equal(day.AddHours(23), hours[19]);
        }
    }
}
