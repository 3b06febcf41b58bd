/*
 * Builds three keyed Button styles in code and returns them together in a new ResourceDictionary.
 */
using Xamarin.Forms;

namespace Wellevel.Lib.Core
{
    public class ThemeStyle
    {
        /// <summary>
        /// A new dictionary and new Style objects are created on every call, so repeated calls give
        /// independent copies. ResourceDictionary.Add throws on a key that is already present, so
        /// each key must stay unique within this method.
        /// </summary>
        public static ResourceDictionary Load()
        {
            ResourceDictionary resourceDictionary = new ResourceDictionary();

            #region Login Page Button
            // Because the style is added under a key, it applies only to buttons that reference
            // that key, not to every Button.
            Style loginPageButton = new Style(typeof(Button))
            {
                Setters = {
                new Setter { Property = Button.TextColorProperty, Value = Color.Black },
                new Setter { Property = Button.BackgroundColorProperty, Value = Color.White },
                new Setter { Property = Button.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand }
            }
            };
            resourceDictionary.Add("LoginPageButton", loginPageButton);
            #endregion

            #region Filter Confirm Button
            // The confirm and reset styles differ only in background colour. Both use a height of
            // 50, square corners and a font size of 16, and the confirm background matches Theme's
            // navigation bar background hex.
            Style filterConfirmButton = new Style(typeof(Button))
            {
                Setters = {
                new Setter { Property = Button.TextColorProperty, Value = Color.White },
                new Setter { Property = Button.BackgroundColorProperty, Value = Color.FromHex("D71F45") },
                new Setter { Property = Button.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand },
                new Setter { Property = Button.HeightRequestProperty, Value = 50 },
                new Setter { Property = Button.CornerRadiusProperty, Value = 0 },
                new Setter { Property = Button.FontSizeProperty, Value = 16 }
            }
            };
            resourceDictionary.Add("FilterConfirmButton", filterConfirmButton);
            #endregion

            #region Filter Reset Button
            Style filterResetButton = new Style(typeof(Button))
            {
                Setters = {
                new Setter { Property = Button.TextColorProperty, Value = Color.White },
                new Setter { Property = Button.BackgroundColorProperty, Value = Color.FromHex("999999") },
                new Setter { Property = Button.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand },
                new Setter { Property = Button.HeightRequestProperty, Value = 50 },
                new Setter { Property = Button.CornerRadiusProperty, Value = 0 },
                new Setter { Property = Button.FontSizeProperty, Value = 16 }
            }
            };
            resourceDictionary.Add("FilterResetButton", filterResetButton);
            #endregion


            // The caller takes ownership of the dictionary.
            return resourceDictionary;
        }
    }
}
