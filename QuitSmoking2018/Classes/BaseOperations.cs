namespace QuitSmoking2018.Classes {
    using QuitSmoking2018.Models;
    using SQLite;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Xamarin.Forms;

    /// <summary>
    /// The BaseOperations class contain methods for CURD operations [Create, Update, Remove, Delete]
    /// </summary>
    public class BaseOperations {

        #region Members

        /// <summary>
        /// The AsyncLock class is used for controll on insert and update bachtes into database.
        /// For more detais about SQLiteAsync, refer to https://developer.xamarin.com/guides/cross-platform/application_fundamentals/building_cross_platform_applications/part_5_working_with_data/part_2_using_sqlite_databases/
        /// </summary>
        private static readonly AsyncLock AsyncLock = new AsyncLock();

        #endregion Members

        #region Instance Members
        /// <summary>
        /// The database connection
        /// </summary>
        public SQLiteConnection Connection;
        #endregion Instance Members
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseOperations"/> class with specific connection source.
        /// If connection is empty then the connection setup via platform serivce (TSQLite.SercieClass)
        /// </summary>
        /// <param name="connection">The database connection source.</param>
        public BaseOperations(string connection = "") {

            // A null or empty string uses the platform connection from ISQLite; any other value is
            // taken as a database file path for a new connection.
            if (string.IsNullOrEmpty(connection)) {
                // Get connection from platform service
                Connection = DependencyService.Get<ISQLite>().GetConnection();
            } else {
                // otherwise connection sourse is
                Connection = new SQLiteConnection(connection);
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Inserts an entity (table rows) into its table.
        /// In the case of bulk update then increase update count by update list length.
        /// </summary>
        /// <typeparam name="T">Datatype of the entity value</typeparam>
        /// <param name="entity">The entity.</param>
        /// <returns>Total updated tables and rows</returns>
        public async Task<int> InsertAsync<T>(T entity) {
            // Every method below follows this pattern. The work runs while holding the static
            // lock, which all instances share whatever their connection. Busy and Constraint
            // errors repeat the whole call with no delay or limit, except that the inserts and
            // updates log and rethrow a Constraint error, which a retry would only repeat. Other
            // SQLite errors are logged and rethrown. Non-SQLite exceptions pass through without
            // logging.
            try {


                // The try wraps the using block, so the lock is already released when the catch
                // runs and the retry acquires it afresh.
                using (await AsyncLock.LockAsync().ConfigureAwait(false)) {
                    // A null entity is skipped but still reports 1; the result is always 1, not
                    // the inserted row count.
                    if (entity != null)
                        Connection.Insert(entity);
                    return 1;
                }
            } catch (SQLiteException sqliteException) {
                if (sqliteException.Result == SQLite3.Result.Busy) {
                    return await InsertAsync(entity);
                } else {
                    await App.LogError(sqliteException);
                    throw sqliteException;
                }
            }
        }

        /// <summary>
        /// Inserts list of entity (table rows) into its table.
        /// </summary>
        /// <typeparam name="T">Datatype of the entity list value</typeparam>
        /// <param name="entityList">The entity list.</param>
        /// <returns>Total updated tables and rows</returns>
        public async Task<int> InsertAllAsync<T>(List<T> entityList) {
            try {
                using (await AsyncLock.LockAsync().ConfigureAwait(false)) {
                    // The transaction makes the list land as a whole. After a failure nothing
                    // stays inserted, so a retry inserts the full list again.
                    Connection.RunInTransaction(() => {
                        Connection.InsertAll(entityList);
                    });
                }
                // Returns 1 whatever the list length, including an empty list.
                return 1;
            } catch (SQLiteException sqliteException) {
                if (sqliteException.Result == SQLite3.Result.Busy) {
                    return await InsertAllAsync(entityList);
                } else {
                    await App.LogError(sqliteException);
                    throw sqliteException;
                }
            }
        }

        /// <summary>
        /// Create all tables in Models namespace which implement TableData such as MainProgram, ProgramDay, etc...
        /// </summary>
        /// <returns>Returns whether create tables successfully finished.</returns>
        public async Task CreateTablesAsync() {
            try {
                using (await AsyncLock.LockAsync().ConfigureAwait(false)) {
                    // CreateTable leaves an existing table and its rows in place, so re-running
                    // this on each start or on retry does not lose data.
                    Connection.CreateTable<MainProgram>();
                    Connection.CreateTable<ProgramDay>();
                    Connection.CreateTable<ProgramHour>();
                    Connection.CreateTable<LanguageModel>();
                }
            } catch (SQLiteException sqliteException) {
                if (sqliteException.Result == SQLite3.Result.Busy || sqliteException.Result == SQLite3.Result.Constraint) {
                    await CreateTablesAsync();
                } else {
                    await App.LogError(sqliteException);
                    throw sqliteException;
                }
            }
        }

        /// <summary>
        /// Get all entities (rows) from  specific table.
        /// </summary>
        /// <typeparam name="T">Datatype of the entity  where T :new()</typeparam>
        /// <returns>Rows list of the table</returns>
        public async Task<List<T>> Table<T>() where T : new() {
            try {
                using (await AsyncLock.LockAsync().ConfigureAwait(false)) {
                    // Table<T>() is a deferred query; ToList must stay inside the using so the
                    // read runs while the lock is held.
                    return Connection.Table<T>().ToList();
                }
            } catch (SQLiteException sqliteException) {
                if (sqliteException.Result == SQLite3.Result.Busy || sqliteException.Result == SQLite3.Result.Constraint) {
                    return await Table<T>();
                } else {
                    await App.LogError(sqliteException);
                    throw sqliteException;
                }
            }
        }

        /// <summary>
        /// Get the list of the days within the program in an ascending order by day Number
        /// </summary>
        /// <returns>entities list (rows) of days from Program Day table.</returns>
        public async Task<List<ProgramDay>> GetProgramDays() {
            try {
                using (await AsyncLock.LockAsync().ConfigureAwait(false)) {
                    // The ordering is translated to SQL, so rows come back ascending by DayNumber
                    // from the database itself.
                    return Connection.Table<ProgramDay>().OrderBy(x => x.DayNumber).ToList();
                }
            } catch (SQLiteException sqliteException) {
                if (sqliteException.Result == SQLite3.Result.Busy || sqliteException.Result == SQLite3.Result.Constraint) {
                    return await GetProgramDays();
                } else {
                    await App.LogError(sqliteException);
                    throw sqliteException;
                }
            }
        }
        /// <summary>
        /// Get the program hour list for specific day  whith ascending order ( 1 to 13 )
        /// </summary>
        /// <param name="dayId"></param>
        /// <returns></returns>
        public async Task<List<ProgramHour>> GetProgramHourList(int dayId) {
            try {
                using (await AsyncLock.LockAsync().ConfigureAwait(false)) {
                    // Still deferred here; the filter and order run in SQL only when ToList
                    // executes below, inside the lock.
                    var result = Connection.Table<ProgramHour>().Where(i => i.ProgramDayId == dayId).OrderBy(x => x.NumberWithinDay);
                    return result.ToList();
                }
            } catch (SQLiteException sqliteException) {
                if (sqliteException.Result == SQLite3.Result.Busy || sqliteException.Result == SQLite3.Result.Constraint) {
                    return await GetProgramHourList(dayId);
                } else {
                    await App.LogError(sqliteException);
                    throw sqliteException;
                }
            }
        }
        /// <summary>
        /// Create specific table asynchronously.
        /// </summary>
        /// <typeparam name="T"> Datatype of the entity  where T :new()</typeparam>
        /// <returns></returns>
        public async Task<CreateTableResult> CreateTableAsync<T>() where T : new() {
            try {
                using (await AsyncLock.LockAsync().ConfigureAwait(false)) {
                    // Reports whether the table was newly created or an existing one was migrated.
                    return Connection.CreateTable<T>();
                }
            } catch (SQLiteException sqliteException) {
                if (sqliteException.Result == SQLite3.Result.Busy || sqliteException.Result == SQLite3.Result.Constraint) {
                    return await CreateTableAsync<T>();
                } else {
                    await App.LogError(sqliteException);
                    throw sqliteException;
                }
            }
        }
        /// <summary>
        /// Query all rows from the table 
        /// </summary>
        /// <typeparam name="T">Datatype of the entity  where T :new()</typeparam>
        /// <param name="sql">The SQL statement</param>
        /// <param name="args">parameters of SQL code</param>
        /// <returns>Table rows as list of T type</returns>
        public async Task<List<T>> QueryAsync<T>(string sql, params Object[] args) where T : new() {
            try {
                using (await AsyncLock.LockAsync().ConfigureAwait(false)) {
                    // args are bound in order to the ? placeholders in sql rather than spliced
                    // into the text.
                    return Connection.Query<T>(sql, args);
                }
            } catch (SQLiteException sqliteException) {
                if (sqliteException.Result == SQLite3.Result.Busy || sqliteException.Result == SQLite3.Result.Constraint) {
                    return await QueryAsync<T>(sql, args);
                } else {
                    await App.LogError(sqliteException);
                    throw sqliteException;
                }
            }
        }
        /// <summary>
        /// Gets the Program hour element by the alarm order value.
        /// </summary>
        /// <param name="alarmOrder">The alarm order.</param>
        /// <returns>returns program Hour as json object ( row in  Program Hour table)</returns>
        public async Task<ProgramHour> GetProgramHourByAlarmOrder(int alarmOrder) {
            try {
                using (await AsyncLock.LockAsync().ConfigureAwait(false)) {
                    // Null when no hour has this AlarmOrder; with several matches the row picked
                    // depends on the order SQLite returns.
                    return Connection.Table<ProgramHour>().Where(i => i.AlarmOrder == alarmOrder).FirstOrDefault();
                }
            } catch (SQLiteException sqliteException) {
                if (sqliteException.Result == SQLite3.Result.Busy || sqliteException.Result == SQLite3.Result.Constraint) {
                    return await GetProgramHourByAlarmOrder(alarmOrder);
                } else {
                    await App.LogError(sqliteException);
                    throw sqliteException;
                }
            }
        }
        /// <summary>
        /// Gets the Program hour element by the unique alarm key.
        /// UniqueAlarmKey for notifcation is concatenation between DayNumber,NumberWithinDay,ActualHourValue and ActualMinuteValue
        /// </summary>
        /// <param name="uniqueAlarmId">Key for notifcation.</param>
        /// <returns>returns program Hour as json object ( row in  Program Hour table)</returns>
        public async Task<ProgramHour> GetProgramHourByUniqueAlarmId(string uniqueAlarmId) {
            try {
                using (await AsyncLock.LockAsync().ConfigureAwait(false)) {
                    // Null when no hour has this key.
                    return Connection.Table<ProgramHour>().Where(i => i.UniqueAlarmId == uniqueAlarmId).FirstOrDefault();
                }
            } catch (SQLiteException sqliteException) {
                if (sqliteException.Result == SQLite3.Result.Busy || sqliteException.Result == SQLite3.Result.Constraint) {
                    return await GetProgramHourByUniqueAlarmId(uniqueAlarmId);
                } else {
                    await App.LogError(sqliteException);
                    throw sqliteException;
                }
            }
        }
        /// <summary>
        /// Gets the first ProgramHour row with no ordering, so it is whichever row SQLite returns
        /// first; null on an empty table.
        /// </summary>
        public async Task<ProgramHour> GetFirstProgramHour() {
            try {
                using (await AsyncLock.LockAsync().ConfigureAwait(false)) {
                    return Connection.Table<ProgramHour>().FirstOrDefault();
                }
            } catch (SQLiteException sqliteException) {
                if (sqliteException.Result == SQLite3.Result.Busy || sqliteException.Result == SQLite3.Result.Constraint) {
                    return await GetFirstProgramHour();
                } else {
                    await App.LogError(sqliteException);
                    throw sqliteException;
                }
            }
        }
        /// <summary>
        /// Gets the entity identified by primary key.
        /// </summary>
        /// <typeparam name="T">Datatype of the entity  where T :new()</typeparam>
        /// <param name="pk">The primary key value.</param>
        /// <returns>Returns entity as T type</returns>
        public async Task<T> GetAsync<T>(object pk) where T : new() {
            try {
                using (await AsyncLock.LockAsync().ConfigureAwait(false)) {
                    // Get throws when no row has this key; that is not a SQLiteException, so it
                    // escapes without retry or logging.
                    return Connection.Get<T>(pk);
                }
            } catch (SQLiteException sqliteException) {
                if (sqliteException.Result == SQLite3.Result.Busy || sqliteException.Result == SQLite3.Result.Constraint) {
                    return await GetAsync<T>(pk);
                } else {
                    await App.LogError(sqliteException);
                    throw sqliteException;
                }
            }
        }
        /// <summary>
        /// Get the Total Smoked cigarettes.
        /// </summary>
        /// <param name="dayId">The day identifier.</param>
        /// <returns>Total Smoked</returns>
        public async Task<int> GetTotalSmoked(int dayId) {
            try {
                using (await AsyncLock.LockAsync().ConfigureAwait(false)) {
                    // Adds both switches for the day, as the parameterless overload does for all days.
                    return (Connection.Table<ProgramHour>().Where(i => (i.ProgramDayId == dayId) && (i.IsChecked == true)).Count()) + (Connection.Table<ProgramHour>().Where(i => (i.ProgramDayId == dayId) && (i.IsCheckedCigaretteTwo == true)).Count());
                }
            } catch (SQLiteException sqliteException) {
                if (sqliteException.Result == SQLite3.Result.Busy || sqliteException.Result == SQLite3.Result.Constraint) {
                    return await GetTotalSmoked(dayId);
                } else {
                    await App.LogError(sqliteException);
                    throw sqliteException;
                }
            }
        }
        /// <summary>
        /// Get the Total Smoked cigarettes.
        /// </summary>
        /// <returns>Total Smoked</returns>
        public async Task<int> GetTotalSmoked() {
            try {
                using (await AsyncLock.LockAsync().ConfigureAwait(false)) {
                    // Adds two counts across all days, so an hour with both flags set counts
                    // twice. For example, 5 hours with IsChecked and 3 with IsCheckedCigaretteTwo
                    // give 8. Both counts run under one hold of the lock.
                    return (Connection.Table<ProgramHour>().Where(i => (i.IsChecked == true)).Count()) + (Connection.Table<ProgramHour>().Where(i => (i.IsCheckedCigaretteTwo == true)).Count());
                }
            } catch (SQLiteException sqliteException) {
                if (sqliteException.Result == SQLite3.Result.Busy || sqliteException.Result == SQLite3.Result.Constraint) {
                    return await GetTotalSmoked();
                } else {
                    await App.LogError(sqliteException);
                    throw sqliteException;
                }
            }
        }
        /// <summary>
        /// Update item/row in the DB.
        /// </summary>
        /// <returns>Affected row number.</returns>
        public async Task<int> UpdateAsync(object item) {
            try {
                using (await AsyncLock.LockAsync().ConfigureAwait(false)) {
                    // Returns the rows updated, 0 when no row has the item's primary key.
                    return Connection.Update(item);
                }
            } catch (SQLiteException sqliteException) {
                if (sqliteException.Result == SQLite3.Result.Busy) {
                    return await UpdateAsync(item);
                } else {
                    await App.LogError(sqliteException);
                    throw sqliteException;
                }
            }
        }
        /// <summary>
        /// Delete item/row in the DB.
        /// </summary>
        /// <returns>Affected row number.</returns>
        public async Task<int> DeleteAsync(object item) {
            try {
                using (await AsyncLock.LockAsync().ConfigureAwait(false)) {
                    // Returns the rows deleted, 0 when no row has the item's primary key.
                    return Connection.Delete(item);
                }
            } catch (SQLiteException sqliteException) {
                if (sqliteException.Result == SQLite3.Result.Busy || sqliteException.Result == SQLite3.Result.Constraint) {
                    return await DeleteAsync(item);
                } else {
                    await App.LogError(sqliteException);
                    throw sqliteException;
                }
            }
        }
        /// <summary>
        /// Update list/orm of items or rows.
        /// </summary>
        /// <returns>Affected row number 0.</returns>
        public async Task<int> UpdateAllAsync(System.Collections.IEnumerable items) {
            try {
                using (await AsyncLock.LockAsync().ConfigureAwait(false)) {
                    // The transaction applies the whole batch or none of it.
                    Connection.RunInTransaction(() => {
                        Connection.UpdateAll(items);
                    });
                    // Always returns 0, not the number of rows updated.
                    return 0;
                }
            } catch (SQLiteException sqliteException) {
                if (sqliteException.Result == SQLite3.Result.Busy) {
                    return await UpdateAllAsync(items);
                } else {
                    await App.LogError(sqliteException);
                    throw sqliteException;
                }
            }
        }
        /// <summary>
        /// Remove table from DB.
        /// </summary>
        /// <returns>1 </returns>
        public async Task<int> DropTableAsync<T>() where T : new() {
            try {
                using (await AsyncLock.LockAsync().ConfigureAwait(false)) {
                    return Connection.DropTable<T>();
                }
            } catch (SQLiteException sqliteException) {
                if (sqliteException.Result == SQLite3.Result.Busy || sqliteException.Result == SQLite3.Result.Constraint) {
                    return await DropTableAsync<T>();
                } else {
                    await App.LogError(sqliteException);
                    throw sqliteException;
                }
            }
        }
        #endregion
    }
}
