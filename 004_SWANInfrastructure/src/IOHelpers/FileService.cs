/*
 * Passes each call straight to FileStream or File behind IFileService; text reads and writes use
 * IOHelper.TextFileEncoding.
 */
using System.Collections.Generic;
using System.IO;

namespace SWAN.Infrastructure.IOHelpers
{
    public class FileService : IFileService
    {
        /// <summary>
        /// The caller owns the returned stream and must dispose it; with only a mode, FileStream
        /// opens read/write, or write-only for Append.
        /// </summary>
        public Stream Open(string path, FileMode mode) => new FileStream(path, mode);

        public Stream Open(string path, FileMode mode, FileAccess access) => new FileStream(path, mode, access);

        public void WriteAllLines(string path, IEnumerable<string> contents) =>
            File.WriteAllLines(path, contents, IOHelper.TextFileEncoding);

        public IEnumerable<string> ReadAllLines(string path) => File.ReadAllLines(path, IOHelper.TextFileEncoding);

        public bool Exists(string path) => File.Exists(path);

        /// <summary>
        /// Without overwrite, an existing destination makes File.Copy throw IOException.
        /// </summary>
        public void Copy(string sourceFilePath, string destinationFilePath, bool overwrite) =>
            File.Copy(sourceFilePath, destinationFilePath, overwrite);

        public void Delete(string filePath) => File.Delete(filePath);
    }
}
