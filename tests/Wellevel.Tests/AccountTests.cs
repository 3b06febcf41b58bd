/*
 * Runs the account screens against the servers that Servers starts, then checks what was stored
 * through SettingsHelper and which page is shown. The tests cover sign-in, the dashboard, refused
 * input, start-up with a saved sign-in, barcode connect, reset, logout, the account view and
 * sign-up. The stored values outlive a single test, so every test first calls SignIn or FreshApp.
 * A test that needs a particular server address sets Settings.ApiUrl itself before that address is
 * used.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Wellevel.Dal.Model.Account;
using Wellevel.Dal.Repository;
using Wellevel.Lib.CustomControls;
using Wellevel.Lib.Helpers;
using Wellevel.Pages;
using Wellevel.Views;
using Plugin.Settings;
using Xamarin.Forms;
using ZXing.Mobile;
using Xunit;

namespace Wellevel.Tests
{
    public class AccountTests
    {
        /// <summary>
        /// Every stored value the tests read comes through SettingsHelper.Current, so an assertion
        /// here checks what the app itself saved, not what a page displays.
        /// </summary>
        static SettingsHelper Settings => SettingsHelper.Current;

        [Fact]
        public async Task SignInStoresTheAccountAndOpensDashboard()
        {
            // The mail is upper-cased before sign-in, so the server must match it without regard
            // to case and still return the same account fields checked below.
            var app = await Servers.SignIn(Servers.Customer.ToUpperInvariant(), Servers.CustomerPassword);

            Assert.IsType<Dashboard>(app.MainPage);
            Assert.Equal("Ayşe Yılmaz", Settings.AI_Adi);
            Assert.Equal(Servers.CustomerFirm, Settings.AI_FirmaGuid);
            Assert.Equal(1, Settings.FirmaNo);
            Assert.Equal("C0001", Settings.AI_Cari);
            // The sign-in reply must yield exactly one plugin authorisation, and its number is 10;
            // Single() fails on zero or on several.
            Assert.Equal(10, AppHelper.Current.GetPluginAuths().Single().plugin_no);
            Assert.Equal(Servers.CustomerPassword, Settings.ApiPassword);
            // SettingsHelper still returns the password, yet the plain settings have nothing under
            // the key "ApiPassword". So the password must be kept somewhere other than the plain
            // settings file.
            Assert.Equal("", CrossSettings.Current.GetValueOrDefault(nameof(Settings.ApiPassword), ""));
        }

        [Fact]
        public async Task DashboardShowsTitleTickingClockMailAndVersion()
        {
            var app = await Servers.SignIn(Servers.Customer, Servers.CustomerPassword);
            var labels = await Ui.Run(() => app.MainPage.Descendants().OfType<Label>().ToArray());
            // In page order, the clock is the second label; it is only picked out by position.
            var clock = labels[1];
            await Ui.Until(() => !string.IsNullOrEmpty(clock.Text));
            var first = await Ui.Run(() => clock.Text);
            // The clock must first show some text and then show a different text within three
            // seconds, which proves that it ticks rather than being set once.
            await Ui.Until(() => clock.Text != first, seconds: 3);

            // Apart from the clock, the labels must read, in order: the title, the signed-in mail
            // and the version.
            Assert.Equal(new[] { "Personel Devam Kontrol Sistemi", Servers.Customer, "Versiyon 1.0.0.0" }, labels.Where(l => l != clock).Select(l => l.Text));
            Assert.NotNull(app.MainPage.Find<Image>().Source.Data);
        }

        [Fact]
        public async Task RefusedOrEmptySignInStaysOnLoginPage()
        {
            var app = await Servers.FreshApp();
            var page = app.MainPage;
            await Ui.Run(() => { page.Entry("Mail Adresiniz").Text = Servers.Customer; page.Button("BAĞLAN").SendClicked(); });
            // With no password, the page raises a "Hata" alert before anything is sent, and
            // ApiGuid stays empty.
            Assert.Equal("Hata", (await Ui.Alert("Şifre boş olamaz")).Title);
            Assert.Equal("", Settings.ApiGuid);

            await Ui.Run(() => { page.Entry("Şifreniz").Text = "yanlis"; page.Button("BAĞLAN").SendClicked(); });
            // A wrong password reaches the server, and the alert carries the server's 401. The
            // page must not change.
            await Ui.Until(() => Ui.Alerts.Any(a => a.Message.Contains("401")));
            Assert.Same(page, app.MainPage);

            // An unknown mail must give its own alert, so it is told apart from a wrong password.
            await Ui.Run(() => { page.Entry("Mail Adresiniz").Text = "kimse@yok.example"; page.Button("BAĞLAN").SendClicked(); });
            await Ui.Alert("Kullanıcı bulunamadı");
        }

        [Fact]
        public async Task StartWithSavedSignInOpensDashboard()
        {
            await Servers.SignIn(Servers.Personnel, Servers.PersonnelPassword);
            // SignIn has already saved the account, so a newly built App must reach the Dashboard
            // with no input.
            var app = await Ui.Run(() => new App());
            await Ui.Until(() => app.MainPage is Dashboard);
        }

        [Fact]
        public async Task StartWithSavedSignInDoesNotWaitForTheServer()
        {
            await Servers.SignIn(Servers.Personnel, Servers.PersonnelPassword);
            // Port 0 gets a free loopback port. The listener accepts connections but never
            // answers, so any request sent to ApiUrl hangs.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                Settings.ApiUrl = $"http://localhost:{((IPEndPoint)silent.LocalEndpoint).Port}/";
                var start = Ui.Run(() => new App());
                // Building the App must finish within 5000 ms even though the server is silent;
                // the page it then shows is LoginPage.
                Assert.Same(start, await Task.WhenAny(start, Task.Delay(5000)));
                Assert.IsType<LoginPage>((await start).MainPage);
            }
            finally { silent.Stop(); }
        }

        [Fact]
        public async Task BarcodeConnectFillsSignInForItsServerOrRefusesOtherCodes()
        {
            var app = await Servers.FreshApp();
            var page = app.MainPage;
            await Ui.Run(() => page.Button("BARKOD").SendClicked());
            // Present returns true only while a scan is waiting, so true here shows that the
            // button started one. "ABC;123" lacks the MOBILECONNECT prefix and is refused with
            // "Hatalı barkod".
            Assert.True(MobileBarcodeScanner.Present("ABC;123"));
            Assert.Equal("Hata", (await Ui.Alert("Hatalı barkod")).Title);

            using (Servers.StartApi(8090))
            {
                var url = "http://panel.tracking-host.example:8090/";
                // The payload is Base64 of five fields separated by semicolons: language, URL,
                // guid, mail and password.
                var code = Convert.ToBase64String(Encoding.UTF8.GetBytes($"tr;{url};g-1;{Servers.Customer};{Servers.CustomerPassword}"));
                await Ui.Run(() => page.Button("BARKOD").SendClicked());
                Assert.True(MobileBarcodeScanner.Present("MOBILECONNECT;" + code));
                await Ui.Until(() => page.Entry("Mail Adresiniz").Text == Servers.Customer);

                Assert.Equal(Servers.CustomerPassword, await Ui.Run(() => page.Entry("Şifreniz").Text));
                // The URL entry shows the address without its scheme and trailing slash. ApiUrl,
                // ApiLangCode and ApiGuid take the values from the code as they were scanned.
                Assert.Equal("panel.tracking-host.example:8090", await Ui.Run(() => page.Entry("Server Url").Text));
                Assert.Equal(("tr", "g-1", url), (Settings.ApiLangCode, Settings.ApiGuid, Settings.ApiUrl));

                await Ui.Run(() => page.Button("BAĞLAN").SendClicked());
                await Ui.Until(() => app.MainPage is Dashboard);
                // Connecting from the filled form keeps the scanned URL in the settings.
                Assert.Equal(url, Settings.ApiUrl);
            }
        }

        [Fact]
        public async Task ResetAfterConfirmationClearsSignIn()
        {
            await Servers.SignIn(Servers.Customer, Servers.CustomerPassword);
            var app = await Ui.Run(() => new App());
            await Ui.Until(() => app.MainPage is Dashboard);
            // The Dashboard has no SIFIRLA button, so LoginPage is set by hand to reach it.
            await Ui.Run(() => app.MainPage = new LoginPage());
            var page = app.MainPage;

            await Ui.Run(() => page.Button("SIFIRLA").SendClicked());
            (await Ui.Alert("Giriş bilgileriniz sıfırlanacak")).Answer("Evet");
            await Ui.Alert("Giriş bilgileri sıfırlandı");

            // After the reset a new page replaces the old one. Guid, user name and password are
            // all empty, and so is the mail entry.
            Assert.NotSame(page, app.MainPage);
            Assert.Equal(("", "", ""), (Settings.ApiGuid, Settings.ApiUserName, Settings.ApiPassword));
            Assert.Equal("", await Ui.Run(() => app.MainPage.Entry("Mail Adresiniz").Text));
        }

        [Fact]
        public async Task LogoutAfterConfirmationClearsPasswordAndOpensLoginPage()
        {
            var app = await Servers.SignIn(Servers.Customer, Servers.CustomerPassword);
            await Ui.Run(() => app.MainPage.Button("Çıkış").SendClicked());
            var confirm = await Ui.Alert("Emin misiniz?");
            // The confirmation is titled "Onay", with "Evet" to accept and "Hayır" to cancel.
            Assert.Equal(("Onay", "Evet", "Hayır"), (confirm.Title, confirm.Accept, confirm.Cancel));
            confirm.Answer("Evet");

            await Ui.Until(() => app.MainPage is LoginPage);
            Assert.Equal("", Settings.ApiPassword);
            // Logout clears only the password: the login page opens with the mail already filled
            // in.
            Assert.Equal(Servers.Customer, await Ui.Run(() => app.MainPage.Entry("Mail Adresiniz").Text));
        }

        [Theory]
        [InlineData(Servers.Customer, Servers.CustomerPassword, "Yılmaz Tekstil A.Ş.", "Ayşe Yılmaz")]
        [InlineData(Servers.Personnel, Servers.PersonnelPassword, null, "Mehmet Demir")]
        public async Task AccountViewShowsCompanyContactOrPersonnel(string mail, string password, string company, string name)
        {
            await Servers.SignIn(mail, password);
            var view = await Ui.Run(() => new HesabimView(new MyLayout(new ContentPage(), "background.png")));
            // The account data loads after LoadData returns, so the test waits for the name label
            // before reading the labels.
            await Ui.Run(view.LoadData);
            await Ui.Until(() => view.Descendants().OfType<Label>().Any(l => l.Text == name));

            var texts = await Ui.Run(() => view.Descendants().OfType<Label>().Select(l => l.Text).ToList());
            // The view shows exactly three labels, in the order company, name, mail. For personnel
            // the company label is still present, with null text.
            Assert.Equal(new[] { company, name, mail }, texts);
        }

        [Fact]
        public async Task SignUpRegistersNewMailOnce()
        {
            await Servers.FreshApp();
            Settings.ApiUrl = "http://panel.tracking-host.example/";
            // A Guid in "N" format (32 hex digits) makes the mail new on every run, so the first
            // sign-up is always accepted.
            var post = new AccountSignupPost { name = "Can", surname = "Öz", mail = "can" + Guid.NewGuid().ToString("N") + "@yeni.example", password = "Yeni.1" };

            var first = await new AccountRepository().SignUp(post, CancellationToken.None);
            Assert.True(Guid.TryParse(first.guid, out _));
            // The reply holds a guid that parses as a Guid, and gives back the mail and password
            // that were sent.
            Assert.Equal((post.mail, "Yeni.1"), (first.mail, first.password));

            var second = await new AccountRepository().SignUp(post, CancellationToken.None);
            // The same mail a second time gets no guid, and the "Bu mail adresi zaten kayıtlı"
            // alert is shown.
            Assert.Null(second.guid);
            await Ui.Alert("Bu mail adresi zaten kayıtlı");
        }
    }
}
