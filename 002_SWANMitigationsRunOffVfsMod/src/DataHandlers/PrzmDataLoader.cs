/*
 * Turns PRZM output into runoff events and compound properties for VFSMOD. LoadP2TEvents parses
 * the p2t file into rows and groups consecutive rows with identical nonzero runoff values into
 * events. It then adds each event's precipitation from the zts file and the number of days until
 * the following event. LoadCompoundProperties reads Kd and a rate constant at fixed line offsets
 * below the "Soil Series:" line of an INP file.
 */
using System.Globalization;
using static SWAN.FOCUSData.Data.DataLookUp;
using static SWAN.FOCUSData.Data.PRZMData;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Mitigations.RunOff.VfsMod.Data;

namespace SWAN.Mitigations.RunOff.VfsMod.DataHandlers;

internal class PrzmDataLoader(IFileIoHelper fileIoHelper) : IPrzmDataLoader
{
 private class PrzmRowDataWithLineNumber : RowData
 {
  /// <summary>
  /// The 1-based line number in the p2t file. Skipped comment lines still count toward it.
  /// </summary>
  public int RowNumber { get; init; }
 }

 private readonly IFileIoHelper fileIoHelper = fileIoHelper;

 public IEnumerable<P2TEvent> LoadP2TEvents(string p2tPath, string ztsPath, Scenario scenario)
 {
  List<List<PrzmRowDataWithLineNumber>> eventsFromP2tEvents = GroupP2tRowsIntoEvents(LoadP2tRows(p2tPath)).ToList();
  IEnumerable<string> ztsLines = fileIoHelper.ReadAllLines(ztsPath);
  List<P2TEvent> result = new List<P2TEvent>();
  for (int i = 0; i < eventsFromP2tEvents.Count; i++)
  {
   // The event date is the first row's calendar day with the time set to 01:00.
   DateTime date = DateOnly.FromDateTime(eventsFromP2tEvents[i].First().DateAndTime).ToDateTime(new TimeOnly(1, 0));
   P2TEvent p2TEvent = new P2TEvent(scenario)
   {
    EventDurationInHours = eventsFromP2tEvents[i].Count,
    EventDate = date,
    P2TRow = eventsFromP2tEvents[i].First().RowNumber,
    RunOffVolume = eventsFromP2tEvents[i].First().RunOffVolume,
    RunOffFlux = eventsFromP2tEvents[i].First().RunOffFlux,
    ErosionMass = eventsFromP2tEvents[i].First().ErosionMass,
    ErosionFlux = eventsFromP2tEvents[i].First().ErosionFlux,
    Precipitation = GetPrecipitation(ztsLines, DateOnly.FromDateTime(date))
   };
   if (i > 0)
   {
    // The previous event's gap is filled in once the next event is known, so the last event keeps
    // its initial value. Both dates fall at 01:00, so the difference is a whole number of days.
    // For example, 3 March to 7 March gives 4.
    result[i - 1].NumberOfDaysToNextEvent = (int)(p2TEvent.EventDate - result[i - 1].EventDate).TotalDays;
   }

   result.Add(p2TEvent);
  }

  return result;
 }

 private static IEnumerable<List<PrzmRowDataWithLineNumber>> GroupP2tRowsIntoEvents(IEnumerable<PrzmRowDataWithLineNumber> p2tRows)
 {
  List<PrzmRowDataWithLineNumber> currentEvent = new List<PrzmRowDataWithLineNumber>();
  foreach (PrzmRowDataWithLineNumber row in p2tRows)
  {
   // An event closes on a zero-runoff row or on any change in the four values. For example, runoff
   // volumes 2, 2, 0, 2 give two events of two rows and one row. Volumes 2, 2, 3 also split, into
   // [2, 2] and [3].
   if (currentEvent.Any() && (Math.Abs(row.RunOffVolume) < double.Epsilon || row.RunOffVolume != currentEvent.Last().RunOffVolume || row.RunOffFlux != currentEvent.Last().RunOffFlux || row.ErosionMass != currentEvent.Last().ErosionMass || row.ErosionFlux != currentEvent.Last().ErosionFlux))
   {
    // The list is copied before Clear, so the yielded event is not emptied.
    yield return currentEvent.ToList();
    currentEvent.Clear();
   }

   // Zero-runoff rows only separate events and are never stored in one.
   if (Math.Abs(row.RunOffVolume) >= double.Epsilon)
   {
    currentEvent.Add(row);
   }
  }

  if (currentEvent.Any())
  {
   yield return currentEvent.ToList();
  }
 }

 public CompoundProperties LoadCompoundProperties(string inpPath, bool isMetabolite)
 {
  List<string> inpLines;
  try
  {
   inpLines = fileIoHelper.ReadAllLines(inpPath).ToList();
  }
  catch (Exception innerException)
  {
   throw new FOCUSException("Error reading INP file '" + inpPath + "'.", innerException);
  }

  int soilSeriesIndex = inpLines.FindIndex(x => x.Contains("Soil Series:"));
  // Kd is on the 11th line below "Soil Series:" and the rate is on the 10th. The parent compound
  // uses the fifth Kd field and the first rate field, and a metabolite uses the sixth and second.
  // Only the metabolite path checks field counts.
  string[] kdFields = inpLines[soilSeriesIndex + 11].Split(' ', StringSplitOptions.RemoveEmptyEntries);
  string[] rateFields = inpLines[soilSeriesIndex + 10].Split(' ', StringSplitOptions.RemoveEmptyEntries);
  if (isMetabolite && (kdFields.Length < 6 || rateFields.Length < 6))
  {
   throw new FOCUSException("Metabolite data missing from INP file '" + inpPath + "'.");
  }

  double kd = double.Parse(isMetabolite ? kdFields[5] : kdFields[4], CultureInfo.InvariantCulture);
  double rateConstant = double.Parse(isMetabolite ? rateFields[1] : rateFields[0], CultureInfo.InvariantCulture);
  return new CompoundProperties
  {
   Kd = kd,
   RateConstant = rateConstant
  };
 }

 private static double GetPrecipitation(IEnumerable<string> ztsData, DateOnly date)
 {
  // Matches a line that begins, for example, " TSR PRZ  1992  3 15", with month and day
  // right-aligned to width 2. The eighth non-blank field is the value returned. Single throws if
  // no line or several lines match.
  return double.Parse(ztsData.Single(x => x.StartsWith($" TSR PRZ  {date.Year} {date.Month,2} {date.Day,2}")).Split(' ').Where(x => !string.IsNullOrWhiteSpace(x))
   .ToList()[7], CultureInfo.InvariantCulture);
 }

 private List<PrzmRowDataWithLineNumber> LoadP2tRows(string p2tPath)
 {
  List<string> lines = fileIoHelper.ReadAllLines(p2tPath).ToList();
  List<PrzmRowDataWithLineNumber> rows = new List<PrzmRowDataWithLineNumber>();
  for (int i = 0; i < lines.Count; i++)
  {
   // Lines that start with '*' or '#' are skipped.
   if (!lines[i].StartsWith('*') && !lines[i].StartsWith('#'))
   {
    List<string> fields = lines[i].Split(' ').Where(x => !string.IsNullOrWhiteSpace(x))
     .ToList();
    rows.Add(new PrzmRowDataWithLineNumber
    {
     RowNumber = i + 1,
     DateAndTime = DateTime.ParseExact(fields[0].Substring(0, 11), "dd-MMM-yyyy", CultureInfo.InvariantCulture),
     RunOffVolume = double.Parse(fields[1], CultureInfo.InvariantCulture),
     RunOffFlux = double.Parse(fields[2], CultureInfo.InvariantCulture),
     ErosionMass = double.Parse(fields[3], CultureInfo.InvariantCulture),
     ErosionFlux = double.Parse(fields[4], CultureInfo.InvariantCulture)
    });
   }
  }

  return rows;
 }
}
