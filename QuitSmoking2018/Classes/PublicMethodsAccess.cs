/*
 * Builds main-page status text and applies layout direction to controls, using static settings
 * held in PublicDataAccess. MainPageStarter reads the current MainProgram, works out which day of
 * the quitting schedule today is and which alarm type is set, and returns both as resource-based
 * strings through out parameters. BuildLayoutAndTextAligmentDirection walks a list of controls and
 * uses reflection to set their horizontal alignment and text colour from the shared direction and
 * colour settings. The remaining helpers fix the default thread culture to en-US and turn a
 * string's digits, in any script, into an int.
 */
using QuitSmoking2018.Models;
using QuitSmoking2018.Resources.Lang.En;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Xamarin.Forms;

namespace QuitSmoking2018.Classes
{
    /// <summary>
    /// Numbers exception sources; its single member is set explicitly to 1 rather than the default
    /// 0.
    /// </summary>
    public enum ExceptionTypesEnum
    {
        GetMainProgramsAsync = 1
    }

    public class PublicMethodsAccess
    {
        /// <summary>
        /// Both outputs are always assigned. On any exception, including a custom start date that
        /// DateTime cannot build, both become empty strings and the error is logged, with Wait
        /// blocking until logging finishes.
        /// </summary>
        public static void MainPageStarter(out string QuttingSchText, out string AlarmStatus)
        {
            try
            {
                string TimeFormat;
                int TimeNumber;

                // Picks the label format and the schedule length for the program type. In
                // right-to-left mode the four known types get a two-space prefix, and any unknown
                // type falls back to the 30-day format.
                if (!PublicDataAccess.IsRightToLeft)
                {
                    switch (PublicDataAccess.mainProgram.ProgramType)
                    {
                        case (int)MainProgram.ProgramTypes.Days30:
                            TimeFormat = SystemStrings.MainPage_Normal;
                            TimeNumber = 30;
                            break;
                        case (int)MainProgram.ProgramTypes.Days20:
                            TimeFormat = SystemStrings.MainPage_Hard;
                            TimeNumber = 20;
                            break;
                        case (int)MainProgram.ProgramTypes.Days10:
                            TimeFormat = SystemStrings.MainPage_Extreme;
                            TimeNumber = 10;
                            break;
                        case (int)MainProgram.ProgramTypes.Custom:
                            // The Custom format carries its own {0} slot for the current day,
                            // followed by the configured total number of days.
                            TimeFormat = SystemStrings.MainPage_Custom + " (" + SystemStrings.Main_Day + " {0} " + SystemStrings.MainPage_of + " " + PublicDataAccess.mainProgram.ProgramTypeCustomDays + ")";
                            TimeNumber = PublicDataAccess.mainProgram.ProgramTypeCustomDays;
                            break;
                        default:
                            TimeFormat = SystemStrings.MainPage_Normal;
                            TimeNumber = 30;
                            break;

                    }
                }
                else
                {
                    switch (PublicDataAccess.mainProgram.ProgramType)
                    {
                        case (int)MainProgram.ProgramTypes.Days30:
                            TimeFormat = "  " + SystemStrings.MainPage_Normal;
                            TimeNumber = 30;
                            break;
                        case (int)MainProgram.ProgramTypes.Days20:
                            TimeFormat = "  " + SystemStrings.MainPage_Hard;
                            TimeNumber = 20;
                            break;
                        case (int)MainProgram.ProgramTypes.Days10:
                            TimeFormat = "  " + SystemStrings.MainPage_Extreme;
                            TimeNumber = 10;
                            break;
                        case (int)MainProgram.ProgramTypes.Custom:
                            TimeFormat = "  " + SystemStrings.MainPage_Custom + " (" + SystemStrings.Main_Day + " {0} " + SystemStrings.MainPage_of + " " + PublicDataAccess.mainProgram.ProgramTypeCustomDays + ")";
                            TimeNumber = PublicDataAccess.mainProgram.ProgramTypeCustomDays;
                            break;
                        default:
                            TimeFormat = SystemStrings.MainPage_Normal;
                            TimeNumber = 30;
                            break;

                    }
                }

                // Both dates are cut to midnight so their difference is a whole number of days.
                // destDay is the last day of the schedule.
                DateTime date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                DateTime destDay = new DateTime(PublicDataAccess.mainProgram.ProgramStartAt.Year, PublicDataAccess.mainProgram.ProgramStartAt.Month, PublicDataAccess.mainProgram.ProgramStartAt.Day).AddDays((TimeNumber) - 1);

                double days = (destDay - date).TotalDays;


                // This counts the start date as day 1. For a 30-day program started 5 days ago,
                // destDay is 24 days ahead, so the count is 30 - 24 = 6. A start date more than
                // TimeNumber days ahead gives a negative count, which is replaced by TimeNumber.
                double NumQuittingDays = TimeNumber - days;
                if (NumQuittingDays < 0) NumQuittingDays = TimeNumber;

                // A start date of tomorrow gives 30 - 30 = 0; when the program is flagged to start
                // today, this is raised to day 1.
                if (NumQuittingDays == 0 && PublicDataAccess.mainProgram.IsStartFromToday)
                {
                    NumQuittingDays = 1;
                }


                // A custom start date replaces the value above. If the start year is not before
                // the current one and its month number is after the current month, or it is this
                // month with a later day, the result is day 0. Otherwise the result is the time
                // elapsed since midnight of the start date, including the time of day, rounded: at
                // 18:00 three days after the start, 3.75 becomes 4.
                if (PublicDataAccess.mainProgram.IsCustomStartFrom)
                {
                    if (PublicDataAccess.mainProgram.CustomStartFromYear >= DateTime.Now.Year && PublicDataAccess.mainProgram.CustomStartFromMonth > DateTime.Now.Month)
                    {
                        NumQuittingDays = 0;
                    }
                    else
                    if (PublicDataAccess.mainProgram.CustomStartFromYear >= DateTime.Now.Year && PublicDataAccess.mainProgram.CustomStartFromMonth == DateTime.Now.Month && PublicDataAccess.mainProgram.CustomStartFromDay > DateTime.Now.Day)
                    {
                        NumQuittingDays = 0;
                    }
                    else
                    {
                        NumQuittingDays = (DateTime.Now - new DateTime(PublicDataAccess.mainProgram.CustomStartFromYear, PublicDataAccess.mainProgram.CustomStartFromMonth, PublicDataAccess.mainProgram.CustomStartFromDay)).TotalDays;
                        NumQuittingDays = Math.Round(NumQuittingDays);
                    }
                }


                // Caps the count at the schedule length, so a finished program keeps showing its
                // last day. A 30-day program started 45 days ago computes 46 and shows 30.
                if (NumQuittingDays > TimeNumber) NumQuittingDays = TimeNumber;


                if (!PublicDataAccess.IsRightToLeft)
                {
                    // String.Format places the day count in TimeFormat's {0} slot.
                    QuttingSchText = SystemStrings.MainPage_Schedule + " " + String.Format(TimeFormat, NumQuittingDays);
                }
                else
                {
                    QuttingSchText = "  " + SystemStrings.MainPage_Schedule + " " + String.Format(TimeFormat, NumQuittingDays);
                }


                string Type = "";

                // Maps the notification type to its label. A type outside the three known values
                // leaves Type empty, so AlarmStatus holds only the alarm-type caption.
                if (!PublicDataAccess.IsRightToLeft)
                {
                    switch (PublicDataAccess.mainProgram.NotificationType)
                    {
                        case (int)NotificationTypeEnum.NoAlarm:
                            Type = SystemStrings.MainPage_NoAlarm;
                            break;
                        case (int)NotificationTypeEnum.Clock:
                            Type = SystemStrings.MainPage_NotificationAlarm;
                            break;
                        case (int)NotificationTypeEnum.AlarmBox:
                            Type = SystemStrings.MainPage_BoxAlarm;
                            break;
                    }
                }
                else
                {
                    switch (PublicDataAccess.mainProgram.NotificationType)
                    {
                        case (int)NotificationTypeEnum.NoAlarm:
                            Type = "  " + SystemStrings.MainPage_NoAlarm;
                            break;
                        case (int)NotificationTypeEnum.Clock:
                            Type = "  " + SystemStrings.MainPage_NotificationAlarm;
                            break;
                        case (int)NotificationTypeEnum.AlarmBox:
                            Type = "  " + SystemStrings.MainPage_BoxAlarm;
                            break;
                    }
                }



                if (!PublicDataAccess.IsRightToLeft)
                {
                    AlarmStatus = SystemStrings.MainPage_AlarmType + Type;
                }
                else
                {
                    AlarmStatus = "  " + SystemStrings.MainPage_AlarmType + Type;
                }
            }
            catch (Exception ex)
            {
                QuttingSchText = "";
                AlarmStatus = "";
                App.LogError(ex, null).Wait();
            }
        }

        /// <summary>
        /// Applies the shared direction and font colour to each control in the list by reflection.
        /// Any object of a type not tested below is left unchanged.
        /// </summary>
        public static void BuildLayoutAndTextAligmentDirection(List<object> array)
        {
            Color fontColor = PublicDataAccess.FontColor;

            foreach (var c in array)
            {


                if (c is Label || c is Entry)
                {
                    var horalign = PublicDataAccess.TextAlignmentDirection;

                    // A Label is placed by the layout direction, while an Entry is stretched to
                    // fill so that only its text alignment follows the direction.
                    var layoutalign = new LayoutOptions { Alignment = c is Label ? PublicDataAccess.LayoutAlignmentDirection : LayoutAlignment.Fill };
                    // GetProperty looks up each property by name on the runtime type; Label and
                    // Entry both expose all three of these properties.
                    var horalignPropertyInfo = c.GetType().GetProperty("HorizontalTextAlignment");
                    var layoutalignPropertyInfo = c.GetType().GetProperty("HorizontalOptions");
                    var fontColorPropertyInfo = c.GetType().GetProperty("TextColor");
                    horalignPropertyInfo.SetValue(c, Convert.ChangeType(horalign, horalignPropertyInfo.PropertyType), null);
                    layoutalignPropertyInfo.SetValue(c, Convert.ChangeType(layoutalign, layoutalignPropertyInfo.PropertyType), null);
                    fontColorPropertyInfo.SetValue(c, Convert.ChangeType(fontColor, fontColorPropertyInfo.PropertyType), null);


                }
                else
                if (c is Switch || c is StackLayout || c is BoxView || c is Button || c is TimePicker || c is ListView || c is Picker)
                {
                    // The other listed control types get only horizontal options; Button,
                    // TimePicker and Picker also receive the text colour below.
                    var layoutalign = new LayoutOptions { Alignment = PublicDataAccess.LayoutAlignmentDirection };
                    var layoutalignPropertyInfo = c.GetType().GetProperty("HorizontalOptions");
                    layoutalignPropertyInfo.SetValue(c, Convert.ChangeType(layoutalign, layoutalignPropertyInfo.PropertyType), null);


                    if (c is Button || c is TimePicker || c is Picker)
                    {
                        var fontColorPropertyInfo = c.GetType().GetProperty("TextColor");
                        fontColorPropertyInfo.SetValue(c, Convert.ChangeType(fontColor, fontColorPropertyInfo.PropertyType), null);
                    }
                }

            }
        }

        public static void SetCultureToUSEnglish()
        {
            // Sets the culture used by threads in the app domain that have not set their own, so
            // their dates and numbers format as en-US.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo(GetDateTimeCultureString());

        }

        /// <summary>
        /// The culture name that SetCultureToUSEnglish applies.
        /// </summary>
        public static string GetDateTimeCultureString()
        {
            return "en-US";
        }

        /// <summary>
        /// Keeps only Unicode decimal digits, converts each to 0-9 with GetNumericValue, and parses
        /// the joined result, so "a1b2" gives 12 and digits from other scripts read as their
        /// Western values. With no digits the string to parse is empty and Convert.ToInt32 throws a
        /// FormatException. A null input throws at input.Length, and a result above Int32.MaxValue
        /// throws an OverflowException.
        /// </summary>
        public static int toEnglishNumber(string input)
        {
            string value = "";

            for (int i = 0; i < input.Length; i++)
            {
                if (Char.IsDigit(input[i]))
                {
                    value += Char.GetNumericValue(input, i).ToString();
                }
            }

            return Convert.ToInt32(value);
        }
    }



}
