/*
 * A DatePicker subclass with no added members, giving the picker its own type.
 */
using Xamarin.Forms;

namespace Wellevel.Lib.CustomControls
{
    public class MyDatePicker : DatePicker
    {
        public MyDatePicker()
        {            
        }
    }
}
