/*
 * Sets up the application at launch: it fixes the default culture, loads theme resources and picks
 * a first page. When all five saved API settings are present, it also signs in on a background
 * task that may switch to the dashboard once that succeeds. It registers itself as the IAppHelper
 * in AppHelper.Current and keeps notification tags and plugin and setting authorizations in static
 * lists shared by every instance. Three static flags track lifecycle state.
 */
using System;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Wellevel.Dal.Model.Account;
using Wellevel.Dal.Repository;
using Wellevel.Lib.Core;
using Wellevel.Lib.Helpers;
using Wellevel.Pages;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Globalization;

namespace Wellevel
{
    public class App : Application, IAppHelper
    {
        /// <summary>
        /// Getters recreate an empty list when a setter stored null, so callers never get null.
        /// Clear methods swap in a new list rather than emptying the old one, so a list handed out
        /// earlier keeps its items.
        /// </summary>
        private static List<string> notificationTags = new List<string>();
        private static List<AccountPluginAuth> pluginAuthList { get; set; }
        private static List<AccountSettingAuth> settingAuthList { get; set; }

        /// <summary>
        /// isBack starts true and every lifecycle handler below sets it to false; after the first
        /// OnStart, isActive and isSleep always hold opposite values.
        /// </summary>
        public static bool isBack = true;
        public static bool isSleep = false;
        public static bool isActive = false;

        public App()
        {
            AppHelper.Current = this;

            SetCulture();
            
            Resources = ThemeStyle.Load();

            AccountRepository loginRepository = new AccountRepository();
            bool check = false;
            if (!string.IsNullOrWhiteSpace(SettingsHelper.Current.ApiLangCode) && !string.IsNullOrWhiteSpace(SettingsHelper.Current.ApiGuid) && !string.IsNullOrWhiteSpace(SettingsHelper.Current.ApiUrl) && !string.IsNullOrWhiteSpace(SettingsHelper.Current.ApiUserName) && !string.IsNullOrWhiteSpace(SettingsHelper.Current.ApiPassword))
            {
                Task.Run(async () =>
                {
                    // Sign-in counts as successful only when the returned user has an id above
                    // zero; if the task throws, check stays false and the continuation does
                    // nothing.
                    var usr = await loginRepository.SignIn();

                    check = usr.id > 0;

                }).ContinueWith(t => Device.BeginInvokeOnMainThread(() => { if (check) RootPage.NavigateTo(new Dashboard()); }));
            }
            // The page shown at once is chosen from check as it stands when this line runs,
            // independently of the background task, whose continuation may later replace it with
            // the dashboard on the main thread.
            if (check)
            {
                RootPage.NavigateTo(new Dashboard());
            }
            else
            {
                RootPage.NavigateTo(new LoginPage());
            }
        }

        protected override void OnStart()
        {
            AppCenter.Start("android=<app-center-secret>", typeof(Analytics), typeof(Crashes));
            isActive = true;
            isSleep = false;
            isBack = false;
        }

        protected override void OnSleep()
        {
            isActive = false;
            isSleep = true;
            isBack = false;
        }

        protected override void OnResume()
        {
            isActive = true;
            isSleep = false;
            isBack = false;
        }

        void SetCulture()
        {
            // Only the default for threads that have not set their own culture changes, which
            // drives formatting such as Turkish date and number layout.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("tr-TR");
        }


        public Application GetApp()
        {
            return this;
        }

        public List<string> GetNotificationTags()
        {
            if (notificationTags == null)
            {
                notificationTags = new List<string>();
            }
            return notificationTags;
        }

        public List<AccountPluginAuth> GetPluginAuths()
        {
            if (pluginAuthList == null)
            {
                pluginAuthList = new List<AccountPluginAuth>();
            }
            return pluginAuthList;
        }

        public List<AccountSettingAuth> GetSettingAuths()
        {
            if (settingAuthList == null)
            {
                settingAuthList = new List<AccountSettingAuth>();
            }
            return settingAuthList;
        }


        public void SetNotificationTags(List<string> tags)
        {
            notificationTags = tags;
        }

        public void SetPluginAuths(List<AccountPluginAuth> auths)
        {
            pluginAuthList = auths;
        }

        public void SetSettingAuths(List<AccountSettingAuth> auths)
        {
            settingAuthList = auths;
        }

        public void ClearNotificationTags()
        {
            notificationTags = new List<string>();
        }

        public void ClearPluginAuths()
        {
            pluginAuthList = new List<AccountPluginAuth>();
        }

        public void ClearSettingAuths()
        {
            settingAuthList = new List<AccountSettingAuth>();
        }
    }
}
