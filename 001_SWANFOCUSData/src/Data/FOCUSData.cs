namespace SWAN.FOCUSData.Data;

using System.Collections;
using Collections;
using Infrastructure.Errors;

/// <summary>
/// Class that represents the data read from a <see cref="Data"/>
/// </summary>
public abstract class FOCUSData
{
  #region Constants
  /// <summary>
  /// The mitigation string for deposition after volatisation.
  /// </summary>
  public const string MitigationDav = "DryDeposition";

  /// <summary>
  /// The mitigation string for run off.
  /// </summary>
  public const string MitigationRunOff = "RunOff";

  /// <summary>
  /// The mitigation string for spray drift.
  /// </summary>
  public const string MitigationSprayDrift = "SprayDrift";

  /// <summary>
  /// The mitigation string for no mitigation.
  /// </summary>
  public const string MitigationNone = "None";
  #endregion

  #region Private Static Fields
  /// <summary>
  /// The mitigation strings indexed by <see cref="Mitigation"/>.
  /// </summary>
  private static string[] mitigationEnumToString;

  /// <summary>
  /// The <see cref="Mitigation"/>s keyed by mitigation string.
  /// </summary>
  private static Dictionary<string, Mitigation> mitigationStringToEnum;
  #endregion

  /// <summary>
  /// Gets or sets the mitigated project folder.
  /// </summary>
  public string MitigatedProjectFolder { get; set; } = string.Empty;

  /// <summary>
  /// Gets the source file folder.
  /// </summary>
  public string SourceDirectory { get; private set; } = string.Empty;

  /// <summary>
  /// Gets the name of the file.
  /// </summary>
  public string FileName { get; private set; } = String.Empty;

  /// <summary>
  /// Gets the mitigations applied.
  /// </summary>
  protected bool[] MitigationsApplied { get; } = { false, false, false, true };
  #region Constructors
  /// <summary>
  /// Initializes static members of the <see cref="FOCUSData"/> class.
  /// </summary>
  static FOCUSData()
  {
    // Indexed by the Mitigation value; MitigationsApplied uses the same indexes.
    mitigationEnumToString = new string[Enum.GetValues(typeof(Mitigation)).Length];
    mitigationEnumToString[(int)Mitigation.DepositionAfterVolatisation] = MitigationDav;
    mitigationEnumToString[(int)Mitigation.None] = MitigationNone;
    mitigationEnumToString[(int)Mitigation.RunOff] = MitigationRunOff;
    mitigationEnumToString[(int)Mitigation.SprayDrift] = MitigationSprayDrift;

    mitigationStringToEnum = new Dictionary<string, Mitigation>();
    mitigationStringToEnum[MitigationDav] = Mitigation.DepositionAfterVolatisation;
    mitigationStringToEnum[MitigationNone] = Mitigation.None;
    mitigationStringToEnum[MitigationRunOff] = Mitigation.RunOff;
    mitigationStringToEnum[MitigationSprayDrift] = Mitigation.SprayDrift;
  }

  /// <summary>
  /// Leaves the lines empty and only the None mitigation set.
  /// </summary>
  protected FOCUSData() {}

  /// <summary>
  /// Initializes a new instance of the <see cref="FOCUSData"/> class.
  /// </summary>
  /// <param name="focusData">The focus data.</param>
  protected FOCUSData(FOCUSData focusData)
  {
    // Lines are copied one by one into this instance's own collection, so later additions to
    // either object do not show up in the other.
    foreach (var line in focusData.Lines)
    {
      lines.Add(line);
    }
	  
    filePath = focusData.filePath;
    MitigatedProjectFolder = focusData.MitigatedProjectFolder;
    SourceDirectory = focusData.SourceDirectory;
    FileName = focusData.FileName;

    // Copies flags element by element because the property has no setter and each instance owns
    // its own array.
    for (var index = 0; index < MitigationsApplied.Length; index++)
	  {
      MitigationsApplied[index] = focusData.MitigationsApplied[index];
	  }
  }
  #endregion

  #region Public Properties
  /// <summary>
  /// Gets the lines.
  /// </summary>
  /// <value>
  /// The lines.
  /// </value>
  public IEnumerable<string> Lines
  {
    get { return lines; }
  }
  #endregion

  #region Public Methods
  /// <summary>
  /// Gets the mitigation string by specifying the <see cref="Mitigation"/>.
  /// </summary>
  /// <param name="mitigation">The mitigation to find the string for.</param>
  /// <returns>
  /// The <see cref="string" />.
  /// </returns>
  /// <exception cref="FOCUSException"></exception>
  public static string GetMitigationString(Mitigation mitigation)
  {
    try
    {
      return mitigationEnumToString[(int)mitigation];
    }
    catch (IndexOutOfRangeException exception)
    {
      throw new FOCUSException("Mitigation could not be found.", exception);
    }
  }

  /// <summary>
  /// Gets the mitigation by specifying the mitigation string.
  /// </summary>
  /// <param name="mitigation">The mitigation string to find the <see cref="Mitigation" /> for.</param>
  /// <returns>
  /// The <see cref="Mitigation" />.
  /// </returns>
  /// <exception cref="FOCUSException"></exception>
  public static Mitigation GetMitigation(string mitigation)
  {
    try
    {
      // Exact, case-sensitive match on the constant strings; an unknown or null key is wrapped in
      // a FOCUSException.
      return mitigationStringToEnum[mitigation];
    }
    catch (Exception exception)
    {
      throw new FOCUSException("Mitigation could not be found: " + mitigation, exception);
    }
  }

  /// <summary>
  /// Gets the filepath for this FOCUSData.
  /// </summary>
  /// <value>
  /// The filepath for this FOCUSData.
  /// </value>
  public string FilePath
  {
    get { return filePath; }

    set
    {
      filePath = value;
      // Keeps FileName in step with the path, for example "C:\\run\\a.txt" gives "a.txt";
      // SourceDirectory is left unchanged.
      FileName = Path.GetFileName(value);
    }
  }

  /// <summary>
  /// Checks if the file has a mitigation applied.
  /// </summary>
  /// <param name="mitigation">The mitigation to check.</param>
  /// <returns><c>true</c> if the mitigation has been applied.</returns>
  public bool HasMitigationBeenApplied(Mitigation mitigation)
  {
    return MitigationsApplied[(int)mitigation];
  }

  /// <summary>
  /// Checks if any spray drift, run off, or 'deposition after volatisation applied' mitigation has been applied on the file.
  /// </summary>
  /// <returns><c>true</c> if any spray drift, run off, or 'deposition after volatisation applied' mitigation has been applied</returns>
  public bool HasAnyMitigationBeenApplied()
  {
    // Relies on SetMitigationApplied keeping None true exactly when no other flag is set.
    return !(MitigationsApplied[(int)Mitigation.None]);
  }

  /// <summary>
  /// Sets whether the mitigation has been applied.
  /// </summary>
  /// <param name="mitigation">The mitigation to check.</param>
  /// <param name="applied">if set to <c>true</c> the mitigation has been applied.</param>
  /// <exception cref="FOCUSException"></exception>
  public void SetMitigationApplied(string mitigation, bool applied)
  {
    SetMitigationApplied(GetMitigation(mitigation), applied);
  }

  /// <summary>
  /// Sets whether the mitigation has been applied.
  /// </summary>
  /// <param name="mitigation">The mitigation to check.</param>
  /// <param name="applied">if set to <c>true</c> the mitigation has been applied.</param>
  public virtual void SetMitigationApplied(Mitigation mitigation, bool applied)
  {
    // Keeps the invariant that None is true exactly when none of the other three flags is set.
    if (mitigation != Mitigation.None)
    {
      MitigationsApplied[(int)mitigation] = applied;
      if (applied || MitigationsApplied[(int)Mitigation.RunOff] || MitigationsApplied[(int)Mitigation.DepositionAfterVolatisation] || MitigationsApplied[(int)Mitigation.SprayDrift])
      {
        MitigationsApplied[(int)Mitigation.None] = false;
      }
      else
      {
        MitigationsApplied[(int)Mitigation.None] = true;
      }
    }
    else
    {
      // Setting None clears every real mitigation whatever value is passed for applied.
      MitigationsApplied[(int)Mitigation.RunOff] = false;
      MitigationsApplied[(int)Mitigation.SprayDrift] = false;
      MitigationsApplied[(int)Mitigation.DepositionAfterVolatisation] = false;
      MitigationsApplied[(int)Mitigation.None] = true;
    }
  }

  /// <summary>
  /// Adds a line.
  /// </summary>
  /// <param name="line">The line.</param>
  public void AddLine(string line)
  {
    this.lines.Add(line);
  }

  /// <summary>
  /// Sets the file info of this object's source file.
  /// </summary>
  /// <param name="fileInfo"></param>
  /// <param name="sourceDir"></param>
  public void SetFileInfo(FileInfo? fileInfo, string? sourceDir = null)
  {
    if (fileInfo == null)
    {
      filePath = String.Empty;
      FileName = String.Empty;
      SourceDirectory = String.Empty;
      return;
    }

    filePath = fileInfo.FullName;
    FileName = fileInfo.Name;
    // An explicit source directory wins over the file's own folder.
    SourceDirectory = sourceDir ?? fileInfo.DirectoryName;
  }
  #endregion

  #region Private Fields
  /// <summary>
  /// <see cref="ICollection{T}"/> of <see cref="string"/> that represent the lines in the file which constitutes this <see cref="Data"/>.
  /// </summary>
  private ICollection<string> lines = new CompressingStringCollection();
  /// <summary>
  /// The path where the source file was loaded.
  /// </summary>
  private string filePath = String.Empty;
  #endregion
}
