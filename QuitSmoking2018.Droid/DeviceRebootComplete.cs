/*
 * Runs after the device finishes booting and re-arms one wake-up alarm. It reads the program hours
 * from the local SQLite database and orders them by AlarmOrder. It then schedules only the first
 * entry whose ReminderDate is still in the future. SetAlarm converts that local time to
 * milliseconds since the Unix epoch for AlarmManager.
 */
using Android.App;
using Android.Content;
using Android.OS;
using QuitSmoking2018.Classes;
using QuitSmoking2018.Droid.Classes;
using QuitSmoking2018.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuitSmoking2018.Droid
{
    [BroadcastReceiver(Enabled = true), IntentFilter(new[] { Intent.ActionBootCompleted }, Priority = (int)IntentFilterPriority.LowPriority)]
    public class DeviceRebootComplete : BroadcastReceiver
    {
        public override async void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == global::Android.Content.Intent.ActionBootCompleted)
            {
                // Keeps the broadcast alive over the await until the alarm is armed.
                var pendingResult = GoAsync();
                var fileHelper = new FileHelper();

                var database = new Data.Database(fileHelper.GetLocalFilePath("QuitSQLite.db3"));

                List<ProgramHour> programHourList = await database.GetProgramHourListStatic();
                DateTime currentDate = DateTime.Now;

                var data = programHourList.OrderBy(x => x.AlarmOrder).ToList();

                foreach (var i in data)
                {
                    // Entries already in the past are skipped, and if none lie ahead, no alarm is
                    // set.
                    if (i.ReminderDate > currentDate)
                    {
                        SetAlarm(context, i.ReminderDate, i.UniqueAlarmId);
                        break;
                    }
                }

                pendingResult.Finish();
            }
        }

        public void SetAlarm(Context context, DateTime time, string uniqName)
        {
            var am = (AlarmManager)context.GetSystemService(Context.AlarmService);
            Intent i = new Intent(context, typeof(Classes.Alarm));
            // Intents with different actions count as different, so each unique id gets its own
            // PendingIntent even though every one uses request code 0.
            i.SetAction(uniqName);
            var pi = PendingIntent.GetBroadcast(context, 0, i, 0);
            DateTime java_base_time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            TimeSpan span = time.ToUniversalTime() - java_base_time;
            // Adding 0.5 before truncating rounds to the nearest millisecond, so a span of 1,000.6
            // ms becomes 1,001.
            var lastTime = (long)(span.TotalMilliseconds + 0.5);
            am.Set(AlarmType.RtcWakeup, lastTime, pi);
        }
    }
}
