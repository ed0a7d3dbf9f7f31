/*
 * Contract for checking that each of a set of file paths is accessible.
 */
using System.Collections.Generic;

namespace SWAN.Infrastructure.IOHelpers
{
    public interface IFileAccessibilityChecker
    {
        void CheckFilesAreAccessible(IEnumerable<string> filePaths);
    }
}
