using SWAN.FOCUSData.Data.Collections;
using SWAN.Infrastructure.Errors;

namespace SWAN.FOCUSData.Data;

/// <summary>
/// Provides storage for PRZM data.
/// </summary>
/// <seealso cref="SWAN.FOCUSData.Data.SupportData{SWAN.FOCUSData.Data.PRZMData.RowData}" />
public class PRZMData : SupportData<PRZMData.RowData>
{
  /// <summary>
  /// Row data that is stored in the <see cref="PRZMData">PRZM data</see>.
  /// </summary>
  /// <seealso cref="System.IEquatable{RowData}" />
  public class RowData : IEquatable<RowData>, IClonable<RowData>
  {
    /// <summary>
    /// Gets or sets the date and time.
    /// </summary>
    /// <value>
    /// The date and time.
    /// </value>
    public DateTime DateAndTime { get; set; }

    /// <summary>
    /// Gets or sets the run off volume.
    /// </summary>
    /// <value>
    /// The run off volume.
    /// </value>
    public double RunOffVolume { get; set; }

    /// <summary>
    /// Gets or sets the run off flux.
    /// </summary>
    /// <value>
    /// The run off flux.
    /// </value>
    public double RunOffFlux { get; set; }

    /// <summary>
    /// Gets or sets the erosion mass.
    /// </summary>
    /// <value>
    /// The erosion mass.
    /// </value>
    public double ErosionMass { get; set; }

    /// <summary>
    /// Gets or sets the erosion flux.
    /// </summary>
    /// <value>
    /// The erosion flux.
    /// </value>
    public double ErosionFlux { get; set; }

    #region IClonable<RowData> Members
    /// <summary>
    /// Overloaded. Performs a deep copy on the built column creating a newly instantiated object.
    /// </summary>
    /// <returns>The copy.</returns>
    public RowData Clone()
    {
      RowData rowData = new()
      {
        DateAndTime = DateAndTime,
        RunOffVolume = RunOffVolume,
        RunOffFlux = RunOffFlux,
        ErosionMass = ErosionMass,
        ErosionFlux = ErosionFlux,
      };

      return rowData;
    }
    #endregion

    #region IEquatable<RowData> Members
    /// <summary>
    /// Determines whether the specified <see cref="RowData"/> is equal to this instance.
    /// Two rows are equivalent if all items are equal.
    /// </summary>
    /// <param name="other">The <see cref="RowData"/> to compare.</param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="RowData"/> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public bool Equals(RowData? other)
    {
      // Null is never equal and the same reference is always equal before field comparison.
      if (other == null)
      {
        return false;
      }

      if (ReferenceEquals(this, other))
      {
        return true;
      }

      // All four values and the time must match exactly; doubles are compared bit-for-value with
      // no tolerance.
      return DateAndTime.Equals(other.DateAndTime) && RunOffFlux.Equals(other.RunOffFlux)
                                                   && RunOffVolume.Equals(other.RunOffVolume)
                                                   && ErosionFlux.Equals(other.ErosionFlux)
                                                   && ErosionMass.Equals(other.ErosionMass);
    }

    /// <summary>
    /// Determines the equality of <see cref="RowData"/>s.
    /// </summary>
    /// <param name="obj">The <see cref="RowData"/> to compare.</param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="RowData"/> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object? obj)
    {
      return Equals(obj as RowData);
    }

    /// <summary>
    /// Gets the hash code.
    /// </summary>
    /// <returns>
    /// The hash code.
    /// </returns>
    public override int GetHashCode()
    {
      unchecked
      {
        // Same prime-multiply scheme as the equality fields, so rows that are Equals give the same
        // hash; wrapping is allowed.
        return ((((((17 * 23) + DateAndTime.GetHashCode()) * 23) + RunOffFlux.GetHashCode()) * 23 + RunOffVolume.GetHashCode()) * 23 + ErosionFlux.GetHashCode()) * 23 + ErosionMass.GetHashCode();
      }
    }

    #endregion
  }

  /// <summary>
  /// Gets the row data collection.
  /// </summary>
  protected override ICollection<RowData> RowDataCollection { get; } = new CompressingPrzmRowDataCollection();

  /// <summary>
  /// Initializes a new instance of the <see cref="PRZMData"/> class.
  /// </summary>
  public PRZMData()
  {
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="PRZMData"/> class.
  /// </summary>
  /// <param name="przmData">The PRZM data.</param>
  public PRZMData(PRZMData przmData)
    : base(przmData)
  {
  }

  /// <summary>
  /// The directory of the file.
  /// </summary>
  /// <value>
  /// The directory.
  /// </value>
  public override string Directory => @"PRZM\";

  /// <summary>
  /// Checks the row data.
  /// </summary>
  /// <exception cref="FOCUSException">Throws a <see cref="FOCUSException"/> if the data format is invalid.</exception>
  public override void CheckRowData()
  {
    // PRZM input, like MACRO, needs exactly 24 rows per day; any day with fewer or more fails the
    // whole data set.
    if (RowCountsByDate.Any(x => x.Value != 24))
    {
      var firstOffender = RowCountsByDate.First(x => x.Value != 24);
      // The day index times ticks per day gives the midnight DateTime shown in the message.
      throw new FOCUSException("Invalid number of rows for the date: " +
        (new DateTime(firstOffender.Key * TimeSpan.TicksPerDay)).ToLongDateString() + ", " + FileName);
    }
  }

  /// <summary>
  /// Adds a row.
  /// </summary>
  /// <param name="dateTime">The date time.</param>
  /// <param name="runOffVolume">The run off volume.</param>
  /// <param name="runOffFlux">The run off flux.</param>
  /// <param name="erosionMass">The erosion mass.</param>
  /// <param name="erosionFlux">The erosion flux.</param>
  public void AddRow(DateTime dateTime, double runOffVolume, double runOffFlux, double erosionMass, double erosionFlux)
  {
    RowData rowData = new();

    // Added first, then filled; this depends on the collection keeping the same object.
    RowDataCollection.Add(rowData);
    rowData.DateAndTime = dateTime;
    rowData.RunOffVolume = runOffVolume;
    rowData.RunOffFlux = runOffFlux;
    // Erosion flux and mass are set in the opposite order to the parameters, so parameter order
    // matters to callers.
    rowData.ErosionFlux = erosionFlux;
    rowData.ErosionMass = erosionMass;
    // Each row counts towards its date for the 24-row check.
    IncrementRowCountForDate(dateTime);
  }
}
