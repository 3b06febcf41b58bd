/*
 * Exposes the app's persisted settings as typed properties on one shared instance. Each property
 * reads and writes CrossSettings under a key equal to its own name via nameof, so renaming a
 * property loses access to the value stored under the old name. Getters fall back to an empty
 * string, false or 0 when nothing is stored. Nothing is cached, so every get goes back to the
 * store. ApiPassword alone uses SecureStorage and blocks on its async calls.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Xamarin.Essentials;

namespace Wellevel.Lib.Helpers
{
    public class SettingsHelper
    {
        /// <summary>
        /// The shared instance. Every property goes through the static store, so a second instance
        /// would read and write the same values.
        /// </summary>
        public static SettingsHelper Current { get; } = new SettingsHelper();

        /// <summary>
        /// Re-evaluated on each access instead of being held in a field.
        /// </summary>
        private static ISettings AppSettings => CrossSettings.Current;

        #region Api

        /// <summary>
        /// Nothing is checked: the value is stored as given, so later gets return exactly what was
        /// last set here.
        /// </summary>
        public string ApiLangCode { get => AppSettings.GetValueOrDefault(nameof(ApiLangCode), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(ApiLangCode), value); }
        public string ApiGuid { get => AppSettings.GetValueOrDefault(nameof(ApiGuid), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(ApiGuid), value); }
        public string ApiUrl { get => AppSettings.GetValueOrDefault(nameof(ApiUrl), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(ApiUrl), value); }
        public string ApiUserName { get => AppSettings.GetValueOrDefault(nameof(ApiUserName), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(ApiUserName), value); }
        // The password is kept in the platform's secure storage (the keystore), not in the plain settings.
        public string ApiPassword
        {
            // .Result waits on the calling thread until the keystore read ends. SecureStorage
            // gives null for a missing key, and that becomes an empty string here.
            get => SecureStorage.GetAsync(nameof(ApiPassword)).Result ?? string.Empty;
            // Null removes the entry instead of storing it, so afterwards the getter returns an
            // empty string, as on a fresh install. Any other value is written and waited for with
            // Wait().
            set { if (value == null) SecureStorage.Remove(nameof(ApiPassword)); else SecureStorage.SetAsync(nameof(ApiPassword), value).Wait(); }
        }
        public string ApiToken { get => AppSettings.GetValueOrDefault(nameof(ApiToken), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(ApiToken), value); }

        #endregion

        #region Notification & Dashboard

        /// <summary>
        /// An empty string here means no value was stored. A stored empty string reads back the
        /// same way, so callers cannot tell the two apart.
        /// </summary>
        public string NP_UserGuid { get => AppSettings.GetValueOrDefault(nameof(NP_UserGuid), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(NP_UserGuid), value); }
        public string NP_CustomerGuid { get => AppSettings.GetValueOrDefault(nameof(NP_CustomerGuid), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(NP_CustomerGuid), value); }
        public string NP_CustomerGroupGuid { get => AppSettings.GetValueOrDefault(nameof(NP_CustomerGroupGuid), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(NP_CustomerGroupGuid), value); }
        public string DASHBOARD_Widgets { get => AppSettings.GetValueOrDefault(nameof(DASHBOARD_Widgets), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(DASHBOARD_Widgets), value); }
        /// <summary>
        /// Kept under its own key, apart from DASHBOARD_Widgets, so writing the widget list does
        /// not change this flag.
        /// </summary>
        public bool DASHBOARD_Widgets_Update { get => AppSettings.GetValueOrDefault(nameof(DASHBOARD_Widgets_Update), false); set => AppSettings.AddOrUpdateValue(nameof(DASHBOARD_Widgets_Update), value); }

        #endregion

        #region Account Info

        public string AI_Adi { get => AppSettings.GetValueOrDefault(nameof(AI_Adi), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(AI_Adi), value); }
        /// <summary>
        /// Role flags read false until they are written, so a fresh install grants none of them.
        /// </summary>
        public bool AI_IsMaster { get => AppSettings.GetValueOrDefault(nameof(AI_IsMaster), false); set => AppSettings.AddOrUpdateValue(nameof(AI_IsMaster), value); }
        public bool AI_IsAdmin { get => AppSettings.GetValueOrDefault(nameof(AI_IsAdmin), false); set => AppSettings.AddOrUpdateValue(nameof(AI_IsAdmin), value); }
        public bool AI_IsYetkiliGenel { get => AppSettings.GetValueOrDefault(nameof(AI_IsYetkiliGenel), false); set => AppSettings.AddOrUpdateValue(nameof(AI_IsYetkiliGenel), value); }
        public bool AI_IsYetkiliDepartman { get => AppSettings.GetValueOrDefault(nameof(AI_IsYetkiliDepartman), false); set => AppSettings.AddOrUpdateValue(nameof(AI_IsYetkiliDepartman), value); }
        public string AI_CariPersonel { get => AppSettings.GetValueOrDefault(nameof(AI_CariPersonel), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(AI_CariPersonel), value); }
        public string AI_Personel { get => AppSettings.GetValueOrDefault(nameof(AI_Personel), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(AI_Personel), value); }
        public string AI_Cari { get => AppSettings.GetValueOrDefault(nameof(AI_Cari), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(AI_Cari), value); }
        public string AI_CariAdres { get => AppSettings.GetValueOrDefault(nameof(AI_CariAdres), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(AI_CariAdres), value); }
        public string AI_CariYetkili { get => AppSettings.GetValueOrDefault(nameof(AI_CariYetkili), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(AI_CariYetkili), value); }
        public string AI_Departman { get => AppSettings.GetValueOrDefault(nameof(AI_Departman), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(AI_Departman), value); }
        public string AI_Proje { get => AppSettings.GetValueOrDefault(nameof(AI_Proje), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(AI_Proje), value); }
        public string AI_SorumlulukMerkezi { get => AppSettings.GetValueOrDefault(nameof(AI_SorumlulukMerkezi), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(AI_SorumlulukMerkezi), value); }
        public string AI_SorumluCariPersoneller { get => AppSettings.GetValueOrDefault(nameof(AI_SorumluCariPersoneller), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(AI_SorumluCariPersoneller), value); }
        public string AI_BagliCariPersoneller { get => AppSettings.GetValueOrDefault(nameof(AI_BagliCariPersoneller), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(AI_BagliCariPersoneller), value); }
        public string AI_FirmaGuid { get => AppSettings.GetValueOrDefault(nameof(AI_FirmaGuid), string.Empty); set => AppSettings.AddOrUpdateValue(nameof(AI_FirmaGuid), value); }
        /// <summary>
        /// Int settings read 0 when missing, the same as a stored 0.
        /// </summary>
        public int AI_Grup { get => AppSettings.GetValueOrDefault(nameof(AI_Grup), 0); set => AppSettings.AddOrUpdateValue(nameof(AI_Grup), value); }
        public int FirmaNo { get => AppSettings.GetValueOrDefault(nameof(FirmaNo), 0); set => AppSettings.AddOrUpdateValue(nameof(FirmaNo), value); }

        #endregion
    }
}
