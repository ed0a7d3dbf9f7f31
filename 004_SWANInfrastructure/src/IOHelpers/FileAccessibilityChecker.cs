/*
 * Checks paths before use, in order: each must exist and open for reading, or a FOCUSException
 * naming the first failing file stops the check.
 */
using System.Collections.Generic;
using System.IO;
using SWAN.Infrastructure.Errors;

namespace SWAN.Infrastructure.IOHelpers
{
    public class FileAccessibilityChecker : IFileAccessibilityChecker
    {
        public void CheckFilesAreAccessible(IEnumerable<string> filePaths)
        {
            foreach (var filePath in filePaths)
            {
                if (!File.Exists(filePath))
                {
                    throw new FOCUSException($"The file {filePath} does not exist.");
                }

                try
                {
                    // The stream is opened and closed at once; FileShare.Read makes it fail with
                    // IOException while another handle has the file open for writing.
                    using (new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                    }
                }
                catch (IOException e)
                {
                    // The IOException is kept as the inner exception.
                    throw new FOCUSException($"The file {filePath} cannot be accessed.", e);
                }
            }
        }
    }
}
