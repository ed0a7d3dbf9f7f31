/*
 * Reads and writes the dry deposition mitigation text format for a DAVModification. The format is
 * nine labelled pond, ditch and stream parameters, then a header line, then one row of
 * per-application rates for each hour. Save writes the parameters in groups of three separated by
 * blank lines and then the rate table. Load reads the same labels in the same order and expects
 * the rows to start at hour 0 with consecutive hour labels. Both sides build labels and hour
 * prefixes from the shared constants and GetHourText, so changing either one changes reading and
 * writing alike.
 */
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Text;

namespace Swan.ProcessingEngine.DAVModification;

public class DAVFileHandler
{
    /// <summary>
    /// Labels are padded so the values line up in the saved file; Load looks for the same strings,
    /// so changing one stops existing files from being read.
    /// </summary>
    private const string PondContributionFactorLabel = "Pond contribution factor: ";
    private const string PondWidthFactorLabel = "Pond width factor:        ";
    private const string PondTimeOffsetLabel = "Pond time offset (h):     ";
    private const string DitchContributionFactorLabel = "Ditch contribution factor: ";
    private const string DitchWidthFactorLabel = "Ditch width factor:        ";
    private const string DitchTimeOffsetLabel = "Ditch time offset (h):     ";
    private const string StreamContributionFactorLabel = "Stream contribution factor: ";
    private const string StreamWidthFactorLabel = "Stream width factor:        ";
    private const string StreamTimeOffsetLabel = "Stream time offset (h):     ";
    /// <summary>
    /// Load compares this header with both sides trimmed, so surrounding whitespace is ignored but
    /// the inner text must match exactly.
    /// </summary>
    private const string MitigationColumnsHeader = "Hour   Rates for applications 1-8 (mg/m²)";
    private const char RateSeparator = ' ';

    private DAVFileHandler() { }

    /// <summary>
    /// Loads the dry deposition mitigation parameters from a text reader.
    /// </summary>
    public static void Load(TextReader textReader, DAVModification davMod, double fileFormat)
    {
        // Every method takes the same monitor on the class type; Monitor locks are re-entrant, so
        // the nested locks in GetRateArrayForHour and GetHourText do not block when called from
        // here.
        lock (typeof(DAVFileHandler))
        {
            try
            {
                // The with expression finishes all nine reads before anything is assigned, so a
                // parse failure leaves the current DAVConfig untouched. VapourPressureThreshold is
                // carried over from the current config. Reads advance the reader in sequence, so
                // this order must match the order Save writes.
                davMod.DAVConfig = davMod.DAVConfig with
                {
                    PondContributionFactor =
                        ParseHelper.GetSingleParameterValue(textReader, PondContributionFactorLabel),
                    PondWidthFactor = ParseHelper.GetSingleParameterValue(textReader, PondWidthFactorLabel),
                    PondTimeOffset = ParseHelper.GetIntegerParameterValue(textReader, PondTimeOffsetLabel),
                    DitchContributionFactor =
                        ParseHelper.GetSingleParameterValue(textReader, DitchContributionFactorLabel),
                    DitchWidthFactor = ParseHelper.GetSingleParameterValue(textReader, DitchWidthFactorLabel),
                    DitchTimeOffset = ParseHelper.GetIntegerParameterValue(textReader, DitchTimeOffsetLabel),
                    StreamContributionFactor =
                        ParseHelper.GetSingleParameterValue(textReader, StreamContributionFactorLabel),
                    StreamWidthFactor = ParseHelper.GetSingleParameterValue(textReader, StreamWidthFactorLabel),
                    StreamTimeOffset = ParseHelper.GetIntegerParameterValue(textReader, StreamTimeOffsetLabel),
                };


                // read deposition rates per hour
                string nextParameterLine = ParseHelper.GetNextParameterLine(textReader);
                // The FOCUSException thrown here is caught below and wrapped again, so callers
                // find it as the inner exception.
                if (nextParameterLine.Trim() != MitigationColumnsHeader.Trim())
                {
                    throw new FOCUSException("Could not find deposition rates section");
                }
                else
                {
                    // Row n must carry the label from GetHourText(n), e.g. the third row must
                    // start with "2-3". Values are copied straight into DepositionValues, so rows
                    // read before a failing row stay changed.
                    for (int hour = 0; hour < DAVModification.NumberOfDepositionValues; hour++)
                    {
                        float[] depValuesForHour = GetRateArrayForHour(ParseHelper.GetNextParameterLine(textReader), hour);
                        for (int application = 0; application < DAVModification.MaximumApplicationsCount; application++)
                        {
                            davMod.DepositionValues[hour, application] = depValuesForHour[application];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new FOCUSException("An error occurred while loading dry deposition parameters: ", ex);
            }
        }
    }

    public static void Save(TextWriter textWriter, DAVModification davModification)
    {
        lock (typeof(DAVFileHandler))
        {
            try
            {
                // Values are formatted with the invariant culture, matching the invariant
                // float.Parse used when rates are read back.
                textWriter.WriteLine(
                    PondContributionFactorLabel + davModification.DAVConfig.PondContributionFactor.ToString(CultureInfo
                        .InvariantCulture));
                textWriter.WriteLine(PondWidthFactorLabel +
                                     davModification.DAVConfig.PondWidthFactor.ToString(CultureInfo.InvariantCulture));
                textWriter.WriteLine(PondTimeOffsetLabel +
                                     davModification.DAVConfig.PondTimeOffset.ToString(CultureInfo.InvariantCulture));
                textWriter.WriteLine(string.Empty);
                textWriter.WriteLine(DitchContributionFactorLabel +
                                     davModification.DAVConfig.DitchContributionFactor.ToString(CultureInfo
                                         .InvariantCulture));
                textWriter.WriteLine(DitchWidthFactorLabel +
                                     davModification.DAVConfig.DitchWidthFactor.ToString(CultureInfo.InvariantCulture));
                textWriter.WriteLine(DitchTimeOffsetLabel +
                                     davModification.DAVConfig.DitchTimeOffset.ToString(CultureInfo.InvariantCulture));
                textWriter.WriteLine(string.Empty);
                textWriter.WriteLine(StreamContributionFactorLabel +
                                     davModification.DAVConfig.StreamContributionFactor.ToString(CultureInfo
                                         .InvariantCulture));
                textWriter.WriteLine(StreamWidthFactorLabel +
                                     davModification.DAVConfig.StreamWidthFactor.ToString(CultureInfo.InvariantCulture));
                textWriter.WriteLine(StreamTimeOffsetLabel +
                                     davModification.DAVConfig.StreamTimeOffset.ToString(CultureInfo.InvariantCulture));
                textWriter.WriteLine(string.Empty);

                // The table is built in memory and written in one call, so a formatting failure
                // writes none of its rows.
                var sb = new StringBuilder();
                sb.AppendLine(MitigationColumnsHeader);
                // Row and column counts come from the array, while Load reads exactly
                // NumberOfDepositionValues rows of MaximumApplicationsCount values, so the array
                // dimensions must equal those constants for Load to read back the same table.
                for (var hour = 0; hour < davModification.DepositionValues.GetLength(0); hour++)
                {
                    var hourText = GetHourText(hour);
                    // The label plus a space is padded to seven characters: hour 0 gives "0-1"
                    // followed by four spaces, and hour 10 gives "10-11" followed by two.
                    sb.Append((hourText + " ").PadRight(7));
                    for (var application = 0;
                         application < davModification.DepositionValues.GetLength(1);
                         application++)
                    {
                        sb.Append(davModification.DepositionValues[hour, application]
                            .ToString(CultureInfo.InvariantCulture));
                        // Values are separated by RateSeparator, and a newline follows the last
                        // value, so each row ends with a single line break.
                        if (application < davModification.DepositionValues.GetLength(1) -
                            1)
                        {
                            sb.Append(RateSeparator.ToString());
                        }
                        else
                        {
                            sb.Append(Environment.NewLine);
                        }
                    }
                }

                textWriter.Write(sb.ToString());
            }
            catch (Exception ex)
            {
                throw new FOCUSException($"An error occurred while saving dry deposition parameters: {ex.Message}", ex);
            }
        }
    }

    /// <param name="hour">The starting hour (0-23).</param>
    private static float[] GetRateArrayForHour(string rateText, int hour)
    {
        // Parses one table row into an array of MaximumApplicationsCount floats; any failure,
        // including a wrong token count or hour label, is rethrown naming the expected hour.
        lock (typeof(DAVFileHandler))
        {
            var hourText = GetHourText(hour);
            var result = new float[DAVModification.MaximumApplicationsCount];
            try
            {
                // First split hour rates using ' ' or Tab character
                char[] delimiterChars = { RateSeparator, '\t' };
                // Runs of spaces or tabs produce empty tokens, which the loop below drops, so
                // padding in the file is harmless.
                var rates = rateText.Split(delimiterChars);
                var strippedRates = new StringCollection();
                foreach (var str in rates)
                {
                    var outStr = str.Trim();
                    if (outStr != string.Empty)
                    {
                        strippedRates.Add(outStr);
                    }
                }

                // Then check count: the hour and the application rates total to 9.
                // The following test on nr. of values expects the structure of application columns 'per hour'.
                if (strippedRates.Count != DAVModification.MaximumApplicationsCount + 1)
                {
                    throw new FOCUSException("Invalid number of values");
                }

                // A row that is skipped or out of order fails here, because its label differs from
                // the one expected for this hour.
                if (strippedRates[0] != hourText)
                {
                    throw new FOCUSException("Unexpected hour: '" + strippedRates[0] + "'");
                }

                for (var application = 0; application < DAVModification.MaximumApplicationsCount; application++)
                {
                    // Token 0 is the hour label, so the value for application index i is read from
                    // token i + 1.
                    ParseHelper.TestForSingle(strippedRates[application + 1],
                        $"Application {application + 1}", CultureInfo.InvariantCulture);
                    result[application] = float.Parse(strippedRates[application + 1], CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                throw new FOCUSException("Could not read rates for hour " + hourText, ex);
            }

            return result;
        }
    }

    /// <summary>
    /// From hour = 0 returns "0-1", from hour = 23 returns "23-24", from hour = 24 returns "24-25".
    /// </summary>
    private static string GetHourText(int hour)
    {
        lock (typeof(DAVFileHandler))
        {
            // Load and Save both take hour labels from here, which keeps the written and the
            // expected prefixes identical.
            return hour.ToString(CultureInfo.InvariantCulture) + "-" + (hour + 1).ToString(CultureInfo.InvariantCulture);
        }
    }
}
