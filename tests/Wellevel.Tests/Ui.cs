using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Plugin.Settings;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Wellevel.Tests
{
    // Drives the app as the phone host does: on the UI thread, with the alerts it shows kept here.
    static class Ui
    {
        public static readonly List<AlertRequest> Alerts = new List<AlertRequest>();

        /// <summary>
        /// Runs before any test, so the settings path is set before settings are first read.
        /// </summary>
        [ModuleInitializer]
        internal static void Init()
        {
            // The tests keep their settings apart from the user's.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "wellevel-tests-" + Environment.ProcessId));
            Page.AlertShown += alert => { lock (Alerts) Alerts.Add(alert); };
        }

        // A fresh start: no settings, no alerts, no modal pages.
        public static Task Reset() => Device.InvokeOnMainThreadAsync(() =>
        {
            CrossSettings.Current.Clear();
            Wellevel.Lib.Helpers.SettingsHelper.Current.ApiPassword = null;
            lock (Alerts) Alerts.Clear();
            var modals = Application.Current?.MainPage?.Navigation;
            while (modals != null && modals.ModalStack.Count > 0) modals.PopModalAsync();
        });

        // A fresh app, as the phone starts it: tr-TR, on its LoginPage when nothing is saved.
        public static async Task<App> Start()
        {
            // Settings are cleared before the App is built, so it starts without a saved sign-in.
            await Reset();
            return await Run(() => new App());
        }

        public static Task<T> Run<T>(Func<T> func) => Device.InvokeOnMainThreadAsync(func);

        public static Task Run(Action action) => Device.InvokeOnMainThreadAsync(action);

        /// <summary>
        /// Polls on the UI thread every 50 ms; with 10 seconds that is about 200 checks. On timeout
        /// the failure names the condition's source text and the alerts seen.
        /// </summary>
        public static async Task Until(Func<bool> condition, int seconds = 10, [CallerArgumentExpression("condition")] string what = null)
        {
            for (var end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; await Task.Delay(50))
                if (await Run(condition)) return;
            Assert.Fail("Not reached: " + what + "; alerts: " + string.Join(" | ", Alerts.Select(a => a.Message)));
        }

        public static async Task<AlertRequest> Alert(string message)
        {
            await Until(() => Alerts.Any(a => a.Message == message), what: message);
            // The newest match wins when a message was shown more than once.
            lock (Alerts) return Alerts.Last(a => a.Message == message);
        }

        /// <summary>
        /// Throws when nothing matches; without a match, the first T found.
        /// </summary>
        public static T Find<T>(this Element root, Func<T, bool> match = null) where T : Element
            => root.Descendants().OfType<T>().First(e => match == null || match(e));

        public static Entry Entry(this Element root, string placeholder) => root.Find<Entry>(e => e.Placeholder == placeholder);

        public static Button Button(this Element root, string text) => root.Find<Button>(b => b.Text == text);
    }
}
