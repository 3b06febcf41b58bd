using Wellevel.Lib.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Wellevel.Pages
{
    public enum DashboardTab { Dashboard, Widget, Hesabim, Bildirim }
}
