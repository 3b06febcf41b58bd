/*
 * Declares ModalButtonType with three members: Add, Edit and List, numbered 0 to 2.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace Wellevel.Lib.CustomControls
{
    #region Enums

    public enum ModalButtonType
    {
        Add,
        Edit,
        List
    }

    #endregion
}
