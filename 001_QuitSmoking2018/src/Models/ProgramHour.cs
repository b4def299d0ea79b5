using SQLite;
using System;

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
    }
}
