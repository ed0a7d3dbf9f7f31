namespace SWAN.FOCUSData.Data
{
    /// <summary>
    /// Interface for strongly typed cloning.
    /// </summary>
    /// <typeparam name="T">Type to be cloned.</typeparam>
    public interface IClonable<T>
    {
        #region Public methods

        /// <summary>
        /// Creates a strongly typed copy of the current instance.
        /// </summary>
        /// <returns>A strongly typed copy of this instance.</returns>
        T Clone();

        #endregion Public methods
    }
}
