namespace QuitSmoking2018.Models
{
    /// <summary>
    /// The values of MainProgram.NotificationType; Clock is the notification alarm.
    /// </summary>
    public enum NotificationTypeEnum
    {
        NoAlarm = 0,
        Clock = 1,
        AlarmBox = 2
    }
}
