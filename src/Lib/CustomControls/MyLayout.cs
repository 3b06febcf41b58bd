/*
 * Builds a full-size absolute layout for a page: a vertical StackLayout, exposed as Content, fills
 * the whole area and a hidden ActivityIndicator sits centred over it. Start and Stop show and hide
 * that indicator, and the constructor also sets the page's background image.
 */
using Wellevel.Lib.Core;
using Xamarin.Forms;

namespace Wellevel.Lib.CustomControls
{
    public class MyLayout : AbsoluteLayout
    {
        public StackLayout Content { get; private set; }

        private ActivityIndicator busy;

        public MyLayout(ContentPage page, string backgroundImage)
        {
            page.BackgroundImageSource = ImageSource.FromFile(backgroundImage);

            Content = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The proportional rectangle (0,0,1,1) with the All flags makes the stack span the
            // whole layout.
            Children.Add(Content, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);

            busy = new ActivityIndicator
            {
                IsRunning = false,
                IsVisible = false,
                Color = Theme.LoginPageBackgroundColor,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            // Added after Content so it draws over it; (0.5,0.5) with PositionProportional centres
            // it at its own size.
            Children.Add(busy, new Rectangle(0.5, 0.5, AutoSize, AutoSize), AbsoluteLayoutFlags.PositionProportional);
        }

        public void Start()
        {
            busy.IsRunning = true;
            busy.IsVisible = true;
        }

        public void Stop()
        {
            busy.IsRunning = false;
            busy.IsVisible = false;
        }
    }
}
