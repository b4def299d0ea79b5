/*
 * Android implementation of the shared alarm interface, registered with the Xamarin.Forms
 * DependencyService. Each call creates a new Alarm instance only to reach its scheduling methods,
 * passing Forms.Context as the Android context.
 */
using QuitSmoking2018.Classes;
using QuitSmoking2018.Droid.Classes;
using QuitSmoking2018.Models;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(QuitSmoking2018.Droid.Classes.AlarmHandler))]

namespace QuitSmoking2018.Droid.Classes
{
    public class AlarmHandler : IAlarmHandler
    {
        public void CheckAlarms(System.DateTime date, string message)
        {
        }

        /// <summary>
        /// Arms a single hour; the following hours are chained later by OnReceive.
        /// </summary>
        public void BuildAlarm(ProgramHour alarm)
        {
            var alarmReceiver = new Alarm();

            alarmReceiver.SetAlarm(
                Forms.Context,
                alarm.ReminderDate,
                alarm.UniqueAlarmId);
        }

        public async System.Threading.Tasks.Task CheckAlarms()
        {
            var alarmReceiver = new Alarm();
            // Re-arms the earliest future hour from the database.
            await alarmReceiver.CheckAlarmsWorking(Forms.Context);
        }

        public void Testing()
        {
            Alarm alarmReceiver = new Alarm();
            alarmReceiver.Testing(Forms.Context);
        }
    }
}
