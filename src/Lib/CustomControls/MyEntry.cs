/*
 * An Entry whose EntryChanged event fires only when outside code calls SetTrigger.
 */
using System;

using Xamarin.Forms;

using static Wellevel.Lib.Core.FormDelegates;

namespace Wellevel.Lib.CustomControls
{
    public class MyEntry : Entry
    {
        #region Events

        /// <summary>
        /// Starts as an empty lambda, so SetTrigger is safe to call with no subscribers.
        /// </summary>
        public event EntryChangedHandler EntryChanged = (sender, val) => { };
        public void SetTrigger(Object sender, object val)
        {
            EntryChanged(sender, val);
        }

        #endregion

        public MyEntry()
        {            
        }
    }
}
