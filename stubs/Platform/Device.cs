// Stand-ins for the device plugins that no registry here serves: Xam.Plugin.DeviceInfo (read from this
// machine), Xam.Plugins.Messaging (there is no phone: a call is written to standard output),
// Xamarin.Essentials' AppInfo and Microsoft.AppCenter (nothing is sent anywhere).
using System;
using System.IO;
using System.Reflection;

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static DeviceInfo Current { get; } = new DeviceInfo();
    }

    public class DeviceInfo
    {
        public string Id => File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
        public string DeviceName => Environment.MachineName;
        public string Platform => Environment.OSVersion.Platform.ToString();
        public string AppVersion => Xamarin.Essentials.AppInfo.VersionString;
    }
}

namespace Plugin.Messaging
{
    public static class CrossMessaging
    {
        public static Messaging Current { get; } = new Messaging();
    }

    public class Messaging
    {
        public PhoneCallTask PhoneDialer { get; } = new PhoneCallTask();
    }

    public class PhoneCallTask
    {
        public bool CanMakePhoneCall => true;
        public void MakePhoneCall(string number) => Console.WriteLine("Aranıyor: " + number);
    }
}

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        // The version of the app's assembly.
        public static string VersionString
            => (Xamarin.Forms.Application.Current?.GetType().Assembly ?? Assembly.GetEntryAssembly()).GetName().Version.ToString();
    }
}

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static bool Configured { get; private set; }
        public static void Start(string appSecret, params Type[] services) => Configured = true;
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics { }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes { }
}
