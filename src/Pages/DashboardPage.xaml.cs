/*
 * Declares DashboardTab with four members, numbered 0 to 3 in order.
 */
using Wellevel.Lib.CustomControls;
using Xamarin.Forms;

namespace Wellevel.Pages
{
    public enum DashboardTab { Dashboard, Widget, Hesabim, Bildirim }
}
