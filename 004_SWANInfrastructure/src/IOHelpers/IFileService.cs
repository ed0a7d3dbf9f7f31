using System.Collections.Generic;
using System.IO;

namespace SWAN.Infrastructure.IOHelpers
{
    // While the .NET Framework Directory class will remain accessible in .NET Core, the File class is no longer
    // shipped with the .NET Core runtime. .NET Core provides a FileStream class which can open a file using a set of
    // constructors. This FileService will encapsulate those constructors into a series of static methods that more
    // closely mimic the .NET Framework File class. An internal constructor will provide the ability to mock out this
    // service for the purpose of unit testing; during integration testing the static method will direct the constructor
    // to interface with the file system.
    public interface IFileService
    {
        /// <summary>
        /// The caller owns the returned stream and must dispose it.
        /// </summary>
        Stream Open(string path, FileMode mode);
        Stream Open(string path, FileMode mode, FileAccess access);
        void WriteAllLines(string path, IEnumerable<string> contents);
        IEnumerable<string> ReadAllLines(string path);
        bool Exists(string path);
        /// <summary>
        /// The overwrite flag controls whether an existing destination file is replaced.
        /// </summary>
        void Copy(string sourceFilePath, string destinationFilePath, bool overwrite);
        void Delete(string filePath);
    }
}
