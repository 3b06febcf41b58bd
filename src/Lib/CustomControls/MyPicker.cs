/*
 * A Picker subclass that adds nothing, plus a plain text/value pair.
 */
using Xamarin.Forms;

namespace Wellevel.Lib.CustomControls
{
    public class MyPicker : Picker
    {
        public MyPicker()
        {
        }
    }

    public class SelectedListItem
    {
        public string Text { get; set; }
        public string Value { get; set; }
    }
}
