/*
 * A program day row whose key, DayNumber, the database does not generate, with its date, texts and
 * cigarette total.
 */
using SQLite;
using System;

namespace QuitSmoking2018.Models
{
    public class ProgramDay
    {
        [PrimaryKey]
        public int DayNumber { get; set; }
        public DateTime DayDate { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
        public string Text2 { get; set; }
        public int TotalCigarettes { get; set; }
    }
}
