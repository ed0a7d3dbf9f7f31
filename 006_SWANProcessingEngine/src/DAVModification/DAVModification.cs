using System.Text;
using System.Globalization;
using System.Xml.Serialization;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Infrastructure.Errors;

namespace Swan.ProcessingEngine.DAVModification;

/// <summary>
/// Class for configuring PRZM or MACRO flux values in accordance
/// with the dry deposition rates.
/// DAV stands for dry deposition after volatilisation.
/// DAV configuration files are always in English (culture-invariant).
/// </summary>
public class DAVModification
{
    /// <summary>
    /// Number of features for the deposition values.
    /// </summary>
    public const int NumberOfDepositionValues = 24;

    /// <summary>
    /// Maximum number of rates in the table (deposition values).
    /// </summary>
    public const int MaximumApplicationsCount = 8;

    /// <summary>
    /// Filename from where the configuration values are taken.
    /// </summary>
    public const string ConfigurationFilename = "DAV.config";

    /// <summary>
    /// Deposition values (hourly values).
    /// </summary>
    public float[,] DepositionValues { get; private set; } = new float[NumberOfDepositionValues, MaximumApplicationsCount];

    /// <summary>
    /// Mitigation configuration values.
    /// </summary>
    public DAVConfig? DAVConfig { get; set; }

    /// <summary>
    /// Number of valid switch-on days.
    /// </summary>
    public int NumberOfApplications { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="DAVModification"/> class.
    /// </summary>
    public DAVModification()
    {
        Reset();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DAVModification"/> class.
    /// </summary>
    /// <param name="davModification">The DAV modification.</param>
    public DAVModification(DAVModification davModification)
    {
        // Only the rate array is cloned; DAVConfig is shared by reference, so both instances see
        // the same configuration object.
        DepositionValues = (float[,])davModification.DepositionValues.Clone();
        DAVConfig = davModification.DAVConfig;
        NumberOfApplications = davModification.NumberOfApplications;
    }

    /// <summary>
    /// Table description used, for example, when showing the values in the dialog when browsing reports.
    /// (Culture-invariant.)
    /// </summary>
    public string DescriptionTable => "Rates Set";

    /// <summary>
    /// Short description of the mitigation, such as used when hovering the mitigation label in the run overview.
    /// (Culture-invariant.)
    /// </summary>
    public string DescriptionShort => "Hover to see deposition rates...";

    /// <summary>
    /// Long description of the mitigation, such as used in the statistics box in the run overview.
    /// (Culture-invariant.)
    /// </summary>
    public string DescriptionLong
    {
        get
        {
            var sb = new StringBuilder();
            // The heading row is written before the grid, so the grid's 24 hour rows follow one
            // header line.
            sb.AppendLine("Hour   Deposition Rates (mg/m²)");
            AppendFormattedDepositionRateGrid(sb);
            return sb.ToString();
        }
    }

    /// <summary>
    /// Resets this instance.
    /// </summary>
    public void Reset()
    {
        // Clears all 24 × 8 = 192 rates before reloading the configuration, so a reset leaves no
        // rates from an earlier run.
        Array.Clear(DepositionValues, 0, NumberOfDepositionValues * MaximumApplicationsCount);

        var xmlSerializer = new XmlSerializer(typeof(DAVConfig));
        // The settings file is read from the application base directory, not the working
        // directory, so it must sit beside the executable.
        string absoluteFilename = IOHelper.EnsureDirectorySeparator(AppDomain.CurrentDomain.SetupInformation.ApplicationBase) + ConfigurationFilename;
        TextReader? reader = null;
        try
        {
            reader = new StreamReader(absoluteFilename);
            // Any failure here, a missing file or invalid XML, is rethrown as a FOCUSException
            // below, so callers only ever see one exception type.
            DAVConfig = (DAVConfig)xmlSerializer.Deserialize(reader)!;
        }
        catch (Exception ex)
        {
            throw new FOCUSException("Error loading configuration file for dry deposition mitigation.\n" + "Please ensure the file exists and contains valid values for the parameters.\n" + ex.ToString());
        }
        finally
        {
            // Closing in finally releases the file handle even when deserialization throws.
            reader?.Close();
        }
    }

    /// <summary>
    /// Appends a formatted deposition rate grid to the specified string builder.
    /// The grid is formatted such that columns are aligned, keeping in mind variable column widths.
    /// </summary>
    /// <param name="sb">String builder.</param>
    private void AppendFormattedDepositionRateGrid(StringBuilder sb)
    {
        // Generate value columns
        IEnumerable<IEnumerable<string>> columns =
            Enumerable
                .Range(0, NumberOfApplications)
                .Select(col => Enumerable.Range(0, NumberOfDepositionValues)
                    .Select(row => DepositionValues[row, col].ToString(CultureInfo.CurrentCulture)));

        // Row labels take the form "0-1" to "23-24", one per hourly deposition value.
        IEnumerable<string> header = Enumerable.Range(0, NumberOfDepositionValues)
            .Select(hour => hour.ToString(CultureInfo.CurrentCulture) + "-" +
                            (hour + 1).ToString(CultureInfo.CurrentCulture));
        // The hour labels become the first column, so each padded row starts with its hour range
        // before the rate columns.
        columns = new[] { header }.Concat(columns);

        // Ensure same lengths for all columns by padding to width of longest string in each column
        var widths = columns.Select(x => x.Max(y => y.Length));
        // Each column is padded to its own widest entry; for example, the label column pads "0-1"
        // to the width of "23-24", five characters.
        var paddedColumns = widths.Zip(columns, (colWidth, column) => column.Select(x => x.PadRight(colWidth)));

        // Construct individual rows from grouped columns
        var rowFormatter = (int row) => string.Join("  ", paddedColumns.Select(col => col.ElementAt(row)));
        // Only the first NumberOfApplications columns are shown, so with zero applications each
        // row holds only the hour label.
        foreach (string row in Enumerable.Range(0, NumberOfDepositionValues).Select(rowFormatter))
        {
            sb.AppendLine(row);
        }
    }
}
