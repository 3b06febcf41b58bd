// The phone host's part, as a console program: registers the platform services, starts the app, lists
// the screen and passes the user's taps, typing, alert answers and scanned codes on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Wellevel;
using Wellevel.Lib.Core;
using Xamarin.Forms;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;

// Plain stand-in for the platform's keyboard service: there is no on-screen keyboard here.
class KeyboardService : IKeyboardService
{
    /// <summary>
    /// Both do nothing, so KeyboardHelper's calls have no effect in this host.
    /// </summary>
    public void Enabled() { }
    public void Disabled() { }
}

// Plain stand-in for the launcher icon's badge: it keeps the count.
class Badge : IBadge
{
    int count;
    public void SetBadge(int count) => this.count = count;
    public int GetBadge() => count;
}

static class Program
{
    /// <summary>
    /// Every alert raised, answered or not; it is also the lock that keeps alert lines and command
    /// output from interleaving.
    /// </summary>
    static readonly List<AlertRequest> alerts = new List<AlertRequest>();
    static Page shown;

    static int Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Page.AlertShown += alert =>
        {
            lock (alerts) alerts.Add(alert);
            // A one-button alert has no Accept, so an alert whose Cancel is "Tamam" prints only
            // "[Tamam]".
            Print($"!! {alert.Title}: {alert.Message} {(alert.Accept == null ? "" : "[" + alert.Accept + "] ")}[{alert.Cancel}]");
        };
        // Services go in before the App is built so that its start finds them; Result waits until
        // the UI thread has run all of it.
        var app = Device.InvokeOnMainThreadAsync(() =>
        {
            DependencyService.Register<IKeyboardService, KeyboardService>();
            DependencyService.Register<IBadge, Badge>();
            var started = new App();
            started.SendStart();
            return started;
        }).Result;
        // Reprints only when another page object is on top, so pushes and pops between commands
        // still show; returning true keeps the timer running.
        Device.StartTimer(TimeSpan.FromMilliseconds(200), () =>
        {
            if (Top() != shown) PrintScreen();
            return true;
        });

        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Runs on the UI thread, where the pages are changed; an error line replaces the
            // reprint.
            var error = Device.InvokeOnMainThreadAsync(() => Execute(line.Trim())).Result;
            if (error != null) Print(error);
            else
            {
                Thread.Sleep(200); // lets what the command started (a scan's result, an answer's follow-up) reach the screen
                Device.InvokeOnMainThreadAsync(PrintScreen).Wait();
            }
        }
        Device.InvokeOnMainThreadAsync(app.SendSleep).Wait();
        return 0;
    }

    // Runs one command on the UI thread; gives an error line, or null.
    static string Execute(string line)
    {
        // Splits at the first space: "type Ad Soyad Ali" gives "type" and "Ad Soyad Ali", and a
        // bare "tap" gives rest "".
        var command = line.Split(' ')[0];
        var rest = line.Length > command.Length ? line.Substring(command.Length + 1) : "";
        var views = Top().Descendants().OfType<VisualElement>().Where(v => v.IsVisible).ToList();
        switch (command)
        {
            case "show":
                return null;
            case "tap":
                // A button with exactly this text wins over a label, which counts only if it has a
                // tap recognizer; the first one found is used.
                var button = views.OfType<Button>().FirstOrDefault(b => b.Text == rest);
                var label = views.OfType<Label>().FirstOrDefault(l => l.Text == rest && l.GestureRecognizers.OfType<TapGestureRecognizer>().Any());
                if (button != null) button.SendClicked();
                else if (label != null) label.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(label);
                else return "Bulunamadı: " + rest;
                return null;
            case "type":
                // The placeholder must be the whole rest or its start, longest first: with "Ad"
                // and "Ad Soyad", "Ad Soyad Ali" puts "Ali" in "Ad Soyad", and a bare "Ad" sets ""
                // through Math.Min.
                var entry = views.OfType<Entry>().Where(e => rest == e.Placeholder || rest.StartsWith(e.Placeholder + " "))
                    .OrderByDescending(e => e.Placeholder.Length).FirstOrDefault();
                if (entry == null) return "Bulunamadı: " + rest;
                entry.Text = rest.Substring(Math.Min(rest.Length, entry.Placeholder.Length + 1));
                return null;
            case "answer":
                lock (alerts)
                {
                    // The newest open alert with this button is answered first; its waiters resume
                    // outside this lock because the task runs continuations asynchronously.
                    var alert = alerts.LastOrDefault(a => !a.Answered.IsCompleted && (a.Accept == rest || a.Cancel == rest));
                    if (alert == null) return "Açık uyarıda böyle bir düğme yok: " + rest;
                    alert.Answer(rest);
                }
                return null;
            case "scan":
                // A bare "scan" backs out with a null code and "scan X" gives the camera code X;
                // both fail when no Scan is waiting.
                return MobileBarcodeScanner.Present(line == "scan" ? null : rest) ? null : "Kamera açık değil";
            default:
                return "Bilinmeyen komut: " + line;
        }
    }

    static Page Top()
    {
        var main = Application.Current.MainPage;
        return main.Navigation.ModalStack.LastOrDefault() ?? main;
    }

    static void PrintScreen()
    {
        // Marks this page as printed for the timer; both callers run this on the UI thread.
        shown = Top();
        var screen = new StringBuilder("== " + shown.GetType().Name + " ==");
        foreach (var view in shown.Descendants().OfType<VisualElement>().Where(v => v.IsVisible))
        {
            var text = Describe(view);
            if (!string.IsNullOrEmpty(text)) screen.Append("\n  " + text);
        }
        Print(screen.ToString());
    }

    static string Describe(VisualElement view)
    {
        // Unlisted types and a stopped indicator give null and are skipped.
        switch (view)
        {
            case Label label: return label.Text;
            // One star per character, so "1234" shows as "****"; null text shows nothing.
            case Entry entry: return $"[{entry.Placeholder}: {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}]";
            case Button button: return $"<{button.Text}>";
            case ImageButton imageButton: return $"<resim {imageButton.Source}>";
            case Image image: return $"(resim {image.Source})";
            case ZXingBarcodeImageView qr: return "QR: " + qr.BarcodeValue;
            case ActivityIndicator busy: return busy.IsRunning ? "(bekleyiniz...)" : null;
            default: return null;
        }
    }

    static void Print(string text)
    {
        lock (alerts) Console.WriteLine(text);
    }
}
