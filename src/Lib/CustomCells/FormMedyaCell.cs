/*
 * Builds a read-only table row with an uppercased title on the left, a wrapping value label in the
 * middle and a fixed add-image on the right. Tapping anywhere in the row raises ButtonClick.
 * Callers change the value text afterwards through SetResult or the public ctrlLabel.
 */
using Wellevel.Lib.Core;
using Wellevel.Lib.Helpers;
using System;
using Xamarin.Forms;

namespace Wellevel.Lib.CustomCells
{
    /// <summary>
    /// Form Medya Cell
    /// </summary>
    public class FormMedyaCell : ViewCell
    {
        /// <summary>
        /// On Button Click
        /// </summary>
        public event FormDelegates.ButtonClickHandler ButtonClick = delegate { };
        /// <summary>
        /// Control Label
        /// </summary>
        public Label ctrlLabel;
        /// <summary>
        /// Set Result
        /// </summary>
        /// <param name="val"></param>
        public void SetResult(string val)
        {
            // Only replaces the displayed text; the tap handler does not read it, so ButtonClick
            // always passes null as its value.
            ctrlLabel.Text = val;
        }

        /// <summary>
        /// Build Cell
        /// </summary>
        /// <param name="title">Cell Title</param>
        /// <param name="text">Cell Text</param>
        /// <param name="totitlecase">Title Case</param>
        public FormMedyaCell(string title, string text, bool totitlecase = false)
        {

            // White horizontal row; MinimumHeightRequest 34 keeps it tall enough for the 34-unit
            // value label below.
            StackLayout layout = new StackLayout()
            {

                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 10, 15, 10),
                MinimumHeightRequest = 34,
                BackgroundColor = Color.White

            };

            // ToUpper is called directly on title, so a null title throws here while the cell is
            // being built.
            Label lblTitle = new Label
            {
                HeightRequest = Height,
                FontSize = 12,
                TextColor = Theme.CellLightTitleTextColor,
                Text = title.ToUpper(),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 110.0,
                MinimumWidthRequest = 110.0
            };

            // If the cell's Height is below 34, the label requests a height of 34; otherwise it
            // requests the cell's Height.
            ctrlLabel = new Label
            {
                HeightRequest = Height < 34 ? 34 : Height,
                FontSize = 14,
                TextColor = Theme.CellLightValueTextColor,
                Text = (totitlecase == true) ? SharedHelper.ToTitleCase(text) : text,
                LineBreakMode = LineBreakMode.WordWrap,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Start
            };

            Image imgButton = new Image();
            // The image loads from an embedded resource and is only decorative; the tap recognizer
            // is not attached to it.
            imgButton.Source = ImageSource.FromResource("Wellevel.Resources.ButtonAdd.png");
            imgButton.WidthRequest = 20;
            imgButton.HeightRequest = 20;
            imgButton.HorizontalOptions = LayoutOptions.End;

            var tapGestureRecognizer = new TapGestureRecognizer();
            // Because ButtonClick starts with an empty delegate, Invoke has a target even when no
            // one has subscribed.
            tapGestureRecognizer.Tapped += (s, e) => {
                this.ButtonClick.Invoke(this, null);
            };

            // The recognizer sits on the whole row, so tapping the title or the value also raises
            // ButtonClick.
            layout.GestureRecognizers.Add(tapGestureRecognizer);
            layout.Children.Add(lblTitle);
            layout.Children.Add(ctrlLabel);
            layout.Children.Add(imgButton);

            View = layout;
        }

    }
}
