/*
 * Contract letting a modal form report a result text and value.
 */
namespace Wellevel.Lib.Core
{
    public interface IFormModal
    {
        void SetModalResult(string returnText, object returnValue);
    }
}
