/*
 * Builds a table row showing an uppercased title and a phone number label. Tapping the number
 * dials it through the Messaging plugin's phone dialer. While the dial request is made, the
 * MyLayout passed to the constructor is started and then stopped. SetResult replaces the shown
 * number, GetResult reads it back and SetEnabled toggles the label. The text shown at the moment
 * of the tap is exactly what gets dialed.
 */
using Plugin.Messaging;
using Wellevel.Lib.Core;
using Wellevel.Lib.CustomControls;
using System;
using Xamarin.Forms;

namespace Wellevel.Lib.CustomCells
{
    /// <summary>
    /// Form Phone Cell
    /// </summary>
    public class FormPhoneCell : ViewCell
    {
        /// <summary>
        /// Control Phone
        /// </summary>
        public Label ctrlPhone;


        /// <summary>
        /// Call Tap Gesture
        /// </summary>
        /// <param name="myLayout">Layout that shows the busy indicator</param>
        /// <param name="number">Phone Number</param>
        public void callNumber(MyLayout myLayout, string number)
        {
            // Start and Stop run back to back on the same thread, so they only bracket the
            // synchronous MakePhoneCall request.
            myLayout.Start();
            var phoneCallTask = CrossMessaging.Current.PhoneDialer;
		    // When the device reports that it cannot make calls, nothing is dialed, but Stop still
		    // runs.
		    if(phoneCallTask.CanMakePhoneCall){
				      phoneCallTask.MakePhoneCall(number);
		    }    
            myLayout.Stop();
        }
        /// <summary>
        /// Put Enabled
        /// </summary>
        /// <param name="isEnabled">Is Enabled</param>
        public void SetEnabled(bool isEnabled)
        {
            // Only the number label's IsEnabled changes.
            ctrlPhone.IsEnabled = isEnabled;
        }
        /// <summary>
        /// Set Output Value
        /// </summary>
        /// <param name="display">Display Value</param>
        /// <param name="value">Actual Value</param>
        public void SetResult(string display, object value)
        {
            // Sets only the display text, and the tap handler dials this text, so it should be a
            // dialable number.
            ctrlPhone.Text = display;
        }

        /// <summary>
        /// Get Output Value
        /// </summary>
        /// <returns>Output Value</returns>
        public string GetResult()
        {
            // Returns the displayed text, not a separately stored value.
            return ctrlPhone.Text;
        }

        /// <summary>
        /// Build Phone Cell
        /// </summary>
        /// <param name="title">Cell Title</param>
        /// <param name="text">Cell Text</param>
        public FormPhoneCell(MyLayout myLayout, string title, string text)
        {

            // White row with a minimum height of 34, matching the label's height fallback below.
            StackLayout layout = new StackLayout()
            {

                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 10, 15, 10),
                MinimumHeightRequest = 34,
                BackgroundColor = Color.White

            };

            // A null title throws at ToUpper while the cell is being built.
            Label lblTitle = new Label
            {

                FontSize = 12,
                TextColor = Theme.CellLightTitleTextColor,
                Text = title.ToUpper(),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 110.0,
                MinimumWidthRequest = 110.0
            };

            // If the cell's Height is below 34, the label requests 34; it sits at the right end of
            // the row.
            ctrlPhone = new Label
            {

                HeightRequest = Height < 34 ? 34 : Height,
                FontSize = 14,
                TextColor = Theme.CellLightValueTextColor,
                Text = text,
                LineBreakMode = LineBreakMode.WordWrap,
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Start
            };

            // The recognizer is on the number label only; the closure captures myLayout and reads
            // ctrlPhone.Text at tap time, so later SetResult calls change what is dialed.
            ctrlPhone.GestureRecognizers.Add(new TapGestureRecognizer((view) =>
            {
                callNumber(myLayout, ctrlPhone.Text);
            }));

            layout.Children.Add(lblTitle);
            layout.Children.Add(ctrlPhone);
            View = layout;
        }

    }
}
