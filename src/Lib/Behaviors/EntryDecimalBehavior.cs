/*
 * Keeps a MyEntry's text in decimal form as the user types. Each change is passed through
 * SharedHelper.ToDecimalConverter with the configured number of decimal places, written back to
 * the entry, and also handed to the entry's SetTrigger.
 */
using Wellevel.Lib.CustomControls;
using Wellevel.Lib.Helpers;
using Xamarin.Forms;

namespace Wellevel.Lib.Behaviors
{
    public class EntryDecimalBehavior : Behavior<MyEntry>
    {
        private int _decimalLength { get; set; }

        /// <summary>
        /// A stored 0, including the unset default, is read as 2, so DecimalLength cannot be set to
        /// zero decimal places.
        /// </summary>
        public int DecimalLength
        {
            get
            {
                if (_decimalLength == 0)
                {
                    _decimalLength = 2;
                }

                return _decimalLength;
            }
            set
            {
                _decimalLength = value;
            }
        }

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

            string value = SharedHelper.ToDecimalConverter(_sender.Text, DecimalLength);
            // Unhooking around the write stops the assignment from raising TextChanged into this
            // handler again and reformatting in a loop.
            _sender.TextChanged -= OnEntryTextChanged;
            _sender.Text = value;
            _sender.TextChanged += OnEntryTextChanged;

            // An empty converted value reaches SetTrigger as "0".
            if (string.IsNullOrWhiteSpace(value))
            {
                _sender.SetTrigger(sender, "0");
            }
            else
            {
                _sender.SetTrigger(sender, value);
            }
        }
    }
}
