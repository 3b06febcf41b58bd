/*
 * Asynchronously saves a stream under a file name, returning a string.
 */
using System.IO;
using System.Threading.Tasks;

namespace Wellevel.Lib.Core
{
    public interface ILocalFileProvider
    {
        Task<string> SaveFileToDisk(Stream stream, string fileName);
    }
}
