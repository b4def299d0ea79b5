/*
 * A SQLite table row for one language; the database assigns Id on insert.
 */
using SQLite;

namespace QuitSmoking2018.Models
{
    public class LanguageModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
