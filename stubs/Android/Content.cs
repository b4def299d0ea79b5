// Stand-in for Mono.Android's Android.Content, Android.Net and Android.Content.PM: contexts,
// intents and broadcast receivers, routed through the device (Phone).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm";
        public const string NotificationService = "notification";
        public const string PowerService = "power";
        public const string VibratorService = "vibrator";

        public Java.Lang.Object GetSystemService(string name)
        {
            return Phone.Current.GetSystemService(name);
        }

        /// <summary>
        /// Android throws when a non-activity context starts an activity without NewTask, but this
        /// stub has no such check.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            Phone.Current.StartActivity(intent);
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);

        /// <summary>
        /// The phone stand-in never kills the app's process, so a broadcast kept alive past
        /// OnReceive needs nothing more than the result to finish it.
        /// </summary>
        public PendingResult GoAsync()
        {
            return new PendingResult();
        }

        public class PendingResult : Java.Lang.Object
        {
            public void Finish()
            {
            }
        }
    }

    public enum IntentFilterPriority
    {
        LowPriority = -1000,
        HighPriority = 1000
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        readonly Dictionary<string, string> extras = new Dictionary<string, string>();

        public Intent()
        {
        }

        /// <summary>
        /// The context is ignored and the type becomes the component directly, while Android builds
        /// a component name from package and class.
        /// </summary>
        public Intent(Context context, Type type)
        {
            Component = type;
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; set; }
        public Type Component { get; }
        public Android.Net.Uri Data { get; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public Intent Target { get; private set; }

        public Bundle Extras
        {
            get { return extras.Count == 0 ? null : new Bundle(extras); }
        }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public void RemoveExtra(string name)
        {
            extras.Remove(name);
        }

        /// <summary>
        /// The target is kept in Target here, while Android puts it in the chooser's extras.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser) { Target = target };
            return chooser.PutExtra(ExtraTitle, title);
        }

        /// <summary>
        /// What the phone would open for an intent it hands to another app.
        /// </summary>
        public override string ToString()
        {
            if (Target != null)
                return "share chooser \"" + extras[ExtraTitle] + "\": " + Target;
            var text = string.Join(", ", extras.Select(e => e.Key.Split('.').Last() + "=" + e.Value));
            return (Action ?? Component?.Name) + (Type != null ? " " + Type : "") + (Data != null ? " " + Data : "") + (text.Length > 0 ? " (" + text + ")" : "");
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;

        Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string text)
        {
            return new Uri(text);
        }

        public override string ToString()
        {
            return text;
        }
    }
}
