/*
 * Writes one CSV row per event, pairing each P2TEvent with the result that has the same EventDate.
 * Before writing, it checks that the counts match, that event dates are unique and that both sets
 * of dates agree, and throws FOCUSException if any check fails. Rows keep the order of the events,
 * every value is formatted with the IO culture, and all lines are written in one call to the
 * injected file service.
 */
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Mitigations.RunOff.VfsMod.Data;
using System.Collections.Generic;
using System.Linq;

namespace SWAN.Mitigations.RunOff.VfsMod.DataHandlers;
internal class VfsCsvWriter : IVfsCsvWriter
{
    /// <summary>
    /// The header order must match the value order built for each row; a new column needs its value
    /// added at the same position.
    /// </summary>
    private static readonly IEnumerable<string> CsvColumns = [
        "EventDate (YYMMDD)",
        "EventDuration (h)",
        "Days2NextEvent (d)",
        "P2TRow",
        "RunOffVolume (mm/h)",
        "RunOffFlux (mg as/m2/h)",
        "ErosionMass (kg/h)",
        "ErosionFlux (mg as/m2/h)",
        "Precipitation (mm)",
        "PesticideReduction (frac)",
        "RunoffInflowReduction (frac)",
        "SedimentReduction (frac)",
        "ResidualMass (mg/m2)",
        "RunoffInflow (m3)",
        "SedimentInflow (Kg)",
        "PhaseDistribution (-)"
    ];

    private readonly IFileService _fileService;

    public VfsCsvWriter(IFileService fileService)
    {
        _fileService = fileService;
    }
    
    public void WriteCsv(IEnumerable<P2TEvent> events, IEnumerable<VfsModEventResult> eventResults, string csvPath)
    {
        // error checking
        if (events.Count() != eventResults.Count())
        {
            throw new FOCUSException("Number of events did not match number of results when writing CSV.");
        }

        // Event dates must be unique because each result is found by date with Single, which
        // throws if more than one result matches.
        if (events.Select(x => x.EventDate).Distinct().Count() != events.Select(x => x.EventDate).Count())
        {
            throw new FOCUSException("Event dates were duplicated when writing CSV.");
        }

        // Example: events dated 1, 2, 3 and results dated 1, 2, 2 pass the count checks but fail
        // here, because the result dates are not made distinct.
        if (!events.Select(x => x.EventDate).Distinct().OrderBy(x => x).SequenceEqual(eventResults.Select(x => x.EventDate).OrderBy(x => x)))
        {
            throw new FOCUSException("Event result dates did not match event dates when writing CSV.");
        }
        
        var outputLines = new List<string> { string.Join(',', CsvColumns) };
        foreach (var p2tEvent in events)
        {
            // This searches the results once per event, so the work grows with the square of the
            // event count.
            var result = eventResults.Single(x => x.EventDate == p2tEvent.EventDate);
            var lineValues = new[]
            {
                p2tEvent.EventDate.ToString("yyMMdd", IOHelper.IOCulture),
                p2tEvent.EventDurationInHours.ToString(IOHelper.IOCulture),
                p2tEvent.NumberOfDaysToNextEvent.ToString(IOHelper.IOCulture),
                p2tEvent.P2TRow.ToString(IOHelper.IOCulture),
                p2tEvent.RunOffVolume.ToString(IOHelper.IOCulture),
                p2tEvent.RunOffFlux.ToString(IOHelper.IOCulture),
                p2tEvent.ErosionMass.ToString(IOHelper.IOCulture),
                p2tEvent.ErosionFlux.ToString(IOHelper.IOCulture),
                p2tEvent.Precipitation.ToString(IOHelper.IOCulture),
                result.PesticideReduction.ToString(IOHelper.IOCulture),
                result.RunoffInflowReduction.ToString(IOHelper.IOCulture),
                result.SedimentReduction.ToString(IOHelper.IOCulture),
                result.ResidualMass.ToString(IOHelper.IOCulture),
                result.RunoffInflow.ToString(IOHelper.IOCulture),
                result.SedimentInflow.ToString(IOHelper.IOCulture),
                result.PhaseDistribution.ToString(IOHelper.IOCulture)
            };

            outputLines.Add(string.Join(',', lineValues));
        }

        _fileService.WriteAllLines(csvPath, outputLines);
    }
}
