/*
 * Contract that prints a document identified by a file path.
 */
namespace Wellevel.Lib.Core
{
    public interface IPrintService
    {
        void Print(string filePath);
    }
}
