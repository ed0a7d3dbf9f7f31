using System.IO;

namespace SWAN.Infrastructure.IOHelpers
{
    // These methods largely replicate the static methods of the .NET Framework Directory class, but do so using only the 
    // .NET Standard Platform. This is (nearly) identical to the Directory class shipped with the .NET Core Runtime.
    // Backing it with a directory class sourced directly from the .NET Core Repository will provide a path for continued.
    // development of FOCUS with .NET Core. However, before moving to .NET Core using this directory class, we will want
    // to audit the file helper classes and ensure that their methods participate in the asynchrony model for IO.
    public interface IDirectoryHelper
    {
        bool Exists(string path);
        string[] GetFiles(string path, string searchPattern);
        /// <summary>
        /// Implementations return only after the files have been removed, so callers can rely on
        /// the files being gone once it returns.
        /// </summary>
        void DeleteFilesAndWait(string[] filePaths);
    }
}
