/*
 * Builds a table row with an uppercased title and one numeric entry on a grey strip, which a
 * separator behaviour formats while the user types. The entry's own EntryChanged is re-raised as
 * the cell's EntryChanged, with the cell as sender and the entry's value unchanged. SetResult
 * writes a whole number into the entry, GetResult reads it back as an int, and SetEnabled locks or
 * unlocks it.
 */
using Wellevel.Lib.Behaviors;
using Wellevel.Lib.Core;
using Wellevel.Lib.CustomControls;
using Wellevel.Lib.Helpers;
using System;
using Xamarin.Forms;

namespace Wellevel.Lib.CustomCells
{
    /// <summary>
    /// Form Number Cell
    /// </summary>
    public class FormNumberCell : ViewCell
    {
        /// <summary>
        /// On Entry Changed
        /// </summary>
        public event FormDelegates.EntryChangedHandler EntryChanged = delegate { };
        /// <summary>
        /// Control Entry Number
        /// </summary>
        MyEntry ctrlEntryNumber;
        /// <summary>
        /// Is Decimal Enabled
        /// </summary>
        /// <param name="decimalBox">Is Decimal Enabled</param>
        public void SetEnabled(bool decimalBox)
        {
            // Locks or unlocks only the entry; the title label is unaffected.
            ctrlEntryNumber.IsEnabled = decimalBox;
        }
        /// <summary>
        /// Set Input Value
        /// </summary>
        /// <param name="decimalVal">Input Value</param>
        public void SetResult(double decimalVal)
        {
            // "#,0" rounds to a whole number and adds group separators using the current culture;
            // for example, 1234.6 gives "1,235" where the culture uses commas for grouping.
            ctrlEntryNumber.Text = decimalVal.ToString("#,0");
        }
        /// <summary>
        /// Get Output Value
        /// </summary>
        /// <returns>Output Value</returns>
        public int GetResult()
        {
            // Parses the entry text, separators included, back into an int through
            // ToNumberSeperator; the text is whatever SetResult or the user last left there.
            return ctrlEntryNumber.Text.ToNumberSeperator();
        }

        /// <summary>
        /// Build Entry Number Cell
        /// </summary>
        /// <param name="_title">Cell Title</param>
        public FormNumberCell(string _title)
        {
            // The outer row has a fixed HeightRequest of 34 and holds the title and the entry
            // strip side by side.
            var layout = new StackLayout()
            {

                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 10, 15, 10),
                HorizontalOptions = LayoutOptions.Fill,
                HeightRequest = 34,
                BackgroundColor = Color.White

            };

            // The grey wrapper gives the entry its background and lets it expand over the rest of
            // the row.
            var layoutEntry = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("eff0f1")
            };


            Label lblTitle = new Label
            {

                FontSize = 12,
                TextColor = Theme.CellLightTitleTextColor,
                Text = _title.ToUpper(),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 110,
                MinimumWidthRequest = 110

            };


            // Numeric keyboard, with the text centred inside the expanding strip.
            ctrlEntryNumber = new MyEntry()
            {
                Keyboard = Keyboard.Numeric,
                FontSize = 16,
                HeightRequest = 20,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 0)
            };

            // Attached before the change handler so the entry is formatted as it is edited.
            ctrlEntryNumber.Behaviors.Add(new EntrySeperatorBehavior());

            // Forwards the entry's value without conversion; subscribers receive whatever object
            // MyEntry passes.
            ctrlEntryNumber.EntryChanged += (sender, val) =>
            {
                this.EntryChanged.Invoke(this, val);
            };


            // Order of adding sets the left-to-right order: title first, then the entry strip.
            layout.Children.Add(lblTitle);
            layoutEntry.Children.Add(ctrlEntryNumber);
            layout.Children.Add(layoutEntry);
            View = layout;
        }

    }
}
