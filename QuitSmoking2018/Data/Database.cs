/*
 * Turns a saved quit-smoking plan into a day-by-day schedule of cigarettes and reminder times, and
 * wraps the SQLite storage of the plan, its days, its hourly reminders and the chosen language.
 * Almost every method passes one call to the shared BaseOperations wrapper, logs any
 * SQLiteException through App.LogError, and returns null, 0 or nothing instead of throwing.
 * BuildApplicationProgram reads the plan from PublicDataAccess.mainProgram and the first stored
 * language row. It calls BuildProgramHours once per day to get that day's cigarette count and
 * alarm times, then writes every ProgramDay row before every ProgramHour row.
 * PublicDataAccess.mainProgram must already be set, for example by ResetPublicData, before a
 * schedule is built.
 */
using Plugin.InAppBilling;
using QuitSmoking2018.Classes;
using QuitSmoking2018.Models;
using QuitSmoking2018.Resources.Lang.En;
using SQLite;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace QuitSmoking2018.Data
{
    /// <summary>
    /// Data-access class for the plan tables; callers create one instance and use it for both
    /// schema setup and schedule building.
    /// </summary>
    public class Database
    {
        /// <summary>
        /// Set once in the constructor and used by every other member; it is public, so other code
        /// can also call the wrapper directly.
        /// </summary>
        public BaseOperations database;
        /// <summary>
        /// Blocks on each table-creation task with .Result, so the object is not returned until all
        /// four table steps have finished or one of them has thrown.
        /// </summary>
        public Database(string dbPath = "")
        {
            try
            {
                database = new BaseOperations(dbPath);
                // The four tables are created in a fixed order; a SQLiteException on one of them
                // skips the rest, and that error is logged.
                _ = database.CreateTableAsync<MainProgram>().Result;
                _ = database.CreateTableAsync<ProgramDay>().Result;
                _ = database.CreateTableAsync<ProgramHour>().Result;
                _ = database.CreateTableAsync<LanguageModel>().Result;
            }
            catch (SQLiteException ex)
            {
                // Logging is also awaited with .Result, because a constructor cannot be async.
                _ = App.LogError(ex).Result;
            }
        }

        /// <summary>
        /// Returns every LanguageModel row, or null after a logged error, so callers must check for
        /// null; BuildApplicationProgram does this and uses only the first row.
        /// </summary>
        public async Task<List<LanguageModel>> GetLanguageModelList()
        {
            try
            {
                return await database.Table<LanguageModel>();
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
                return null;
            }
        }

        /// <summary>
        /// The result is whatever the wrapper's InsertAsync returns; 0 is returned after a logged
        /// error, so 0 can mean failure.
        /// </summary>
        public async Task<int> InsertLanguageModel(LanguageModel languageModel)
        {
            try
            {
                return await database.InsertAsync(languageModel);
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
                return 0;
            }
        }

        /// <summary>
        /// Clears all language rows with raw SQL but keeps the table and its schema; the query's
        /// row results are discarded.
        /// </summary>
        public async Task DeleteLanguageModel()
        {
            try
            {
                _ = await database.QueryAsync<LanguageModel>("DELETE FROM [LanguageModel]");
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
            }
        }

        /// <summary>
        /// The only wrapper here that tags its error log with an ExceptionTypesEnum value.
        /// ResetPublicData relies on the null it returns after an error.
        /// </summary>
        public async Task<List<MainProgram>> GetMainProgramsAsync()
        {
            try
            {
                return await database.Table<MainProgram>();
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex, ExceptionTypesEnum.GetMainProgramsAsync);
                return null;
            }
        }

        /// <summary>
        /// Delegates to the wrapper's own day query; null after a logged error.
        /// </summary>
        public async Task<List<ProgramDay>> GetProgramDays()
        {
            try
            {
                return await database.GetProgramDays();
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
                return null;
            }
        }

        /// <summary>
        /// The hour rows built by BuildApplicationProgram store the 1-based day number in
        /// ProgramDayId, so dayId should be a day number from 1 to the plan length.
        /// </summary>
        public async Task<List<ProgramHour>> GetProgramHourList(int dayId)
        {
            try
            {
                return await database.GetProgramHourList(dayId);
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns every ProgramHour row across all days, in no order set here.
        /// </summary>
        public async Task<List<ProgramHour>> GetProgramHourList()
        {
            try
            {
                return await database.Table<ProgramHour>();
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
                return null;
            }
        }

        /// <summary>
        /// Has the same body as the parameterless GetProgramHourList and returns the same rows.
        /// </summary>
        public async Task<List<ProgramHour>> GetProgramHourListStatic()
        {
            try
            {
                return await database.Table<ProgramHour>();
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
                return null;
            }
        }

        /// <summary>
        /// AlarmOrder is one counter that runs across the whole plan and starts at 2, because it is
        /// incremented before its first use. For example, with 3 alarms on day 1, day 2's first
        /// alarm has AlarmOrder 5.
        /// </summary>
        public async Task<ProgramHour> GetProgramHourByAlarmOrder(int alarmOrder)
        {
            try
            {
                return await database.GetProgramHourByAlarmOrder(alarmOrder);
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
                return null;
            }
        }

        /// <summary>
        /// UniqueAlarmId values built here are a GUID with its dashes removed, then "A", then the
        /// AlarmOrder, such as a 32-character hex string followed by "A5".
        /// </summary>
        public async Task<ProgramHour> GetProgramHourByUniqueAlarmId(string uniqueAlarmId)
        {
            try
            {
                return await database.GetProgramHourByUniqueAlarmId(uniqueAlarmId);
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
                return null;
            }
        }

        /// <summary>
        /// Delegates to the wrapper; which row counts as first is decided there. Returns null after
        /// a logged error.
        /// </summary>
        public async Task<ProgramHour> GetFirstProgramHour()
        {
            try
            {
                return await database.GetFirstProgramHour();
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
                return null;
            }
        }

        /// <summary>
        /// Looks the day up by primary key through the wrapper's GetAsync.
        /// </summary>
        public async Task<ProgramDay> GetProgramDay(int dayId)
        {
            try
            {
                return await database.GetAsync<ProgramDay>(dayId);
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns 0 after a logged error, which a caller cannot tell apart from a real total of
        /// zero.
        /// </summary>
        public async Task<int> GetTotalSmoked(int dayId)
        {
            try
            {
                return await database.GetTotalSmoked(dayId);
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
                return 0;
            }
        }

        /// <summary>
        /// Same as the day-specific overload, but for the whole plan.
        /// </summary>
        public async Task<int> GetTotalSmoked()
        {
            try
            {
                return await database.GetTotalSmoked();
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
                return 0;
            }
        }

        /// <summary>
        /// Builds the full schedule in memory from PublicDataAccess.mainProgram and inserts it at
        /// the end. It deletes no existing rows first, so clearing old days and hours is left to
        /// the caller.
        /// </summary>
        public async Task BuildApplicationProgram()
        {
            try
            {
                // Fallback culture for date and time text when no language row is stored.
                string lanCode = "en-US";
                List<LanguageModel> lans = await GetLanguageModelList();
                // Uses the first stored language code; a null or empty list keeps the en-US
                // default.
                if (lans != null && lans != null && lans.Count() > 0)
                {
                    lanCode = lans[0].Code;
                }
                DateTime programStartAt = PublicDataAccess.mainProgram.ProgramStartAt;
                int totalDays = 0;
                // Maps the plan type to a length in days. An unrecognised type leaves totalDays at
                // 0, so the loop never runs and two empty lists are inserted.
                switch (PublicDataAccess.mainProgram.ProgramType)
                {
                    case (int)MainProgram.ProgramTypes.Days30:
                        {
                            totalDays = 30;
                            break;
                        }
                    case (int)MainProgram.ProgramTypes.Days20:
                        {
                            totalDays = 20;
                            break;
                        }
                    case (int)MainProgram.ProgramTypes.Days10:
                        {
                            totalDays = 10;
                            break;
                        }
                    case (int)MainProgram.ProgramTypes.Custom:
                        {
                            totalDays = PublicDataAccess.mainProgram.ProgramTypeCustomDays;
                            break;
                        }
                }
                List<ProgramDay> programDays = new List<ProgramDay>();
                List<ProgramHour> listOfHours = new List<ProgramHour>();
                // Counts reminders across all days, not within one day; it supplies both
                // AlarmOrder and the suffix of UniqueAlarmId.
                int currentNumberDay = 1;
                // Waking hours are required to place reminders, so nothing is built or inserted
                // when either bound is missing.
                if (PublicDataAccess.mainProgram.WakingUpFrom == null || PublicDataAccess.mainProgram.WakingUpTo == null)
                {
                    return;
                }
                // i is the 1-based day number and is stored both as DayNumber and as ProgramDayId
                // on that day's hours.
                for (int i = 1; i <= totalDays; i++)
                {
                    // Picks the calendar date for day i. Start-today gives today plus (i - 1), so
                    // day 1 is today. A custom start gives the chosen date plus (i - 1). Otherwise
                    // the plan starts tomorrow: today plus i.
                    DateTime currentDate = DateTime.Now.NowGreg();

                    if (PublicDataAccess.mainProgram.IsStartFromToday)
                    {
                        currentDate = DateTime.Now.NowGreg().AddDays(i - 1);
                    }
                    else if (PublicDataAccess.mainProgram.IsCustomStartFrom)
                    {
                        // The custom start is built from separate year, month and day fields using
                        // a Gregorian calendar; an invalid combination throws
                        // ArgumentOutOfRangeException, which the SQLiteException catch does not
                        // handle.
                        currentDate = new DateTime(PublicDataAccess.mainProgram.CustomStartFromYear, PublicDataAccess.mainProgram.CustomStartFromMonth, PublicDataAccess.mainProgram.CustomStartFromDay, new GregorianCalendar(GregorianCalendarTypes.USEnglish)).AddDays(i - 1);
                    }
                    else
                    {
                        currentDate = DateTime.Now.NowGreg().AddDays(i);
                    }

                    List<DateTime> allDates = null;
                    int cigaretteCount = 0;
                    // Returns the day's reminder times and, through the out parameter, the number
                    // of cigarettes allowed that day after the reduction for day i.
                    allDates = BuildProgramHours(PublicDataAccess.mainProgram.WakingUpFrom.Value, PublicDataAccess.mainProgram.WakingUpTo.Value, PublicDataAccess.mainProgram.SmokePerDay, currentDate, i, PublicDataAccess.mainProgram.IsNextDay, PublicDataAccess.mainProgram.ProgramType, out cigaretteCount,
                        totalDays, PublicDataAccess.mainProgram.IsAlarmRingSmokeOneCigarette);

                    string cur = "";
                    // When waking hours run past midnight, the last reminder can fall on the next
                    // date. The description then shows the first and last reminder dates joined by
                    // " - ", or one date if both fall on the same day.
                    if (PublicDataAccess.mainProgram.IsNextDay)
                    {
                        // Dates use the "MMMM dd, yyyy" pattern in the stored language's culture,
                        // so month names follow that language.
                        var c1 = allDates[0].ToString("MMMM dd, yyyy", new CultureInfo(lanCode));
                        var c2 = allDates[allDates.Count() - 1].ToString("MMMM dd, yyyy", new CultureInfo(lanCode));
                        if (c1 == c2)
                            cur = c1;
                        else
                            cur = c1 + " - " + c2;
                    }
                    else
                        cur = currentDate.ToString("MMMM dd, yyyy", new CultureInfo(lanCode));

                    // In left-to-right layout Text reads "Day : 3". In right-to-left layout it is
                    // the same label with a leading space, giving " Day : 3" in the localized
                    // form. Both branches of Text2 produce the same count-plus-label string.
                    programDays.Add(new ProgramDay()
                    {
                        DayDate = currentDate,
                        DayNumber = i,
                        Text = (!PublicDataAccess.IsRightToLeft ? SystemStrings.Database_Day + " : " : "" + String.Format(" {0} : ", SystemStrings.Database_Day)) + i.ToString(),
                        Description = cur,
                        Text2 = cigaretteCount + (!PublicDataAccess.IsRightToLeft ? String.Format(" {0}", SystemStrings.Database_Ciggertes) : String.Format(" {0}", SystemStrings.Database_Ciggertes)),
                        TotalCigarettes = cigaretteCount
                    });
                    // Reset for each day; it is the first cigarette number covered by the current
                    // reminder and steps by 1 or 2 below.
                    int numberWithinDay = 1;
                    string lanCodeForHour = lanCode;
                    // Hour labels for the two Arabic culture codes are formatted with ar-JO; the
                    // match is case-insensitive and by substring. Day descriptions still use the
                    // original code.
                    if (lanCode.ToLower().Contains("ar-sa".ToLower()) || lanCode.ToLower().Contains("ar-jo".ToLower()))
                    {
                        lanCodeForHour = "ar-JO";
                    }
                    foreach (var item in allDates)
                    {
                        // Incremented before use, so the first reminder of the plan has AlarmOrder
                        // 2.
                        currentNumberDay = currentNumberDay + 1;
                        // In two-per-reminder mode NumberWithinDayTwoCigg pairs cigarette numbers
                        // and leaves an odd last one alone; with 5 cigarettes the labels are
                        // "1,2", "3,4" and "5". In one-per-reminder mode it is empty.
                        listOfHours.Add(new ProgramHour()
                        {
                            ReminderDate = item,
                            IsChecked = false,
                            ProgramDayId = i,
                            Hour = item.ToString("hh:mm tt", new CultureInfo(lanCodeForHour)),
                            NumberWithinDay = numberWithinDay,
                            UniqueAlarmId = Guid.NewGuid().ToString().Replace("-", "") + "A" + currentNumberDay,
                            AlarmOrder = currentNumberDay,
                            IsFinished = false,
                            CigaretteNumberText = !PublicDataAccess.IsRightToLeft ? SystemStrings.ViewDayDetails_CigaretteNumberText : SystemStrings.ViewDayDetails_CigaretteNumberText,
                            TimeText = !PublicDataAccess.IsRightToLeft ? SystemStrings.ViewDayDetails_TimeText : SystemStrings.ViewDayDetails_TimeText,
                            IsSmokedText = !PublicDataAccess.IsRightToLeft ? SystemStrings.ViewDayDetails_IsSmoked : SystemStrings.ViewDayDetails_IsSmoked,
                            NumberWithinDayTwoCigg = PublicDataAccess.mainProgram.IsAlarmRingSmokeOneCigarette ? String.Empty : (numberWithinDay.ToString() + ((numberWithinDay + 1) <= cigaretteCount ? "," + ((numberWithinDay + 1)).ToString() : String.Empty)),
                            IsAlarmRingSmokeOneCigarette = PublicDataAccess.mainProgram.IsAlarmRingSmokeOneCigarette
                        });
                        // Advances by one cigarette per reminder, or by two when each reminder
                        // covers two cigarettes, keeping the pair labels aligned.
                        numberWithinDay++;
                        if (!PublicDataAccess.mainProgram.IsAlarmRingSmokeOneCigarette)
                            numberWithinDay++;
                    }
                }

                // Days are inserted before hours in two batch calls. A logged failure on the days
                // still lets the hours insert run.
                await InsertProgramDays(programDays);
                await InsertProgramHours(listOfHours);
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
            }
        }

        /// <summary>
        /// Works in two stages: first it lowers smokeperday by the plan's reduction for this day,
        /// then it spreads the resulting reminders evenly across the waking window. numberOfCigs
        /// receives the reduced count, which is never below 1.
        /// </summary>
        public List<DateTime> BuildProgramHours(TimeSpan wakingUpFrom, TimeSpan wakingUpTo, int smokeperday, DateTime dt, int dayCount, bool isNextDay, int programType, out int numberOfCigs, int totalDays, bool isOneCigAtATime)
        {
            try
            {
                // Each 30-day case keeps smokeperday minus floor(smokeperday × rate), with the
                // rate rising toward 0.99. For 20 a day: day 1 removes floor(0.6) = 0 and keeps
                // 20, day 15 keeps 10, and day 30 removes floor(19.8) = 19 and keeps 1.
                if (programType == (int)MainProgram.ProgramTypes.Days30)
                {
                    switch (dayCount)
                    {
                        case 1:
                            double res1 = System.Math.Floor(smokeperday * 0.03);
                            smokeperday = smokeperday - System.Convert.ToInt32(res1);
                            break;
                        case 2:
                            double res2 = System.Math.Floor(smokeperday * 0.05);
                            smokeperday = smokeperday - System.Convert.ToInt32(res2);
                            break;
                        case 3:
                            double res3 = System.Math.Floor(smokeperday * 0.10);
                            smokeperday = smokeperday - System.Convert.ToInt32(res3);
                            break;
                        case 4:
                            double res4 = System.Math.Floor(smokeperday * 0.17);
                            smokeperday = smokeperday - System.Convert.ToInt32(res4);
                            break;
                        case 5:
                            double res5 = System.Math.Floor(smokeperday * 0.22);
                            smokeperday = smokeperday - System.Convert.ToInt32(res5);
                            break;
                        case 6:
                            double res6 = System.Math.Floor(smokeperday * 0.27);
                            smokeperday = smokeperday - System.Convert.ToInt32(res6);
                            break;
                        case 7:
                            double res7 = System.Math.Floor(smokeperday * 0.30);
                            smokeperday = smokeperday - System.Convert.ToInt32(res7);
                            break;
                        case 8:
                            double res8 = System.Math.Floor(smokeperday * 0.32);
                            smokeperday = smokeperday - System.Convert.ToInt32(res8);
                            break;
                        case 9:
                            double res9 = System.Math.Floor(smokeperday * 0.35);
                            smokeperday = smokeperday - System.Convert.ToInt32(res9);
                            break;
                        case 10:
                            double res10 = System.Math.Floor(smokeperday * 0.37);
                            smokeperday = smokeperday - System.Convert.ToInt32(res10);
                            break;
                        case 11:
                            double res11 = System.Math.Floor(smokeperday * 0.39);
                            smokeperday = smokeperday - System.Convert.ToInt32(res11);
                            break;
                        case 12:
                            double res12 = System.Math.Floor(smokeperday * 0.42);
                            smokeperday = smokeperday - System.Convert.ToInt32(res12);
                            break;
                        case 13:
                            double res13 = System.Math.Floor(smokeperday * 0.45);
                            smokeperday = smokeperday - System.Convert.ToInt32(res13);
                            break;
                        case 14:
                            double res14 = System.Math.Floor(smokeperday * 0.47);
                            smokeperday = smokeperday - System.Convert.ToInt32(res14);
                            break;
                        case 15:
                            double res15 = System.Math.Floor(smokeperday * 0.50);
                            smokeperday = smokeperday - System.Convert.ToInt32(res15);
                            break;
                        case 16:
                            double res16 = System.Math.Floor(smokeperday * 0.53);
                            smokeperday = smokeperday - System.Convert.ToInt32(res16);
                            break;
                        case 17:
                            double res17 = System.Math.Floor(smokeperday * 0.62);
                            smokeperday = smokeperday - System.Convert.ToInt32(res17);
                            break;
                        case 18:
                            double res18 = System.Math.Floor(smokeperday * 0.66);
                            smokeperday = smokeperday - System.Convert.ToInt32(res18);
                            break;
                        case 19:
                            double res19 = System.Math.Floor(smokeperday * 0.68);
                            smokeperday = smokeperday - System.Convert.ToInt32(res19);
                            break;
                        case 20:
                            double res20 = System.Math.Floor(smokeperday * 0.70);
                            smokeperday = smokeperday - System.Convert.ToInt32(res20);
                            break;
                        case 21:
                            double res21 = System.Math.Floor(smokeperday * 0.74);
                            smokeperday = smokeperday - System.Convert.ToInt32(res21);
                            break;
                        case 22:
                            double res22 = System.Math.Floor(smokeperday * 0.77);
                            smokeperday = smokeperday - System.Convert.ToInt32(res22);
                            break;
                        case 23:
                            double res23 = System.Math.Floor(smokeperday * 0.81);
                            smokeperday = smokeperday - System.Convert.ToInt32(res23);
                            break;
                        case 24:
                            double res24 = System.Math.Floor(smokeperday * 0.85);
                            smokeperday = smokeperday - System.Convert.ToInt32(res24);
                            break;
                        case 25:
                            double res25 = System.Math.Floor(smokeperday * 0.86);
                            smokeperday = smokeperday - System.Convert.ToInt32(res25);
                            break;
                        case 26:
                            double res26 = System.Math.Floor(smokeperday * 0.90);
                            smokeperday = smokeperday - System.Convert.ToInt32(res26);
                            break;
                        case 27:
                            double res27 = System.Math.Floor(smokeperday * 0.92);
                            smokeperday = smokeperday - System.Convert.ToInt32(res27);
                            break;
                        case 28:
                            double res28 = System.Math.Floor(smokeperday * 0.94);
                            smokeperday = smokeperday - System.Convert.ToInt32(res28);
                            break;
                        case 29:
                            double res29 = System.Math.Floor(smokeperday * 0.96);
                            smokeperday = smokeperday - System.Convert.ToInt32(res29);
                            break;
                        case 30:
                            double res30 = System.Math.Floor(smokeperday * 0.99);
                            smokeperday = smokeperday - System.Convert.ToInt32(res30);
                            break;
                        default:
                            break;
                    }
                }
                else if (programType == (int)MainProgram.ProgramTypes.Days20)
                {
                    // The 20-day rate rises by 0.05 a day and reaches 0.99 on day 20. For 20 a
                    // day: day 10 removes floor(10) = 10 and keeps 10.
                    switch (dayCount)
                    {
                        case 1:
                            double res1 = System.Math.Floor(smokeperday * 0.05);
                            smokeperday = smokeperday - System.Convert.ToInt32(res1);
                            break;
                        case 2:
                            double res2 = System.Math.Floor(smokeperday * 0.10);
                            smokeperday = smokeperday - System.Convert.ToInt32(res2);
                            break;
                        case 3:
                            double res3 = System.Math.Floor(smokeperday * 0.15);
                            smokeperday = smokeperday - System.Convert.ToInt32(res3);
                            break;
                        case 4:
                            double res4 = System.Math.Floor(smokeperday * 0.20);
                            smokeperday = smokeperday - System.Convert.ToInt32(res4);
                            break;
                        case 5:
                            double res5 = System.Math.Floor(smokeperday * 0.25);
                            smokeperday = smokeperday - System.Convert.ToInt32(res5);
                            break;
                        case 6:
                            double res6 = System.Math.Floor(smokeperday * 0.30);
                            smokeperday = smokeperday - System.Convert.ToInt32(res6);
                            break;
                        case 7:
                            double res7 = System.Math.Floor(smokeperday * 0.35);
                            smokeperday = smokeperday - System.Convert.ToInt32(res7);
                            break;
                        case 8:
                            double res8 = System.Math.Floor(smokeperday * 0.40);
                            smokeperday = smokeperday - System.Convert.ToInt32(res8);
                            break;
                        case 9:
                            double res9 = System.Math.Floor(smokeperday * 0.45);
                            smokeperday = smokeperday - System.Convert.ToInt32(res9);
                            break;
                        case 10:
                            double res10 = System.Math.Floor(smokeperday * 0.50);
                            smokeperday = smokeperday - System.Convert.ToInt32(res10);
                            break;
                        case 11:
                            double res11 = System.Math.Floor(smokeperday * 0.55);
                            smokeperday = smokeperday - System.Convert.ToInt32(res11);
                            break;
                        case 12:
                            double res12 = System.Math.Floor(smokeperday * 0.60);
                            smokeperday = smokeperday - System.Convert.ToInt32(res12);
                            break;
                        case 13:
                            double res13 = System.Math.Floor(smokeperday * 0.65);
                            smokeperday = smokeperday - System.Convert.ToInt32(res13);
                            break;
                        case 14:
                            double res14 = System.Math.Floor(smokeperday * 0.70);
                            smokeperday = smokeperday - System.Convert.ToInt32(res14);
                            break;
                        case 15:
                            double res15 = System.Math.Floor(smokeperday * 0.75);
                            smokeperday = smokeperday - System.Convert.ToInt32(res15);
                            break;
                        case 16:
                            double res16 = System.Math.Floor(smokeperday * 0.80);
                            smokeperday = smokeperday - System.Convert.ToInt32(res16);
                            break;
                        case 17:
                            double res17 = System.Math.Floor(smokeperday * 0.85);
                            smokeperday = smokeperday - System.Convert.ToInt32(res17);
                            break;
                        case 18:
                            double res18 = System.Math.Floor(smokeperday * 0.90);
                            smokeperday = smokeperday - System.Convert.ToInt32(res18);
                            break;
                        case 19:
                            double res19 = System.Math.Floor(smokeperday * 0.95);
                            smokeperday = smokeperday - System.Convert.ToInt32(res19);
                            break;
                        case 20:
                            double res20 = System.Math.Floor(smokeperday * 0.99);
                            smokeperday = smokeperday - System.Convert.ToInt32(res20);
                            break;
                        default:
                            break;
                    }
                }
                else if (programType == (int)MainProgram.ProgramTypes.Days10)
                {
                    // The 10-day rate rises by 0.10 a day and reaches 0.99 on day 10. For 20 a
                    // day: day 3 removes floor(6) = 6 and keeps 14.
                    switch (dayCount)
                    {
                        case 1:
                            double res1 = System.Math.Floor(smokeperday * 0.10);
                            smokeperday = smokeperday - System.Convert.ToInt32(res1);
                            break;
                        case 2:
                            double res2 = System.Math.Floor(smokeperday * 0.20);
                            smokeperday = smokeperday - System.Convert.ToInt32(res2);
                            break;
                        case 3:
                            double res3 = System.Math.Floor(smokeperday * 0.30);
                            smokeperday = smokeperday - System.Convert.ToInt32(res3);
                            break;
                        case 4:
                            double res4 = System.Math.Floor(smokeperday * 0.40);
                            smokeperday = smokeperday - System.Convert.ToInt32(res4);
                            break;
                        case 5:
                            double res5 = System.Math.Floor(smokeperday * 0.50);
                            smokeperday = smokeperday - System.Convert.ToInt32(res5);
                            break;
                        case 6:
                            double res6 = System.Math.Floor(smokeperday * 0.60);
                            smokeperday = smokeperday - System.Convert.ToInt32(res6);
                            break;
                        case 7:
                            double res7 = System.Math.Floor(smokeperday * 0.70);
                            smokeperday = smokeperday - System.Convert.ToInt32(res7);
                            break;
                        case 8:
                            double res8 = System.Math.Floor(smokeperday * 0.80);
                            smokeperday = smokeperday - System.Convert.ToInt32(res8);
                            break;
                        case 9:
                            double res9 = System.Math.Floor(smokeperday * 0.90);
                            smokeperday = smokeperday - System.Convert.ToInt32(res9);
                            break;
                        case 10:
                            double res10 = System.Math.Floor(smokeperday * 0.99);
                            smokeperday = smokeperday - System.Convert.ToInt32(res10);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // A custom plan reduces linearly: ceiling(smokeperday − dayCount × smokeperday
                    // / totalDays). With 20 a day over 7 days, day 1 gives ceiling(17.14) = 18,
                    // and day 7 gives 0, which becomes 1. This is decimal division, so a totalDays
                    // of 0 throws DivideByZeroException, which this catch does not handle.
                    decimal div = (decimal)smokeperday / totalDays;
                    decimal newRes = dayCount * div;
                    decimal rem = Math.Ceiling(smokeperday - newRes);
                    // The last day can reach 0, so at least one cigarette is kept. A first day
                    // that rounds back up to the full count drops by one; with 20 a day over 30
                    // days, day 1 gives ceiling(19.33) = 20 and becomes 19.
                    if (rem <= 0)
                        rem = 1;
                    else if (rem == smokeperday)
                    {
                        rem = rem - 1;
                    }
                    smokeperday = Convert.ToInt32(rem);
                }

                // Guarantees a count of at least 1 for every plan type, including a zero input.
                // This also keeps the divisors below from being zero.
                if (smokeperday <= 0)
                {
                    smokeperday = 1;
                }

                numberOfCigs = smokeperday;

                // The window runs from the waking-up time to the going-to-bed time on dt's date;
                // seconds are dropped.
                DateTime start = new DateTime(dt.Year, dt.Month, dt.Day, wakingUpFrom.Hours, wakingUpFrom.Minutes, 0, new GregorianCalendar(GregorianCalendarTypes.USEnglish));
                DateTime end = new DateTime(dt.Year, dt.Month, dt.Day, wakingUpTo.Hours, wakingUpTo.Minutes, 0, new GregorianCalendar(GregorianCalendarTypes.USEnglish));
                // A window that crosses midnight ends on the following day. Without this step, an
                // end time earlier than the start gives a negative span, and the reminders fall
                // before the start.
                if (isNextDay)
                {
                    end = end.AddDays(1);
                }

                var results = end - start;

                var totalHours = results.TotalHours;

                // One cigarette per reminder gives smokeperday intervals. With two per reminder
                // the interval count is ceiling(smokeperday / 2). For 07:00 to 23:00 and 8
                // cigarettes, that means 2-hour or 4-hour gaps.
                double hoursBetweenAlarms = totalHours / smokeperday;

                if (!isOneCigAtATime)
                    hoursBetweenAlarms = (totalHours) / System.Math.Ceiling(smokeperday / 2.0);

                List<DateTime> allDates = new List<DateTime>();
                // Counting from 1 puts the first reminder one interval after waking and the last
                // exactly at the window end. With 4-hour gaps from 07:00 the reminders are 11:00,
                // 15:00, 19:00 and 23:00.
                for (int i = 1; i <= (isOneCigAtATime ? smokeperday : System.Math.Ceiling(smokeperday / 2.0)); i++)
                {
                    double minutesToSend = hoursBetweenAlarms * i * 60;
                    allDates.Add(start.AddMinutes(minutesToSend));
                }

                return allDates;
            }
            catch (SQLiteException ex)
            {
                // The out parameter must still be assigned on this path, so it is set to 0 along
                // with an empty time list.
                _ = App.LogError(ex).Result;
                numberOfCigs = 0;
                return new List<DateTime>();
            }
        }

        internal void BuildApplicationHours()
        {    
        }

        /// <summary>
        /// Resolves the platform's IAlarmHandler through Xamarin's DependencyService and passes it
        /// the reminder to schedule. Only the logging path awaits anything.
        /// </summary>
        internal async Task BuildApplicationAlarms(ProgramHour alarm)
        {
            try
            {
                DependencyService.Get<IAlarmHandler>().BuildAlarm(alarm);
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
            }
        }

        /// <summary>
        /// An Id above 0 is treated as an existing row and updated; otherwise the plan is inserted.
        /// The wrapper's result is returned, or 0 after a logged error.
        /// </summary>
        public async Task<int> SaveMainProgramAsync(MainProgram MainProgram)
        {
            try
            {
                if (MainProgram.Id > 0)
                {
                    return await database.UpdateAsync(MainProgram);
                }
                else
                {
                    return await database.InsertAsync(MainProgram);
                }
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
                return 0;
            }
        }

        /// <summary>
        /// Single-row insert; BuildApplicationProgram uses the batch InsertProgramDays instead.
        /// </summary>
        public async Task<int> InsertProgramDay(ProgramDay programDay)
        {
            try
            {
                return await database.InsertAsync(programDay);
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
                return 0;
            }
        }

        /// <summary>
        /// Inserts the whole list in one wrapper call; 0 after a logged error.
        /// </summary>
        public async Task<int> InsertProgramDays(List<ProgramDay> programDays)
        {
            try
            {
                return await database.InsertAllAsync(programDays);
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
                return 0;
            }
        }

        /// <summary>
        /// Single-row counterpart of InsertProgramHours.
        /// </summary>
        public async Task<int> InsertProgramHour(ProgramHour programHour)
        {
            try
            {
                return await database.InsertAsync(programHour);
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
                return 0;
            }
        }

        /// <summary>
        /// Batch insert of a full schedule's reminders; 0 after a logged error.
        /// </summary>
        public async Task<int> InsertProgramHours(List<ProgramHour> programHours)
        {
            try
            {
                return await database.InsertAllAsync(programHours);
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
                return 0;
            }
        }

        /// <summary>
        /// Deletes the given plan row through the wrapper and returns its result, or 0 after a
        /// logged error.
        /// </summary>
        public async Task<int> DeleteMainProgramAsync(MainProgram MainProgram)
        {
            try
            {
                return await database.DeleteAsync(MainProgram);
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
                return 0;
            }
        }

        /// <summary>
        /// An empty list makes no database call. The list must not be null, because Count() would
        /// throw ArgumentNullException, which is not caught here.
        /// </summary>
        public async Task UpdateProgramHour(List<ProgramHour> programHours)
        {
            try
            {
                if (programHours.Count() > 0)
                {
                    _ = await database.UpdateAllAsync(programHours);
                }
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
            }
        }

        /// <summary>
        /// Drops all four tables, recreates them, then deletes rows from each. Any SQLiteException
        /// stops the sequence at that step, so later tables may still be missing or uncleared.
        /// </summary>
        public async Task ClearAllDb()
        {
            try
            {
                await database.DropTableAsync<MainProgram>();
                await database.DropTableAsync<ProgramDay>();
                await database.DropTableAsync<ProgramHour>();
                await database.DropTableAsync<LanguageModel>();
                await database.CreateTableAsync<MainProgram>();
                await database.CreateTableAsync<ProgramDay>();
                await database.CreateTableAsync<ProgramHour>();
                await database.CreateTableAsync<LanguageModel>();
                await database.QueryAsync<MainProgram>("DELETE FROM [MainProgram]");
                await database.QueryAsync<ProgramDay>("DELETE FROM [ProgramDay]");
                await database.QueryAsync<ProgramHour>("DELETE FROM [ProgramHour]");
                await database.QueryAsync<LanguageModel>("DELETE FROM [LanguageModel]");
            }
            catch (SQLiteException ex)
            {
                _ = await App.LogError(ex);
            }
        }

        /// <summary>
        /// Loads the first stored plan into PublicDataAccess.mainProgram. When no plan exists or
        /// the read fails, the shared plan is left unchanged.
        /// </summary>
        public async Task ResetPublicData()
        {
            try
            {
                List<MainProgram> mps = await GetMainProgramsAsync();
                if (mps != null && mps != null && mps.Count() > 0)
                {
                    PublicDataAccess.mainProgram = mps[0];
                }
            }
            catch (SQLiteException ex)
            {
                // A busy or constraint error triggers a recursive retry with no delay or retry
                // limit. The error is logged only after that retry returns.
                if (ex.Result == SQLite3.Result.Busy || ex.Result == SQLite3.Result.Constraint)
                {
                    await ResetPublicData();
                }
                _ = await App.LogError(ex);
            }
        }
    }
}
