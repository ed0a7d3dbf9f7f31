/*
 * Adds a Contains overload for strings that takes a StringComparison, built on IndexOf.
 */
using System;

namespace SWAN.Infrastructure.Extensions
{
    public static class StringExtensions
    {
        public static bool Contains(this string source, string value, StringComparison comparisonType)
        {
            // An empty value gives index 0, so the result is true.
            return source.IndexOf(value, comparisonType) >= 0;
        }
    }
}
