/*
 * Starts a fresh app through Ui.Start, which clears saved settings first, and sends its start
 * event on the UI thread. It then checks App Center setup, the tr-TR culture, an empty LoginPage,
 * and exactly three button styles.
 */
using System.Linq;
using System.Threading.Tasks;
using Wellevel.Pages;
using Xamarin.Forms;
using Xunit;

namespace Wellevel.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task WithoutSavedSignInOpensEmptyLoginPageWithThemeStyles()
        {
            var app = await Ui.Start();
            await Ui.Run(app.SendStart);

            Assert.True(Microsoft.AppCenter.AppCenter.Configured);
            Assert.Equal("tr-TR", System.Globalization.CultureInfo.CurrentCulture.Name);

            var page = Assert.IsType<LoginPage>(app.MainPage);
            Assert.All(page.Descendants().OfType<Entry>(), e => Assert.True(string.IsNullOrEmpty(e.Text)));
            // The keys are sorted before comparing, so the dictionary's order doesn't matter, but
            // any extra or missing style fails.
            Assert.Equal(new[] { "FilterConfirmButton", "FilterResetButton", "LoginPageButton" }, app.Resources.Keys.OrderBy(k => k));
            Assert.All(app.Resources.Values, s => Assert.Equal(typeof(Button), ((Style)s).TargetType));
        }
    }
}
