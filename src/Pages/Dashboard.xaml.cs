/*
 * Shows the attendance start screen and turns real-time server messages into short-lived QR codes.
 * Dashboard builds a centred column with a logo, a title, a live clock, an exit button, the user
 * name and the app version. It then opens a SignalR connection keyed by the encrypted company
 * guid. Each incoming message is decrypted, split into an id and a name, and shown as a modal
 * BarcodePage whose QR text joins the API guid, AI_Adi and that name; the page closes itself after
 * a countdown. RootPage swaps the application's main page.
 */
using Xamarin.Forms;
using Wellevel.Lib.Core;
using Wellevel.Views;
using Wellevel.Lib.CustomControls;
using System;
using Wellevel.Lib.Helpers;
using Wellevel.Dal.Repository;
using Plugin.DeviceInfo;
using Plugin.Messaging;
using Newtonsoft.Json.Linq;
using Plugin.Settings;
using ZXing.Net.Mobile.Forms;
using ZXing;
using System.Linq;
using System.Text.RegularExpressions;

namespace Wellevel.Pages
{
    public class Dashboard : ContentPage
    {
        private StackLayout slcMain;

        private HesabimView hesabimView;

        private Editor myEntry;

        lorrotor.Lib.SignalR signalR = new lorrotor.Lib.SignalR();

        public Dashboard()
        {
            KeyboardHelper.Disabled();

            LoadTemplate();

            LoadData();
        }

        public void LoadTemplate()
        {
            #region Main 
            slcMain = new StackLayout()
            {
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(70),
            };

            var image = new Image
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Aspect = Aspect.AspectFit,
                Source = ImageSource.FromResource("Wellevel.Resources.logo.png"),
                Margin = new Thickness(0, 0, 0, 20),
            };
            slcMain.Children.Add(image);

            var lblAdi = new Label()
            {
                FontSize = 18,
                Text = "Personel Devam Kontrol Sistemi",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 0, 20),
            };
            slcMain.Children.Add(lblAdi);

            var lblTarihSaat = new Label()
            {
                FontSize = 14,
                Text = "",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 0, 20),
            };
            slcMain.Children.Add(lblTarihSaat);
            
            // Ticks every second and keeps running only while this page is the main page; once the
            // exit button or RootPage replaces it, the next tick returns false and the timer ends.
            // Modal pages pushed on top do not stop it, because MainPage is still this page.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                lblTarihSaat.Text = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
                return Application.Current.MainPage == this;
            });

            

            var btnCikis = new Button()
            {
                FontSize = 13,
                Text = "Çıkış",
                TextColor = Color.Red,
                Padding = new Thickness(5),
                WidthRequest = 60,
                MinimumWidthRequest = 60,
            };
            btnCikis.Clicked += async (sender, e) =>
            {
                bool check = await MessageBoxHelper.Confirm("Emin misiniz?");
                if (check) {
                    // Blanking the password makes App's start-up check fail on the next launch, so
                    // the login page is shown instead of an automatic sign-in.
                    SettingsHelper.Current.ApiPassword = "";
                    signalR.Stop();

                    App.Current.MainPage = new LoginPage();
                }
            };
            slcMain.Children.Add(btnCikis);

            var lblKullaniciAdi = new Label()
            {
                FontSize = 12,
                Text = SettingsHelper.Current.ApiUserName,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
            };
            slcMain.Children.Add(lblKullaniciAdi);

            var lblAppVersion = new Label()
            {
                FontSize = 12,
                Text = "Versiyon " + Xamarin.Essentials.AppInfo.VersionString, 
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 0, 20),
            };
            slcMain.Children.Add(lblAppVersion);

            Content = slcMain;
            #endregion
        }

        public void LoadData()
        {
            // The connection key is the encrypted company guid; Connect only starts the
            // connection, and its outcome reaches this page through the two events subscribed
            // next.
            var info = EncryptionHelper.Encrypt(SettingsHelper.Current.AI_FirmaGuid);
            signalR.Connect(info);
            signalR.ConnectionError += SignalR_ConnectionError;
            signalR.OnMessageReceived += SignalR_OnMessageReceived;
        }

        private void SignalR_ConnectionError(string msg)
        {
            // Both events are raised off the UI thread, from the SignalR client or a task
            // continuation, so UI work is marshalled to the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                DisplayAlert("Bilgi", msg, "İptal");
            });
        }

        private void SignalR_OnMessageReceived(string data)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // A BarcodePage already on the modal stack is dismissed first so codes do not pile
                // up; PopModalAsync is not awaited and removes whichever modal is on top.
                if (Navigation.ModalStack.Where(x => x is BarcodePage).Count() > 0)
                {
                    Navigation.PopModalAsync();
                }
                var ret = EncryptionHelper.Decrypt(data);
                // The decrypted text must contain at least one @@@@@ separator, otherwise split[1]
                // throws. For example, 7@@@@@abc gives id 7 and name abc, and the QR text becomes
                // the API guid, @@@@@, AI_Adi, @@@@@ and abc.
                var split = Regex.Split(ret, "@@@@@");
                var id = split[0];
                var name = split[1];
                var text = SettingsHelper.Current.ApiGuid + "@@@@@" + SettingsHelper.Current.AI_Adi + "@@@@@" + name;
                // The id is passed as BarcodePage's first argument, which that page shows in bold
                // under the greeting.
                Navigation.PushModalAsync(new BarcodePage(id, text));
            });
        }
    }

    /// <summary>
    /// Modal page showing a greeting, a value, a countdown and a QR code of the data string; it
    /// closes itself after about six seconds.
    /// </summary>
    public class BarcodePage : ContentPage
    {
        Label lblTimer, lblMerhaba, lblIsim, lblMesaj;
        public BarcodePage(string name, string data)
        {
            this.BackgroundColor = Color.White;
            lblTimer = new Label { Text = "5", FontSize = 20, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            lblMerhaba = new Label { Text = "Merhaba", HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            lblIsim = new Label { Text = name, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold };

            var slMain = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children = {
                    lblMerhaba,
                    lblIsim,          
                    lblTimer,
                    GenerateQR(data),
                }
            };

            int totalSec = 5;
            // The label already reads 5. Ticks one to five show 5 down to 1 while totalSec falls
            // to 0, and the sixth tick, about six seconds in, closes the page and ends the timer.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                if (totalSec == 0)
                {
                    // Pops only while this page is still the top modal, so a page already
                    // dismissed by a newer message does not close its successor.
                    if (Navigation.ModalStack.LastOrDefault() == this) Navigation.PopModalAsync();
                    return false;
                }

                lblTimer.Text = totalSec.ToString();
                totalSec--;
                return true;
            });


            Content = slMain;
        }

        ZXingBarcodeImageView GenerateQR(string codeValue)
        {
            // The QR image is encoded at 280 by 280 pixels and then laid out at a requested 350 by
            // 350.
            var shareCode = new ZXingBarcodeImageView
            {
                BarcodeFormat = BarcodeFormat.QR_CODE,
                BarcodeOptions = new ZXing.QrCode.QrCodeEncodingOptions
                {
                    Height = 280,
                    Width = 280,
                },
                BarcodeValue = codeValue,
                
            };

            shareCode.VerticalOptions = LayoutOptions.CenterAndExpand;
            shareCode.HorizontalOptions = LayoutOptions.CenterAndExpand;
            shareCode.WidthRequest = 350;
            shareCode.HeightRequest = 350;

            return shareCode;
        }
    }

    public class RootPage
    {
        public static void NavigateTo(Page page)
        {
            // Replaces the whole main page rather than pushing onto a navigation stack, so there
            // is no back path to the previous page.
            Application.Current.MainPage = page;
        }
    } 
}
