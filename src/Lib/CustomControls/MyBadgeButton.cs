/*
 * An image button with a small round count badge drawn over its top area, all held in an absolute
 * layout. Each constructor stores the icon, the button size and the badge colors, then calls
 * LoadTemplate, which builds the button, then the badge box, then the badge label at the same
 * spot. SetBadge shows or hides the badge. SetSelected swaps between the normal icon and the one
 * given to SetSelectedIcon. Clicks on the inner button are passed on through Clicked.
 */
using System;

using Xamarin.Forms;

namespace Wellevel.Lib.CustomControls
{
    public class MyBadgeButton : AbsoluteLayout
    {
        #region Events

        public delegate void ClickHandler(Object sender, Object val);
        /// <summary>
        /// Starts as an empty lambda, so Clicked can be raised with no null check even when nobody
        /// has subscribed.
        /// </summary>
        public event ClickHandler Clicked = (sender, val) => { };
        
        #endregion
        private ImageButton btnBase { get; set; }        
        private ImageSource icon { get; set; }
        private ImageSource iconSelected { get; set; }
        /// <summary>
        /// Starts false, so the first SetSelected(true) always swaps the icon.
        /// </summary>
        private bool isSelected { get; set; }

        private int boxHeight { get; set; }
        private BoxView badgeBox { get; set; }
        private Color badgeBoxColor { get; set; }
        private Label badgeLabel { get; set; }
        private Color badgeLabelColor { get; set; }

        public MyBadgeButton(ImageSource icon)
        {
            //Initialize -- Control Settings
            this.icon = icon;
            this.boxHeight = 40;
            this.badgeBoxColor = Color.Red;
            this.badgeLabelColor = Color.White;
            this.LoadTemplate();
        }

        public MyBadgeButton(ImageSource icon, int height)
        {
            //Initialize -- Control Settings
            this.icon = icon;
            this.boxHeight = height;
            this.badgeBoxColor = Color.Red;
            this.badgeLabelColor = Color.White;
            this.LoadTemplate();
        }

        public void LoadTemplate()
        {            
            // A quarter of the box height, using integer division: a height of 40 gives 10, and 30
            // gives 7. The icon is inset by this amount, and the badge moves with it.
            int padding = this.boxHeight / 2 / 2;

            //Initialize -- Button Base
            this.btnBase = new ImageButton
            {
                BackgroundColor = Color.Transparent,
                HeightRequest = this.boxHeight,
                WidthRequest = this.boxHeight,
                Padding = new Thickness(padding),
                Source = this.icon,
                HorizontalOptions = LayoutOptions.Start,
            };
            
            // Re-raised with the inner ImageButton as sender and its EventArgs as the value, not
            // with this control as sender.
            this.btnBase.Clicked += (sender, e) => { Clicked(sender, e); };
            this.Children.Add(this.btnBase);
            
            //Initialize -- Badge Base Box
            this.badgeBox = new BoxView
            {
                IsVisible = false,
                CornerRadius = 9,
                BackgroundColor = this.badgeBoxColor
            };
            // An 18x18 box at (13 + padding, -9 + padding); a height of 40 places it at (23, 1). A
            // CornerRadius of 9 is half of 18, which makes it a circle. If padding is below 9, the
            // badge starts above the layout's top edge.
            this.Children.Add(this.badgeBox, new Rectangle(13 + padding, -9 + padding, 18, 18));

            //Initialize -- Badge Label
            this.badgeLabel = new Label
            {
                IsVisible = false,
                Text = "0",
                TextColor = this.badgeLabelColor,
                FontSize = 11,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            // Same rectangle as the box. The label is added after the box so it draws on top of
            // it.
            this.Children.Add(this.badgeLabel, new Rectangle(13 + padding, -9 + padding, 18, 18));
        }

        /// <summary>
        /// The Source changes only when the state flips, so repeated calls with the same value do
        /// nothing. Selecting shows whatever SetSelectedIcon stored at that moment. Calling
        /// SetSelectedIcon later does not refresh the icon until the next flip.
        /// </summary>
        public void SetSelected(bool selected)
        {
            if (isSelected != selected)
            {
                if (selected)                
                    this.btnBase.Source = this.iconSelected;
                else
                    this.btnBase.Source = this.icon;
            }

            this.isSelected = selected;
        }

        /// <summary>
        /// Any count above zero is shown as its full digits in the fixed 18-wide badge. Zero or a
        /// negative count hides both parts and resets the text to "0".
        /// </summary>
        public void SetBadge(int count)
        {
            if(count > 0)
            {
                this.badgeLabel.Text = count.ToString();
                this.badgeLabel.IsVisible = true;
                this.badgeBox.IsVisible = true;
            }
            else
            {
                this.badgeLabel.Text = "0";
                this.badgeLabel.IsVisible = false;
                this.badgeBox.IsVisible = false;
            }
        }

        /// <summary>
        /// Also updates the stored colors, which LoadTemplate reads when it builds the badge.
        /// </summary>
        public void SetBadgeColor(Color backgroundColor, Color textColor)
        {
            this.badgeBoxColor = backgroundColor;
            this.badgeLabelColor = textColor;

            this.badgeBox.BackgroundColor = backgroundColor;
            this.badgeLabel.TextColor = textColor;
        }

        public void SetSelectedIcon(ImageSource icon)
        {
            this.iconSelected = icon;
        }
    }
}
