/*
 * Checks the app's static helpers and the text that its models compute, such as badge storage,
 * encryption round trips, error messages, string and number formats, and relative publish times.
 * The string rules run after Ui.Start, since they depend on Turkish casing and number formats.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Wellevel.Lib.Core;
using Wellevel.Lib.Helpers;
using Wellevel.Models;
using Wellevel.Models.Cari;
using Xamarin.Forms;
using Xunit;

namespace Wellevel.Tests
{
    public class HelperTests
    {
        /// <summary>
        /// Holds a badge count in memory, so that once it is registered with DependencyService,
        /// BadgeHelper has an IBadge to store into.
        /// </summary>
        class Badge : IBadge
        {
            int count;
            public void SetBadge(int count) => this.count = count;
            public int GetBadge() => count;
        }

        [Fact]
        public void BadgeEncryptionAndExceptionHelpers()
        {
            BadgeHelper.SetBadge(4);
            // With no IBadge registered, setting a badge has no effect and reading one gives 0.
            Assert.Equal(0, BadgeHelper.GetBadge());
            DependencyService.Register<IBadge, Badge>();
            BadgeHelper.SetBadge(4);
            Assert.Equal(4, BadgeHelper.GetBadge());

            var secret = EncryptionHelper.Encrypt("42@@@@@Zeynep Kaya");
            Assert.NotEqual("42@@@@@Zeynep Kaya", secret);
            // Encrypt must change the text and Decrypt must give it back unchanged. Null encrypts
            // to an empty string.
            Assert.Equal("42@@@@@Zeynep Kaya", EncryptionHelper.Decrypt(secret));
            Assert.Equal("", EncryptionHelper.Encrypt(null));

            // A 401 text becomes an error with a Turkish retry message.
            Assert.Equal((true, "Hatalı giriş, lütfen tekrar deneyiniz"), (ExceptionHelper.Exception("401 (Unauthorized)").isError, ExceptionHelper.Exception("401 (Unauthorized)").message));
            // A cancelled task is not reported as an error.
            Assert.False(ExceptionHelper.Exception("A task was canceled.").isError);
            var unknown = ExceptionHelper.Exception("Disk dolu");
            // An unknown message is passed through as the code, with an empty message.
            Assert.Equal((true, "Disk dolu", ""), (unknown.isError, unknown.code, unknown.message));
        }

        [Fact]
        public async Task SharedHelperRules()
        {
            await Ui.Start();
            Assert.True("1234567890".IsVKN());
            // Changing only the last digit makes the number invalid, so that digit is checked
            // against the others. Wrong lengths and letters are refused too.
            Assert.False("1234567891".IsVKN());
            Assert.False("12345".IsVKN());
            Assert.False("12345abcde".IsVKN());

            // ToTitleCase trims, collapses repeated spaces and uses Turkish casing, so "ALİ"
            // becomes "Ali" and "IŞIK" becomes "Işık".
            Assert.Equal("Ali Veli Işık", "  ALİ   veli IŞIK ".ToTitleCase());
            // ToJson writes each entry as a pair in an array, and a null value becomes an empty
            // string.
            Assert.Equal("[[\"CARI\", \"C1\"],[\"CARIYETKILI\", \"\"]]", new Dictionary<string, object> { { "CARI", "C1" }, { "CARIYETKILI", null } }.ToJson());
            Assert.Equal(("000075", "56"), ("75".ToDecimalConverter(6), "1.234,56".ToDecimalConverter(2)));
            Assert.Equal((1234567, 0), ("1.234.567".ToNumberSeperator(), ((string)null).ToNumberSeperator()));
            Assert.Equal(("5", ""), ("a=1&b=5".ToJsonKeyValue("b"), "a=1".ToJsonKeyValue("c")));
            Assert.Equal(("00042", "123456"), ("42".ToCompleteZero(5), "123456".ToCompleteZero(5)));
            // A month number outside 1 to 12 gives an empty name.
            Assert.Equal(("Ocak", "Aralık", ""), (1.ToMonthName(), 12.ToMonthName(), 13.ToMonthName()));
            Assert.Equal(("€ {0}", "{0}"), (2.ToDovizFormat(), 9.ToDovizFormat()));
            Assert.True("ayse@musteri.example".IsValidMail());
            Assert.False("ayse musteri".IsValidMail());
            Assert.False("".IsValidMail());
            Assert.False(((string)null).IsValidMail());
        }

        [Fact]
        public async Task ModelsComputedTexts()
        {
            await Ui.Start();
            var now = DateTime.Now;
            string Published(DateTime at) => new BildirimListesiModel { yayin_tarihi = at }.yayin_tarihi_str;

            // The two short-interval checks run only after six minutes past midnight, so that now
            // minus 5 minutes 1 second still falls on the same day.
            if (now.TimeOfDay > TimeSpan.FromMinutes(6))
            {
                Assert.Matches("^[0-9]+ sn önce$", Published(now.AddSeconds(-30)));
                // Five minutes and one second is reported as "5 dk önce", so the partial minute is
                // dropped.
                Assert.Equal("5 dk önce", Published(now.AddMinutes(-5).AddSeconds(-1)));
            }
            Assert.Equal("Dün", Published(now.AddDays(-1)));
            Assert.Equal("3 gün önce", Published(now.AddDays(-3)));
            // Beyond the day-based texts, the date is shown in dd.MM.yyyy form.
            Assert.Equal(now.AddDays(-30).ToString("dd.MM.yyyy"), Published(now.AddDays(-30)));
            Assert.Equal(("#cccccc", "#fbbc05"), (new BildirimListesiModel { okundu = true }.durum_renk, new BildirimListesiModel().durum_renk));

            // The amount uses tr-TR grouping and decimals, followed by the currency.
            Assert.Equal("1.234,50 TL", new CariRisklerListesiModel { tutar = 1234.5, doviz = "TL" }.tutar_doviz);
        }
    }
}
