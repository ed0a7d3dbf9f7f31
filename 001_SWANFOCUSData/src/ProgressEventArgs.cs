namespace SWAN.FOCUSData;

/// <summary>
/// Provides data that extends the <see cref="EventArgs"/> with progress information.
/// </summary>
/// <seealso cref="System.EventArgs" />
public class ProgressEventArgs : EventArgs
{
  /// <summary>
  /// The number of items to be processed.
  /// </summary>
  private readonly int numberToProcess;

  /// <summary>
  /// The lock object.
  /// </summary>
  private readonly object lockObject = new object();

  /// <summary>
  /// Initializes a new instance of the <see cref="ProgressEventArgs"/> class.
  /// </summary>
  /// <param name="numberToProcess">The number to process.</param>
  public ProgressEventArgs(int numberToProcess)
  {
    this.numberToProcess = numberToProcess;
  }

  /// <summary>
  /// Gets the number of items to be processed.
  /// </summary>
  /// <value>
  /// The number of items to be processed..
  /// </value>
  public int ToProcess
  {
    get { return numberToProcess; }
  }

  /// <summary>
  /// Gets the current item number being processed.
  /// </summary>
  /// <value>
  /// The current item number being processed.
  /// </value>
  public int Current { get; private set; }

  /// <summary>
  /// Increments the current number being processed.
  /// </summary>
  public void IncrementCurrent()
  {
    // Guards the increment so several workers reporting on one instance never lose a count; reads
    // of Current are not locked.
    lock (lockObject)
    {
      Current++;
    }
  }
}
