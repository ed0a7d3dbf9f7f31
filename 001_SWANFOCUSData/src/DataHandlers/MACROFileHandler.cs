using System;
using System.Text.RegularExpressions;
using SWAN.FOCUSData.Data;
using SWAN.Infrastructure.Lookups;

namespace SWAN.FOCUSData.DataHandlers
{
	public class MACROFileHandler : SupportFileHandler<MACROData, MACROData.RowData>
	{
		public MACROFileHandler()
		{
			InitializeReadLineHandlers();
			InitializeReadRegexes();
			InitializeWriteLineHandlers();
			InitializeWriteRegexes();

			// There is one counter per LinesToLookForWhenWriting entry, so the enum and this array
			// must grow together.
			NumberOfOccurrencesWriting = new int[Enum.GetValues(typeof (LinesToLookForWhenWriting)).Length];
			
			//We need this, if we are applying a FluxCorrectionFactorToApply - because this will add new Rows - so we need to
			//be able to deal with more rows than there were originally.
			NumberOfOccurrencesWriting[(int)LinesToLookForWhenWriting.Flux] = -1;
		}

		public const string StartMitigationsApplied = "*   Mitigations applied : ";

		/// <summary>
		/// Groups f, e and d are day, month name and year, parsed by GetDate_MMM. Group a is the
		/// rate. The month text must be a key in MonthNameToNumber, with matching case.
		/// </summary>
		public const string ReadApplicationRegex = @"^#\s+\d+\s+(?<f>\d{1,2})-(?<e>.{3})-(?<d>.{4})\s+(?<a>\S+).*";

		//e.g.
		//   1971-04-24           0.000512
		public const string ReadRowRegex = @"^\s*(?<d>\d.{3})(?<e>..)(?<f>..).{4}\s+\S+\s+(?<a>\S+).*";

		//e.g. 
		//*     Application
		public const string WriteApplicationHeadingRegex = @"^\*\s+(?<a>(Application)|(Mitigation)).*";

		//e.g: #   1     11-Jan-1999  0.001500  L |  I-Ja-99   11-Jan-99      2200  Apple orchard Hard Ground
		public const string WriteApplicationRateRegex = @"^(?<a>#\s+\S+\s+\S+\s+).*";

		public const string WriteRowRegex = @"^\s*(?<a>\d+)\s+(?<b>\S+)\s+.*";

		/// <remarks>
		/// Could specify compiled (better performance) but then we can't increase NumberOfOccurrencesWriting when FCFs etc. are set.
		/// </remarks>
		public const string WriteSurfaceWaterRegex = @"(^\*\s*(?<a>Surface).*$)|(^(?<a>\*   New File ).+$)";

		/// <summary>
		/// A string that is the first word after the '*'
		/// </summary>
		private const string Surface = "Surface";
		
		private const string NewFile = "*   New File ";

		#region Driver of ReadLineHandlers and WriteRegexes etc.

		private enum LinesToLookForWhenWriting
		{
			FileName = 0,
			MitigationLine,
			ApplicationHeading,
			Applications,
			Flux,
			NoMoreChangesRequired,
		}

		#endregion

		public string GetRowLine(Match match, double flux)
		{
			var line = new System.Text.StringBuilder();

			// The first field is right-aligned to 13 characters and the second is left-aligned to
			// 12.
			line.AppendFormat("{0,13}           ", GetData(match));
			line.AppendFormat("{0,-12}   ", GetData2(match));

			if (flux == 0)
			{
				// Zero is written as a bare "0", and every other value goes in six-decimal
				// scientific form.
				line.Append('0');
			}
			else
			{
				line.Append(flux.ToString("0.000000E+00", Culture));
			}

			return line.ToString();
		}

		public string GetFileDetails(MACROData supportData, Match match)
		{
			var line = new System.Text.StringBuilder();

			//Lets leave this bit as it was.
			line.Append(match.Value);

			line.Append(Environment.NewLine);

			// A new "New File" line is written after the kept line. Old ones are dropped by
			// GetSurfaceWaterAndMitigationDetails so they do not pile up across runs.
			line.Append(NewFile);
			line.Append('(');
			line.Append(supportData.NewFilePath);
			line.Append(") created on ");
			line.Append(DateTime.Now.ToShortDateString());
			line.Append(' ');
			line.Append(DateTime.Now.ToShortTimeString());
			line.Append(" by ");
			line.Append(ApplicationWideConstants.ApplicationNameShort);
			line.Append(' ');
			line.Append(ApplicationWideConstants.ApplicationVersion);

			return line.ToString();
		}

		public string GetApplicationsLine(string startOfLine, float applicationRate)
		{
			var line = new System.Text.StringBuilder();

			line.Append(startOfLine);
			// The rate uses the default float format in the same fixed culture as PRZM files.
			line.AppendFormat(Culture, "{0}", applicationRate);

			return line.ToString();
		}

		public string GetLineUnchangedOrThrowawayMitigationLine(MACROData supportData, Match match)
		{
			//No modifications required, just return the same line.
			if (GetData(match).Equals(MitigationIndicator))
			{
				// An old mitigation line is dropped and its slot is given back, so the real
				// application heading can still be written once.
				NumberOfOccurrencesWriting[(int) LinesToLookForWhenWriting.ApplicationHeading]++;
				return null;
			}
			return match.Value;
		}

		/// <summary>
		/// Parses an application line from an input file and stores the details in 'supportData'.
		/// </summary>
		public override void GetApplication(MACROData supportData, Match match)
		{
			// The rate is parsed with the fixed culture, as for PRZM.
			supportData.AddApplication(GetDate_MMM(match), Convert.ToSingle(GetData(match), Culture));
		}

		public override void GetRowData(MACROData supportData, Match match)
		{
			supportData.AddRow(GetDate_mm(match), Double.Parse(GetData(match), Culture));
		}

		#region Initialisation

		protected override MACROData GetNewSupportDataInstance()
		{
			return new MACROData();
		}

		protected override void InitializeWrite(MACROData supportData)
		{
			// One application line is rewritten for each stored application, in stored order.
			NumberOfOccurrencesWriting[(int) LinesToLookForWhenWriting.Applications] = supportData.NumberOfApplications;

			//Must only write one application heading line and one surface water line.
			NumberOfOccurrencesWriting[(int) LinesToLookForWhenWriting.ApplicationHeading] = 1;
			// The heading and the surface-water line are each kept only once, and the handlers
			// give back a slot for every line they drop.
			NumberOfOccurrencesWriting[(int) LinesToLookForWhenWriting.MitigationLine] = 1;
		}

		private void InitializeWriteRegexes()
		{
			WriteRegexes = new Regex[Enum.GetValues(typeof (LinesToLookForWhenWriting)).Length];

			// Order here has to match the above LinesToLookForWhenWriting
			WriteRegexes[(int) LinesToLookForWhenWriting.FileName] = new Regex(AnyLineRegex);

			//*   New File (...\MACRO\z070a.m2t) created on 03/09/2008 14:24:39 by SW
			//e.g.  *  Surface Water adjusted based on given FCFs
			WriteRegexes[(int) LinesToLookForWhenWriting.MitigationLine] = new Regex(WriteSurfaceWaterRegex);
			WriteRegexes[(int) LinesToLookForWhenWriting.ApplicationHeading] = new Regex(WriteApplicationHeadingRegex);
			WriteRegexes[(int) LinesToLookForWhenWriting.Applications] = new Regex(WriteApplicationRateRegex);
			WriteRegexes[(int) LinesToLookForWhenWriting.Flux] = new Regex(WriteRowRegex);
			// NoMoreChangesRequired has no regex and no handler.
			WriteRegexes[(int) LinesToLookForWhenWriting.NoMoreChangesRequired] = null;
		}

		private void InitializeWriteLineHandlers()
		{
			WriteLineHandlers = new WriteLineHandler[Enum.GetValues(typeof(LinesToLookForWhenWriting)).Length];

			//Order has to match the above LinesToLookForWhenWriting!!!
			WriteLineHandlers[(int) LinesToLookForWhenWriting.FileName] = GetFileDetails;
			WriteLineHandlers[(int) LinesToLookForWhenWriting.MitigationLine] = GetSurfaceWaterAndMitigationDetails;
			WriteLineHandlers[(int) LinesToLookForWhenWriting.ApplicationHeading] = GetLineUnchangedOrThrowawayMitigationLine;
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

		private string GetLineRow(MACROData supportData, Match match)
		{
			// The rows are read in file order. Each matched flux line takes the next stored row,
			// so the order of stored rows must follow the order of file lines.
			RowEnumerator.MoveNext();
			MACROData.RowData rowData = RowEnumerator.Current;
			return GetRowLine(match, rowData.Flux);
		}

		private string GetSurfaceWaterAndMitigationDetails(MACROData supportData, Match match)
		{
			if (GetData(match).Equals(Surface))
			{
				var line = new System.Text.StringBuilder();
				line.Append(match.Value);

				if (supportData.HasAnyMitigationBeenApplied())
				{
					//e.g.  *  Mitigations applied : 0.8235 0.9411176 0.9411176 0.6470588 0.8235 0.9411176
					line.Append(Environment.NewLine);
					line.Append(StartMitigationsApplied);
					GetMitigationLineToWrite(supportData, line);
				}
				return line.ToString();
			}
			// A matched "New File" line from an earlier run is removed, and its slot is given back
			// so the Surface line is still handled.
			NumberOfOccurrencesWriting[(int) LinesToLookForWhenWriting.MitigationLine]++;
			return null;
		}

		private string GetLineApplications(MACROData supportData, Match match)
		{
			ApplicationsEnumerator.MoveNext();
			return GetApplicationsLine(GetData(match), ApplicationsEnumerator.Current);
		}

		#endregion

		/// <summary>
		/// Parses a date in the form dd-mmm-yyyy, where mmm are the first three letters of a month name, e.g.
		/// 01-Jan-1999.
		/// </summary>
		private DateTime GetDate_MMM(Match match)
		{
			// The month abbreviation is looked up in the table. A month name not in the table
			// gives null, and the cast then throws.
			return new DateTime(
				GetIntValue(match, Year),
				(int) MonthNameToNumber[GetValue(match, Month)],
				GetIntValue(match, Day)
				);
		}

		/// <summary>
		/// Parses a date in the form yyyy-mm-dd , e.g. 1999-01-01
		/// </summary>
		private DateTime GetDate_mm(Match match)
		{
			return new DateTime(
				GetIntValue(match, Year),
				GetIntValue(match, Month),
				GetIntValue(match, Day)
				);
		}
	}
}
