namespace SWAN.FOCUSData.Data;

using Collections;
using Infrastructure.Errors;

/// <summary>
/// Provides storage for MACRO data.
/// </summary>
/// <seealso cref="SWAN.FOCUSData.Data.SupportData{SWAN.FOCUSData.Data.MACROData.RowData}" />
public class MACROData : SupportData<MACROData.RowData>
{
  /// <summary>
  /// Row data that is stored in the <see cref="MACROData">MACRO data</see>.
  /// </summary>
  /// <seealso cref="System.IEquatable{SWAN.FOCUSData.Data.MACROData.RowData}" />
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
    /// Gets or sets the flux.
    /// </summary>
    /// <value>
    /// The flux.
    /// </value>
    public Double Flux { get; set; }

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
        Flux = Flux,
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
      if (other == null)
      {
        return false;
      }

      if (ReferenceEquals(this, other))
      {
        return true;
      }

      // Floating point equality is exact, so rows differing only by rounding are unequal.
      return DateAndTime.Equals(other.DateAndTime) && Flux.Equals(other.Flux);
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
    /// <returns>The hash code.</returns>
    public override int GetHashCode()
    {
      unchecked
      {
        // Combines the fields with the prime 23 from the seed 17; unchecked lets the product wrap
        // instead of throwing on overflow.
        return ((17 * 23) + DateAndTime.GetHashCode()) * 23 + Flux.GetHashCode();
      }
    }
    #endregion
  }

  /// <summary>
  /// Gets the row data collection.
  /// </summary>
  protected override ICollection<RowData> RowDataCollection { get; } = new CompressingMacroRowDataCollection();
  #region Constructors
  /// <summary>
  /// Initializes a new instance of the <see cref="MACROData"/> class.
  /// </summary>
  public MACROData()
  {

  }

  /// <summary>
  /// Initializes a new instance of the <see cref="MACROData"/> class.
  /// </summary>
  /// <param name="macroData">The macro data.</param>
  public MACROData(MACROData macroData)
    : base(macroData)
  {

  }
  #endregion

  #region Instance Properties and Methods
  /// <summary>
  /// The directory of the file.
  /// </summary>
  /// <value>
  /// The directory.
  /// </value>
  public override string Directory => @"MACRO\";

  /// <summary>
  /// Checks the row data.
  /// </summary>
  /// <exception cref="FOCUSException" >Throws a <see cref="FOCUSException" /> if the data format is invalid.</exception>
  public override void CheckRowData()
  {
    // MACRO input must hold exactly 24 hourly rows for every day present; the first bad day is
    // named in the error.
    if (RowCountsByDate.Any(x => x.Value != 24))
    {
      var firstOffender = RowCountsByDate.First(x => x.Value != 24);
      // The key is a day count, so multiplying by ticks per day rebuilds the date at midnight for
      // the message.
      throw new FOCUSException("Invalid number of rows for the date: " + 
        (new DateTime(firstOffender.Key * TimeSpan.TicksPerDay)).ToLongDateString() + ", " + FileName);
    }
  }

  /// <summary>
  /// Adds a row.
  /// </summary>
  /// <param name="dateTime">The date time.</param>
  /// <param name="flux">The flux.</param>
  public void AddRow(DateTime dateTime, double flux)
  {
    // The row is added before its fields are set; the collection is expected to hold the reference
    // rather than copy it.
    RowData rowData = new();

    RowDataCollection.Add(rowData);
    rowData.DateAndTime = dateTime;
    rowData.Flux = flux;
    // Feeds the per-day counts that CheckRowData tests, so rows must only be added through this
    // method.
    IncrementRowCountForDate(dateTime);
  }
  #endregion Methods
}
