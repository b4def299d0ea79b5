/*
 * Holds the user's quitting-program settings as a SQLite row: the program choice and daily
 * cigarette count, the start date and waking hours, and the alarm and notification options.
 */
using SQLite;
using System;

namespace QuitSmoking2018.Models
{
    /// <summary>
    /// The user's quitting program: one row, saved by AlarmOptions and OptionsPagexaml.
    /// </summary>
    public class MainProgram
    {
        public enum ProgramTypes
        {
            Days30 = 0,
            Days20 = 1,
            Days10 = 2,
            Custom = 3
        }

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int ProgramType { get; set; }
        public int ProgramTypeCustomDays { get; set; }
        public int SmokePerDay { get; set; }
        public DateTime ProgramStartAt { get; set; }
        public int CurrentDayNumber { get; set; }
        public bool IsFinished { get; set; }

        /// <summary>
        /// Null until set; WakingHours copies them from its time pickers.
        /// </summary>
        public TimeSpan? WakingUpFrom { get; set; }
        public TimeSpan? WakingUpTo { get; set; }
        /// <summary>
        /// WakingHours sets this when the To time is not after the From time, so the waking day
        /// runs past midnight.
        /// </summary>
        public bool IsNextDay { get; set; }

        // Neither IsStartFromToday nor IsCustomStartFrom means the program starts tomorrow.
        public bool IsStartFromToday { get; set; }
        public bool IsCustomStartFrom { get; set; }
        /// <summary>
        /// WakingHours stores the current year here and a 1-based month and day from its pickers,
        /// even when IsCustomStartFrom is off.
        /// </summary>
        public int CustomStartFromYear { get; set; }
        public int CustomStartFromMonth { get; set; }
        public int CustomStartFromDay { get; set; }

        /// <summary>
        /// Stored as a plain int; NotificationTypeEnum names its values.
        /// </summary>
        public int NotificationType { get; set; }
        public bool IsNotificationTypeVibration { get; set; }
        public bool IsNotificationTypeSound { get; set; }
        public bool IsNotificationTypeBoxVibration { get; set; }
        public int AlarmSound { get; set; }
        public bool IsAlarmRingSmokeOneCigarette { get; set; }

        public bool IsDonate { get; set; }
    }
}
