// Stand-in for Mono.Android's Android.App: activities, the attributes the device reads, alarms
// and notifications, all handed to the device (Phone).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
        public int Priority { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    public static class Application
    {
        /// <summary>The app's context, set by the device when the app starts.</summary>
        public static Context Context { get; internal set; }
    }

    public class Activity : Context
    {
        public Intent Intent { get; set; } = new Intent();
        public Window Window { get; } = new Window();

        /// <summary>
        /// The theme id is ignored here, while Android applies the theme to the activity.
        /// </summary>
        public void SetTheme(int resourceId)
        {
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnPostResume()
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        internal void Create(Bundle bundle) => OnCreate(bundle);
        internal void NewIntent(Intent intent) => OnNewIntent(intent);
        internal void PostResume() => OnPostResume();
    }

    public enum AlarmType
    {
        RtcWakeup = 0
    }

    [Flags]
    public enum PendingIntentFlags
    {
        None = 0
    }

    public class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Intent intent)
        {
            Intent = intent;
        }

        internal Intent Intent { get; }

        /// <summary>
        /// The requestCode and flags are ignored in both factories, while Android uses requestCode
        /// to tell otherwise equal pending intents apart.
        /// </summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(intent);
        }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(intent);
        }
    }

    public class AlarmManager : Java.Lang.Object
    {
        /// <summary>
        /// The alarm type is ignored here: every alarm becomes a timer on the device, keyed by
        /// receiver and action.
        /// </summary>
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            Phone.Current.SetAlarm(DateTimeOffset.FromUnixTimeMilliseconds(triggerAtMillis).LocalDateTime, operation.Intent);
        }

        public void Cancel(PendingIntent operation)
        {
            Phone.Current.CancelAlarm(operation.Intent);
        }
    }

    [Flags]
    public enum NotificationFlags
    {
        AutoCancel = 16
    }

    public enum NotificationImportance
    {
        Low = 2,
        Default = 3,
        High = 4
    }

    public enum NotificationVisibility
    {
        Public = 1
    }

    public class Notification : Java.Lang.Object
    {
        public Notification(int icon, string tickerText)
        {
            Title = tickerText;
        }

        Notification()
        {
        }

        public NotificationFlags Flags { get; set; }
        public Android.Net.Uri Sound { get; set; }
        internal string Title { get; private set; }
        internal string Text { get; private set; }
        internal string ChannelId { get; private set; }

        public void SetLatestEventInfo(Context context, string title, string text, PendingIntent intent)
        {
            Title = title;
            Text = text;
        }

        public class Builder : Java.Lang.Object
        {
            readonly Notification notification = new Notification();

            public Builder(Context context, string channelId)
            {
                notification.ChannelId = channelId;
            }

            public Builder SetContentTitle(string title)
            {
                notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.Text = text;
                return this;
            }

            /// <summary>
            /// SetAutoCancel, SetSmallIcon and SetContentIntent do nothing in this stub, unlike
            /// Android's builder, which stores them on the notification.
            /// </summary>
            public Builder SetAutoCancel(bool autoCancel)
            {
                return this;
            }

            public Builder SetSmallIcon(int icon)
            {
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                return this;
            }

            public Notification Build()
            {
                return notification;
            }
        }
    }

    public class NotificationChannel : Java.Lang.Object
    {
        /// <summary>
        /// The name and importance are dropped here, while Android keeps both on the channel.
        /// </summary>
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
        }

        public string Id { get; }
        public string Description { get; set; }
        public NotificationVisibility LockscreenVisibility { get; set; }
        internal Android.Net.Uri Sound { get; private set; }

        public void EnableVibration(bool enable)
        {
        }

        public void EnableLights(bool enable)
        {
        }

        public void SetSound(Android.Net.Uri sound, Android.Media.AudioAttributes attributes)
        {
            Sound = sound;
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel>();

        public static NotificationManager FromContext(Context context)
        {
            return (NotificationManager)context.GetSystemService(Context.NotificationService);
        }

        public NotificationChannel GetNotificationChannel(string id)
        {
            return channels.TryGetValue(id, out var channel) ? channel : null;
        }

        /// <summary>
        /// A second channel with a known id is ignored entirely here, while Android still takes its
        /// new name and description.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel)
        {
            if (!channels.ContainsKey(channel.Id))
                channels[channel.Id] = channel;
        }

        /// <summary>
        /// Prints a line instead of posting, with sound taken from the channel when the
        /// notification names one.
        /// </summary>
        public void Notify(int id, Notification notification)
        {
            var sound = notification.ChannelId != null ? GetNotificationChannel(notification.ChannelId)?.Sound : notification.Sound;
            Phone.Current.Print("(notification " + id + ": " + notification.Title + " - " + notification.Text + (sound != null ? ", with sound" : ", silent") + ")");
        }
    }
}
