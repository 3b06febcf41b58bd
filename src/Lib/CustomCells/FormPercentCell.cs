/*
 * Builds a table row that edits a percentage and a matching amount side by side. Each number is
 * split over two entries: a whole part and a decimal part. The percent uses six decimal digits and
 * the amount uses two. The Set methods split a formatted number at the comma into the two entries.
 * The Get methods and the change handlers join the two texts with a comma and parse the result
 * with SharedHelper.ci. Any edit to either half of the percent raises EntryPercentChanged with the
 * combined value as a double. Likewise, any edit to either half of the amount raises
 * EntryValueChanged.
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
    /// Form Percent Cell
    /// </summary>
    public class FormPercentCell : ViewCell
    {
        /// <summary>
        /// On Percent Entry Changed
        /// </summary>
        public event FormDelegates.EntryChangedHandler EntryPercentChanged = delegate { };
        /// <summary>
        /// On Value Entry Changed
        /// </summary>
        public event FormDelegates.EntryChangedHandler EntryValueChanged = delegate { };

        /// <summary>
        /// Whole and decimal entries for the percent; each handler below reads the other entry's
        /// current text to rebuild the full number.
        /// </summary>
        MyEntry ctrlPercentNumber, ctrlPercentDecimal;
        /// <summary>
        /// Whole and decimal entries for the amount, paired the same way as the percent entries.
        /// </summary>
        MyEntry ctrlValueNumber, ctrlValueDecimal;

        /// <summary>
        /// Put Enabled
        /// </summary>
        /// <param name="isEnabled">Is Enabled</param>
        public void SetEnabled(bool isEnabled)
        {
            // All four entries change together; the labels are unaffected.
            ctrlPercentNumber.IsEnabled = isEnabled;
            ctrlPercentDecimal.IsEnabled = isEnabled;
            ctrlValueNumber.IsEnabled = isEnabled;
            ctrlValueDecimal.IsEnabled = isEnabled;
        }
        /// <summary>
        /// Put Percent Value
        /// </summary>
        /// <param name="value">Percent Value</param>
        public void SetResultPercent(double value)
        {
            // Formats with six decimal places in SharedHelper.ci and splits at every comma. Only
            // parts 0 and 1 are used: the text before the first comma goes to the whole entry, the
            // text after it to the decimal entry.
            var percentVal = value.ToString("#,0.000000", SharedHelper.ci).Split(',');
            if (percentVal.Length > 1)
            {
                ctrlPercentNumber.Text = percentVal[0];
                ctrlPercentDecimal.Text = percentVal[1];
                return;
            }
            // Reached only when the ci text held no comma. The current-culture two-decimal text
            // then goes into the whole entry alone, and the decimal entry keeps its old text.
            ctrlPercentNumber.Text = value.ToString("#,0.00");
        }
        /// <summary>
        /// Put Value
        /// </summary>
        /// <param name="value">Value Amount</param>
        public void SetResultValue(double value)
        {
            // Same split as SetResultPercent, but with two decimal places to match the amount's
            // decimal entry.
            var valueVal = value.ToString("#,0.00", SharedHelper.ci).Split(',');
            if (valueVal.Length > 1)
            {
                ctrlValueNumber.Text = valueVal[0];
                ctrlValueDecimal.Text = valueVal[1];
                return;
            }
            // Fallback when no comma appeared; the decimal entry is left as it was.
            ctrlValueNumber.Text = value.ToString("#,0.00");
        }
        /// <summary>
        /// Get Percent Value
        /// </summary>
        /// <returns>Percent Value</returns>
        public double GetResultPercent()
        {
            // Rebuilds "whole,decimal" from the two texts and parses it with ci through decimal
            // before converting to double. A null text joins as empty, and text that ci cannot
            // parse makes Convert.ToDecimal throw.
            return Convert.ToDouble(Convert.ToDecimal(ctrlPercentNumber.Text + "," + ctrlPercentDecimal.Text, SharedHelper.ci));
        }
        /// <summary>
        /// Get Value
        /// </summary>
        /// <returns>Value Amount</returns>
        public double GetResultValue()
        {
            // Same join-and-parse as GetResultPercent, applied to the amount entries.
            return Convert.ToDouble(Convert.ToDecimal(ctrlValueNumber.Text + "," + ctrlValueDecimal.Text, SharedHelper.ci));
        }

        /// <summary>
        /// Build Percent Cell
        /// </summary>
        /// <param name="_title">Percent Title</param>
        public FormPercentCell(string _title)
        {

            // Outer row with a fixed HeightRequest of 34; it holds the title, "%", the percent
            // group, "=" and the amount group in that order.
            var layout = new StackLayout()
            {

                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 10, 15, 10),
                HorizontalOptions = LayoutOptions.Fill,
                HeightRequest = 34,
                BackgroundColor = Color.White

            };

            var layoutPercent = new StackLayout()
            {

                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("eff0f1")
            };

            var layoutValue = new StackLayout()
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
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 110.0,
                MinimumWidthRequest = 110.0
            };

            // Fixed-width "%" sign placed before the percent group; the negative right margin
            // pulls it against the entry.
            Label lblPercent = new Label
            {
                Text = "%",
                FontSize = 14,
                TextColor = Color.Black,
                WidthRequest = 12,
                MinimumWidthRequest = 12,
                HorizontalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, -4, 0)
            };

            ctrlPercentNumber = new MyEntry()
            {
                Keyboard = Keyboard.Numeric,
                FontSize = 16,
                HeightRequest = 20,
                WidthRequest = 28,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 0)
            };

            // The whole-part entry gets the separator behaviour; the decimal part uses a
            // length-limited behaviour instead.
            ctrlPercentNumber.Behaviors.Add(new EntrySeperatorBehavior());

            ctrlPercentNumber.EntryChanged += (sender, val) =>
            {
                // A change in the whole part is joined with the decimal entry's current text,
                // passed through ToDecimalConverter with length 6, and parsed with ci. The event
                // value is a boxed double.
                this.EntryPercentChanged.Invoke(this, (double)Convert.ToDecimal(val + "," + SharedHelper.ToDecimalConverter(ctrlPercentDecimal.Text, 6), SharedHelper.ci));
            };

            // Visual comma between the two percent entries; the negative side margins tuck it
            // between them, and it is not part of any entry text.
            Label lblComma = new Label
            {
                Text = ",",
                FontSize = 24,
                TextColor = Color.Black,
                WidthRequest = 5,
                MinimumWidthRequest = 5,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(-4, 0, -4, 0)
            };

            // Width 60 leaves room for six decimal digits.
            ctrlPercentDecimal = new MyEntry()
            {
                Keyboard = Keyboard.Numeric,
                FontSize = 16,
                HeightRequest = 20,
                WidthRequest = 60,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 0, 0),
                BackgroundColor = Color.FromHex("eff0f1")
            };

            // DecimalLength 6 matches the six places used by SetResultPercent and by the
            // ToDecimalConverter calls.
            ctrlPercentDecimal.Behaviors.Add(new EntryDecimalBehavior { DecimalLength = 6 });
            ctrlPercentDecimal.EntryChanged += (sender, val) =>
            {
                // A change in the decimal part is joined with the whole entry's current text. val
                // is read with ToString, so a null val would throw here.
                this.EntryPercentChanged.Invoke(this, (double)Convert.ToDecimal(ctrlPercentNumber.Text + "," + SharedHelper.ToDecimalConverter(val.ToString(), 6), SharedHelper.ci));
            };


            // "=" separates the percent from the amount it corresponds to; this cell never
            // computes one from the other.
            Label lblEqual = new Label
            {
                Text = "=",
                FontSize = 14,
                TextColor = Color.Black,
                WidthRequest = 10,
                MinimumWidthRequest = 10,
                HorizontalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, -4, 0)
            };

            // Whole part of the amount; FillAndExpand lets it take the spare width in its group.
            ctrlValueNumber = new MyEntry()
            {
                Keyboard = Keyboard.Numeric,
                FontSize = 16,
                HeightRequest = 20,
                WidthRequest = 62,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 0),
                BackgroundColor = Color.FromHex("eff0f1")
            };


            ctrlValueNumber.Behaviors.Add(new EntrySeperatorBehavior());

            ctrlValueNumber.EntryChanged += (sender, val) =>
            {
                // Same rebuild as the percent handlers, but ToDecimalConverter uses length 2 for
                // the amount's decimal part.
                this.EntryValueChanged.Invoke(this, (double)Convert.ToDecimal(val + "," + SharedHelper.ToDecimalConverter(ctrlValueDecimal.Text, 2), SharedHelper.ci));
            };

            Label lblComma2 = new Label
            {
                Text = ",",
                FontSize = 24,
                TextColor = Color.Black,
                WidthRequest = 5,
                MinimumWidthRequest = 5,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(-4, 0, -4, 0)
            };

            // Width 20 is sized for the two decimal digits.
            ctrlValueDecimal = new MyEntry()
            {
                Keyboard = Keyboard.Numeric,
                FontSize = 16,
                HeightRequest = 20,
                WidthRequest = 20,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 0, 0),
                BackgroundColor = Color.FromHex("eff0f1")
            };

            // DecimalLength 2 matches the "0.00" format used in SetResultValue.
            ctrlValueDecimal.Behaviors.Add(new EntryDecimalBehavior { DecimalLength = 2 });
            ctrlValueDecimal.EntryChanged += (sender, val) =>
            {
                // Mirrors the percent decimal handler; the whole part comes from ctrlValueNumber's
                // current text.
                this.EntryValueChanged.Invoke(this, (double)Convert.ToDecimal(ctrlValueNumber.Text + "," + SharedHelper.ToDecimalConverter(val.ToString(), 2), SharedHelper.ci));
            };


            // Percent and amount entries each go into their own grey group, so each pair expands
            // together within the row.
            layout.Children.Add(lblTitle);
            layout.Children.Add(lblPercent);
            layoutPercent.Children.Add(ctrlPercentNumber);
            layoutPercent.Children.Add(lblComma);
            layoutPercent.Children.Add(ctrlPercentDecimal);
            layout.Children.Add(layoutPercent);
            layout.Children.Add(lblEqual);
            layoutValue.Children.Add(ctrlValueNumber);
            layoutValue.Children.Add(lblComma2);
            layoutValue.Children.Add(ctrlValueDecimal);
            layout.Children.Add(layoutValue);
            View = layout;
        }

    }
}
