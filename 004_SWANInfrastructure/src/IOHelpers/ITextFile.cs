/*
 * Describes one text file by name, extension and lines, as IFileIoHelper.WriteTextFiles consumes
 * it.
 */
using System.Collections.Generic;

namespace SWAN.Infrastructure.IOHelpers
{
    public interface ITextFile
    {
        string FileNameWithoutExtension { get; }
        string FileExtension { get; }
        IEnumerable<string> FileContents { get; }
    }
}
