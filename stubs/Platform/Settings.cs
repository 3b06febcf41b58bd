// Stand-in for Xam.Plugins.Settings (not served here): the values are kept in a JSON file under the
// user's local application data folder, so a saved sign-in outlives a restart, as on the phone.
// Also Xamarin.Essentials' SecureStorage (on the phone, the keystore; there is no phone here): its values
// go to a file of their own beside it, not to the settings.
using System;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        bool GetValueOrDefault(string key, bool defaultValue);
        int GetValueOrDefault(string key, int defaultValue);
        bool AddOrUpdateValue(string key, string value);
        bool AddOrUpdateValue(string key, bool value);
        bool AddOrUpdateValue(string key, int value);
        void Clear();
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings("Xam.Plugins.Settings");
    }

    class FileSettings : ISettings
    {
        readonly object gate = new object();
        readonly string folder;

        public FileSettings(string folder) { this.folder = folder; }

        string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), folder, "settings.json");

        public string GetValueOrDefault(string key, string defaultValue) => Get(key, defaultValue);
        public bool GetValueOrDefault(string key, bool defaultValue) => Get(key, defaultValue);
        public int GetValueOrDefault(string key, int defaultValue) => Get(key, defaultValue);
        public bool AddOrUpdateValue(string key, string value) => Set(key, value);
        public bool AddOrUpdateValue(string key, bool value) => Set(key, value);
        public bool AddOrUpdateValue(string key, int value) => Set(key, value);

        public void Clear()
        {
            lock (gate) Save(new JObject());
        }

        T Get<T>(string key, T defaultValue)
        {
            lock (gate) return Load().TryGetValue(key, out var value) ? value.ToObject<T>() : defaultValue;
        }

        // A null value removes the key, so that reading it gives the default again.
        bool Set(string key, object value)
        {
            lock (gate)
            {
                var values = Load();
                if (value == null) values.Remove(key);
                else values[key] = JToken.FromObject(value);
                Save(values);
                return true;
            }
        }

        JObject Load() => File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();

        void Save(JObject values)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, values.ToString());
        }
    }
}

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        static readonly Plugin.Settings.FileSettings store = new Plugin.Settings.FileSettings("Xamarin.Essentials.SecureStorage");

        /// <summary>
        /// A blank key is looked up like any other here. Xamarin.Essentials throws
        /// ArgumentNullException for it.
        /// </summary>
        public static Task<string> GetAsync(string key) => Task.FromResult(store.GetValueOrDefault(key, (string)null));

        public static Task SetAsync(string key, string value)
        {
            store.AddOrUpdateValue(key, value ?? throw new ArgumentNullException(nameof(value)));
            return Task.CompletedTask;
        }

        public static bool Remove(string key) => store.AddOrUpdateValue(key, (string)null);
    }
}
