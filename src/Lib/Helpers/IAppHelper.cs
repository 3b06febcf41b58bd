/*
 * Contract for app-wide state: it returns the Application and offers get, set and clear calls for
 * notification tags, plugin permissions and setting permissions, the last two typed with Account
 * model classes.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Wellevel.Dal.Model.Account;

namespace Wellevel.Lib.Helpers
{
    public interface IAppHelper
    {
        Application GetApp();

        List<string> GetNotificationTags();
        List<AccountPluginAuth> GetPluginAuths();
        List<AccountSettingAuth> GetSettingAuths();

        void SetNotificationTags(List<string> tags);
        void SetPluginAuths(List<AccountPluginAuth> auths);
        void SetSettingAuths(List<AccountSettingAuth> auths);

        void ClearNotificationTags();

        void ClearPluginAuths();
        void ClearSettingAuths();
    }
}
