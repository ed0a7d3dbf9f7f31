namespace SWAN.FOCUSData;

using Infrastructure.Errors;

/// <summary>
/// Represents a OldTOXSWAFormatException.
/// </summary>
/// <seealso cref="SWAN.Infrastructure.Errors.FOCUSException" />
public class OldTOXSWAFormatException : FOCUSException
{
  /// <summary>
  /// Initializes a new instance of the <see cref="OldTOXSWAFormatException"/> class.
  /// </summary>
  public OldTOXSWAFormatException()
  {
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="OldTOXSWAFormatException"/> class with a specified error message.
  /// </summary>
  /// <param name="message">The message that describes the error.</param>
  public OldTOXSWAFormatException(string message)
    : base(message)
  {
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="OldTOXSWAFormatException"/> class with a specified error message
  /// and a reference to the inner exception that is the cause of this exception.
  /// </summary>
  /// <param name="message">The message that describes the error.</param>
  /// <param name="innerException">The inner exception.</param>
  public OldTOXSWAFormatException(string message, Exception innerException)
    : base(message, innerException)
  {
  }
}
