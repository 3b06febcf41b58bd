extern alias server;
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Wellevel.Pages;
using Xamarin.Forms;

namespace Wellevel.Tests
{
    // The server stand-in, in this process, at the app's own addresses (the hosts lines point them here).
    static class Servers
    {
        /// <summary>
        /// The API on port 80 starts once per process and is shared by every test.
        /// </summary>
        static readonly Lazy<server::PanelServer.ApiServer> api = new Lazy<server::PanelServer.ApiServer>(() => StartApi(80));

        public const string Customer = "ayse@musteri.example", CustomerPassword = "Musteri.123", CustomerFirm = "a4c0e7b2-3f5d-4e8a-b1c9-7d2e6f0a8b31";
        public const string Personnel = "mehmet@firma.example", PersonnelPassword = "Personel.456", PersonnelFirm = "e9d8c7b6-a5f4-4e3d-8c2b-1a0f9e8d7c55";

        // The panel API on a port: 80 for the app's own address, another as a barcode or the settings may name.
        public static server::PanelServer.ApiServer StartApi(int port)
        {
            // The data is served from panel.json beside the test binaries.
            var started = new server::PanelServer.ApiServer(Path.Combine(AppContext.BaseDirectory, "panel.json"), port);
            started.Start();
            return started;
        }

        /// <summary>
        /// The caller disposes the returned hub to stop it.
        /// </summary>
        public static IDisposable StartHub()
        {
            var hub = new server::PanelServer.HubServer();
            hub.Start();
            return hub;
        }

        // A fresh app on its LoginPage, with the panel API running.
        public static async Task<App> FreshApp()
        {
            // Forces the shared API to start before the app tries to reach it.
            _ = api.Value;
            return await Ui.Start();
        }

        // Signs in as the user would: mail and password typed, BAĞLAN tapped, up to the Dashboard.
        public static async Task<App> SignIn(string mail, string password)
        {
            var app = await FreshApp();
            await Ui.Run(() =>
            {
                app.MainPage.Entry("Mail Adresiniz").Text = mail;
                app.MainPage.Entry("Şifreniz").Text = password;
                app.MainPage.Button("BAĞLAN").SendClicked();
            });
            // Returns only once the Dashboard shows, so a refused sign-in never comes back as a
            // signed-in app.
            await Ui.Until(() => app.MainPage is Dashboard);
            return app;
        }

        // Plays the portal's side: gives how many open connections the message reached.
        public static async Task<int> Send(string firmaGuid, string id, string name)
        {
            using (var client = new HttpClient())
            {
                var body = new JObject { ["firma_guid"] = firmaGuid, ["id"] = id, ["name"] = name }.ToString();
                var reply = await client.PostAsync("http://portal.example:8089/send", new StringContent(body, Encoding.UTF8, "application/json"));
                // The reply's "reached" count is 0 when no open connection belongs to that firm.
                return (int)JObject.Parse(await reply.Content.ReadAsStringAsync())["reached"];
            }
        }
    }
}
