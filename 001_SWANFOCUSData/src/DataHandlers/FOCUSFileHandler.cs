using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using SWAN.FOCUSData.Data;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;

namespace SWAN.FOCUSData.DataHandlers
{
	/// <summary>
	/// Wraps up the interaction with those files that can be modified by running FOCUS.
	/// </summary>
	public abstract class FOCUSFileHandler
	{
		/// <summary>
		/// Initializes the <c>FOCUSFileHandler</c> with month name/number pairs.
		/// </summary>
		static FOCUSFileHandler()
		{
			MonthNameToNumber = new Hashtable();
			MonthNameToNumber["Jan"] = 1;
			MonthNameToNumber["Feb"] = 2;
			MonthNameToNumber["Mar"] = 3;
			MonthNameToNumber["Apr"] = 4;
			MonthNameToNumber["May"] = 5;
			MonthNameToNumber["Jun"] = 6;
			MonthNameToNumber["Jul"] = 7;
			MonthNameToNumber["Aug"] = 8;
			MonthNameToNumber["Sep"] = 9;
			MonthNameToNumber["Oct"] = 10;
			MonthNameToNumber["Nov"] = 11;
			MonthNameToNumber["Dec"] = 12;
		}

		/// <summary>
		/// An associative array that holds names and numbers for the 12 months (e.g. 'Jan' and 1).
		/// </summary>
		protected static Hashtable MonthNameToNumber { get; private set; }

		/// <summary>
		/// Extension for summary files.
		/// </summary>
		public const string SummaryExtension = ".sum";

		/// <summary>
		/// Extension for met-files.
		/// </summary>
		public const string MetExtension = ".met";

		/// <summary>
		/// Extension for PRZM macro-files.
		/// </summary>
		public const string PrzmFileExtension = "p2t";

		/// <summary>
		/// Extension for TOXSWA macro-files.
		/// </summary>
		public const string MacroFileExtension = "m2t";

		/// <summary>
		/// Extension for TOXSWA inp-files.
		/// </summary>
		public const string InpFileExtension = "inp";

		/// <summary>
		/// Extension for TOXSWA zts-files.
		/// </summary>
		public const string ZtsFileExtension = "zts";

		/// <summary>
		/// A search pattern used to find PRZM files, e.g. for processing.
		/// </summary>
		public const string PrzmFileMatchPattern = "*." + PrzmFileExtension;

		/// <summary>
		/// A search pattern used to find MACRO files, e.g. for processing.
		/// </summary>
		public const string MacroFileMatchPattern = "*." + MacroFileExtension;

		/// <summary>
		/// An indicator that a mitigation line was written by FOCUS.
		/// </summary>
		public const string MitigationIndicator = "Mitigation";

		/// <summary>
		/// The MACRO folder within a scenario.
		/// </summary>
		public const string MacroDirectory = @"MACRO\";

		/// <summary>
		/// The PRZM folder within a scenario.
		/// </summary>
		public const string PrzmDirectory = @"PRZM\";

		/// <summary>
		/// The TOXSWA folder within a scenario.
		/// </summary>
		public const string ToxswaDirectory = @"TOXSWA\";

		/// <summary>
		/// A comment line consisting of no spaces before the asterisk, any number of spaces
		/// after it, and then the end of the line.
		/// </summary>
		public const string BlackCommentLineRegex = @"^\*\s*$";

		/// <summary>
		/// A regular expression that will match for any entire line.
		/// </summary>
		public const string AnyLineRegex = @"^.*";

		/// <summary>
		/// Represents a comment line that we write. Note that FOCUS itself actually writes "*<spaces>",
		/// but "*" feels perfectly acceptable to us, as we have limited the regex that we use to read
		/// comment lines to "^\*\s*$", i.e. any number of spaces allowed after the initial '*'.
		/// </summary>
		public const string BlankCommentLine = "*";

		/// <summary>
		/// Backslash.
		/// </summary>
		public const string Backslash = @"\";

		/// <summary>
		/// Name of the named capture group that represents some "data", typically the value of a
		/// key-value pair.
		/// </summary>
		public const string Data = "a";

		/// <summary>
		/// Name of a second subgroup of data.
		/// </summary>
		public const string Data2 = "b";

		/// <summary>
		/// Name of a named capture group that represents some more "data".
		/// </summary>
		public const string Data3 = "i";

		/// <summary>
		/// Name of a named capture group that represents yet more "data".
		/// </summary>
		public const string Data4 = "j";

		/// <summary>
		/// Name of a named capture group that represents the start of a line.
		/// </summary>
		public const string Start = "c";

		/// <summary>
		/// Name of a named capture group representing part of a date.
		/// </summary>
		public const string Year = "d";

		/// <summary>
		/// Name of a named capture group representing part of a date.
		/// </summary>
		public const string Month = "e";

		/// <summary>
		/// Name of a named capture group representing part of a date.
		/// </summary>
		public const string Day = "f";

		/// <summary>
		/// Name of a named capture group representing part of a time.
		/// </summary>
		public const string Hour = "g";

		/// <summary>
		/// Name of a named capture group representing part of a time.
		/// </summary>
		public const string Minute = "h";

		protected const string MitigationDelimiter = " ";

		/// <summary>
		/// Gets the culture to use when parsing/writing files.
		/// </summary>
		protected static CultureInfo Culture
		{
			get { return IOHelper.IOCulture; }
		}

		/// <summary>
		/// Method to format a number for PRZM.
		/// </summary>
		/// <param name="number">The number to be formatted.</param>
		/// <returns>The formatted number.</returns>
		public static string FormatNumberForPrzm(double number)
		{
			// Zero has no logarithm, so it takes this fixed string instead of going through Log10.
			if (number == 0)
			{
				return "0.0000E+00";
			}

			//PRZM display field is only 13 spaces wide.
			//If this value is negative, there is - #.0000E+00, which is 11 characters wide.

			//find number to the power of... (a minus p sign will be used if needed)
			int power = Convert.ToInt32(Math.Floor(Math.Log10(Math.Abs(number)))) + 1;

			// Power is one more than floor(log10|n|), so the mantissa lies in [0.1, 1). For
			// example 0.093 gives floor(-1.03) = -2, so power is -1 and the mantissa is 0.93,
			// written 0.9300E-01.
			double mantissa = number / Math.Pow(10, power);

			//Deal with rounding, e.g. number=0.99999 -> power = 0 -> mantissa rounds to 1.0000; whereas
			//we want mantissa below 1 -> mantissa = 0.1000 so need to divide mantissa by 10.
			if (Math.Abs(Math.Round(mantissa, 4)) >= 1)
			{
				// Rounding to four places can push the mantissa to 1.0000 (0.99999 has power 0).
				// Dividing by ten and raising the power keeps it below 1, giving 0.1000E+01.
				mantissa /= 10;
				power++;
			}

			//e.g. -0.9300E-01
			return String.Format(Culture, "{0:F4}E{1:+00;-00}", mantissa, power);
		}

		/// <summary>
		/// We use 'E3' to give 3 decimal places in the mantissa, to make use of the valuable top 32 bits of data, which are
		/// read by SWAN 5. (Note: FormatSixChars actually gives 5 s.f. for appropriate values).
		/// </summary>
		public static string LoadingFormatForSWAN5(float number)
		{
			// The invariant culture always writes the decimal point as '.', whatever the host
			// settings are.
			return number.ToString("E3", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Formats a 'number' (e.g. flux value) to have no more than six characters but still be
		/// given to the best precision possible.
		/// </summary>
		/// <param name="number">A non-negative number.</param>
		/// <exception cref="FOCUSException">Thrown if 'number' is too big to be represented with only six characters.</exception>
		public static string FormatSixChars(float number)
		{
			string formattedValue = null;

			// Each band keeps the output at six characters by moving the decimal point, e.g.
			// 12.3456 becomes "12.346" and 999.999 becomes "1000.00". Rounding can carry a value
			// into the next band and add a seventh character. No band is shown for negative input.
			if (number < 10)
			{
				formattedValue = number.ToString("0.0000", Culture);
			}
			else if (number < 100)
			{
				formattedValue = number.ToString("00.000", Culture);
			}
			else if (number < 1000)
			{
				formattedValue = number.ToString("000.00", Culture);
			}
			else if (number < 10000)
			{
				formattedValue = number.ToString("0000.0", Culture);
			}
			else if (number < 100000)
			{
				// From 10000 up there are no decimals, so 12345.6 rounds to "012346", zero-padded
				// to six digits.
				formattedValue = number.ToString("000000", Culture);
			}
			else
			{
				// 100000 and above cannot fit in six characters.
				throw new FOCUSException("Number is too large to be represented by only six characters.");
			}

			return formattedValue;
		}

		/// <summary>
		/// An empty string is returned when the group did not take part in the match.
		/// </summary>
		public static string GetData(Match match)
		{
			return match.Groups[Data].Value;
		}

		public static string GetData2(Match match)
		{
			return match.Groups[Data2].Value;
		}

		public static string GetData3(Match match)
		{
			return match.Groups[Data3].Value;
		}

		public static string GetData4(Match match)
		{
			return match.Groups[Data4].Value;
		}

		public static string GetStartOfLine(Match match)
		{
			return match.Groups[Start].Value;
		}

		/// <summary>
		/// Reads the next line from 'reader' and stores it within 'focusData'.
		/// </summary>
		/// <param name="reader">The TextReader from which to read.</param>
		/// <param name="focusData">A FOCUSData object in which to store the line.</param>
		protected static string ReadLine(TextReader reader, FOCUSData.Data.FOCUSData focusData)
		{
			// Every non-null line is stored in focusData before it is returned, so the stored
			// lines match what the caller has consumed. End of input stores nothing and returns
			// null.
			string readLine = reader.ReadLine();

			if (readLine != null) focusData.AddLine(readLine);

			return readLine;
		}

		protected static int GetIntValue(Match match, string groupName)
		{
			// This throws if the group is empty or not numeric, so it is only used on groups that
			// matched digits.
			return Convert.ToInt32(match.Groups[groupName].Value);
		}

		protected static string GetValue(Match match, string groupName)
		{
			return match.Groups[groupName].Value;
		}

		/// <summary>
		/// Gets a regex of the sort 'identifier = value' where Value is captured (and
		/// can then be accessed from a match via GetData).
		/// </summary>
		protected static Regex GetRegex_IdentifierEqualsUnquotedValue(string identifier)
		{
			// The identifier is inserted into the pattern as raw regex text, so metacharacters in
			// it are treated as pattern syntax.
			return new Regex(String.Format(@"^\s*{0}\s*=\s*(?<{1}>\S+).*", identifier, Data));
		}

		/// <summary>
		/// Gets a regex of the sort 'identifier = 'value'' where Value is captured (and
		/// can then be accessed from a match via GetData).
		/// </summary>
		protected static Regex GetRegex_IdentifierEqualsSingleQuotedValue(string identifier)
		{
			// The captured value ends at the next quote, so it cannot contain a quote, and an
			// empty '' does not match.
			return new Regex(String.Format(@"^\s*{0}[^']+'(?<{1}>[^']+).*", identifier, Data));
		}

		/// <summary>
		/// Gets a regex of the sort '<spaces><identifier>: Value[<spaces>]' where Value is captured and
		/// can then be accessed from a match via GetData. <identifier> may have spaces in it.
		/// </summary>
		/// <remarks>Only matches if this is the first instance of "identifier: " in the line.</remarks>
		protected static Regex GetRegex_IdentifierColonValue(string identifier)
		{
			// The leading '.' consumes exactly one character before the identifier, such as the
			// '*' of a comment line.
			return new Regex(String.Format(@"^.\s*{0}[^:]*:\s*(?<{1}>[^\n\r]*).*", identifier, Data));
		}

		protected static Regex GetRegex_ValueThenIdentifier(string identifier)
		{
			//e.g. Original Air Mass          1.037893 kg/ha   ! FOCUS develops     (lines are not exact, but on the right track)
			return new Regex(String.Format(@"^(?<{0}>.*?)\.?\s+{1}\s+! .*", Data, identifier));
		}

		protected static Regex GetStartRegex_IdentifierColonValue(string identifier)
		{
			// The captured start runs through the colon and the spaces after it, so a writer can
			// append a new value to it directly.
			return new Regex(String.Format(@"^(?<{0}>.\s*{1}[^:]+:\s*).*", Start, identifier));
		}

		protected static Regex GetStartRegex_IdentifierEqualsSingleQuotedValue(string identifier)
		{
			return new Regex(String.Format(@"^(?<{0}>\s*{1}[^']+').*", Start, identifier));
		}

		/// <summary>
		/// Matches something like <spaces>"Table <tableName>".
		/// </summary>
		protected static Regex GetTableStartRegex(string tableName)
		{
			// Only the first letter of "table" may be either case, and exactly one space must
			// follow it.
			return new Regex(String.Format(@"^\s*[Tt]able {0}.*", tableName));
		}
	}
}
