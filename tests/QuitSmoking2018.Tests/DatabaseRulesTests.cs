/*
 * Checks Database's rules for totals, duplicate inserts and hour updates, each test against its
 * own new database file. WithHours creates that file under a GUID name in the temp folder and
 * seeds it with ProgramHour rows given as (day, first switch, second switch). The tests then read
 * everything back through Database's own queries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuitSmoking2018.Data;
using QuitSmoking2018.Models;
using Xunit;

namespace QuitSmoking2018.Tests
{
    public class DatabaseRulesTests
    {
        static Database WithHours(params (int Day, bool One, bool Two)[] hours)
        {
            var database = new Database(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db3"));
            var rows = new List<ProgramHour>();
            foreach (var hour in hours)
                rows.Add(new ProgramHour { ProgramDayId = hour.Day, IsChecked = hour.One, IsCheckedCigaretteTwo = hour.Two });
            database.InsertProgramHours(rows).Wait();
            return database;
        }

        [Fact]
        public void TheTotalOfAllDaysAndOfADayCountBothSwitches()
        {
            var database = WithHours((1, true, true), (1, true, false), (1, false, true), (2, true, true));

            // Switches on: day 1 has 2 + 1 + 1 = 4 and day 2 has 2, so the whole total is 6, each
            // of a row's two switches counting on its own.
            Assert.Equal(6, database.GetTotalSmoked().Result);
            Assert.Equal(4, database.GetTotalSmoked(1).Result);
            Assert.Equal(2, database.GetTotalSmoked(2).Result);
        }

        [Fact]
        public void InsertingADayThatIsStoredFailsInsteadOfRetryingForever()
        {
            var database = WithHours();
            var day = new ProgramDay { DayNumber = 1 };
            database.InsertProgramDay(day).Wait();

            // Inserting a stored day again gives 0, and a list holding one stored day also gives 0
            // without keeping the new day 2, so only day 1 is read back.
            Assert.Equal(0, database.InsertProgramDay(day).Result);
            Assert.Equal(0, database.InsertProgramDays(new List<ProgramDay> { new ProgramDay { DayNumber = 2 }, day }).Result);
            Assert.Equal(new[] { 1 }, database.GetProgramDays().Result.Select(d => d.DayNumber));
        }

        [Fact]
        public void UpdatingADaysHoursPersistsTheirSwitches()
        {
            var database = WithHours((1, false, false), (1, false, false), (2, false, false));
            var day = database.GetProgramHourList(1).Result;
            day[0].IsChecked = true;
            day[1].IsCheckedCigaretteTwo = true;

            database.UpdateProgramHour(day).Wait();

            var saved = database.GetProgramHourList(1).Result;
            Assert.True(saved[0].IsChecked);
            Assert.True(saved[1].IsCheckedCigaretteTwo);
            // Only day 1's two updated switches are on; day 2 adds nothing to the total.
            Assert.Equal(2, database.GetTotalSmoked().Result);
        }
    }
}
