/*
 * Holds the app's fixed look as static read-only properties grouped by screen area: login page,
 * navigation bar, tab menu, side menu, cells, modal cells and page backgrounds. Each
 * expression-bodied property builds a new Color or Thickness on every read, so no caller can
 * change a shared instance. The menu icon sizes and margins depend on Device.RuntimePlatform and
 * fall back to zero on platforms other than iOS and Android.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace Wellevel.Lib.Core
{
    public class Theme
    {
        #region Login

        /// <summary>
        /// Thickness arguments are left, top, right, bottom, so the login page gets 30 on each
        /// side, 20 above and 30 below.
        /// </summary>
        public static Thickness LoginPagePadding => new Thickness(30, 20, 30, 30);

        /// <summary>
        /// The same hex digits, in different letter case, are used for the login button background,
        /// the default navigation bar background and the tab menu background.
        /// </summary>
        public static Color LoginPageBackgroundColor => Color.FromHex("d71f45");

        public static string LoginPageTitleFontFamily => "Futura-Medium";

        public static double LoginPageTitleFontSize => 30;

        public static FontAttributes LoginPageTitleFontAttributes => FontAttributes.None;

        public static Color LoginPageTitleTextColor => Color.White;

        public static string LoginPageSubTitleFontFamily => "Futura-Medium";

        public static double LoginPageSubTitleFontSize => 20;

        public static FontAttributes LoginPageSubTitleFontAttributes => FontAttributes.None;

        public static Color LoginPageSubTitleTextColor => Color.White;

        public static Color LoginPageButtonTextColor => Color.Black;

        public static Color LoginPageButtonBackgroundColor => Color.FromHex("D71F45");

        #endregion

        #region NavBar

        /// <summary>
        /// The Dashboard and Second navigation bar pairs hold identical background and text values;
        /// only the default pair differs.
        /// </summary>
        public static Color NavBarDashboardBackgroundColor => Color.FromHex("ffffff");
        public static Color NavBarDashboardTextColor => Color.FromHex("000000");

        public static Color NavBarBackgroundColor => Color.FromHex("D71F45");

        public static Color NavBarTextColor => Color.FromHex("ffffff");

        public static Color NavBarSecondBackgroundColor => Color.FromHex("ffffff");

        public static Color NavBarSecondTextColor => Color.FromHex("000000");

        #endregion

        #region TabMenu

        public static Color TabMenuBackgroundColor => Color.FromHex("d71f45");

        public static Color TabMenuTextColor => Color.FromHex("ffffff");

        #endregion

        #region Menu

        public static Color MenuBackgroundColor => Color.FromHex("2f353b");

        public static double MenuButtonHeight => 46;

        public static string MenuButtonFontFamily => "Futura-Medium";

        public static double MenuButtonFontSize => 13;

        public static FontAttributes MenuButtonFontAttributes => FontAttributes.Bold;

        public static Color MenuButtonTextColor => Color.White;

        public static Color MenuButtonBackgroundColor => Color.FromHex("2b3137");

        public static Color MenuButtonHoverBackgroundColor => Color.FromHex("373e45");

        public static Thickness MenuButtonMargin => new Thickness(0,0,0,0);

        public static Thickness MenuButtonPadding => new Thickness(0, 0, 0, 0);

        /// <summary>
        /// Android adds 10 above and below the icon, where iOS uses 0. Both platforms keep 16 on
        /// the left and 9 on the right, and any other platform gets no margin.
        /// </summary>
        public static Thickness MenuButtonIconMargin
        {
            get
            {
                Thickness result = new Thickness();

                // RuntimePlatform is compared with the literal strings "iOS" and "Android", so any
                // other platform value falls to the default branch.
                switch (Device.RuntimePlatform)
                {
                    case "iOS":
                        result = new Thickness(16, 0, 9, 0);
                        break;
                    case "Android":
                        result = new Thickness(16, 10, 9, 10);
                        break;
                    default:
                        result = new Thickness(0, 0, 0, 0);
                        break;

                }

                return result;
            }
        }

        /// <summary>
        /// iOS and Android both return 24. Other platforms get 0, the same fallback as the icon
        /// height below.
        /// </summary>
        public static double MenuButtonIconWidth
        {
            get
            {
                switch (Device.RuntimePlatform)
                {
                    case "iOS":
                        return 24;
                    case "Android":
                        return 24;
                    default:
                        return 0;
                }

            }
        }

        public static double MenuButtonIconHeight
        {
            get
            {
                switch (Device.RuntimePlatform)
                {
                    case "iOS":
                        return 24;
                    case "Android":
                        return 24;

                    default:
                        return 0;
                }
            }
        }

        public static double MenuBackButtonIconWidth => 20;

        public static double MenuBackButtonIconHeight => 20;

        /// <summary>
        /// iOS and Android both get only a right margin of 12, and other platforms get none.
        /// </summary>
        public static Thickness MenuParentButtonIconMargin
        {
            get
            {
                var result = new Thickness();

                switch (Device.RuntimePlatform)
                {
                    case "iOS":
                        result = new Thickness(0, 0, 12, 0);
                        break;
                    case "Android":
                        result = new Thickness(0, 0, 12, 0);
                        break;
                    default:
                        result = new Thickness(0, 0, 0, 0);
                        break;

                }

                return result;
            }
        }

        public static double MenuParentButtonIconWidth => 12;

        public static double MenuParentButtonIconHeight => 12;

        #endregion
        public static Color CellLightTitleTextColor => Color.FromHex("373938");
        public static Color CellLightValueTextColor => Color.FromHex("555856");

        #region Modal Cell
        /// <summary>
        /// These modal cell sizes are ints, unlike the double sizes elsewhere in this class. They
        /// convert implicitly wherever a double is expected.
        /// </summary>
        public static int ModalCellRowHeight => 60;
        public static int ModalCellFirstTextSize => 15;
        public static Color ModalCellFirstTextColor => Color.FromHex("373938");
        public static int ModalCellSecondTextSize => 12;
        public static Color ModalCellSecondTextColor => Color.FromHex("555856");

        #endregion

        #region Pages
        /// <summary>
        /// Android and all other platforms get different hex values. The check compares against the
        /// Device.Android constant rather than a string literal, as the menu switches do.
        /// </summary>
        public static Color DashboardPageBackgroundColor => Device.RuntimePlatform == Device.Android ? Color.FromHex("ececec") : Color.FromHex("f4f4f4");

        public static Color ContentPageBackgroundColor => Device.RuntimePlatform == Device.Android ? Color.FromHex("ffffff") : Color.FromHex("ffffff");


        #endregion


    }
}
