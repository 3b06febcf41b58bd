/*
 * Enums naming color presets and three position options; members take integer values from zero
 * upward in declaration order.
 */
using Wellevel.Lib.Helpers;
using Xamarin.Forms;

namespace Wellevel.Lib.CustomControls
{
    #region Enums

    public enum ColorType
    {
        White1, Mor1, Mor2, Mor3, Mor4, Mor5, Mor6, Mavi1, Mavi2, Mavi3, Mavi4, Mavi5, Mavi6,
        Kirmizi1, Kirmizi2, Kirmizi3, Kirmizi4, Yesil1, Yesil2, Yesil3, Gri1
    }

    public enum ColorPosition { LefToRigth, UpToDown, Diagonal }

    #endregion
}
