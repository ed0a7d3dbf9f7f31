namespace SWAN.FOCUSData.Data;

/// <summary>
/// A folder report data item.
/// </summary>
internal class ReportDataItem
{
  #region Constructors
  /// <summary>
  /// Initializes a new instance of the <see cref="ReportDataItem"/> class.
  /// </summary>
  /// <param name="id">The identifier.</param>
  /// <param name="cropName">The crop name.</param>
  /// <param name="applicationMethod">The application method.</param>
  public ReportDataItem(string id, string cropName, string applicationMethod)
  {
    // Stored as given; values are not validated or parsed into DataLookUp enums here, so any
    // string is kept unchanged.
    Id = id;
    CropName = cropName;
    ApplicationMethod = applicationMethod;
  }
  #endregion

  #region Instance Properties

  /// <summary>
  /// Gets the identifier.
  /// </summary>
  /// <value>
  /// The identifier.
  /// </value>
  public string Id { get; private set; }
  /// <summary>
  /// Gets the crop name.
  /// </summary>
  /// <value>
  /// The crop name.
  /// </value>
  public string CropName { get; private set; }
  /// <summary>
  /// Gets the application method.
  /// </summary>
  /// <value>
  /// The application method.
  /// </value>
  public string ApplicationMethod { get; private set; }
  #endregion
}
