/*
 * Implements IZipArchiveHelper through an injected IFileService and IDirectoryHelper, so all
 * file-system access goes through those two dependencies. MoveFilesToZipArchive checks that the
 * working directory exists and forces a .zip extension on the archive name. It then lists the
 * matching files, writes each one into a newly created archive, and deletes the originals after
 * the archive is closed.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Collections.Generic;

namespace SWAN.Infrastructure.IOHelpers
{
    public class ZipArchiveHelper : IZipArchiveHelper
    {
        public const string ZipExtension = ".zip";
        private IFileService fileDataSource;
        private IDirectoryHelper directoryHelper;

        public ZipArchiveHelper(IFileService fileDataSource, IDirectoryHelper directoryHelper)
        {
            this.fileDataSource = fileDataSource;
            this.directoryHelper = directoryHelper;
        }

        public void MoveFilesToZipArchive(string workingDirectory, IEnumerable<string> filePatternsToZip, string archiveName)
        {
            if (!this.directoryHelper.Exists(workingDirectory))
            {
                throw new System.ArgumentException("The path " + workingDirectory + " does not exist.");
            }
            
            // The extension check is case-sensitive. For example, "results" becomes "results.zip",
            // and "results.ZIP" is also rewritten to "results.zip".
            if (!Path.HasExtension(archiveName) || Path.GetExtension(archiveName) != ZipExtension)
            {
                archiveName = Path.ChangeExtension(archiveName, ZipExtension);
            }
            
            // The files are listed once, before the archive is created, and the archive is left
            // out, so only the files zipped are deleted. A file that matches two patterns is zipped
            // twice.
            IEnumerable<string> filePathsToZip = filePatternsToZip.SelectMany(x => this.directoryHelper.GetFiles(workingDirectory, x))
                .Where(x => Path.GetFileName(x) != archiveName).ToList();

            string filePath = Path.Combine(workingDirectory, archiveName);
            // FileMode.Create truncates any existing archive of the same name.
            using (var fileStream = this.fileDataSource.Open(filePath, FileMode.Create))
            using (var archive = new ZipArchive(fileStream, ZipArchiveMode.Update))
            {
                foreach (var filePathToZip in filePathsToZip)
                {
                    this.CreateEntryFromFile(archive, filePathToZip);
                }
            }

            // This runs only after both using blocks have disposed the archive and stream. If
            // adding any entry throws, the exception skips this step and no originals are deleted.
            this.directoryHelper.DeleteFilesAndWait(filePathsToZip.ToArray());
        }

        /// <summary>
        /// Protected and virtual so a subclass can replace how entries are added. The entry name is
        /// the bare file name, so entries sit at the archive root.
        /// </summary>
        protected virtual void CreateEntryFromFile(ZipArchive archive, string filePath)
        {
            archive.CreateEntryFromFile(filePath, Path.GetFileName(filePath));
        }
    }
}
