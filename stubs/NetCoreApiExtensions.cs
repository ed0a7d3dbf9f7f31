// Stand-in for string and Enum overloads of .NET Core that net48 lacks (string.Split(char,
// StringSplitOptions), string.StartsWith(char), string.Join(char, ...), Enum.Parse<T>(string, bool)),
// supplied as C# 14 extension members so the call sites stay as written.
using System.Collections.Generic;

namespace System
{
    internal static class NetCoreApiExtensions
    {
        extension(string text)
        {
            public string[] Split(char separator, StringSplitOptions options) => text.Split([separator], options);

            public bool StartsWith(char value) => text.Length > 0 && text[0] == value;

            public static string Join<T>(char separator, IEnumerable<T> values) => string.Join(separator.ToString(), values);
        }

        extension(Enum)
        {
            public static T Parse<T>(string value, bool ignoreCase) where T : struct => (T)Enum.Parse(typeof(T), value, ignoreCase);
        }
    }
}
