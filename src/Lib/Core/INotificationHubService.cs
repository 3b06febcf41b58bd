/*
 * Contract with one parameterless call that updates notification tags.
 */
namespace Wellevel.Lib.Core
{
    public interface INotificationHubService
    {
        void UpdateTags();
    }
}
