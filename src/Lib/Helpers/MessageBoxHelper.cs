/*
 * Shows alerts on the current main page from any thread by posting to the UI thread. Show returns
 * before the alert appears and ignores its answer. Confirm hands back a task that completes with
 * true for Evet and false for Hayır once the alert is answered. Titles come from the TitleType,
 * and any unlisted value shows as Bilgi.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Wellevel.Lib.Helpers
{
    public class MessageBoxHelper
    {
        public static void Show(TitleType titleType, string message)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage.DisplayAlert(GetTitle(titleType), message, "Tamam");
            });
        }

        public static Task<bool> Confirm(string message)
        {
            var result = new TaskCompletionSource<bool>();
            Device.BeginInvokeOnMainThread(async () =>
            {
                result.SetResult(await Application.Current.MainPage.DisplayAlert(GetTitle(TitleType.Confirm), message, "Evet", "Hayır"));
            });
            return result.Task;
        }

        private static string GetTitle(TitleType titleType)
        {
            switch (titleType)
            {
                case TitleType.Warning: return "Uyarı";
                case TitleType.Error: return "Hata";
                case TitleType.Confirm: return "Onay";
                default: return "Bilgi";
            }
        }
    }
}
