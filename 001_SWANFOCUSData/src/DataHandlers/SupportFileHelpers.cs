/*
 * Recognises FOCUS support file types from the last three characters of a path, compared
 * case-insensitively with "m2t" or "p2t". Both public checks share one private extension reader.
 */
using System;
using SWAN.Infrastructure.Errors;

namespace SWAN.FOCUSData.DataHandlers;

internal static class SupportFileHelpers
{
    // Substance Info
    public const string SuffixStream = "_stream";
    public const string SuffixPond = "_pond";
    public const string SuffixDitch = "_ditch";
    public const string SuffixUndefined = "_undefined";
    
    public static bool IsFileExtensionM2T(string filepath)
    {
        return IsFileExtension(filepath, "m2t");
    }

    public static bool IsFileExtensionP2T(string filepath)
    {
        return IsFileExtension(filepath, "p2t");
    }
    
    private static bool IsFileExtension(string filepath, string fileExtension)
    {
        return GetFileExtension(filepath).ToLower().Equals(fileExtension);
    }

    private static string GetFileExtension(string filepath)
    {
        try
        {
            // Takes the last three characters with no dot check, so "run_p.M2T" gives "m2t". A
            // path shorter than three characters throws, and the error is rethrown as a
            // FOCUSException.
            return filepath[^3..].ToLower();
        }
        catch (Exception e)
        {
            throw new FOCUSException("Invalid file path: " + filepath, e);
        }
    }
}
