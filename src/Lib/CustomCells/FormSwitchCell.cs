/*
 * Builds a table row with an uppercased title and a right-aligned switch. The switch's Toggled
 * event is re-raised as SwitchChanged, with the cell as sender and the new state as a bool.
 * SetResult and GetResult write and read the switch state, and SetEnabled locks it. Setting the
 * state through SetResult goes through the same Toggled path as a user flip.
 */
using Wellevel.Lib.Core;
using System;
using Xamarin.Forms;

namespace Wellevel.Lib.CustomCells
{
    /// <summary>
    /// Form Switch Cell
    /// </summary>
    public class FormSwitchCell : ViewCell
    {
        /// <summary>
        /// When Switch Changed
        /// </summary>
        public event FormDelegates.ToggledHandler SwitchChanged = delegate { };
        /// <summary>
        /// Control Switch
        /// </summary>
        Switch ctrlSwitch;
        /// <summary>
        /// Set Enabled
        /// </summary>
        /// <param name="value">Is Enabled</param>
        public void SetEnabled(bool value)
        {
            // Locks or unlocks the switch; the title is unaffected.
            ctrlSwitch.IsEnabled = value;
        }
        /// <summary>
        /// Set Output Value
        /// </summary>
        /// <param name="value">Output Value</param>
        public void SetResult(bool value)
        {
            // Changing IsToggled raises Toggled, and so SwitchChanged, when the value actually
            // changes; setting the same value again raises nothing.
            ctrlSwitch.IsToggled = value;
        }

        /// <summary>
        /// Get Output Value
        /// </summary>
        /// <returns>Output Value</returns>
        public bool GetResult()
        {
            return ctrlSwitch.IsToggled;
        }

        /// <summary>
        /// Build Switch Cell
        /// </summary>
        /// <param name="_title">Cell Title</param>
        public FormSwitchCell(string _title)
        {
            // Smaller vertical padding (3 top, 1 bottom) than the other cells, so the switch fits
            // within the fixed height of 34.
            var layout = new StackLayout()
            {

                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 3, 15, 1),
                HorizontalOptions = LayoutOptions.Fill,
                HeightRequest = 34,
                BackgroundColor = Color.White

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

            // EndAndExpand pushes the switch to the right edge after the fixed-width title.
            ctrlSwitch = new Switch()
            {
                HorizontalOptions = LayoutOptions.EndAndExpand
            };

            ctrlSwitch.Toggled += (object sender, ToggledEventArgs e) =>
            {
                // Forwards the new toggle state; the empty default delegate means Invoke works
                // with no subscribers.
                this.SwitchChanged.Invoke(this, e.Value);
            };


            layout.Children.Add(lblTitle);
            layout.Children.Add(ctrlSwitch);
            View = layout;
        }
    }
}
