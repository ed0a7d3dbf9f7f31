/*
 * Reads a support data file at a path into a typed ISupportData result.
 */
using SWAN.FOCUSData.Data;

namespace SWAN.FOCUSData.DataHandlers
{
    internal interface ISupportFileHandler<out T> where T : ISupportData
    {
        #region Public methods

        T Read(string filePath);

        #endregion Public methods
    }
}
