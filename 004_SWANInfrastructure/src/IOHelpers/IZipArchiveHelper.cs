/*
 * Contract for moving the files that match name patterns in a directory into a named archive.
 */
namespace SWAN.Infrastructure.IOHelpers
{
    using System.Collections.Generic;

    public interface IZipArchiveHelper
    {      
        void MoveFilesToZipArchive(string workingDirectory, IEnumerable<string> filePatternsToZip, string archiveName);
    }
}
