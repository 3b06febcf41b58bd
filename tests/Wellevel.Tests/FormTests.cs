/*
 * Builds the form cells and custom controls outside any page and drives them as a user would. Each
 * test then checks the text shown, the value read back and the events raised. Most tests start Ui
 * first, since cell text follows tr-TR rules: "." groups thousands and "i" upper-cases to "İ". The
 * percent test under en-US changes the culture on the running thread and puts it back in finally,
 * so later tests still run under the culture they began with.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Wellevel.Lib.Behaviors;
using Wellevel.Lib.Core;
using Wellevel.Lib.CustomCells;
using Wellevel.Lib.CustomControls;
using Wellevel.Lib.CustomLayoutControls;
using Xamarin.Forms;
using Xunit;

namespace Wellevel.Tests
{
    // The form parts as a page uses them: created, typed into, tapped, toggled, picked and pinched (tr-TR, as the app runs).
    public class FormTests
    {
        [Fact]
        public async Task NumberCellSeparatesThousandsAndRefusesTheTwelfthCharacter()
        {
            await Ui.Start();
            var cell = new FormNumberCell("adet");
            // The cell's input is the MyEntry inside its View, and typing is simulated by setting
            // Text directly.
            var entry = cell.View.Find<MyEntry>();
            var changed = new List<object>();
            cell.EntryChanged += (s, v) => changed.Add(v);

            entry.Text = "1234567";
            // "1234567" is shown as "1.234.567" with tr-TR grouping, while GetResult gives the
            // plain integer.
            Assert.Equal(("1.234.567", 1234567), (entry.Text, cell.GetResult()));
            // EntryChanged fires once, with the digits as typed and not the grouped text.
            Assert.Equal("1234567", changed.Single());

            entry.Text = "123456789";
            // "123.456.789" is already 11 characters. Appending "0" would make the 12th, so the
            // text stays as it was.
            entry.Text += "0";
            Assert.Equal("123.456.789", entry.Text);
            // The caption is the cell's name upper-cased.
            Assert.Equal("ADET", cell.View.Find<Label>().Text);

            entry.Text = null;
            // Clearing the entry shows "0" and gives 0, and a cell nobody has typed into also
            // gives 0.
            Assert.Equal(("0", 0), (entry.Text, cell.GetResult()));
            Assert.Equal(0, new FormNumberCell("adet").GetResult());
        }

        // A device whose own culture is not Turkish: the cells keep the Turkish form they are drawn in.
        [Fact]
        public async Task PercentCellReadsItsNumbersUnderAnotherCulture()
        {
            await Ui.Start();
            var culture = CultureInfo.CurrentCulture;
            // Under en-US, "." is the decimal point and "," groups thousands, the reverse of
            // tr-TR. So the expected "1.234" shows that the cells do not take the device culture.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            try
            {
                var cell = new FormPercentCell("iskonto");
                var entries = cell.View.Descendants().OfType<MyEntry>().ToArray();
                cell.SetResultPercent(12.5);
                cell.SetResultValue(1234.56);
                // The entries are percent whole part, percent fraction, value whole part and value
                // fraction. The percent fraction has six digits, so 12.5 becomes "12" and
                // "500000".
                Assert.Equal(new[] { "12", "500000", "1.234", "56" }, entries.Select(e => e.Text));
                Assert.Equal((12.5, 1234.56), (cell.GetResultPercent(), cell.GetResultValue()));
            }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public async Task PercentCellSetsReadsAndRaisesItsNumbers()
        {
            await Ui.Start();
            var cell = new FormPercentCell("iskonto");
            var entries = cell.View.Descendants().OfType<MyEntry>().ToArray();
            var percents = new List<object>();
            var values = new List<object>();
            cell.EntryPercentChanged += (s, v) => percents.Add(v);
            cell.EntryValueChanged += (s, v) => values.Add(v);

            cell.SetResultPercent(12.5);
            cell.SetResultValue(1234.56);
            Assert.Equal(new[] { "12", "500000", "1.234", "56" }, entries.Select(e => e.Text));
            Assert.Equal((12.5, 1234.56), (cell.GetResultPercent(), cell.GetResultValue()));
            // SetResultPercent itself raises EntryPercentChanged, with the double 12.5.
            Assert.Equal(12.5, percents.Last());

            entries[2].Text = "2500";
            // Typing "2500" into the value's whole part groups it as "2.500". The value event
            // combines it with the fraction kept from before, giving 2500.56.
            Assert.Equal(("2.500", 2500.56), (entries[2].Text, values.Last()));
            entries[3].Text = "7";
            // A single "7" in the value fraction is padded to "07" and read as hundredths, so the
            // value becomes 2500.07.
            Assert.Equal(("07", 2500.07), (entries[3].Text, values.Last()));
        }

        [Fact]
        public async Task SwitchMediaTitleAndLengthLimitedEntryDoTheirJobs()
        {
            await Ui.Start();
            var switchCell = new FormSwitchCell("aktif");
            var toggles = new List<bool>();
            switchCell.SwitchChanged += (s, v) => toggles.Add(v);
            switchCell.View.Find<Switch>().IsToggled = true;
            switchCell.SetResult(false);
            // A user toggle and SetResult both raise SwitchChanged, in the order they happened.
            Assert.Equal(new[] { true, false }, toggles);
            Assert.False(switchCell.GetResult());

            var media = new FormMedyaCell("resim", "ali VELİ", true);
            var clicks = 0;
            media.ButtonClick += (s, v) => clicks++;
            ((TapGestureRecognizer)media.View.GestureRecognizers.Single()).SendTapped(media.View);
            Assert.Equal(1, clicks);
            // Built with true as the third argument, the media cell upper-cases its caption with
            // Turkish rules ("resim" becomes "RESİM") and title-cases its text.
            Assert.Equal(new[] { "RESİM", "Ali Veli" }, media.View.Descendants().OfType<Label>().Select(l => l.Text));
            media.SetResult("foto.jpg");
            Assert.Equal("foto.jpg", media.ctrlLabel.Text);
            // Built without that argument, ctrlLabel keeps the text exactly as given.
            Assert.Equal("ali VELİ", new FormMedyaCell("resim", "ali VELİ").ctrlLabel.Text);

            Assert.Equal("Genel Bilgiler", new FormTitleCell("GENEL bilgiler").ctrlLabel.Text);

            var entry = new MyEntry();
            entry.Behaviors.Add(new EntryLengthValidatorBehavior { MaxLength = 5 });
            var typed = new List<object>();
            entry.EntryChanged += (s, v) => typed.Add(v);
            entry.Text = "12345";
            entry.Text = "123456";
            // With MaxLength 5, the six-character text is refused and the text stays "12345".
            // EntryChanged fired only for the accepted value.
            Assert.Equal(("12345", "12345"), (entry.Text, typed.Single()));
            entry.Text = null;
            // A null Text raises EntryChanged with an empty string, not null.
            Assert.Equal("", typed.Last());
        }

        /// <summary>
        /// Captures console output. Each line is marked " (busy)" if Busy is true at the moment it
        /// is written, which records the indicator's state during the call, not after it.
        /// </summary>
        class Screen : StringWriter
        {
            public Func<bool> Busy;
            public override void WriteLine(string value) => base.WriteLine(value + (Busy() ? " (busy)" : ""));
        }

        [Fact]
        public async Task PhoneCellDialsWhileTheLayoutIsBusy()
        {
            await Ui.Start();
            var layout = new MyLayout(new ContentPage(), "background.png");
            var busy = layout.Find<ActivityIndicator>();
            var cell = new FormPhoneCell(layout, "telefon", "02125550000");
            string Tap()
            {
                var console = Console.Out;
                // The layout counts as busy only while its ActivityIndicator is both running and
                // visible.
                var screen = new Screen { Busy = () => busy.IsRunning && busy.IsVisible };
                Console.SetOut(screen);
                // Console.Out is put back in finally so that a failing tap cannot leave the test
                // runner's console redirected.
                try { ((TapGestureRecognizer)cell.ctrlPhone.GestureRecognizers.Single()).SendTapped(cell.ctrlPhone); }
                finally { Console.SetOut(console); }
                return screen.ToString().Trim();
            }

            // Dialing writes "Aranıyor: <number>" while the indicator is on, and it is off again
            // once the tap returns.
            Assert.Equal("Aranıyor: 02125550000 (busy)", Tap());
            Assert.False(busy.IsRunning || busy.IsVisible);

            cell.SetResult("02125551111", "02125551111");
            // SetResult changes the number that a later tap dials.
            Assert.Equal("Aranıyor: 02125551111 (busy)", Tap());
        }

        [Fact]
        public async Task YearMonthControlListsSelectsAndRaises()
        {
            await Ui.Start();
            var now = DateTime.Now;
            var control = new ComboBoxYearMonthControl("dönem");
            var years = (MyPicker)control.Children[1];
            var months = (MyPicker)control.Children[2];
            var changes = new List<(int, string, object)>();
            control.ComboBoxChanged += (s, index, value, data) => changes.Add((index, value, data));

            control.LoadComboBox(now.Year - 2, now.Year);
            // Years are listed from newest to oldest, so index 1 is the year before the current
            // one.
            Assert.Equal(new[] { now.Year, now.Year - 1, now.Year - 2 }.Select(y => y.ToString()), years.Items);
            Assert.Equal(12, months.Items.Count);
            // After loading, the control selects the current year and month.
            Assert.Equal((now.Year, now.Month), (control.GetYear(), control.GetMonth()));

            // The month is 3, or 4 when the current month is March, so SetResult always picks a
            // month other than the selected one and a change really happens.
            control.SetResult(now.Year - 1, now.Month == 3 ? 4 : 3);
            Assert.Equal((now.Year - 1, now.Month == 3 ? 4 : 3), (control.GetYear(), control.GetMonth()));
            // ComboBoxChanged passes the index, the text shown and the year as an int.
            Assert.Contains((1, (now.Year - 1).ToString(), (object)(now.Year - 1)), changes);
        }

        [Fact]
        public void BadgeButtonAndGestureFrameDoTheirJobs()
        {
            var icon = ImageSource.FromFile("menu.png");
            var selected = ImageSource.FromFile("menu-secili.png");
            var button = new MyBadgeButton(icon);
            var imageButton = button.Find<ImageButton>();
            var label = button.Find<Label>();
            var box = button.Find<BoxView>();

            button.SetBadge(3);
            // A count of 3 shows the label and its box.
            Assert.Equal(("3", true, true), (label.Text, label.IsVisible, box.IsVisible));
            button.SetBadge(0);
            // A count of 0 hides both, though the label text becomes "0".
            Assert.Equal(("0", false, false), (label.Text, label.IsVisible, box.IsVisible));

            var clicks = 0;
            button.Clicked += (s, v) => clicks++;
            // Clicking the inner ImageButton raises the badge button's own Clicked event.
            imageButton.SendClicked();
            Assert.Equal(1, clicks);

            button.SetSelectedIcon(selected);
            button.SetSelected(true);
            // SetSelected swaps the ImageButton's Source between the selected icon and the icon
            // the button was made with, the very same instances.
            Assert.Same(selected, imageButton.Source);
            button.SetSelected(false);
            Assert.Same(icon, imageButton.Source);

            var frame = new MyGestureFrame();
            frame.SetBackground(ColorType.Mavi3);
            // Mavi3 sets the gradient's start and end colours.
            Assert.Equal((Color.FromHex("209cff"), Color.FromHex("#68e0cf")), (frame.StartColor, frame.EndColor));
            var swipes = new List<string>();
            frame.SwipeLeft += (s, e) => swipes.Add("left");
            frame.SwipeDown += (s, e) => swipes.Add("down");
            frame.OnSwipeLeft();
            frame.OnSwipeTop();
            frame.OnSwipeDown();
            // OnSwipeTop has no handler, so only "left" and "down" are recorded, in call order.
            Assert.Equal(new[] { "left", "down" }, swipes);
        }

        [Fact]
        public void PinchZoomsFromTheCurrentScaleWithClampedTranslation()
        {
            var content = new Image();
            var container = new PinchToZoomContainer { Content = content };
            // Both the container and the content are laid out at 200 by 100, the size the
            // translation below is worked from.
            container.Layout(new Rectangle(0, 0, 200, 100));
            content.Layout(new Rectangle(0, 0, 200, 100));
            var pinch = (PinchGestureRecognizer)container.GestureRecognizers.Single();
            void Pinch(GestureStatus status, double scale, double x, double y) => pinch.SendPinch(container, new PinchGestureUpdatedEventArgs(status, scale, new Point(x, y)));

            Pinch(GestureStatus.Started, 1, 0.5, 0.5);
            Pinch(GestureStatus.Running, 1.5, 0.5, 0.5);
            Pinch(GestureStatus.Completed, 1, 0.5, 0.5);
            // With a pinch centred at 0.5, 0.5 and a scale of 1.5, the translation matches 200 ×
            // (1.5 − 1) × 0.5 = 50 and 100 × 0.5 × 0.5 = 25, both negative. Completed keeps the
            // result.
            Assert.Equal((1.5, -50, -25), (content.Scale, content.TranslationX, content.TranslationY));

            Pinch(GestureStatus.Started, 1, 2, 2);
            Pinch(GestureStatus.Running, 1.5, 2, 2);
            // The second pinch multiplies the kept scale: 1.5 × 1.5 = 2.25. Its centre at 2, 2
            // lies outside the content, so the translation is held at the full overflow: 200 ×
            // 1.25 = 250 and 100 × 1.25 = 125.
            Assert.Equal((2.25, -250, -125), (content.Scale, content.TranslationX, content.TranslationY));
        }
    }
}
