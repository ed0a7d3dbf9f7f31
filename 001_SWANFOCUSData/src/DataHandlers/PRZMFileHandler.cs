using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using SWAN.FOCUSData.Data;
using SWAN.Infrastructure.Lookups;

namespace SWAN.FOCUSData.DataHandlers
{
	public class PRZMFileHandler : SupportFileHandler<PRZMData, PRZMData.RowData>
	{
		public PRZMFileHandler()
		{
			InitializeReadLineHandlers();
			InitializeReadRegexes();
			InitializeWriteLineHandlers();
			InitializeWriteRegexes();

			NumberOfOccurrencesWriting = new int[Enum.GetValues(typeof (LinesToLookForWhenWriting)).Length];

			//We need this, if we are applying a FluxCorrectionFactorToApply - because this will add new Rows - so we need to
			//be able to deal with more rows than there were originally.
			NumberOfOccurrencesWriting[(int)LinesToLookForWhenWriting.Flux] = -1;
		}

		//e.g.
		//01-Jan-1    9.22E-6      0.000256   9.22E-6      0.003820
		//01-Jan-11   0.222E-16     0.000000   0.111E-17    0.000000
		public const string ReadRowRegex = @"^\s*(?<f>\d.)-(?<e>.{3})-(?<d>.{4})-(?<g>\d{2}):(?<h>\d{2})" +
											@"\s+(?<a>\S+)" +
											@"\s+(?<b>\S+)" +
											@"\s+(?<i>\S+)" +
											@"\s+(?<j>\S+).*";

		//e.g. # 11   14-Oct-1986-00:00    0.015000 L |  Treated area
		public const string ReadApplicationRegex = @"^#\s+\d+\s+(?<f>\d\d?)-(?<e>.{3})-(?<d>.{4})-(?<g>..):(?<h>..)\s+(?<a>\S+).*";

		/// <summary>
		/// This has two spaces after '*', while the MACRO version has three. Each file type keeps
		/// its own header layout.
		/// </summary>
		public const string StartMitigationsApplied = "*  Mitigations applied : ";

		//e.g.
		//01-Jan-1     9.22E-6      0.000256   9.22E-6      0.003820
		//01-Jan-11                                          0.111E-17   0.000000
		public const string WriteRowRegex = @"^(?<a>\s*\d\d-\S+\s+)" +
													@"\S+\s+\S+\s+\S+\s+\S+" +
													@"(?<b>.*)";

		//e.g:
		// #   1     12-May-2000-00:00    0.016416 L |  I-Ja-2000   12-May-2000-00:00 9999 Apple orchard
		// 12-May-2000-00:00    0.016416 L |  I-Ja-2000   12-May-2000-00:00 9999 Apple orchard
		//20-May-1979-09:11    0.01 L |  I-Ja-1979   20-May-1979-09:11 2200 Apple orchard Hard Ground
		public const string WriteApplicationRegex = @"^(?<a>#\s+\S+\s+\S+).*";

		/// <remarks>
		/// Could specify Compiled regexes for better performance, but the disadvantage is when dealing with mitigations
		/// - the NumberOfOccurrancesWriting would need specifying at runtime, which is impossible with compiled regexes
		/// (can only increment this value by hand).
		/// </remarks>
		public const string WriteApplicationHeadingRegex = @"(^\*\s+(?<a>Application\s+Time).*)" +
													@"|(^\*\s+(?<a>Mitigation).*)" +
													@"|(\*\s*[^M]*(?<a>Modified).+)";

		public const string WriteCreatedRegex = @"^(?<a>\*  Source Filename:  .+)" +
													@"|(\*\s*(?<a>Created).+)";

		private const string SpacesFive = "     ";
		private const string SpacesFour = "    ";

		/// <summary>
		/// A string that indicates the date PRZM was last created.
		/// </summary>
		private const string IndicatorCreated = "Created";

		/// <summary>
		/// A string that indicates the filename line.
		/// </summary>
		private const string IndicatorFilename = "Filename";

		private const string SourceFilename = "*  Source Filename:  ";
		private const string Filename = "*  Filename:  ";

		private const string Modified = "Modified";

		private const string DateModified = "*  Date Modified:  ";

		private const string ModifiedBy = "*  Modified by:    ";

		#region Driver of ReadLineHandlers and WriteRegexes etc.

		private enum LinesToLookForWhenWriting
		{
			FileName = 0,
			Created,
			ApplicationHeading,
			Applications,
			Flux,
			NoMoreChangesRequired
		}

		#endregion

		/// <summary>
		/// Parses an application line from an input file and stores the details in 'supportData'.
		/// </summary>
		public override void GetApplication(PRZMData supportData, Match match)
		{
			DateTime when = GetDate(match);
			// The invariant culture is used here so that a '.' decimal is read the same on every
			// host, as for the rows.
			supportData.AddApplication(when, Convert.ToSingle(GetData(match), CultureInfo.InvariantCulture));
		}

		public override void GetRowData(PRZMData supportData, Match match)
		{
			supportData.AddRow(
				GetDate(match),
				double.Parse(GetData(match), Culture),
				double.Parse(GetData2(match), Culture),
				double.Parse(GetData3(match), Culture),
				double.Parse(GetData4(match), Culture)
				);
		}

		public string GetLineUnchangedOrThrowawayOtherLines(PRZMData supportData, Match match)
		{
			string identifier = GetData(match);

			//No modifications required, just return the same line.
			if (identifier.Equals(MitigationIndicator) || identifier.Equals(Modified))
			{
				// Old mitigation and "Modified" lines are dropped, and the slot is given back so
				// the real heading can still be kept once.
				NumberOfOccurrencesWriting[(int) LinesToLookForWhenWriting.ApplicationHeading]++;
				return null;
			}
			return match.Value;
		}

		public string GetApplicationsLine(string startOfLine, float applicationRate)
		{
			var line = new StringBuilder();

			line.Append(startOfLine);

			// The rate is right-aligned to 18 characters with four decimals.
			line.AppendFormat(Culture, "{0, 18:f4}", applicationRate);

			return line.ToString();
		} // end of GetApplicationsLine

		public string GetRowDataLine(string start, PRZMData.RowData rowData, string end)
		{
			var returnStr = new StringBuilder();

			returnStr.Append(start);

			// Each value is formatted to 10 or 11 characters by FormatNumberForPrzm. With the
			// separators between them, this keeps the columns aligned for the 13-character PRZM
			// fields.
			returnStr.Append(FormatNumberForPrzm(rowData.RunOffVolume));
			returnStr.Append(SpacesFive);
			returnStr.Append(FormatNumberForPrzm(rowData.RunOffFlux));
			returnStr.Append(SpacesFour);
			returnStr.Append(FormatNumberForPrzm(rowData.ErosionMass));
			returnStr.Append(SpacesFour);
			returnStr.Append(FormatNumberForPrzm(rowData.ErosionFlux));

			returnStr.Append(end);

			return returnStr.ToString();
		}

		#region Initialisation

		protected override PRZMData GetNewSupportDataInstance()
		{
			return new PRZMData();
		}

		protected override void InitializeWrite(PRZMData supportData)
		{
			NumberOfOccurrencesWriting[(int) LinesToLookForWhenWriting.Applications] = supportData.NumberOfApplications;

			//Must only write one application heading line and one created line.
			NumberOfOccurrencesWriting[(int) LinesToLookForWhenWriting.ApplicationHeading] = 1;
			// The heading and the Created line are each kept only once, and the handlers give back
			// a slot for every line they drop.
			NumberOfOccurrencesWriting[(int) LinesToLookForWhenWriting.Created] = 1;
		}

		private void InitializeWriteRegexes()
		{
			WriteRegexes = new Regex[Enum.GetValues(typeof (LinesToLookForWhenWriting)).Length];

			// Order here has to match the above LinesToLookForWhenWriting
			WriteRegexes[(int) LinesToLookForWhenWriting.FileName] = GetRegex_IdentifierColonValue(IndicatorFilename);
			WriteRegexes[(int) LinesToLookForWhenWriting.Created] = new Regex(WriteCreatedRegex);
			WriteRegexes[(int) LinesToLookForWhenWriting.ApplicationHeading] = new Regex(WriteApplicationHeadingRegex);
			WriteRegexes[(int) LinesToLookForWhenWriting.Applications] = new Regex(WriteApplicationRegex);
			WriteRegexes[(int) LinesToLookForWhenWriting.Flux] = new Regex(WriteRowRegex);
			WriteRegexes[(int) LinesToLookForWhenWriting.NoMoreChangesRequired] = null;
		}

		private void InitializeWriteLineHandlers()
		{
			WriteLineHandlers = new WriteLineHandler[Enum.GetValues(typeof (LinesToLookForWhenWriting)).Length];

			//Order has to match above!!!
			WriteLineHandlers[(int) LinesToLookForWhenWriting.FileName] = GetLineFilename;
			WriteLineHandlers[(int)LinesToLookForWhenWriting.Created] = GetLineCreated;
			WriteLineHandlers[(int) LinesToLookForWhenWriting.ApplicationHeading] = GetLineUnchangedOrThrowawayOtherLines;
			WriteLineHandlers[(int) LinesToLookForWhenWriting.Applications] = GetLineApplications;
			WriteLineHandlers[(int) LinesToLookForWhenWriting.Flux] = GetLineRow;
			WriteLineHandlers[(int) LinesToLookForWhenWriting.NoMoreChangesRequired] = null;
		}

		private void InitializeReadRegexes()
		{
			ReadRegexes = new Regex[Enum.GetValues(typeof (DataToExtract)).Length];

			// Order here has to match DataToExtract
			ReadRegexes[(int) DataToExtract.Scenario] = new Regex(ReadScenarioRegex);
			ReadRegexes[(int) DataToExtract.NumberOfApplications] = new Regex(ReadNumberOfApplicationsRegex);
			ReadRegexes[(int) DataToExtract.Application] = new Regex(ReadApplicationRegex);
			ReadRegexes[(int) DataToExtract.MultiLineData] = new Regex(ReadRowRegex);
		}

		#endregion

		/// <summary>
		/// Parses a date in the form dd-mmm-yyyy , e.g. 01-Jan-1999, and the optional
		/// hours and minutes, e.g. 01-Jan-1900-00:00.
		/// </summary>
		private DateTime GetDate(Match match)
		{
			DateTime returnDate = new DateTime(
				GetIntValue(match, Year),
				(int) MonthNameToNumber[GetValue(match, Month)],
				GetIntValue(match, Day)
				);

			if (match.Groups[Hour].Success)
			{
				// An hour of 24 wraps to 0 on the same date, so "24:00" does not move to the next
				// day.
				returnDate = returnDate.AddHours(GetIntValue(match, Hour) % 24);
			}

			if (match.Groups[Minute].Success)
			{
				returnDate = returnDate.AddMinutes(GetIntValue(match, Minute));
			}

			return returnDate;
		}

		private string GetLineFilename(PRZMData supportData, Match match)
		{
			var line = new StringBuilder();
			line.Append(Filename);
			line.Append(supportData.NewFilePath);
			line.Append(Environment.NewLine);
			line.Append(SourceFilename);
			// The old path is kept as the source, after the new file path.
			line.Append(supportData.FilePath);
			return line.ToString();
		}

		private string GetLineCreated(PRZMData supportData, Match match)
		{
			if (GetData(match).Equals(IndicatorCreated))
			{
				var line = new StringBuilder();
				//Lets leave these lines as they were, with the origial PRZM program.
				line.Append(match.Value);

				//This is the only flag that TOXSWA needs to know that we have circumvented PRZM
				//to write the P2T.
				line.Append(Environment.NewLine);
				// This marker is written straight after the original Created line.
				line.Append(ModifiedBy);
				line.Append(ApplicationWideConstants.ApplicationName);
				line.Append(", ");
				line.Append(ApplicationWideConstants.ApplicationVersion);
				line.Append(Environment.NewLine);
				line.Append(DateModified);
				//plus our changes.
				line.Append(Convert.ToString(DateTime.Now, Culture));

				if (supportData.HasAnyMitigationBeenApplied())
				{
					//e.g. *  Mitigations applied : 0.8235 0.9411176 0.9411176 0.6470588
					line.Append(Environment.NewLine);
					line.Append(StartMitigationsApplied);
					GetMitigationLineToWrite(supportData, line);
				}
				return line.ToString();
			}

			// A "Source Filename" line from an earlier run is dropped, and its slot is given back
			// so the Created line is still handled.
			NumberOfOccurrencesWriting[(int) LinesToLookForWhenWriting.Created]++;
			return null;
		}

		private string GetLineApplications(PRZMData supportData, Match match)
		{
			ApplicationsEnumerator.MoveNext();
			return GetApplicationsLine(GetData(match), ApplicationsEnumerator.Current);
		}

		private string GetLineRow(PRZMData supportData, Match match)
		{
			// The rows are read in file order, so the order of stored rows must follow the order
			// of file lines.
			RowEnumerator.MoveNext();
			PRZMData.RowData rowData = RowEnumerator.Current;

			return GetRowDataLine(GetData(match), rowData, GetData2(match));
		}
	}
}
