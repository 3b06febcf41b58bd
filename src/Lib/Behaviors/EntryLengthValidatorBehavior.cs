/*
 * Limits how many characters a MyEntry accepts by undoing any change that makes the text longer
 * than MaxLength. Accepted text is passed on to SetTrigger.
 */
using Wellevel.Lib.CustomControls;
using Xamarin.Forms;

namespace Wellevel.Lib.Behaviors
{
    public class EntryLengthValidatorBehavior : Behavior<MyEntry>
    {
        public int MaxLength { get; set; }

        protected override void OnAttachedTo(MyEntry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnEntryTextChanged;
        }

        protected override void OnDetachingFrom(MyEntry bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= OnEntryTextChanged;
        }

        private void OnEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            var _sender = (MyEntry)sender;
            // A MaxLength of 0 or less turns the limit off. Null text makes the comparison false
            // and reaches SetTrigger as an empty string.
            if (_sender.Text?.Length > MaxLength && MaxLength > 0)
            {
                _sender.TextChanged -= OnEntryTextChanged;
                _sender.Text = e.OldTextValue;
                _sender.TextChanged += OnEntryTextChanged;
            }
            else
                _sender.SetTrigger(_sender, _sender.Text ?? "");

        }
    }
}
