// Stand-in for Mono.Android's Android.OS and Android.Media: bundles, the version, and the power,
// vibration and sound services, which print what the phone would do.
using System.Collections.Generic;
using Android.Content;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, string> values;

        public Bundle()
        {
            values = new Dictionary<string, string>();
        }

        internal Bundle(Dictionary<string, string> values)
        {
            this.values = new Dictionary<string, string>(values);
        }

        public string GetString(string key)
        {
            return values.TryGetValue(key, out var value) ? value : null;
        }
    }

    public enum BuildVersionCodes
    {
        O = 26,
        P = 28,
        Q = 29
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>Android 9 unless a test sets another level.</summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.P;
        }
    }

    public enum WakeLockFlags
    {
        Partial = 1
    }

    public class PowerManager : Java.Lang.Object
    {
        /// <summary>
        /// The flags and tag are ignored.
        /// </summary>
        public WakeLock NewWakeLock(WakeLockFlags flags, string tag)
        {
            return new WakeLock();
        }

        public class WakeLock : Java.Lang.Object
        {
            public void Acquire()
            {
                Phone.Current.Print("(wake lock: the phone stays awake)");
            }

            /// <summary>
            /// Android throws when an unacquired reference-counted lock is released, but this stub
            /// only prints.
            /// </summary>
            public void Release()
            {
                Phone.Current.Print("(wake lock released: the phone may sleep)");
            }
        }
    }

    public class Vibrator : Java.Lang.Object
    {
        /// <summary>
        /// Prints instead of vibrating.
        /// </summary>
        public void Vibrate(long milliseconds)
        {
            Phone.Current.Print("(vibrate " + milliseconds + " ms)");
        }
    }
}

namespace Android.Media
{
    public enum RingtoneType
    {
        Notification = 2
    }

    public enum AudioUsageKind
    {
        Alarm = 4
    }

    public static class RingtoneManager
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type)
        {
            return Android.Net.Uri.Parse("content://settings/system/notification_sound");
        }
    }

    public class AudioAttributes : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            public Builder SetUsage(AudioUsageKind usage)
            {
                return this;
            }

            public AudioAttributes Build()
            {
                return new AudioAttributes();
            }
        }
    }

    public class MediaPlayer : Java.Lang.Object
    {
        string name;

        public bool Looping { get; set; }

        public static MediaPlayer Create(Context context, int resourceId)
        {
            return new MediaPlayer { name = Phone.Current.ResourceName("Raw", resourceId) };
        }

        public void Start()
        {
            Phone.Current.Print("(sound: play " + name + (Looping ? " in a loop" : "") + ")");
        }

        public void Stop()
        {
            Phone.Current.Print("(sound: stop " + name + ")");
        }

        public void Release()
        {
            Phone.Current.Print("(sound: release " + name + ")");
        }
    }
}
