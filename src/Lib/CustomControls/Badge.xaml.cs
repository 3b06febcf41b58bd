/*
 * Declares BadgeColor with two members, Colored as 0 and Light as 1.
 */
using Xamarin.Forms;

namespace Wellevel.Lib.CustomControls
{
    public enum BadgeColor { Colored, Light }
}
