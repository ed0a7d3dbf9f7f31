using System.Globalization;
using System.IO;
using System.Text;

namespace SWAN.Infrastructure.IOHelpers
{
    /// <summary>
    /// The culture, encoding and path form used for every project file.
    /// </summary>
    public static class IOHelper
    {
        public static readonly CultureInfo IOCulture = CultureInfo.InvariantCulture;

        public static readonly Encoding TextFileEncoding = new UTF8Encoding(false);

        /// <summary>
        /// Returns the path, made absolute, with '\' separators, ending in '\'.
        /// </summary>
        public static string EnsureDirectorySeparator(string path)
        {
            path = Path.GetFullPath(path).Replace('/', '\\');
            return path.EndsWith("\\") ? path : path + "\\";
        }
    }
}
