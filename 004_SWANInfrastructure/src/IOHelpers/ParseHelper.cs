/*
 * Reads a line-based parameter file from a TextReader, one expected parameter at a time.
 * GetNextParameterLine skips blank lines and comment lines, and each Get*ParameterValue method
 * checks that the next such line starts with the expected name, then parses the rest of the line
 * as the value. Every failure becomes a FOCUSException that names the parameter, so callers can
 * show it to the user. Each call advances the shared reader, so parameters must be requested in
 * the order they appear in the file. GetNullableDoubleParameterValue is the only reader here that
 * rewinds the stream when the parameter is missing, which lets an optional parameter be absent.
 * Each method except GetEnumParameterValue locks on the ParseHelper type; GetEnumParameterValue is
 * covered by the lock inside GetStringParameterValue.
 */
using System;
using System.Globalization;
using System.IO;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.Lookups;

namespace SWAN.Infrastructure.IOHelpers
{
    public static class ParseHelper
    {
        /// <summary>
        /// The exact text written for true and false. On reading they are compared in lower case,
        /// so "YES" or "no" are accepted as well.
        /// </summary>
        private const string BoolYes = "Yes";
        private const string BoolNo = "No";

        /// <summary>
        /// Only validates. It throws a FOCUSException naming the parameter if testValue does not
        /// parse as a float under parseCulture, and the parsed value is discarded.
        /// </summary>
        public static void TestForSingle(string testValue, string parameterName, CultureInfo parseCulture)
        {
            // The Get*ParameterValue methods call these Test methods while already holding this
            // lock. Monitor locks are reentrant, so the nested lock on the same type object does
            // not block.
            lock (typeof (ParseHelper))
            {
                try
                {
                    // Always parse as float
                    float.Parse(testValue, NumberStyles.Float, parseCulture);
                }
                catch
                {
                    // Every parse failure, including null input and bad format, collapses into
                    // this one message, and the original exception is not attached as an inner
                    // exception.
                    throw new FOCUSException(parameterName + " must be a valid number");
                }
            }
        }

        /// <summary>
        /// Same check as TestForSingle, but for double. NumberStyles.Float allows a sign, a decimal
        /// point and an exponent; it does not allow thousands separators, so "1,000" fails under
        /// the invariant culture.
        /// </summary>
        public static void TestForDouble(string testValue, string parameterName, CultureInfo parseCulture)
        {
            lock (typeof (ParseHelper))
            {
                try
                {
                    // Always parse as double
                    double.Parse(testValue, NumberStyles.Float, parseCulture);
                }
                catch
                {
                    throw new FOCUSException(parameterName + " must be a valid number");
                }
            }
        }

        /// <summary>
        /// NumberStyles.Integer allows surrounding whitespace and a leading sign only. For example,
        /// "3.0" fails for lack of a decimal-point style, and "2147483648" fails because it
        /// overflows int; both produce the same message.
        /// </summary>
        public static void TestForInteger(string testValue, string parameterName, CultureInfo parseCulture)
        {
            lock (typeof (ParseHelper))
            {
                try
                {
                    // Always parse as integer
                    int.Parse(testValue, NumberStyles.Integer, parseCulture);
                }
                catch
                {
                    throw new FOCUSException(parameterName + " must be a valid integer");
                }
            }
        }

        /// <summary>
        /// The inverse of GetBoolFromYesNo, so a written value reads back unchanged.
        /// </summary>
        public static string GetYesNoFromBool(bool flag)
        {
            lock (typeof (ParseHelper))
            {
                return flag ? BoolYes : BoolNo;
            }
        }

        public static bool GetBoolFromYesNo(string text)
        {
            lock (typeof (ParseHelper))
            {
                // Both sides are lowercased with the current culture before comparing. A null text
                // throws NullReferenceException here rather than a FOCUSException.
                if (text.ToLower() == BoolYes.ToLower())
                    return true;
                if (text.ToLower() == BoolNo.ToLower())
                    return false;

                // Any other text, including an empty string, is rejected.
                throw new FOCUSException("Invalid boolean value: '" + text + "' - expected 'Yes' or 'No'");
            }
        }

        /// <summary>
        /// Example: with expected name "Width" and the line "  Width  2.5 ", trimming gives "Width
        /// 2.5". Cutting off the 5 name characters leaves "  2.5", which trims to "2.5" and returns
        /// 2.5f. The name match is a prefix test, so a line "WidthMax 3" also matches "Width"; its
        /// remainder "Max 3" then fails the number check.
        /// </summary>
        public static float GetSingleParameterValue(TextReader tr, string expectedParameterName)
        {
            lock (typeof (ParseHelper))
            {
                // Every path either assigns this value or throws, so the initial 0 is never
                // returned.
                var returnValue = 0.0F;

                var trimmedExpectedParameterName = expectedParameterName.Trim();

                // The line is consumed even when it turns out not to match, so a failed call
                // leaves the reader past that line.
                var nextParameterLine = GetNextParameterLine(tr);

                if (nextParameterLine != null)
                {
                    nextParameterLine = nextParameterLine.Trim();

                    if (nextParameterLine.StartsWith(trimmedExpectedParameterName))
                    {
                        var parameterString =
                            nextParameterLine.Substring(trimmedExpectedParameterName.Length).Trim();

                        // Validating first turns any parse error into a FOCUSException that names
                        // the parameter. Values are always read with the invariant culture, so the
                        // file must use '.' as its decimal separator whatever the user's locale.
                        TestForSingle(parameterString, trimmedExpectedParameterName, CultureInfo.InvariantCulture);

                        returnValue = float.Parse(parameterString, NumberStyles.Float, CultureInfo.InvariantCulture);
                    }
                    else
                        throw new FOCUSException(
                            "Expected parameter '" + trimmedExpectedParameterName + "', but found line '" +
                            nextParameterLine + "'");
                }
                else
                    throw new FOCUSException(
                        "Expected parameter '" + trimmedExpectedParameterName + "', but found the end of the parameter file");

                return returnValue;
            }
        }

        /// <summary>
        /// Identical flow to GetSingleParameterValue, but validated and parsed as double.
        /// </summary>
        public static double GetDoubleParameterValue(TextReader tr, string expectedParameterName)
        {
            lock (typeof (ParseHelper))
            {
                var returnValue = 0.0;

                var trimmedExpectedParameterName = expectedParameterName.Trim();

                var nextParameterLine = GetNextParameterLine(tr);

                if (nextParameterLine != null)
                {
                    nextParameterLine = nextParameterLine.Trim();

                    if (nextParameterLine.StartsWith(trimmedExpectedParameterName))
                    {
                        var parameterString =
                            nextParameterLine.Substring(trimmedExpectedParameterName.Length).Trim();

                        TestForDouble(parameterString, trimmedExpectedParameterName, CultureInfo.InvariantCulture);

                        returnValue = double.Parse(parameterString, NumberStyles.Float, CultureInfo.InvariantCulture);
                    }
                    else
                        throw new FOCUSException(
                            "Expected parameter '" + trimmedExpectedParameterName + "', but found line '" +
                            nextParameterLine + "'");
                }
                else
                    throw new FOCUSException(
                        "Expected parameter '" + trimmedExpectedParameterName + "', but found the end of the parameter file");

                return returnValue;
            }
        }

        /// <summary>
        /// Identical flow to GetSingleParameterValue, but validated and parsed as int with integer
        /// styles. For example, "Count 3" gives 3, while "Count 3.0" throws.
        /// </summary>
        public static int GetIntegerParameterValue(TextReader tr, string expectedParameterName)
        {
            lock (typeof (ParseHelper))
            {
                var returnValue = 0;

                var trimmedExpectedParameterName = expectedParameterName.Trim();

                var nextParameterLine = GetNextParameterLine(tr);

                if (nextParameterLine != null)
                {
                    nextParameterLine = nextParameterLine.Trim();

                    if (nextParameterLine.StartsWith(trimmedExpectedParameterName))
                    {
                        var parameterString =
                            nextParameterLine.Substring(trimmedExpectedParameterName.Length).Trim();

                        TestForInteger(parameterString, trimmedExpectedParameterName, CultureInfo.InvariantCulture);

                        returnValue = int.Parse(parameterString, NumberStyles.Integer, CultureInfo.InvariantCulture);
                    }
                    else
                        throw new FOCUSException(
                            "Expected parameter '" + trimmedExpectedParameterName + "', but found line '" +
                            nextParameterLine + "'");
                }
                else
                    throw new FOCUSException(
                        "Expected parameter '" + trimmedExpectedParameterName + "', but found the end of the parameter file");

                return returnValue;
            }
        }

        /// <summary>
        /// The value is whatever follows the name, trimmed, with no validation. A line holding only
        /// the name yields an empty string rather than an error.
        /// </summary>
        public static string GetStringParameterValue(TextReader tr, string expectedParameterName)
        {
            lock (typeof (ParseHelper))
            {
                var returnValue = string.Empty;

                var trimmedExpectedParameterName = expectedParameterName.Trim();

                var nextParameterLine = GetNextParameterLine(tr);

                if (nextParameterLine != null)
                {
                    nextParameterLine = nextParameterLine.Trim();

                    if (nextParameterLine.StartsWith(trimmedExpectedParameterName))
                        returnValue = nextParameterLine.Substring(trimmedExpectedParameterName.Length).Trim();
                    else
                        throw new FOCUSException(
                            "Expected parameter '" + trimmedExpectedParameterName + "', but found line '" +
                            nextParameterLine + "'");
                }
                else
                    throw new FOCUSException(
                        "Expected parameter '" + trimmedExpectedParameterName + "', but found the end of the parameter file");

                return returnValue;
            }
        }

        /// <summary>
        /// The remainder goes to GetBoolFromYesNo, so "Enabled yes" gives true. A line holding only
        /// "Enabled" leaves an empty remainder and throws the invalid-boolean error.
        /// </summary>
        public static bool GetBoolParameterValue(TextReader tr, string expectedParameterName)
        {
            lock (typeof (ParseHelper))
            {
                var returnValue = false;

                var trimmedExpectedParameterName = expectedParameterName.Trim();

                var nextParameterLine = GetNextParameterLine(tr);

                if (nextParameterLine != null)
                {
                    nextParameterLine = nextParameterLine.Trim();

                    if (nextParameterLine.StartsWith(trimmedExpectedParameterName))
                    {
                        var parameterString = nextParameterLine.Substring(trimmedExpectedParameterName.Length).Trim();

                        returnValue = GetBoolFromYesNo(parameterString);
                    }
                    else
                        throw new FOCUSException(
                            "Expected parameter '" + trimmedExpectedParameterName + "', but found line '" +
                            nextParameterLine + "'");
                }
                else
                    throw new FOCUSException(
                        "Expected parameter '" + trimmedExpectedParameterName + "', but found the end of the parameter file");

                return returnValue;
            }
        }

        /// <summary>
        /// Returns the next meaningful line already trimmed, or null at end of input. Trimming
        /// happens before the comment test, so an indented comment line is skipped as well.
        /// </summary>
        public static string GetNextParameterLine(TextReader tr)
        {
            lock (typeof (ParseHelper))
            {
                string returnString = null;

                // The loop exits either on a usable line or when ReadLine returns null, so null is
                // returned only when the input is exhausted.
                while ((returnString = tr.ReadLine()) != null)
                {
                    returnString = returnString.Trim();

                    if (returnString != string.Empty && !returnString.StartsWith(ApplicationWideConstants.ParameterCommentChar))
                        break;
                }

                return returnString;
            }
        }

        /// <summary>
        /// Enum.Parse with two arguments is case-sensitive and accepts names or numeric strings. An
        /// unknown value throws ArgumentException rather than FOCUSException, and so does a T that
        /// is not an enum type.
        /// </summary>
        public static T GetEnumParameterValue<T>(TextReader tr, string expectedParameterName)
        {
            return (T) Enum.Parse(typeof (T), GetStringParameterValue(tr, expectedParameterName));
        }

        /// <summary>
        /// Requires a StreamReader because it rewinds through BaseStream. It returns null, with the
        /// position restored, when the next line is a different parameter or the input has ended. A
        /// matching name followed by a non-numeric value still throws rather than returning null.
        /// </summary>
        public static double? GetNullableDoubleParameterValue(StreamReader tr, string expectedParameterName)
        {
            lock (typeof (ParseHelper))
            {
                var returnValue = 0.0;

                var trimmedExpectedParameterName = expectedParameterName.Trim();

                // Recorded before any lines are read, so the skipped blank and comment lines are
                // also restored on a miss.
                var startOfLine = tr.BaseStream.Position;
                var nextParameterLine = GetNextParameterLine(tr);

                if (nextParameterLine != null)
                {
                    nextParameterLine = nextParameterLine.Trim();

                    if (nextParameterLine.StartsWith(trimmedExpectedParameterName))
                    {
                        var parameterString =
                            nextParameterLine.Substring(trimmedExpectedParameterName.Length).Trim();

                        TestForDouble(parameterString, trimmedExpectedParameterName, CultureInfo.InvariantCulture);

                        returnValue = double.Parse(parameterString, NumberStyles.Float, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        tr.BaseStream.Position = startOfLine;
                        // The StreamReader holds characters it has already read from the stream.
                        // Without discarding them, the next ReadLine would continue from that
                        // buffer instead of the restored stream position.
                        tr.DiscardBufferedData();
                        return null;
                    }
                }
                else
                {
                    tr.BaseStream.Position = startOfLine;
                    tr.DiscardBufferedData();
                    return null;
                }

                return returnValue;
            }
        }
    }
}
