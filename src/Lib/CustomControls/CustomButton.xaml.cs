/*
 * Declares ButtonPosition with two members, Left as 0 and Right as 1.
 */
using Xamarin.Forms;

namespace Wellevel.Lib.CustomControls
{
    #region Enums

    public enum ButtonPosition
    {
        Left, Right
    }

    #endregion
}
