/*
 * Checks the check-in hub messages sent through Servers.Send, and the BarcodePage modal each
 * message opens on a signed-in app. Send returns how many clients a message reached. The app
 * connects to the hub only after sign-in, so a test first repeats a send until it reaches someone.
 */
using System.Linq;
using System.Threading.Tasks;
using Wellevel.Lib.Helpers;
using Wellevel.Pages;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;
using Xunit;

namespace Wellevel.Tests
{
    public class HubTests
    {
        static async Task<int> SendUntilReached(string firmaGuid, string id, string name)
        {
            var reached = 0;
            // Up to 100 tries, 100 ms apart, which is about ten seconds for the app's hub
            // connection to come up. The delay is in the loop's step clause, so it is skipped once
            // a send reaches a client.
            for (var i = 0; i < 100 && reached == 0; i++, await Task.Delay(100)) reached = await Servers.Send(firmaGuid, id, name);
            return reached;
        }

        static Task<BarcodePage[]> BarcodePages(App app) => Ui.Run(() => app.MainPage.Navigation.ModalStack.OfType<BarcodePage>().ToArray());

        [Fact]
        public async Task CheckInOpensBarcodePageThatReplacesTheLastAndClosesItself()
        {
            using (Servers.StartHub())
            {
                var app = await Servers.SignIn(Servers.Customer, Servers.CustomerPassword);
                Assert.Equal(1, await SendUntilReached(Servers.CustomerFirm, "42", "Zeynep Kaya"));
                await Ui.Until(() => app.MainPage.Navigation.ModalStack.Count == 1);

                var page = (await BarcodePages(app)).Single();
                var labels = await Ui.Run(() => page.Descendants().OfType<Label>().Select(l => l.Text).ToArray());
                Assert.Equal(new[] { "Merhaba", "42" }, labels.Take(2));
                // The third label is a countdown, which must be between 1 and 5.
                Assert.InRange(int.Parse(labels[2]), 1, 5);
                var qr = await Ui.Run(() => page.Find<ZXingBarcodeImageView>());
                // The QR code joins the account's ApiGuid, the signed-in contact and the
                // checked-in name, with "@@@@@" between them.
                Assert.Equal(SettingsHelper.Current.ApiGuid + "@@@@@Ayşe Yılmaz@@@@@Zeynep Kaya", qr.BarcodeValue);

                await Task.Delay(2500);
                Assert.Equal(1, await Servers.Send(Servers.CustomerFirm, "43", "Okan Er"));
                // A second check-in replaces the first page, so exactly one BarcodePage is left.
                await Ui.Until(() => app.MainPage.Navigation.ModalStack.OfType<BarcodePage>().Any(p => p != page));
                var second = (await BarcodePages(app)).Single();
                Assert.EndsWith("@@@@@Okan Er", await Ui.Run(() => second.Find<ZXingBarcodeImageView>().BarcodeValue));

                // The first page's countdown ends meanwhile: the second one stays its own five seconds.
                await Task.Delay(4000);
                // 6.5 s after it opened, the first page's five seconds are over. The second page,
                // 4 s old, must still be the only one, so it keeps its own countdown.
                Assert.Same(second, (await BarcodePages(app)).SingleOrDefault());

                await Ui.Until(() => app.MainPage.Navigation.ModalStack.Count == 0, seconds: 8);
            }
        }

        [Fact]
        public async Task CheckInForAnotherFirmReachesNobody()
        {
            using (Servers.StartHub())
            {
                var app = await Servers.SignIn(Servers.Customer, Servers.CustomerPassword);
                Assert.Equal(1, await SendUntilReached(Servers.CustomerFirm, "1", "Bağlantı"));
                // A message for another firm's guid reaches no client.
                Assert.Equal(0, await Servers.Send(Servers.PersonnelFirm, "7", "Başka Firma"));
                await Ui.Until(() => app.MainPage.Navigation.ModalStack.Count == 0, seconds: 8);
            }
        }

        [Fact]
        public async Task HubThatCannotBeReachedShowsConnectionError()
        {
            // No hub is started here, so the connection fails and the app shows a "Bilgi" alert
            // with "İptal".
            await Servers.SignIn(Servers.Customer, Servers.CustomerPassword);
            await Ui.Until(() => Ui.Alerts.Any(a => a.Title == "Bilgi" && a.Cancel == "İptal"));
        }
    }
}
