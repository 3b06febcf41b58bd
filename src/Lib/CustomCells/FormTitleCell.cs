/*
 * Builds a section heading row: small WhiteSmoke title-cased text on a transparent background,
 * with no input or events. The label is public so callers can change the heading text after
 * construction.
 */
using Wellevel.Lib.Helpers;
using Xamarin.Forms;

namespace Wellevel.Lib.CustomCells
{
    /// <summary>
    /// Form Title Cell
    /// </summary>
    public class FormTitleCell : ViewCell
    {
        /// <summary>
        /// Control Label
        /// </summary>
        public Label ctrlLabel;

        /// <summary>
        /// Build Title Cell
        /// </summary>
        /// <param name="title">Cell Title</param>
        public FormTitleCell(string title)
        {

            StackLayout layout = new StackLayout()
            {

                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 10, 15, 10),
                MinimumHeightRequest = 30

            };

            // Transparent, unlike the white input cells, so the table's own background shows
            // behind the heading.
            layout.BackgroundColor = Color.Transparent;

            // VerticalOptions End places the text at the bottom of the row, just above the cells
            // that follow.
            ctrlLabel = new Label
            {
                FontSize = 10,
                TextColor = Color.WhiteSmoke,
                Text = SharedHelper.ToTitleCase(title),
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.End
            };

            layout.Children.Add(ctrlLabel);
            View = layout;
        }

    }
}
