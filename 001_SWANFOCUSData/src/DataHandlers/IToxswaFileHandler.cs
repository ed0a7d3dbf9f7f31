/*
 * Reads TOXSWA data from a stream under a file name, and writes it back to a stream.
 */
using SWAN.FOCUSData.Data;

namespace SWAN.FOCUSData.DataHandlers
{
    internal interface IToxswaFileHandler
    {
        #region Public methods

        TOXSWAData Read(Stream stream, string filename);

        void Write(Stream stream, TOXSWAData toxswaData, string newFilePath);

        #endregion Public methods
    }
}
