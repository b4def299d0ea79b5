/*
 * Opens SQLite connections to QuitSQLite.db3 in the app's personal folder for ISQLite in shared
 * code. Both methods build the same path, so sync and async connections reach one file. Each call
 * returns a new connection.
 */
using QuitSmoking2018.Classes;
using QuitSmoking2018.Droid.Classes;
using SQLite;
using System;
using System.IO;

[assembly: Xamarin.Forms.Dependency(typeof(QuitSmoking2018.Droid.Classes.SqLiteAndriod))]

namespace QuitSmoking2018.Droid.Classes
{
    public class SqLiteAndriod : ISQLite
    {
        public SqLiteAndriod()
        {
        }
        public SQLiteAsyncConnection GetAsyncConnection()
        {
            var filename = "QuitSQLite.db3";

            string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string fullpath = System.IO.Path.Combine(path, filename);

            // In sqlite-net, true sets storeDateTimeAsTicks, so DateTime values are stored as
            // ticks. GetConnection passes the same flag.
            return new SQLiteAsyncConnection(fullpath, true);
        }

        public SQLiteConnection GetConnection()
        {
            var filename = "QuitSQLite.db3";

            string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string fullpath = System.IO.Path.Combine(path, filename);

            return new SQLiteConnection(fullpath, true);
        }
    }
}
