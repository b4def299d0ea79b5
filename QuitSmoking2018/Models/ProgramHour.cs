using QuitSmoking2018.Classes;
using SQLite;
using System;
using Xamarin.Forms;

namespace QuitSmoking2018.Models
{
    /// <summary>
    /// One reminder of a day; AlarmOrder chains the reminders of all days.
    /// </summary>
    public class ProgramHour
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int ProgramDayId { get; set; }
        public int NumberWithinDay { get; set; }
        public string NumberWithinDayTwoCigg { get; set; }
        public string Hour { get; set; }
        public DateTime ReminderDate { get; set; }
        public string UniqueAlarmId { get; set; }
        public int AlarmOrder { get; set; }
        public bool IsChecked { get; set; }
        public bool IsCheckedCigaretteTwo { get; set; }
        public bool IsFinished { get; set; }
        public bool IsAlarmRingSmokeOneCigarette { get; set; }
        public string CigaretteNumberText { get; set; }
        public string TimeText { get; set; }
        public string IsSmokedText { get; set; }

        // Not stored: what the day details row template binds, from the values above and the
        // app's direction and colour.
        [Ignore]
        public bool IsArabic => PublicDataAccess.IsRightToLeft;
        [Ignore]
        public bool IsEnglish => !PublicDataAccess.IsRightToLeft;
        [Ignore]
        public TextAlignment LangDirection => PublicDataAccess.TextAlignmentDirection;
        [Ignore]
        public Color Color => PublicDataAccess.FontColor;
        [Ignore]
        public bool IsAlarmRingSmokeTwoCigarette => !IsAlarmRingSmokeOneCigarette;
        [Ignore]
        public bool IsAlarmRingSmokeTwoCigaretteAndEnglish => IsAlarmRingSmokeTwoCigarette && IsEnglish;
        [Ignore]
        public bool IsAlarmRingSmokeTwoCigaretteAndArabic => IsAlarmRingSmokeTwoCigarette && IsArabic;

        /// <summary>The first and second cigarette of a two-cigarette reminder ("3,4").</summary>
        [Ignore]
        public string NumberOfCigIndex0 => CigaretteNumbers()[0];
        [Ignore]
        public string NumberOfCigIndex1 => CigaretteNumbers().Length > 1 ? CigaretteNumbers()[1] : string.Empty;

        /// <summary>The second switch shows when a two-cigarette reminder has a second cigarette.</summary>
        [Ignore]
        public bool IsShowCheckBoxTwo => IsAlarmRingSmokeTwoCigarette && CigaretteNumbers().Length > 1;

        string[] CigaretteNumbers()
        {
            return (NumberWithinDayTwoCigg ?? string.Empty).Split(',');
        }
    }
}
