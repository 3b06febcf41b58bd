/*
 * Builds a code-only login screen and drives the sign-in flow through the shared settings store
 * SettingsHelper.Current. The constructor builds the layout and then shows it; LoadBottom fills
 * the entries from stored settings and can be rerun to refresh them. Signing in copies the typed
 * credentials into settings, looks up a guid by mail with UserGuid, and only then calls SignIn,
 * which opens the dashboard on a positive id. The barcode button fills the same settings from a
 * scanned payload, and the reset button wipes them and replaces the app's main page with a fresh
 * LoginPage.
 */
using System;
using System.Threading.Tasks;
using Wellevel.Dal.Model.Account;
using Wellevel.Dal.Repository;
using Wellevel.Lib.Core;
using Wellevel.Lib.CustomControls;
using Wellevel.Lib.Helpers;
using Wellevel.Models;
using Xamarin.Forms;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;

namespace Wellevel.Pages
{
    public class LoginPage : ContentPage
    {
        /// <summary>
        /// Root layout of the page; its Start and Stop calls wrap each repository request.
        /// </summary>
        private MyLayout myLayout;
        private AccountRepository loginRepository;
        private LoginModel loginModel;

        private Button btnSignInChoose;
        private Button btnSignIn;
        private Button btnSignBarcode;
        private Button btnSignUp;
        private Button btnClear;

        private Xamarin.Forms.Entry entServer;
        private Xamarin.Forms.Entry entUsername;
        private Xamarin.Forms.Entry entPassword;
        private StackLayout slMain;
        private StackLayout slLogo;
        private StackLayout slBottom;
        private StackLayout slTextBox;
        private StackLayout slButtonScan;
        private StackLayout slButtonSignInClear;
        /// <summary>
        /// Cancellation source for the current guid lookup; a new lookup cancels the previous one
        /// before replacing it.
        /// </summary>
        private System.Threading.CancellationTokenSource ctsRememberPostDetay;


        public LoginPage()
        {
            KeyboardHelper.Enabled();
            // LoadTemplate must run first, since it creates myLayout; assigning Content earlier
            // would set it to null.
            LoadTemplate();
            Content = myLayout;
        }

        public void LoadTemplate()
        {
            myLayout = new MyLayout(this, "backgroundlogin.png");
            // Global
            loginModel = new LoginModel();

            // Main
            slMain = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = new LayoutOptions(LayoutAlignment.Fill, true)
            };
            myLayout.Content.Children.Add(slMain);
            // Errors while building the logo and bottom areas are shown in a message box instead
            // of escaping the constructor; the layout and slMain above are built outside this
            // guard.
            try
            {
                slLogo = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(40, 00, 40, 00)
                };
                slMain.Children.Add(slLogo);
                var Logo = new Image
                {
                    Source = ImageSource.FromFile("logoportowhite"),
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                slLogo.Children.Add(Logo);
                slBottom = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(40, 00, 40, 80)
                };
                slMain.Children.Add(slBottom);
                // Runs after slBottom is assigned, since LoadBottom adds into it.
                LoadBottom();
            }
            catch (Exception err)
            {
                MessageBoxHelper.Show(TitleType.Error, err.Message);
            }
        }

        public void LoadBottom()
        {
            // Clearing first lets this method run again, as the reset handler does, without
            // stacking duplicate controls; each run creates new entry and button objects and
            // replaces the fields.
            slBottom.Children.Clear();

            slTextBox = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            slBottom.Children.Add(slTextBox);

            // Hidden server field; the barcode handler updates its text, but sign-in reads ApiUrl
            // from settings rather than from this entry.
            entServer = new Entry
            {
                Text = SettingsHelper.Current.ApiUrl.ToReplace("http://", "").ToReplace("www.", "")
                .ToReplace("/", ""),
                Placeholder = loginModel.UrlPlaceHolder,
                HeightRequest = 46,
                IsEnabled = true,
                IsVisible = false,
                BackgroundColor = Color.LightGray
            };
            slTextBox.Children.Add(entServer);

            // Prefilled from stored settings, so a saved login reappears whenever the bottom area
            // is rebuilt.
            entUsername = new Entry
            {
                Text = SettingsHelper.Current.ApiUserName,
                Placeholder = loginModel.UsernamePlaceHolder,
                HeightRequest = 46,
                IsEnabled = true,
                BackgroundColor = Color.LightGray
            };
            slTextBox.Children.Add(entUsername);

            entPassword = new Entry
            {
                Text = SettingsHelper.Current.ApiPassword,
                Placeholder = loginModel.PasswordPlaceHolder,
                HeightRequest = 46,
                IsPassword = true,
                BackgroundColor = Color.LightGray
            };
            slTextBox.Children.Add(entPassword);

            // Button
            slButtonSignInClear = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            slBottom.Children.Add(slButtonSignInClear);

            btnSignIn = new Button
            {
                Text = "BAĞLAN",
                TextColor = Color.White,
                FontSize = 14,
                BackgroundColor = Theme.LoginPageButtonBackgroundColor,
                Padding = new Thickness(15, 10, 15, 10),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Handlers are attached to the new buttons on each rebuild; the old buttons are
            // dropped with the cleared children.
            btnSignIn.Clicked += btnSignIn_Clicked;
            slButtonSignInClear.Children.Add(btnSignIn);

            btnSignBarcode = new Button
            {
                Text = "BARKOD",
                TextColor = Color.White,
                FontSize = 14,
                BackgroundColor = Color.FromHex("#1a242c"),
                Padding = new Thickness(15, 10, 15, 10),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            btnSignBarcode.Clicked += btnSignBarcode_Clicked;
            slButtonSignInClear.Children.Add(btnSignBarcode);

            btnClear = new Button
            {
                Text = "SIFIRLA",
                TextColor = Color.White,
                FontSize = 14,
                BackgroundColor = Color.FromHex("#1a242c"),
                Padding = new Thickness(15, 10, 15, 10),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            btnClear.Clicked += btnClear_Clicked;
            slButtonSignInClear.Children.Add(btnClear);
        }

        public async void btnSignBarcode_Clicked(object sender, EventArgs e)
        {
            var result = await this.BarkodOku();
            // A canceled or empty scan returns an empty string and ends here without a message.
            if (!string.IsNullOrWhiteSpace(result))
            {
                var val = result.Trim().Split(';');
                if (val.Length > 0)
                {
                    // Any other leading token shows the bad-barcode message; the payload is read
                    // only for this prefix.
                    if (val[0] == "MOBILECONNECT")
                    {
                        try
                        {
                            // A missing second token or fewer than five decoded values throws
                            // IndexOutOfRangeException, and invalid Base64 throws FormatException;
                            // both are caught below and reported as a bad barcode.
                            var data = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(val[1]), 0, Convert.FromBase64String(val[1]).Length).Split(';');
                            var ApiLangCode = data[0];
                            var ApiUrl = data[1];
                            var ApiGuid = data[2];
                            var ApiUserName = data[3];
                            var ApiPassword = data[4];
                            // All five values must be non-blank; otherwise nothing is saved and no
                            // message is shown.
                            if (!string.IsNullOrWhiteSpace(ApiLangCode)
                                && !string.IsNullOrWhiteSpace(ApiUrl)
                                && !string.IsNullOrWhiteSpace(ApiGuid)
                                && !string.IsNullOrWhiteSpace(ApiUserName)
                                && !string.IsNullOrWhiteSpace(ApiPassword))
                            {
                                SettingsHelper.Current.ApiLangCode = ApiLangCode;
                                SettingsHelper.Current.ApiUrl = ApiUrl;
                                SettingsHelper.Current.ApiGuid = ApiGuid;
                                SettingsHelper.Current.ApiUserName = ApiUserName;
                                SettingsHelper.Current.ApiPassword = ApiPassword;

                                entServer.Text = ApiUrl.Replace("http://", "").Replace("www.", "").Replace("/", "");
                                entUsername.Text = ApiUserName;
                                entPassword.Text = ApiPassword;
                            }
                        }
                        catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException)
                        {
                            MessageBoxHelper.Show(TitleType.Error, "Hatalı barkod");
                        }
                    }
                    else
                    {
                        MessageBoxHelper.Show(TitleType.Error, "Hatalı barkod");
                    }
                }
            }
        }

        public async void btnSignIn_Clicked(object sender, EventArgs e)
        {
            // Falls back to a default server when none is stored, before the values are validated.
            if (string.IsNullOrWhiteSpace(SettingsHelper.Current.ApiUrl)) SettingsHelper.Current.ApiUrl = "http://panel.tracking-host.example/";
            // Credentials are written to settings before validation, so they are stored even when
            // rejected below.
            SettingsHelper.Current.ApiUserName = entUsername.Text.ToTrim();
            SettingsHelper.Current.ApiPassword = entPassword.Text.ToTrim();

            // Checks run in the order URL, email, password, and only the first failure is shown.
            if (string.IsNullOrWhiteSpace(SettingsHelper.Current.ApiUrl))
            {
                MessageBoxHelper.Show(TitleType.Error, "Server boş olamaz");
            }
            else if (string.IsNullOrWhiteSpace(SettingsHelper.Current.ApiUserName))
            {
                MessageBoxHelper.Show(TitleType.Error, "Email boş olamaz");
            }
            else if (string.IsNullOrWhiteSpace(SettingsHelper.Current.ApiPassword))
            {
                MessageBoxHelper.Show(TitleType.Error, "Şifre boş olamaz");
            }
            else
            {
                // UserGuid only overwrites ApiGuid when the lookup returns one, so a guid stored
                // earlier also lets SignIn proceed.
                await UserGuid();
                if (!string.IsNullOrWhiteSpace(SettingsHelper.Current.ApiGuid))
                {
                    // SignIn is async void and not awaited, so this handler finishes before
                    // sign-in completes.
                    SignIn();
                }
            }
        }

        public async void btnSignUp_Clicked(object sender, EventArgs e)
        {
        }

        public async void btnClear_Clicked(object sender, EventArgs e)
        {
            if (await MessageBoxHelper.Confirm("Giriş bilgileriniz sıfırlanacak"))
            {
                // Clears the token, identity and dashboard settings; ApiUrl and ApiLangCode are
                // kept, so the server choice survives a reset.
                SettingsHelper.Current.ApiToken = null;
                SettingsHelper.Current.ApiGuid = null;
                SettingsHelper.Current.ApiUserName = null;
                SettingsHelper.Current.ApiPassword = null;
                SettingsHelper.Current.NP_UserGuid = null;
                SettingsHelper.Current.NP_CustomerGuid = null;
                SettingsHelper.Current.NP_CustomerGroupGuid = null;
                SettingsHelper.Current.DASHBOARD_Widgets_Update = false;
                SettingsHelper.Current.DASHBOARD_Widgets = null;
                // Rebuilds the entries from the now-cleared settings before the page itself is
                // replaced below.
                LoadBottom();
                MessageBoxHelper.Show(TitleType.Info, "Giriş bilgileri sıfırlandı");
                // Replaces the app's main page with a new LoginPage, so this instance is discarded
                // after the message.
                AppHelper.Current.GetApp().MainPage = new LoginPage();
            }
        }

        public async Task UserGuid()
        {
            try
            {
                // The previous source is disposed when its using block ends while the field still
                // references it, so canceling it can throw ObjectDisposedException, which is
                // ignored.
                this.ctsRememberPostDetay?.Cancel();
            }
            catch (ObjectDisposedException)
            {
            }
            this.myLayout.Start();
            this.ctsRememberPostDetay = new System.Threading.CancellationTokenSource();

            using (this.ctsRememberPostDetay)
            {
                this.loginRepository = new AccountRepository();
                var post = new AccountRememberPost
                {
                    mail = entUsername.Text.Trim()
                };
                var remember = await this.loginRepository.UserGuid(post, this.ctsRememberPostDetay.Token);

                // On a non-blank guid the language is set to tr and the username is replaced by
                // the mail in the lookup result; a blank guid changes nothing.
                if (!string.IsNullOrWhiteSpace(remember.guid))
                {
                    SettingsHelper.Current.ApiLangCode = "tr";
                    SettingsHelper.Current.ApiGuid = remember.guid;
                    SettingsHelper.Current.ApiUserName = remember.mail;
                }
            }
            // Reached only when the lookup finishes without throwing, pairing with Start above.
            this.myLayout.Stop();
        }

        public async void SignIn()
        {
            this.loginRepository = new AccountRepository();
            myLayout.Start();
            // A returned id above 0 counts as success and opens the dashboard; otherwise the page
            // stays.
            if ((await loginRepository.SignIn()).id > 0)
            {
                RootPage.NavigateTo(new Dashboard());
            }
            myLayout.Stop();
        }

        public async Task<string> BarkodOku()
        {
            var data = "";
            var scanner = new MobileBarcodeScanner();
            var scanning = true;
            // Asks the scanner to refocus every second while scanning; the timer stops on the
            // first tick after scanning turns false, because the callback returns that flag.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                if (scanning) scanner.AutoFocus();

                return scanning;
            });
            await scanner.Scan().ContinueWith(t =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // A null result, such as a canceled scan, leaves data empty; otherwise the
                    // scanned text is trimmed and assigned on the main thread.
                    if (t.Result != null) data = t.Result.Text.Trim();
                });
            });
            scanning = false;
            return data;
        }
    }
}
