using SWAN.FOCUSData.Data;
using SWAN.Infrastructure;
using SWAN.Infrastructure.Errors;

namespace Swan.ProcessingEngine.DAVModification;

/// <summary>
/// Class with algorithms for configuring macro and prze support data in accordance with a
/// corresponding dry deposition mitigation given by a DAVModification object.
/// </summary>
public class DAVProcessor
{
    // Messages
    private const string DryDepositionApplied = "Dry deposition mitigation has been applied to: ";
    private const string NoSupportDataAvailable = "No support data is available: ";

    // Constants
    private const int M2tStartingHourIndex = 9;
    private const int P2tStartingHourIndex = 8;

    /// <summary>
    /// Prevents a default instance of the <see cref="DAVProcessor"/> class from being created.
    /// </summary>
    private DAVProcessor()
    {
    }

    /// <summary>
    /// Modifies the flux in the supplied toxswa data object according to the
    /// mitigation configuration.
    /// </summary>
    /// <param name="toxswaData">Toxswa data object.</param>
    /// <param name="logger">Message logger.</param>
    /// <param name="modification">The modification.</param>
    /// <exception cref="FOCUSException">When the water body type is not valid.</exception>
    /// <exception cref="FOCUSException">When no support data is available.</exception>
    public static void Process(TOXSWAData toxswaData, Logger logger, DAVModification modification)
    {
        // Locking on the type serializes every call to Process across threads, even calls on
        // different data objects.
        lock (typeof(DAVProcessor))
        {
            DAVConfig davConfig = modification.DAVConfig!;

            // Set the feature specific properties
            var contributionFactor = 0f;
            var timeOffset = 0;

            // The factor applied to each rate is the water body's contribution factor times its
            // width factor. For example, 0.5 × 0.2 gives 0.1, so a 2 mg/m² rate adds 0.2 to the
            // flux.
            switch (toxswaData.WaterBodyEnum)
            {
                case DataLookUp.WaterBody.Stream:
                    contributionFactor = davConfig.StreamContributionFactor * davConfig.StreamWidthFactor;
                    timeOffset = davConfig.StreamTimeOffset;
                    break;
                case DataLookUp.WaterBody.Pond:
                    contributionFactor = davConfig.PondContributionFactor * davConfig.PondWidthFactor;
                    timeOffset = davConfig.PondTimeOffset;
                    break;
                case DataLookUp.WaterBody.Ditch:
                    contributionFactor = davConfig.DitchContributionFactor * davConfig.DitchWidthFactor;
                    timeOffset = davConfig.DitchTimeOffset;
                    break;
                default:
                    // Any water body other than stream, pond or ditch stops processing before any
                    // flux is changed.
                    throw new FOCUSException("Water body type not valid: " + toxswaData.WaterBodyEnum!.ToString());
            }

            // Get deposition values and other variables used in both algorithms
            float[,] depositionRates = modification.DepositionValues;
            var currentDateIndex = 0;
            var environmentHour = 0;
            // The row reached on an application day is the starting hour plus the offset. For
            // example, MACRO with an offset of −8 gives hour 1; PRZM with an offset of 14 gives
            // hour 22.
            if (toxswaData.MacroData != null)
            {
                // For MACRO the starting point is at hour 9 in reference to entry point; m2t extract application data for month before Origin Date
                environmentHour = M2tStartingHourIndex + timeOffset;
            }
            else
            {
                // For PRZM the starting point is at hour 8 in reference to entry point; p2t extract application data from OriginDate
                environmentHour = P2tStartingHourIndex + timeOffset;
            }

            // Modify the flux according to the support data type present in the
            // supplied toxswaData object.
            if (toxswaData.MacroData != null)
            {
                MACROData support = toxswaData.MacroData;
                List<DateTime> swaApplicationDates = support.ApplicationDates.ToList();
                IEnumerator<MACROData.RowData> rowDataEnumerator = support.Rows.GetEnumerator();
                rowDataEnumerator.Reset();
                while (rowDataEnumerator.MoveNext())
                {
                    DateTime outerDate = rowDataEnumerator.Current.DateAndTime;
                    outerDate = outerDate.Date;
                    // Application dates are matched in order; a row date that skips past the next
                    // application date never matches again, so later applications are not applied.
                    if (outerDate.CompareTo(swaApplicationDates[currentDateIndex].Date) == 0)
                    {
                        // Skips forward from the first row of the application day to the starting
                        // hour; the return value of MoveNext is not checked, so this relies on
                        // enough rows following.
                        for (var hour = 0; hour < environmentHour; hour++)
                        {
                            rowDataEnumerator.MoveNext();
                        }

                        // Adds 24 consecutive hourly rates, which can run past midnight into the
                        // next day's rows.
                        for (var toxswaApTimeHour = 0; toxswaApTimeHour < DAVModification.NumberOfDepositionValues; toxswaApTimeHour++)
                        {
                            if (toxswaApTimeHour > 0)
                            {
                                rowDataEnumerator.MoveNext();
                            }

                            // The rate column is the application's position in the date list, so
                            // column n is used for the nth application date.
                            rowDataEnumerator.Current.Flux += depositionRates[toxswaApTimeHour, currentDateIndex] * contributionFactor;
                        }

                        currentDateIndex++;
                        // Stops after the last application so the date list is never indexed past
                        // its end.
                        if (currentDateIndex == swaApplicationDates.Count)
                        {
                            break;
                        }
                    }
                }

                // Make note in TOXSWAData object
                toxswaData.SetMitigationApplied(Mitigation.DepositionAfterVolatisation, true);

                logger.WriteLine(DryDepositionApplied + support.NewFileName);
            }
            else if (toxswaData.PrzmData != null)
            {
                PRZMData support = toxswaData.PrzmData;
                List<DateTime> swaApplicationDates = support.ApplicationDates.ToList();
                IEnumerator<PRZMData.RowData> rowDataEnumerator = support.Rows.GetEnumerator();
                rowDataEnumerator.Reset();
                while (rowDataEnumerator.MoveNext())
                {
                    PRZMData.RowData rowData = rowDataEnumerator.Current;
                    DateTime outerDate = rowDataEnumerator.Current.DateAndTime;
                    outerDate = outerDate.Date;
                    if (outerDate.CompareTo(swaApplicationDates[currentDateIndex].Date) == 0)
                    {
                        for (var hour = 0; hour < environmentHour; hour++)
                        {
                            rowDataEnumerator.MoveNext();
                        }

                        // rowData must be re-read after the skip; otherwise the first rate would
                        // land on the day's first row.
                        rowData = rowDataEnumerator.Current;
                        for (var toxswaApTimeHour = 0; toxswaApTimeHour < DAVModification.NumberOfDepositionValues; toxswaApTimeHour++)
                        {
                            if (toxswaApTimeHour > 0)
                            {
                                // Attempt to move to next Row/(event) in data file.
                                rowDataEnumerator.MoveNext();
                                rowData = rowDataEnumerator.Current;
                            }

                            // PRZM receives the deposition in its runoff flux, while MACRO
                            // receives it in its flux.
                            rowData.RunOffFlux += depositionRates[toxswaApTimeHour, currentDateIndex] * contributionFactor;
                        }

                        currentDateIndex++;
                        if (currentDateIndex == swaApplicationDates.Count)
                        {
                            break;
                        }
                    }
                }

                // Make note in TOXSWAData object
                toxswaData.SetMitigationApplied(Mitigation.DepositionAfterVolatisation, true);

                // Log message
                logger.WriteLine(DryDepositionApplied + support.NewFileName);
            }
            else
            {
                // No support data is available
                var errorMessage = NoSupportDataAvailable + toxswaData.FileName;
                // The message is logged before throwing so the file name still reaches the log.
                logger.WriteLine(errorMessage);
                throw new FOCUSException(errorMessage);
            }
        }
    }
}
