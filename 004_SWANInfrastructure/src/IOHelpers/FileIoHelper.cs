/*
 * Writes and reads project text files in IOHelper.TextFileEncoding, UTF-8 without a byte-order
 * mark.
 */
using System.Collections.Generic;
using System.IO;

namespace SWAN.Infrastructure.IOHelpers
{
    public class FileIoHelper : IFileIoHelper
    {
        public void WriteTextFiles(string workingDirectory, IEnumerable<ITextFile> inputFiles)
        {
            foreach (var file in inputFiles)
            {
                // Each file lands in the absolute, '\'-terminated working directory as name plus
                // extension, e.g. VFSmod.ikw for IKW; an existing file is overwritten.
                File.WriteAllLines(
                    IOHelper.EnsureDirectorySeparator(workingDirectory) + file.FileNameWithoutExtension + file.FileExtension,
                    file.FileContents, IOHelper.TextFileEncoding);
            }
        }

        public IEnumerable<string> ReadAllLines(string filePath) => File.ReadAllLines(filePath, IOHelper.TextFileEncoding);
    }
}
