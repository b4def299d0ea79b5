/*
 * Contract for building an alarm from a ProgramHour and for checking alarms, either asynchronously
 * or for a given date and message.
 */
using QuitSmoking2018.Models;
using System;
using System.Threading.Tasks;

namespace QuitSmoking2018.Classes
{
    public interface IAlarmHandler
    {
        void BuildAlarm(ProgramHour alarm);
        Task CheckAlarms();
        void CheckAlarms(DateTime date, string message);
        void Testing();



    }


}
