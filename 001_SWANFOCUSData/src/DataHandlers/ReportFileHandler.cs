using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using SWAN.FOCUSData.Data;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;

namespace SWAN.FOCUSData.DataHandlers
{
	/// <summary>
	/// Reads the report file written by FOCUS.
	/// </summary>
	internal class ReportFileHandler : FOCUSFileHandler
	{
		//Note: this class relies on the format of the text file we are trying to search through.
		//Changes to the format (e.g. can't have multiple ((1st,2nd),(run1,run2,run3),drainage type)) will need amends in code here.

		private static readonly ReportFileHandler Singleton = new ReportFileHandler();

		/// <summary>
		/// The segment of the header of the table with which we are concerned; the left same hand side and the middle of the table.
		/// Note that this will also appear in other tables (e.g. the 'Legislative standard summary table').
		/// </summary>
		private static readonly string TableHeaderSegment = "Scenario-WaterbodyType-|-Method";

		/// <summary>
		/// An initial check that ensures that the line is one of four types for which we are concerned:
		/// 1: scenario followed by 'station' + waterbodyType1 method1
		/// 2: '' + '' + waterbodyType2 method2
		/// 3: '' + '' + waterbodyType3 method3
		/// 4: '' + '' + waterbodyType4 method4
		/// </summary>
		private static readonly Regex SimpleReportLineCheckRegex = new Regex(@"\(1st|2nd\)");

		/// <summary>
		/// A report line consists of:
		/// 	- a Scenario name.
		/// 	- a waterbody type (1st|2nd,run1|run2|run3,drainage|no drainage)
		/// 	- a method summary, i.e. either a 'threshold concentration in drainage water' or a
		/// 	  'centile of concentration in drainage water'.
		/// Note that we only read the first of these, even if there were multiple.
		/// </summary>
		private static readonly Regex ReportLineRegex =
			new Regex(String.Format(@"^\s+\*\s+(?<{0}>.+?)\s{{2,}}(?<{1}>.+?)\((1st|2nd)\)\s+.+?\s{{1,6}}.+?\s{{2,}}(?<{2}>.+?)\s{{2,}}",
				Data, Data2, Data3));

		private ReportFileHandler()
		{
		}

		/// <summary>
		/// Gets the singleton instance (note that this handler is stateless).
		/// </summary>
		public static ReportFileHandler SingletonInstance
		{
			get { return Singleton; }
		}

		/// <summary>
		/// Reads 'stream' and parses the waterbody type and concentration method contained within, for each unique scenario name.
		/// </summary>
		/// <returns>Returns an enumerable of unique scenario names and their associated waterbody types and concentration methods.</returns>
		public IEnumerable<ReportDataItem> Read(Stream stream)
		{
			var returnList = new List<ReportDataItem>();

			try
			{
				// The read starts from the beginning, so a stream that has already been read can
				// be passed in again, but it must support seeking.
				stream.Seek(0, SeekOrigin.Begin);
				var reader = new StreamReader(stream, IOHelper.TextFileEncoding);

				string currentLine;
				do
				{
					// Lines are skipped up to the first table header. If the header is never
					// found, the method throws instead of returning an empty list.
					currentLine = reader.ReadLine();

					if (currentLine == null)
					{
						throw new FOCUSException("Failed to parse _report.txt file.");
					}
				} while (!currentLine.Contains(TableHeaderSegment));

				//Start reading after the header.
				while ((currentLine = reader.ReadLine()) != null)
				{
					// This pre-check only finds lines that contain "(1st" or "2nd)". Those lines
					// then have to pass the full pattern.
					if (SimpleReportLineCheckRegex.Match(currentLine).Success)
					{
						//A match - try reading the pertinent information
						var match = ReportLineRegex.Match(currentLine);

						// Lines that fail the full pattern are skipped without any error. Repeated
						// scenario names are all added.
						if (match.Success)
						{
							//add this to the return list
							returnList.Add(
								new ReportDataItem(
									GetData(match),
									GetData2(match),
									GetData3(match)));
						}
					}
				}

				return returnList;
			}
			catch (Exception ex)
			{
				// A FOCUSException is passed on unchanged. Any other error is wrapped so that
				// callers only have to handle FOCUSException.
				if (ex is FOCUSException) throw;

				throw new FOCUSException("Report file could not be parsed.", ex);
			}
		}
	}
}
