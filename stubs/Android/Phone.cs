// The device stand-in: plays Android for the Droid head on this machine. One main loop runs the
// app, broadcasts and typed commands; alarms are real timers; the shown page is printed as text.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;

namespace Android
{
    public class Phone
    {
        public static Phone Current { get; private set; }

        readonly Type launcher;
        readonly TextWriter output;
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread mainThread;
        readonly Dictionary<string, Java.Lang.Object> services;
        readonly Dictionary<string, (DateTime Due, Timer Timer)> alarms = new Dictionary<string, (DateTime, Timer)>();
        readonly Screen screen;
        Activity activity;
        int busy;
        DateTime lastWork = DateTime.UtcNow;

        /// <summary>
        /// A phone whose app files live in dataFolder, running the app of the given MainLauncher
        /// activity. It prints to output.
        /// </summary>
        public Phone(Type launcher, string dataFolder, TextWriter output)
        {
            this.launcher = launcher;
            this.output = output;
            var files = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(files);
            // Environment.SpecialFolder.Personal is the app's private files folder.
            Environment.SetEnvironmentVariable("HOME", files);
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", files);
            services = new Dictionary<string, Java.Lang.Object>
            {
                [Context.AlarmService] = new AlarmManager(),
                [Context.NotificationService] = new NotificationManager(),
                [Context.PowerService] = new Android.OS.PowerManager(),
                [Context.VibratorService] = new Android.OS.Vibrator()
            };
            screen = new Screen(this);
            Current = this;
            Application.Context = new Context();
            mainThread = new Thread(Loop) { IsBackground = true, Name = "main" };
            mainThread.Start();
        }

        /// <summary>
        /// The start on this machine: boots the phone, launches the app, then takes typed commands
        /// from standard input until "quit" or its end.
        /// </summary>
        public static void Run(Type launcher, string dataFolder)
        {
            var phone = new Phone(launcher, dataFolder, Console.Out);
            phone.Start();
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                phone.Type(line);
            phone.Stop();
        }

        public string Screen => screen.Text;

        public IReadOnlyList<DateTime> Alarms
        {
            get { lock (alarms) return alarms.Values.Select(a => a.Due).OrderBy(d => d).ToList(); }
        }

        internal bool IsMainThread => Thread.CurrentThread == mainThread;

        /// <summary>
        /// Delivers the boot broadcast to the receivers that listen for it, then launches the app.
        /// </summary>
        public void Start()
        {
            foreach (var receiver in launcher.Assembly.GetTypes().Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t)))
            {
                if (receiver.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(Intent.ActionBootCompleted)))
                    Post(() => Deliver(new Intent(Application.Context, receiver).SetAction(Intent.ActionBootCompleted)));
            }
            Post(() => Launch(new Intent(Application.Context, launcher)));
            WaitQuiet();
        }

        /// <summary>
        /// One typed command: "wait N" lets N seconds pass; anything else is acted on the screen.
        /// Returns once the app has settled.
        /// </summary>
        public void Type(string line)
        {
            Print("> " + line);
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 2 && words[0] == "wait" && double.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var seconds))
                Thread.Sleep(TimeSpan.FromSeconds(seconds));
            else
                Post(() => screen.Command(line.Trim()));
            WaitQuiet();
        }

        public void Stop()
        {
            lock (alarms)
            {
                foreach (var alarm in alarms.Values)
                    alarm.Timer.Dispose();
                alarms.Clear();
            }
            Post(screen.Close);
            queue.CompleteAdding();
            mainThread.Join();
            Current = null;
        }

        internal void Print(string line)
        {
            lock (output)
            {
                output.WriteLine(line);
                output.Flush();
            }
        }

        internal void Post(Action work)
        {
            Interlocked.Increment(ref busy);
            try
            {
                queue.Add(work);
            }
            catch (InvalidOperationException)
            {
                // The phone is off.
                Interlocked.Decrement(ref busy);
            }
        }

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new MainLoopContext(this));
            foreach (var work in queue.GetConsumingEnumerable())
            {
                try
                {
                    work();
                    if (queue.Count == 0)
                        screen.Render();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("unhandled exception on the main thread: " + e);
                }
                lastWork = DateTime.UtcNow;
                Interlocked.Decrement(ref busy);
            }
        }

        /// <summary>
        /// Waits until the main loop has had nothing to do for a moment.
        /// </summary>
        void WaitQuiet()
        {
            while (Volatile.Read(ref busy) > 0 || DateTime.UtcNow - lastWork < TimeSpan.FromMilliseconds(300))
                Thread.Sleep(20);
        }

        internal void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Post(() =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        internal Java.Lang.Object GetSystemService(string name)
        {
            return services.TryGetValue(name, out var service) ? service : null;
        }

        void Launch(Intent intent)
        {
            activity = (Activity)Activator.CreateInstance(launcher);
            activity.Intent = intent;
            activity.Create(null);
            activity.PostResume();
        }

        /// <summary>
        /// An intent for the app's own activity reaches the running one; any other is what the
        /// phone would open in another app, which pauses the app until the user is back at once.
        /// </summary>
        internal void StartActivity(Intent intent)
        {
            if (intent.Component == launcher)
            {
                Post(() =>
                {
                    if (activity == null)
                    {
                        Launch(intent);
                        return;
                    }
                    activity.NewIntent(intent);
                    activity.PostResume();
                });
            }
            else
            {
                Post(() => screen.Cover(() => Print("(open: " + intent + ")")));
            }
        }

        void Deliver(Intent intent)
        {
            var receiver = (BroadcastReceiver)Activator.CreateInstance(intent.Component);
            receiver.OnReceive(Application.Context, intent);
        }

        /// <summary>
        /// Arms a real timer that delivers the intent to its receiver; an alarm with the same
        /// receiver and action replaces the pending one.
        /// </summary>
        internal void SetAlarm(DateTime due, Intent intent)
        {
            var key = intent.Component.FullName + "|" + intent.Action;
            lock (alarms)
            {
                if (alarms.TryGetValue(key, out var pending))
                    pending.Timer.Dispose();
                var timer = new Timer(_ => Fire(key, intent));
                alarms[key] = (due, timer);
                Arm(timer, due);
            }
            Print("(alarm set for " + due.ToString("yyyy-MM-dd HH:mm:ss") + ")");
        }

        static void Arm(Timer timer, DateTime due)
        {
            // A timer reaches at most about 49 days; a later alarm is armed again when that passes.
            var wait = due - DateTime.Now;
            var limit = TimeSpan.FromDays(40);
            timer.Change(wait < TimeSpan.Zero ? TimeSpan.Zero : wait > limit ? limit : wait, Timeout.InfiniteTimeSpan);
        }

        void Fire(string key, Intent intent)
        {
            lock (alarms)
            {
                if (!alarms.TryGetValue(key, out var alarm))
                    return;
                if (alarm.Due > DateTime.Now)
                {
                    Arm(alarm.Timer, alarm.Due);
                    return;
                }
                alarm.Timer.Dispose();
                alarms.Remove(key);
                Post(() => Deliver(intent));
            }
        }

        internal void CancelAlarm(Intent intent)
        {
            var key = intent.Component.FullName + "|" + intent.Action;
            lock (alarms)
            {
                if (alarms.TryGetValue(key, out var pending))
                {
                    pending.Timer.Dispose();
                    alarms.Remove(key);
                }
            }
        }

        /// <summary>
        /// The name of an app resource id, from the app's generated Resource class.
        /// </summary>
        internal string ResourceName(string kind, int id)
        {
            var type = launcher.Assembly.GetTypes().FirstOrDefault(t => t.Name == kind && t.DeclaringType?.Name == "Resource");
            var field = type?.GetFields().FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == id);
            return field?.Name ?? id.ToString();
        }

        internal void LoadApplication(Xamarin.Forms.Application application)
        {
            screen.Load(application);
        }

        class MainLoopContext : SynchronizationContext
        {
            readonly Phone phone;

            public MainLoopContext(Phone phone)
            {
                this.phone = phone;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                phone.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (phone.IsMainThread)
                    d(state);
                else
                    phone.Post(() => d(state));
            }
        }
    }
}
