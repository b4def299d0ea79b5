/*
 * Supplies SQLite connections in both asynchronous and synchronous form.
 */
using SQLite;

namespace QuitSmoking2018.Classes
{
    public interface ISQLite
    {
        SQLiteAsyncConnection GetAsyncConnection();
        SQLiteConnection GetConnection();
    }

}
