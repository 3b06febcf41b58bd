/*
 * Clamp keeps a double within min and max, inclusive; for example, 5.0.Clamp(0, 3) returns 3.
 */
using System;
using Xamarin.Forms;

namespace Wellevel.Lib.Core
{
    public static class PinchGesture
    {
        public static double Clamp(this double self, double min, double max)
        {
            return Math.Min(max, Math.Max(self, min));
        }
    }
}
