/*
 * Receives AlarmManager broadcasts for scheduled reminder hours and moves the stored quit schedule
 * forward one hour at a time. Each hour is identified by its unique alarm id, carried as the
 * intent action. OnReceive looks up the hour that fired and re-arms it if it is still in the
 * future. Otherwise it arms the hour with the next AlarmOrder, marks the current one finished and
 * saves the main program. It then either posts a notification or opens MainActivity, depending on
 * the program's notification type. SetAlarm and CancelAlarm build the same action-keyed
 * PendingIntent so that a cancel matches an earlier set, and CheckAlarmsWorking restarts the chain
 * by arming only the earliest future hour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using QuitSmoking2018.Classes;
using QuitSmoking2018.Data;
using QuitSmoking2018.Models;
using QuitSmoking2018.Resources.Lang.En;

namespace QuitSmoking2018.Droid.Classes
{
    [BroadcastReceiver(Enabled = true, Exported = false)]
    public class Alarm : BroadcastReceiver
    {

        /// <summary>
        /// async void: OnReceive returns to the system at the first await, and everything after it
        /// runs as a continuation. GoAsync keeps the broadcast alive until the finally below.
        /// </summary>
        public override async void OnReceive(Context context, Intent intent)
        {
            // Must be taken before the first await, because after that point OnReceive has already
            // returned to the system and the broadcast could be considered finished.
            var pendingResult = GoAsync();
            // Starts App Center analytics and crash reporting in this process, so the TrackError
            // call in the catch block can report even when the receiver runs with no activity
            // started.
            Microsoft.AppCenter.AppCenter.Start("ios={Your App Secret};android={Your App Secret};uwp={Your App Secret}",
                typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Microsoft.AppCenter.Crashes.Crashes));
            PowerManager.WakeLock wl = null;
            try
            {
                // A partial wake lock keeps the CPU running while the database awaits below
                // complete, even with the screen off; the finally block releases it.
                PowerManager pm = (PowerManager)context.GetSystemService(Context.PowerService);
                // ReSharper disable once UnusedVariable
                // ReSharper disable once StringLiteralTypo
                wl = pm.NewWakeLock(WakeLockFlags.Partial, "");
                wl.Acquire();
                // Each broadcast opens its own Database on the same local SQLite file that the
                // rest of the app uses.
                Database database = new Database(new FileHelper().GetLocalFilePath("QuitSQLite.db3"));
                // Falls back to en-US when the language table is empty or null; otherwise the
                // first stored row's code is used, so later rows never matter.
                var lanCode = "en-US";
                var languageList = await database.GetLanguageModelList();
                if (languageList != null)
                {
                    if (languageList != null && languageList.ToList().Count() > 0)
                    {
                        lanCode = languageList[0].Code;
                    }
                }

                string cigaretteNotificationText;

                string alarmCigaretteTimeNow;
                if (PublicDataAccess.IsRightToLeft == false)
                {
                    // Sets the culture that the SystemStrings lookups on the next two lines
                    // resolve against, so the notification texts come out in the stored language.
                    SystemStrings.Culture = new System.Globalization.CultureInfo(lanCode);
                    cigaretteNotificationText = SystemStrings.Alarm_CigaretteNotification;
                    alarmCigaretteTimeNow = SystemStrings.Alarm_CigaretteTimeNow;
                }
                else
                {
                    SystemStrings.Culture = new System.Globalization.CultureInfo(lanCode);
                    cigaretteNotificationText = SystemStrings.Alarm_CigaretteNotification;
                    alarmCigaretteTimeNow = SystemStrings.Alarm_CigaretteTimeNow;
                }

                // Stays empty when there is no next hour, and is then passed as an empty nextDate
                // extra to the reminder screen.
                string nextAlarm = "";


                // Only the first main program row is read and updated; it holds the notification
                // settings and the finished and current-day state.
                var list = await database.GetMainProgramsAsync();
                if (list != null)
                {
                    if (list != null && list.ToList().Count() > 0)
                    {
                        var program = list[0];


                        // The intent action is the UniqueAlarmId that SetAlarm stored, so it maps
                        // the broadcast back to the hour that fired.
                        var currentProgramHour = await database.GetProgramHourByUniqueAlarmId(intent.Action);

                        if (currentProgramHour == null)
                        {
                            // Returning here still runs the finally block, so the wake lock is
                            // released and the pending result finished.
                            return;
                        }

                        // An alarm delivered before its stored time is not handled: it is re-armed
                        // for the stored date and nothing is marked finished, so the same hour
                        // fires again later.
                        if (currentProgramHour.ReminderDate > DateTime.Now.NowGreg())
                        {
                            CancelAlarm(context, currentProgramHour.UniqueAlarmId);
                            SetAlarm(context, currentProgramHour.ReminderDate, currentProgramHour.UniqueAlarmId);
                            return;
                        }

                        // Twelve-hour clock with an AM/PM designator in the stored culture; for
                        // example 14:05 in en-US becomes "02:05 PM".
                        var currentAlarm = currentProgramHour.ReminderDate.ToString("hh:mm tt", new System.Globalization.CultureInfo(lanCode));

                        // Hours are chained by AlarmOrder; a fired hour with order 4 looks up
                        // order 5, and when no such row exists the whole program is marked
                        // finished.
                        var nexAlarmOrder = currentProgramHour.AlarmOrder + 1;
                        var nextProgramHour = await database.GetProgramHourByAlarmOrder(nexAlarmOrder);

                        if (nextProgramHour != null)
                        {
                            if (nextProgramHour != null)
                            {
                                // Arming the next hour here is what keeps the chain going, because
                                // each broadcast schedules only its successor.
                                SetAlarm(context, nextProgramHour.ReminderDate, nextProgramHour.UniqueAlarmId);

                                // The program's current day follows the day of the next hour, so
                                // it advances when the next reminder falls on a new program day.
                                program.CurrentDayNumber = nextProgramHour.ProgramDayId;
                                nextAlarm = nextProgramHour.ReminderDate.ToString("hh:mm tt", new System.Globalization.CultureInfo(lanCode));
                            }
                        }
                        else
                        {
                            program.IsFinished = true;
                        }


                        // Both records are saved before any notification or sound, so even if the
                        // notify step throws, the hour is already finished and the next alarm
                        // already armed.
                        currentProgramHour.IsFinished = true;

                        await database.SaveMainProgramAsync(program);
                        await database.UpdateProgramHour(new List<ProgramHour>
                        {
                            currentProgramHour
                        });

                        // Only reminders due within the last five minutes, or later, alert the
                        // user; late deliveries just advance the schedule. For example, with the
                        // reminder at 10:00 and now at 10:04, the check is 10:00 > 09:59, which is
                        // true, so the user is notified; at 10:07 the check is 10:00 > 10:02,
                        // which is false, so nothing is shown.
                        if (currentProgramHour.ReminderDate >
                            DateTime.Now.NowGreg().AddMinutes(-5))
                        {
                            // Clock posts a status-bar notification, AlarmBox opens the reminder
                            // screen. Any other value only advances the schedule.
                            switch (program.NotificationType)
                            {
                                case (int)NotificationTypeEnum.Clock:
                                {
                                    using (var notificationManager = NotificationManager.FromContext(context))
                                    {
#pragma warning disable CS0618 // Type or member is obsolete
                                        Notification notification;
                                        // Before Android O, notifications are built with the
                                        // deprecated constructor and SetLatestEventInfo; from O
                                        // onward they must name a notification channel.
                                        if (Build.VERSION.SdkInt < BuildVersionCodes.O)
                                        {
                                            // ReSharper disable once StringLiteralTypo
                                            var viewResultsIntent = new Intent(context, typeof(MainActivity));
                                            notification =
                                                new Notification(Resource.Drawable.icon,
                                                    cigaretteNotificationText)
                                                {
                                                    Flags = NotificationFlags.AutoCancel
                                                };

                                            // On these versions sound is set per notification, so
                                            // the program's sound flag takes effect on every
                                            // alarm.
                                            if (program.IsNotificationTypeSound)
                                            {
                                                var uri = RingtoneManager.GetDefaultUri(RingtoneType.Notification);
                                                // ReSharper disable once RedundantAssignment
                                                notification.Sound = uri;
                                            }
                                            else
                                            {
                                                notification.Sound = null;
                                            }

                                            // ReSharper disable once StringLiteralTypo
                                            notification.SetLatestEventInfo(context,
                                                cigaretteNotificationText,
                                                alarmCigaretteTimeNow,
                                                PendingIntent.GetActivity(context, 0, viewResultsIntent, 0));
                                            // Notification id 1331 is shared with the call after
                                            // this branch, so each reminder replaces the previous
                                            // one instead of stacking.
                                            notificationManager.Notify(1331, notification);
                                        }
                                        else
                                        {
                                            // Two separate channels are used because a channel's
                                            // sound and importance are fixed by the system once it
                                            // is created; switching the sound setting switches
                                            // channels rather than editing one.
                                            var channelIdSound = "QuitSmokingNotificationChannelWithSound";
                                            // ReSharper disable once StringLiteralTypo
                                            var channelNameSound = "QuitSmokingNotificationChannelWithSound";
                                            var channelIdNosound = "QuitSmokingNotificationChannelNoSound";
                                            // ReSharper disable once StringLiteralTypo
                                            var channelNameNosound = "QuitSmokingNotificationChannelNoSound";

                                            var viewIntent = new Intent(context, typeof(MainActivity));

                                            NotificationChannel mChannel;
                                            if (program.IsNotificationTypeSound)
                                            {
                                                mChannel = notificationManager.GetNotificationChannel(channelIdSound);
                                            }
                                            else
                                            {
                                                mChannel = notificationManager.GetNotificationChannel(channelIdNosound);
                                            }

                                            // A channel is only created the first time; when it
                                            // already exists, the settings below are not applied
                                            // again.
                                            if (mChannel == null)
                                            {
                                                if (program.IsNotificationTypeSound)
                                                {
                                                    mChannel = new NotificationChannel(channelIdSound,
                                                        channelNameSound,
                                                        NotificationImportance.High);
                                                    mChannel.EnableVibration(false);
                                                    mChannel.EnableLights(true);
                                                    // The default notification tone is played with alarm
                                                    // audio usage, so it follows the alarm volume rather
                                                    // than the notification volume.
                                                    mChannel.SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification),
                                                        new AudioAttributes.Builder()
                                                            .SetUsage(Android.Media.AudioUsageKind.Alarm).Build());
                                                    mChannel.LockscreenVisibility = NotificationVisibility.Public;
                                                    notificationManager.CreateNotificationChannel(mChannel);
                                                }
                                                else
                                                {
                                                    // Low importance and no sound, for users who turned
                                                    // sound off.
                                                    mChannel = new NotificationChannel(channelIdNosound,
                                                        channelNameNosound,
                                                        NotificationImportance.Low);
                                                    mChannel.EnableVibration(false);
                                                    mChannel.EnableLights(true);
                                                    mChannel.SetSound(null, null);
                                                    mChannel.LockscreenVisibility = NotificationVisibility.Public;
                                                    notificationManager.CreateNotificationChannel(mChannel);
                                                }
                                            }

                                            // Only the managed wrapper is disposed; the channel
                                            // stays registered with the system, and the builder
                                            // below refers to it by id.
                                            mChannel?.Dispose();
                                            // Auto-cancel removes the notification when tapped,
                                            // and the content intent opens MainActivity.
                                            notification = new Notification.Builder(context,
                                                    program.IsNotificationTypeSound ? channelIdSound : channelIdNosound)
                                                .SetContentTitle(cigaretteNotificationText)
                                                .SetContentText(alarmCigaretteTimeNow)
                                                .SetAutoCancel(true)
                                                .SetSmallIcon(Resource.Drawable.icon)
                                                .SetContentIntent(PendingIntent.GetActivity(context, 0,
                                                    viewIntent,
                                                    0))
                                                .Build();
                                        }

                                        notificationManager.Notify(1331,
                                            notification);
                                        // Releases the managed Notification object once it has
                                        // been handed to the notification manager.
                                        notification.Dispose();
#pragma warning restore CS0618 // Type or member is obsolete
                                    }

                                    // Vibration in this mode is controlled by its own flag,
                                    // independent of the sound setting.
                                    if (program.IsNotificationTypeVibration)
                                    {
                                        var v = context.GetSystemService(Context.VibratorService) as Vibrator;
                                        // Vibrates once for 800 milliseconds.
                                        v.Vibrate(800);
                                    }


                                    break;
                                }
                                // Box mode plays a chosen tone and brings up the app's reminder
                                // screen instead of posting a notification.
                                case (int)NotificationTypeEnum.AlarmBox:
                                {
                                    if (program.IsNotificationTypeBoxVibration)
                                    {
                                        var v = context.GetSystemService(Context.VibratorService) as Vibrator;
                                        v.Vibrate(800);
                                    }

                                    // A new player service per alarm; its MediaPlayer lives only
                                    // as long as this instance references it.
                                    AudioService customAudioProvider = new AudioService();
                                    // AlarmSound values 1 to 3 pick a tone; any other value plays
                                    // nothing. PlayMp3File returns right after starting playback,
                                    // so the await does not wait for the sound to end.
                                    switch (program.AlarmSound)
                                    {
                                        case 1:
                                            await customAudioProvider.PlayMp3File("1");
                                            break;
                                        case 2:
                                            await customAudioProvider.PlayMp3File("2");
                                            break;
                                        case 3:
                                            await customAudioProvider.PlayMp3File("3");
                                            break;
                                    }

                                    var viewIntent2 = new Intent(context, typeof(MainActivity));
                                    // NewTask is required because the activity is started from a
                                    // broadcast receiver's context, not from an activity.
                                    viewIntent2.AddFlags(ActivityFlags.NewTask);
                                    // The screen receives the formatted current and next times,
                                    // the hour's id and its text; nextDate is empty when this was
                                    // the last hour.
                                    viewIntent2.PutExtra("currentDate", currentAlarm);
                                    viewIntent2.PutExtra("nextDate", nextAlarm);
                                    viewIntent2.PutExtra("uniqueAlarmId", currentProgramHour.UniqueAlarmId);
                                    viewIntent2.PutExtra("isSmokedText", currentProgramHour.IsSmokedText);
                                    context.StartActivity(viewIntent2);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Every exception is reported and swallowed; in an async void method it would
                // otherwise be rethrown outside any caller.
                Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
            }
            finally
            {
                // The wake lock may be null if acquiring it failed. Finish tells the system this
                // broadcast is done.
                wl?.Release();
                pendingResult.Finish();
            }
        }

        /// <summary>
        /// Arms a wake-up alarm that will broadcast back to this receiver with uniqName as the
        /// intent action.
        /// </summary>
        public void SetAlarm(Context context, DateTime time, string uniqName)
        {
            AlarmManager am = (AlarmManager)context.GetSystemService(Context.AlarmService);
            Intent i = new Intent(context, typeof(Alarm));
            i.SetAction(uniqName);
            // PendingIntents are matched on the intent's action and component, not on the request
            // code 0, so each unique name gets its own alarm; setting the same name again replaces
            // that name's earlier alarm in AlarmManager.
            var pi = PendingIntent.GetBroadcast(context, 0, i, 0);

            // AlarmManager expects milliseconds since the Unix epoch in UTC.
            var sTime = new DateTime(1970, 1, 1, 00, 00, 00, DateTimeKind.Utc);

            // ToUniversalTime treats Local and Unspecified values as local time before converting.
            var ts = time.ToUniversalTime() - sTime;
            // Adding 0.5 before the cast rounds to the nearest millisecond; for example,
            // 2018-01-01 00:00:00 UTC gives 1514764800000.
            var JavaTime =
                (long)(ts.TotalMilliseconds +
                0.5);

            // RtcWakeup wakes the device if it is asleep when the time arrives.
            am.Set(AlarmType.RtcWakeup, JavaTime, pi);
        }

        public void CancelAlarm(Context context, string uniqName)
        {
            // Builds the same action-keyed intent and request code as SetAlarm, so the
            // PendingIntent matches and Cancel removes that alarm.
            Intent intent = new Intent(context, typeof(Alarm));
            intent.SetAction(uniqName);
            var sender = PendingIntent.GetBroadcast(context, 0, intent, 0);

            var alarmManager = (AlarmManager)context.GetSystemService(Context.AlarmService);
            alarmManager.Cancel(sender);
        }

        /// <summary>
        /// Re-arms the schedule by setting only the earliest hour whose reminder is still in the
        /// future; from there OnReceive chains the rest.
        /// </summary>
        public async System.Threading.Tasks.Task CheckAlarmsWorking(
            Context context)
        {
            var database = new Database(new FileHelper().GetLocalFilePath("QuitSQLite.db3"));
            var allPrograms = await database.GetProgramHourList();
            var now = DateTime.Now.NowGreg();
            // Sorting by AlarmOrder makes "first future hour" follow the schedule's chain order
            // rather than storage order.
            allPrograms = allPrograms.OrderBy(x => x.AlarmOrder).ToList();
            foreach (var p in allPrograms)
            {
                // Past hours are skipped without being marked finished; if no hour is in the
                // future, nothing is armed.
                if (p.ReminderDate > now)
                {
                    SetAlarm(context, p.ReminderDate, p.UniqueAlarmId);
                    return;
                }
            }
        }

        /// <summary>
        /// For testing the app
        /// </summary>
        /// <param name="context"></param>
        public void Testing(Context context)
        {
            // Vibrates for 800 milliseconds straight away.
            var v = context.GetSystemService(Context.VibratorService) as Vibrator;
            v.Vibrate(800);
            var database = new Database(new FileHelper().GetLocalFilePath("QuitSQLite.db3"));
            var lanCode = "en-US";
            var cigaretteNotificationText = "";
            var alarmCigaretteTimeNow = "";
            // Reading Result blocks the calling thread until the language query completes.
            var languageList = database.GetLanguageModelList();
            if (languageList.Result != null)
            {
                if (languageList.Result != null && languageList.Result.ToList().Count() > 0)
                {
                    lanCode = languageList.Result[0].Code;
                }
            }


            if (PublicDataAccess.IsRightToLeft == false)
            {
                SystemStrings.Culture = new System.Globalization.CultureInfo(lanCode);
                cigaretteNotificationText = SystemStrings.Alarm_CigaretteNotification;
                alarmCigaretteTimeNow = SystemStrings.Alarm_CigaretteTimeNow;
            }
            else
            {
                SystemStrings.Culture = new System.Globalization.CultureInfo(lanCode);
                cigaretteNotificationText = SystemStrings.Alarm_CigaretteNotification;
                alarmCigaretteTimeNow = SystemStrings.Alarm_CigaretteTimeNow;
            }

            var uri = RingtoneManager.GetDefaultUri(RingtoneType.Notification);

            // Only proceeds when the notification service is available as a NotificationManager.
            if (context.GetSystemService(Context.NotificationService) is NotificationManager nm)
            {
                // ReSharper disable once StringLiteralTypo
                var viewResultsIntent = new Intent(context, typeof(MainActivity));
// ReSharper disable once StringLiteralTypo
// ReSharper disable once RedundantArgumentDefaultValue
#pragma warning disable CS0618 // Type or member is obsolete
                var notification =
                    new Notification(
                        Resource.Drawable.icon,
                        cigaretteNotificationText)
                    {
                        Flags = NotificationFlags.AutoCancel,
                        Sound = uri
                    };
                notification.SetLatestEventInfo(context,
                    cigaretteNotificationText,
                    alarmCigaretteTimeNow,
                    PendingIntent.GetActivity(context, 0, viewResultsIntent, 0));
                // Id 1 is different from the reminder's 1331, so a test notification sits beside a
                // real one instead of replacing it.
                nm.Notify(1, notification);
#pragma warning restore CS0618 // Type or member is obsolete

                var viewIntent2 = new Intent(context, typeof(MainActivity));
                viewIntent2.AddFlags(ActivityFlags.NewTask);
                // Sample times, now and two hours from now, stand in for the current and next
                // reminders; no alarm id or smoked text is passed.
                viewIntent2.PutExtra("currentDate", DateTime.Now.ToString("hh:mm tt", new System.Globalization.CultureInfo(lanCode)));
                viewIntent2.PutExtra("nextDate",
                    (DateTime.Now.AddHours(2)).ToString("hh:mm tt", new System.Globalization.CultureInfo(lanCode)));

                // Opens MainActivity as a new task, the same way the alarm box case does.
                context.StartActivity(viewIntent2);
            }
        }
    }
}
