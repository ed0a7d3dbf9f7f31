/*
 * Contract for writing text files into a working directory and reading a file's lines.
 */
using System.Collections.Generic;

namespace SWAN.Infrastructure.IOHelpers
{
    public interface IFileIoHelper
    {
        void WriteTextFiles(string workingDirectory, IEnumerable<ITextFile> inputFiles);

        IEnumerable<string> ReadAllLines(string filePath);
    }
}
