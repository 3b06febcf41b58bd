/*
 * A Frame that holds two gradient colors and a ColorPosition, and exposes four swipe events. Code
 * here neither detects gestures nor draws anything. The public OnSwipe methods let other code
 * raise the matching event, and SetBackground fills StartColor and EndColor from a named
 * ColorType. Whatever reads these properties decides how the gradient looks.
 */
using System;

using Xamarin.Forms;


namespace Wellevel.Lib.CustomControls
{
    public class MyGestureFrame : Frame
    {        
        /// <summary>
        /// Plain auto-properties with no change notification. Setting them, directly or through
        /// SetBackground, does not trigger a redraw by itself.
        /// </summary>
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public ColorPosition ColorPosition { get; set; }

        public event EventHandler SwipeDown;
        public event EventHandler SwipeTop;
        public event EventHandler SwipeLeft;
        public event EventHandler SwipeRight;

        /// <summary>
        /// Raises the event with this frame as sender and null args, so handlers must not read
        /// anything from the EventArgs. With no subscribers the call does nothing. The other three
        /// raisers follow the same pattern.
        /// </summary>
        public void OnSwipeDown()
        {
            if (this.SwipeDown != null)
                this.SwipeDown.Invoke(this, null);
        }
               
        public void OnSwipeTop()
        {
            if (this.SwipeTop != null)
                this.SwipeTop.Invoke(this, null);
        }

        public void OnSwipeLeft()
        {
            if (this.SwipeLeft != null)
                this.SwipeLeft.Invoke(this, null);
        }

        public void OnSwipeRight()
        {
            if (this.SwipeRight != null)
                this.SwipeRight.Invoke(this, null);
        }

        /// <summary>
        /// Sets only StartColor and EndColor. ColorPosition is left unchanged. There is no default
        /// case, so a ColorType not listed leaves the previous colors in place. White1 uses the
        /// same hex for both ends, giving a solid color.
        /// </summary>
        public void SetBackground(ColorType colorType)
        {
            switch (colorType)
            {
                case ColorType.White1: this.StartColor = Color.FromHex("ffffff"); this.EndColor = Color.FromHex("ffffff"); break;

                // Mor1, Mor4 and Mor6 share one pair, as do Mavi1 and Mavi6, and Kirmizi1 and
                // Kirmizi3. Changing one of these does not change its twin.
                case ColorType.Mor1: this.StartColor = Color.FromHex("c355ba"); this.EndColor = Color.FromHex("788af6"); break;
                case ColorType.Mor2: this.StartColor = Color.FromHex("9795f0"); this.EndColor = Color.FromHex("fbc8d4"); break;
                case ColorType.Mor3: this.StartColor = Color.FromHex("836df0"); this.EndColor = Color.FromHex("b1aff0"); break;
                case ColorType.Mor4: this.StartColor = Color.FromHex("c355ba"); this.EndColor = Color.FromHex("788af6"); break;
                case ColorType.Mor5: this.StartColor = Color.FromHex("8875ff"); this.EndColor = Color.FromHex("ff7ed6"); break;
                case ColorType.Mor6: this.StartColor = Color.FromHex("c355ba"); this.EndColor = Color.FromHex("788af6"); break;

                case ColorType.Mavi1: this.StartColor = Color.FromHex("66a6ff"); this.EndColor = Color.FromHex("63e7fe"); break;
                case ColorType.Mavi2: this.StartColor = Color.FromHex("a1c4fd"); this.EndColor = Color.FromHex("c2e9fb"); break;
                case ColorType.Mavi3: this.StartColor = Color.FromHex("209cff"); this.EndColor = Color.FromHex("68e0cf"); break;
                case ColorType.Mavi4: this.StartColor = Color.FromHex("46aef7"); this.EndColor = Color.FromHex("16d9e3"); break;
                case ColorType.Mavi5: this.StartColor = Color.FromHex("5557c3"); this.EndColor = Color.FromHex("78b4ff"); break;
                case ColorType.Mavi6: this.StartColor = Color.FromHex("66a6ff"); this.EndColor = Color.FromHex("63e7fe"); break;

                case ColorType.Kirmizi1: this.StartColor = Color.FromHex("ff758c"); this.EndColor = Color.FromHex("ff7eb3"); break;
                case ColorType.Kirmizi2: this.StartColor = Color.FromHex("f794a4"); this.EndColor = Color.FromHex("fdd6bd"); break;
                case ColorType.Kirmizi3: this.StartColor = Color.FromHex("ff758c"); this.EndColor = Color.FromHex("ff7eb3"); break;
                case ColorType.Kirmizi4: this.StartColor = Color.FromHex("ff869a"); this.EndColor = Color.FromHex("ffcdac"); break;

                case ColorType.Yesil1: this.StartColor = Color.FromHex("00cdac"); this.EndColor = Color.FromHex("8ddad5"); break;
                case ColorType.Yesil2: this.StartColor = Color.FromHex("00b0ea"); this.EndColor = Color.FromHex("37dfc7"); break;
                case ColorType.Yesil3: this.StartColor = Color.FromHex("00c0c1"); this.EndColor = Color.FromHex("59e6dc"); break;

                case ColorType.Gri1: this.StartColor = Color.FromHex("728691"); this.EndColor = Color.FromHex("535e70"); break;
            }
        }
    }
}
