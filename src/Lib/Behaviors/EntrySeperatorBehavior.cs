/*
 * Turns a MyEntry into a whole-number field with thousands grouping. Text longer than 11
 * characters, or above a positive MaxValue, is rolled back to the previous text. Otherwise the
 * number is redisplayed with group separators, and its plain digits go to SetTrigger.
 */
using Wellevel.Lib.CustomControls;
using Wellevel.Lib.Helpers;
using Xamarin.Forms;

namespace Wellevel.Lib.Behaviors
{
    public class EntrySeperatorBehavior : Behavior<MyEntry>
    {
        public double MaxValue { get; set; }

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

            // The previous text is restored with the handler unhooked, so the restore does not run
            // these checks again.
            if (_sender.Text?.Length > 11)
            {
                _sender.TextChanged -= OnEntryTextChanged;
                _sender.Text = e.OldTextValue;
                _sender.TextChanged += OnEntryTextChanged;
                return;
            }

            // A MaxValue of 0 or less means there is no upper bound.
            if (MaxValue > 0)
            {
                if (_sender.Text.ToNumberSeperator() > MaxValue)
                {
                    _sender.TextChanged -= OnEntryTextChanged;
                    _sender.Text = e.OldTextValue;
                    _sender.TextChanged += OnEntryTextChanged;
                    return;
                }
            }

            int value = _sender.Text.ToNumberSeperator();

            _sender.TextChanged -= OnEntryTextChanged;
            // The display uses the group separator of SharedHelper.ci. For example, 1234567 shows
            // as 1,234,567 when that separator is a comma, while SetTrigger below receives
            // "1234567".
            _sender.Text = value.ToString("#,##0", SharedHelper.ci);
            _sender.TextChanged += OnEntryTextChanged;

            if (string.IsNullOrWhiteSpace(value.ToString()))
            {
                _sender.SetTrigger(_sender, "0");
            }
            else
            {
                _sender.SetTrigger(_sender, value.ToString());
            }
        }
    }
}
