/*
 * Displays account details in a vertical panel: an icon, the company title, the user name and the
 * stored API user name. The constructor only builds the labels, and a caller must invoke LoadData
 * to fill the company and user names from the account repository. Each new LoadData call cancels
 * the one still running. myLayout is started before the request and stopped once it finishes or is
 * cancelled.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Xamarin.Forms;
using Wellevel.Pages;
using Wellevel.Dal.Repository;
using Plugin.DeviceInfo;
using Wellevel.Lib.Helpers;
using Wellevel.Dal.Model.Account;
using Wellevel.Lib.CustomControls;
using System.Threading;
using System.Threading.Tasks;

namespace Wellevel.Views
{
    public class HesabimView : StackLayout
    {
        MyLayout myLayout;

        private StackLayout slMain;
        private Image imgLogo;
        private Label lblFirmaAdi;
        private Label lblKullaniciAdi;
        private Label lblKullaniciMail;

        CancellationTokenSource ctsLoadData;

        public HesabimView(MyLayout _myLayout)
        {
            myLayout = _myLayout;

            LoadTemplate();
        }

        public void LoadTemplate()
        {
            Orientation = StackOrientation.Vertical;
            VerticalOptions = LayoutOptions.FillAndExpand;
            HorizontalOptions = LayoutOptions.FillAndExpand;

            slMain = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(18, 40, 18, 18),
            };

            imgLogo = new Image()
            {
                Source = ImageSource.FromResource("Wellevel.Resources.icon-musteriler-dark.png"),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 10, 0, 0)
            };
            slMain.Children.Add(imgLogo);

            lblFirmaAdi = new Label()
            {
                FontSize = 24,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.FromHex("#5e6e75"),
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 20, 0, 0)
            };
            slMain.Children.Add(lblFirmaAdi);

            lblKullaniciAdi = new Label()
            {
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.FromHex("#5e6e75"),
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 10, 0, 0)
            };
            slMain.Children.Add(lblKullaniciAdi);

            // Only this label is filled at build time; the two labels above stay empty until
            // LoadData sets them.
            lblKullaniciMail = new Label()
            {
                Text = SettingsHelper.Current.ApiUserName,
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.FromHex("#5e6e75"),
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 10, 0, 0)
            };
            slMain.Children.Add(lblKullaniciMail);

            this.Children.Add(slMain);
        }

        public async void LoadData()
        {
            try
            {
                // A previous load disposes its source when its using block ends, but the field
                // still points to it, so Cancel can throw ObjectDisposedException, which is
                // ignored here.
                ctsLoadData?.Cancel();
            }
            catch (System.ObjectDisposedException)
            {
            }

            // The local cts keeps this call's token even after a newer call replaces ctsLoadData.
            using (var cts = ctsLoadData = new CancellationTokenSource())
            {
                try
                {
                    myLayout.Start();

                    // The half-second wait lets a quick repeat call cancel this one before any
                    // request is sent; cancellation then surfaces as TaskCanceledException.
                    await Task.Delay(500, cts.Token);

                    AccountRepository accountRepository = new AccountRepository();

                    var firmaNo = SettingsHelper.Current.FirmaNo;
                    var userInfo = await accountRepository.AccountUserInfo(SettingsHelper.Current.AI_Cari, SettingsHelper.Current.AI_CariYetkili, SettingsHelper.Current.AI_CariPersonel, firmaNo, cts.Token);
                    // With AI_Cari blank, only the personnel name is shown; otherwise the company
                    // title and the authorised contact name fill the two labels.
                    if (string.IsNullOrWhiteSpace(SettingsHelper.Current.AI_Cari)) {
                        lblKullaniciAdi.Text = userInfo.cari_personel_adi;
                    } else { 
                        lblFirmaAdi.Text = userInfo.cari_unvan;
                        lblKullaniciAdi.Text = userInfo.cari_yetkili_adi;
                    }

                    myLayout.Stop();
                }
                catch (TaskCanceledException)
                {
                    // Stop also runs on cancellation, so myLayout is not left started.
                    myLayout.Stop();
                }
            }
        }
    }
}
