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
            await Ui.Reset();
            var app = await Ui.Run(() => new App());

            var page = Assert.IsType<LoginPage>(app.MainPage);
            Assert.All(page.Descendants().OfType<Entry>(), e => Assert.True(string.IsNullOrEmpty(e.Text)));
            Assert.Equal(new[] { "FilterConfirmButton", "FilterResetButton", "LoginPageButton" }, app.Resources.Keys.OrderBy(k => k));
            Assert.All(app.Resources.Values, s => Assert.Equal(typeof(Button), ((Style)s).TargetType));
        }
    }
}
