using System;
using System.IO;
using System.Threading;
using Android;
using QuitSmoking2018.Classes;
using QuitSmoking2018.Droid;
using QuitSmoking2018.Resources.Lang.En;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuitSmoking2018.Tests
{
    /// <summary>
    /// The app on the device stand-in, as the README's start command runs it, on an empty data
    /// folder of its own.
    /// </summary>
    public sealed class TestPhone : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "quitsmoking-" + Guid.NewGuid().ToString("N"));
        public Phone Phone { get; private set; }
        public StringWriter Output { get; private set; }

        public TestPhone()
        {
            Start();
        }

        public string Screen => Phone.Screen;

        public string DatabasePath => Path.Combine(Folder, "QuitSQLite.db3");

        /// <summary>A new process: the app's static state is what a fresh start leaves.</summary>
        void Start()
        {
            PublicDataAccess.IsWatchAd = false;
            Output = new StringWriter();
            Phone = new Phone(typeof(MainActivity), Folder, Output);
            Phone.Start();
        }

        public void Restart()
        {
            Phone.Stop();
            Start();
        }

        public void Type(params string[] lines)
        {
            foreach (var line in lines)
                Phone.Type(line);
        }

        /// <summary>
        /// Waits until the screen (or all the phone printed) shows the text, for what the app
        /// finishes in the background.
        /// </summary>
        public void WaitFor(string text, bool printed = false, int seconds = 15)
        {
            Func<string> shown = () => printed ? Output.ToString() : Screen;
            WaitUntil(() => shown().Contains(text), seconds);
            Assert.Contains(text, shown());
        }

        /// <summary>
        /// Waits until done holds, for what the app finishes in the background; returns whether
        /// it does.
        /// </summary>
        public static bool WaitUntil(Func<bool> done, int seconds = 15)
        {
            var until = DateTime.UtcNow.AddSeconds(seconds);
            while (!done() && DateTime.UtcNow < until)
                Thread.Sleep(50);
            return done();
        }

        /// <summary>The first-run wizard with its defaults, then Save.</summary>
        public void SaveProgram(params string[] alarmOptions)
        {
            Type("English", "Next", "Next", "Next");
            Type(alarmOptions);
            Type("Save");
            WaitForMainPage();
        }

        /// <summary>Waits until the main page has loaded its days and enabled its toolbar.</summary>
        public void WaitForMainPage()
        {
            WaitFor("] " + SystemStrings.MainPage_Options + Environment.NewLine);
        }

        public void Dispose()
        {
            Phone.Stop();
        }
    }
}
