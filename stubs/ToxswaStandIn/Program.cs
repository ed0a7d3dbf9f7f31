// Stand-in for the outside TOXSWA model program: reads a run's .txw loadings and support-file table and writes a summary (.sum), or an error file (.ERR) when an input cannot be read.
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ToxswaStandIn;

internal static class Program
{
    private static readonly Regex LoadingsStart = new(@"^\s*[Tt]able Loadings.*");
    private static readonly Regex SupportFilesStart = new(@"^\s*[Tt]able Soil Substances.*");
    private static readonly Regex TableEnd = new(@"^\s*[Ee]nd_table.*");
    // The loading is the third whitespace-separated field of a row, without a trailing dot.
    private static readonly Regex LoadingRow = new(@"^.*?\s+.*?\s+(?<a>.*?)\.?\s+.*");
    private static readonly Regex Substance = new(@"^(?<a>.*?)\.?\s+SubstanceName\s+! .*");

    /// <summary>
    /// Called as "exe runId" in the folder that holds runId.txw.
    /// </summary>
    private static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine("Usage: TOXSWA_SWAN5.exe <run id>");
            return 1;
        }

        var runId = args[0];
        try
        {
            File.WriteAllLines(runId + ".sum", Summarise(runId, Stopwatch.StartNew()));
            return 0;
        }
        catch (Exception ex)
        {
            File.WriteAllText(runId + ".ERR", $"Error in TOXSWA run {runId}: {ex.Message}{Environment.NewLine}");
            Console.Error.WriteLine(ex.Message);
            return 1;
        }
    }

    private static IEnumerable<string> Summarise(string runId, Stopwatch stopwatch)
    {
        var txw = runId + ".txw";
        if (!File.Exists(txw))
        {
            throw new FileNotFoundException($"Input file '{txw}' not found.");
        }

        var lines = File.ReadAllLines(txw);
        var loadings = Table(lines, LoadingsStart, "Loadings").Select(x =>
        {
            var match = LoadingRow.Match(x);
            return match.Success && double.TryParse(match.Groups["a"].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var value)
                ? value
                : throw new FormatException($"Unreadable loading row '{x}'.");
        }).ToList();
        var supportFiles = Table(lines, SupportFilesStart, "Soil Substances").Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
        var substance = lines.Select(x => Substance.Match(x)).FirstOrDefault(x => x.Success)?.Groups["a"].Value.Trim() ?? "unknown";

        var summary = new List<string>
        {
            "* Stand-in for the outside TOXSWA model program: summary computed from the .txw loadings and support files.",
            $"* Run ID: {runId}",
            $"* Substance: {substance}",
            $"* Number of loadings: {loadings.Count}",
            $"* Total loading: {loadings.Sum().ToString("0.000E+00", CultureInfo.InvariantCulture)}",
            $"* Maximum loading: {(loadings.Count > 0 ? loadings.Max() : 0).ToString("0.000E+00", CultureInfo.InvariantCulture)}",
            $"* Support files: {supportFiles.Count}"
        };
        foreach (var supportFile in supportFiles)
        {
            var path = supportFile.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(path))
            {
                throw new FileNotFoundException($"Support file '{supportFile}' not found.");
            }

            // Comment lines start with '*' and application lines with '#'; the rest are data rows.
            var rows = File.ReadLines(path).Count(x => x.Trim().Length > 0 && !x.TrimStart().StartsWith("*") && !x.TrimStart().StartsWith("#"));
            summary.Add($"*   {supportFile}: {rows} data rows");
        }

        summary.Add($"* The run time was {(int)stopwatch.Elapsed.TotalSeconds} s");
        return summary;
    }

    /// <summary>
    /// The lines between a table's start line and its end_table line.
    /// </summary>
    private static IEnumerable<string> Table(string[] lines, Regex start, string name)
    {
        var first = Array.FindIndex(lines, x => start.IsMatch(x));
        var end = first < 0 ? -1 : Array.FindIndex(lines, first + 1, x => TableEnd.IsMatch(x));
        if (end < 0)
        {
            throw new FormatException($"Table '{name}' not found or not closed.");
        }

        return lines.Skip(first + 1).Take(end - first - 1);
    }
}
