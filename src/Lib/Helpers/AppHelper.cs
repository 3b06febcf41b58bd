/*
 * Exposes one static, settable IAppHelper instance through Current; LoginPage uses it to reach the
 * running app.
 */
using Xamarin.Forms;
using Wellevel.Models;
using Wellevel.Lib.Core;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;

namespace Wellevel.Lib.Helpers
{
    public class AppHelper
    {
        public static IAppHelper Current { get; set; }
    }
}
