// Stand-in for Xamarin.Forms (not served here): the application, its one UI thread, pages, the modal
// navigation, alerts and DependencyService. No layout and no drawing: a host lists what the pages hold.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public static class Device
    {
        public const string Android = "Android";
        /// <summary>
        /// Fixed to Android on any machine, unlike Xamarin.Forms, which reports the platform it
        /// runs on.
        /// </summary>
        public static string RuntimePlatform => Android;

        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static readonly HashSet<Timer> timers = new HashSet<Timer>();
        static readonly Thread uiThread = StartUiThread();

        static Thread StartUiThread()
        {
            var thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new UiContext());
                foreach (var action in queue.GetConsumingEnumerable())
                {
                    try { action(); }
                    catch (Exception e) { Console.Error.WriteLine(e); }
                }
            }) { IsBackground = true, Name = "UI" };
            thread.Start();
            return thread;
        }

        public static bool IsInvokeRequired => Thread.CurrentThread != uiThread;

        public static void BeginInvokeOnMainThread(Action action) => queue.Add(action);

        public static Task InvokeOnMainThreadAsync(Action action) => InvokeOnMainThreadAsync(() => { action(); return true; });

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func)
        {
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            BeginInvokeOnMainThread(() =>
            {
                try { done.SetResult(func()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task;
        }

        // Posts the callback to the UI thread each interval until it returns false.
        public static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => BeginInvokeOnMainThread(() =>
            {
                if (callback()) timer.Change(interval, Timeout.InfiniteTimeSpan);
                else lock (timers) { timers.Remove(timer); timer.Dispose(); }
            }));
            lock (timers) timers.Add(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => BeginInvokeOnMainThread(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsInvokeRequired) InvokeOnMainThreadAsync(() => d(state)).Wait();
                else d(state);
            }
        }
    }

    public class Application : Element
    {
        public static Application Current { get; set; }
        public Page MainPage { get; set; }
        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();

        public Application() { Current = this; }

        public void SendStart() => OnStart();
        public void SendSleep() => OnSleep();
        public void SendResume() => OnResume();
        protected virtual void OnStart() { }
        protected virtual void OnSleep() { }
        protected virtual void OnResume() { }
    }

    // An alert on screen: its task ends when the host (or a test) answers it with one of its buttons.
    public class AlertRequest
    {
        readonly TaskCompletionSource<bool> answer = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        public string Title { get; internal set; }
        public string Message { get; internal set; }
        public string Accept { get; internal set; }
        public string Cancel { get; internal set; }
        public Task<bool> Answered => answer.Task;

        public bool Answer(string button)
        {
            if (button != Accept && button != Cancel) return false;
            return answer.TrySetResult(button == Accept && Accept != null);
        }
    }

    public interface INavigation
    {
        IReadOnlyList<Page> ModalStack { get; }
        Task PushModalAsync(Page page);
        Task<Page> PopModalAsync();
    }

    class ModalNavigation : INavigation
    {
        public static readonly ModalNavigation App = new ModalNavigation();
        readonly List<Page> stack = new List<Page>();
        public IReadOnlyList<Page> ModalStack => stack;

        /// <summary>
        /// Only adds the page: nothing animates and no Appearing is raised, unlike Xamarin.Forms,
        /// which raises the pushed page's Appearing.
        /// </summary>
        public Task PushModalAsync(Page page)
        {
            stack.Add(page);
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync()
        {
            if (stack.Count == 0) return Task.FromException<Page>(new InvalidOperationException("PopModalAsync failed because there is no modal page"));
            var page = stack[stack.Count - 1];
            stack.RemoveAt(stack.Count - 1);
            return Task.FromResult(page);
        }
    }

    public class Page : VisualElement
    {
        public static event Action<AlertRequest> AlertShown;
        public INavigation Navigation => ModalNavigation.App;
        public ImageSource BackgroundImageSource { get; set; }

        public Task DisplayAlert(string title, string message, string cancel) => DisplayAlert(title, message, null, cancel);

        /// <summary>
        /// Nothing is drawn: the alert only goes to AlertShown handlers, and its task stays pending
        /// until one of them answers it, unlike Xamarin.Forms, where the user's tap on the dialog
        /// ends it.
        /// </summary>
        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            var alert = new AlertRequest { Title = title, Message = message, Accept = accept, Cancel = cancel };
            AlertShown?.Invoke(alert);
            return alert.Answered;
        }
    }

    public class ContentPage : Page
    {
        public View Content { get; set; }
        public override IEnumerable<Element> LogicalChildren => One(Content);
    }

    public static class DependencyService
    {
        static readonly ConcurrentDictionary<Type, Lazy<object>> registered = new ConcurrentDictionary<Type, Lazy<object>>();

        public static void Register<T, TImpl>() where T : class where TImpl : class, T, new()
            => registered[typeof(T)] = new Lazy<object>(() => new TImpl());

        public static T Get<T>() where T : class
            => registered.TryGetValue(typeof(T), out var impl) ? (T)impl.Value : null;
    }
}
