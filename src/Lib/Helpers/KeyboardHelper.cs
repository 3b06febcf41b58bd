/*
 * Forwards keyboard enable and disable calls to the registered IKeyboardService; any exception,
 * including the null reference when none is registered, is swallowed, so a failure does not reach
 * the caller.
 */
using System;
using Wellevel.Lib.Core;
using Xamarin.Forms;

namespace Wellevel.Lib.Helpers
{
    public class KeyboardHelper
    {
        public static void Enabled()
        {
            try
            {
                DependencyService.Get<IKeyboardService>().Enabled();
            }
            catch (Exception)
            {

            }
        }

        public static void Disabled()
        {
            try
            {
                DependencyService.Get<IKeyboardService>().Disabled();
            }
            catch (Exception)
            {

            }
        }
    }
}
