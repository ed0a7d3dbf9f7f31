/*
 * Wraps Directory and File calls behind IDirectoryHelper; deleting blocks until each given file is
 * gone.
 */
using System.IO;
using System.Linq;
using System.Threading;

namespace SWAN.Infrastructure.IOHelpers
{
    public class DirectoryHelper : IDirectoryHelper
    {
        public bool Exists(string path) => Directory.Exists(path);

        public string[] GetFiles(string path, string searchPattern) => Directory.GetFiles(path, searchPattern);

        public void DeleteFilesAndWait(string[] filePaths)
        {
            foreach (var filePath in filePaths)
            {
                File.Delete(filePath);
            }

            // Polls every 10 ms and returns only once none of the paths exists any more.
            while (filePaths.Any(File.Exists))
            {
                Thread.Sleep(10);
            }
        }
    }
}
