/*
 * Contract for setting and reading an integer badge count.
 */
namespace Wellevel.Lib.Core
{
    public interface IBadge
    {
        void SetBadge(int count);
        int GetBadge();
    }
}
