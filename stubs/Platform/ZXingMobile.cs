// Stand-in for ZXing.Net.Mobile (not served here): the Forms QR view holds its values (no drawing), and
// the camera scanner waits for the code that the host puts in front of it. The real ZXing.Net supplies
// the formats, options and results.
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingBarcodeImageView : View
    {
        public BarcodeFormat BarcodeFormat { get; set; }
        public Common.EncodingOptions BarcodeOptions { get; set; }
        public string BarcodeValue { get; set; }
    }
}

namespace ZXing.Mobile
{
    public class MobileBarcodeScanner
    {
        static TaskCompletionSource<Result> scanning;

        // The camera sees this code; null: the user backs out. False when no scan is waiting.
        public static bool Present(string code)
        {
            var scan = scanning;
            return scan != null && scan.TrySetResult(code == null ? null : new Result(code, null, null, BarcodeFormat.QR_CODE));
        }

        public Task<Result> Scan()
        {
            scanning = new TaskCompletionSource<Result>(TaskCreationOptions.RunContinuationsAsynchronously);
            return scanning.Task;
        }

        public void AutoFocus() { }
    }
}
