/*
 * Supplies a per-day reference value for each of the four FOCUS scenarios R1 to R4, read from two
 * tab-separated tables in the application's base directory. Each table is loaded and checked only
 * when first used, then kept in memory as rows keyed by date. A lookup drops the time of day and
 * returns the column that matches the scenario. Any failure while loading is rethrown as a
 * FOCUSException that names the file.
 */
using static SWAN.FOCUSData.Data.DataLookUp;
using SWAN.Infrastructure;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Mitigations.RunOff.VfsMod.Data.VfsModInputFiles;
using SWAN.Mitigations.RunOff.VfsMod.DataHandlers;

namespace SWAN.Mitigations.RunOff.VfsMod.Data.ReferenceData;

public static class DataTables
{
 /// <summary>
 /// Lazy's default thread-safe mode parses the file once even if several callers ask at the same
 /// time. It also caches a load exception and rethrows it on every later access.
 /// </summary>
 private static readonly Lazy<ReferenceData> ThetaIData = new Lazy<ReferenceData>(() => new ReferenceData(ServiceContainer.GetService<IFileService>(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ThetaIData.txt")));

 private static readonly Lazy<ReferenceData> FocusTempData = new Lazy<ReferenceData>(() => new ReferenceData(ServiceContainer.GetService<IFileService>(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FOCUSTemp.txt")));

 public static double GetThetaI(DateTime date, Scenario scenario)
 {
  // Rows are parsed from "yyMMdd" and so carry midnight times. Without date.Date, a date such as
  // an event at 01:00 would match no row.
  return ThetaIData.Value.GetData(date.Date, scenario);
 }

 public static double GetFOCUSTemp(DateTime date, Scenario scenario)
 {
  return FocusTempData.Value.GetData(date.Date, scenario);
 }
}

internal class ReferenceData
{
 private readonly IList<ReferenceDataRow> rows;

 internal ReferenceData(IFileService fileService, string filePath)
 {
  try
  {
   IEnumerable<string> lines = fileService.ReadAllLines(filePath);
   // Skip(1) drops a header line. Each data line needs at least five tab-separated fields: the
   // date, then the R1 to R4 values. Extra fields are ignored, and a line with fewer fields
   // throws, which the catch below wraps.
   rows = lines.Skip(1).Select(x => x.Split('\t'))
    .Select(x => new ReferenceDataRow(DateTime.ParseExact(x[0], "yyMMdd", System.Globalization.CultureInfo.InvariantCulture), double.Parse(x[1], System.Globalization.CultureInfo.InvariantCulture), double.Parse(x[2], System.Globalization.CultureInfo.InvariantCulture), double.Parse(x[3], System.Globalization.CultureInfo.InvariantCulture), double.Parse(x[4], System.Globalization.CultureInfo.InvariantCulture))).ToList();
   if (!rows.Any())
   {
    throw new InvalidDataException("Loaded no data from '" + filePath + "'.");
   }

   // Invariant double.Parse accepts the text "NaN", so such values are rejected here explicitly.
   if (rows.Any(x => double.IsNaN(x.R1Value) || double.IsNaN(x.R2Value) || double.IsNaN(x.R3Value) || double.IsNaN(x.R4Value)))
   {
    throw new InvalidDataException("Found NaN values in '" + filePath + "'.");
   }
  }
  catch (Exception innerException)
  {
   // This also wraps the two InvalidDataExceptions thrown above, so callers only ever see a
   // FOCUSException.
   throw new FOCUSException("Failed to retrieve reference data from path '" + filePath + "'.", innerException);
  }
 }

 public double GetData(DateTime date, Scenario scenario)
 {
  // Single throws if the date is missing or appears more than once. Every day that is queried must
  // therefore occur exactly once in the table.
  return scenario switch
  {
   Scenario.R1 => rows.Single(x => x.Date == date).R1Value,
   Scenario.R2 => rows.Single(x => x.Date == date).R2Value,
   Scenario.R3 => rows.Single(x => x.Date == date).R3Value,
   Scenario.R4 => rows.Single(x => x.Date == date).R4Value,
   _ => throw new FOCUSException("Unknown or unsupported FOCUS scenario for VFSMOD."),
  };
 }
}
public class ReferenceDataRow
{
 public DateTime Date { get; }

 public double R1Value { get; }

 public double R2Value { get; }

 public double R3Value { get; }

 public double R4Value { get; }

 public ReferenceDataRow(DateTime date, double r1Value, double r2Value, double r3Value, double r4Value)
 {
  Date = date;
  R1Value = r1Value;
  R2Value = r2Value;
  R3Value = r3Value;
  R4Value = r4Value;
 }

 public override string ToString()
 {
  return $"({Date:ddMMyy}, {R1Value}, {R2Value}, {R3Value}, {R4Value})";
 }
}
