using System;
using SWAN.Infrastructure;
using SWAN.Infrastructure.Lookups;

namespace SWAN.Infrastructure.Errors
{
    /// <summary>
    /// StepFour Warning Object used to instruct the UI to display a warning message to the
    /// user that does not terminate the execution of a Step 4 FOCUS Run.
    /// </summary>
    public class StepFourWarning
    {
        #region Construction

        /// <summary>
        /// StepFour Warning constructor
        /// </summary>
        /// <param name="message">Required - (cannot be null or empty)</param>
        /// <param name="warningOwner">Optional - Owner of the warning</param>
        public StepFourWarning(string message, object warningOwner = null)
        {
            // Check if the message is empty or null
            if (message == null)
                throw new ArgumentNullException("Cannot construct warning with a null message");
            // A message made only of whitespace is still accepted.
            if (message == string.Empty)
                throw new ArgumentException("Cannot construct warning with an empty message");

            // Assign the message
            this.Message = message;
            // The owner may be null; it is kept as given.
            this.Owner = warningOwner;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read only warning message For FOCUS to display to the user
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Warning owner for reference or any extra data that maybe attributed with the warning
        /// </summary>
        public object Owner { get; private set; }

        #endregion

    }
}
