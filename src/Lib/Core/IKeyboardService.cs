/*
 * Contract exposing parameterless Enabled and Disabled calls for keyboard handling.
 */
namespace Wellevel.Lib.Core
{
    public interface IKeyboardService
    {
        void Enabled();
        void Disabled();
    }
}
