/*
 * Sets and reads a count through the IBadge implementation that Xamarin.Forms DependencyService
 * resolves, swallowing any exception: a failed set does nothing and a failed read returns 0.
 */
using System;
using Wellevel.Lib.Core;
using Xamarin.Forms;

namespace Wellevel.Lib.Helpers
{
    public class BadgeHelper
    {
        public static void SetBadge(int count)
        {
            try
            {
                DependencyService.Get<IBadge>().SetBadge(count);
            }
            catch (Exception)
            {
               
            }
        }

        public static int GetBadge()
        {
            try
            {
                return DependencyService.Get<IBadge>().GetBadge();
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
