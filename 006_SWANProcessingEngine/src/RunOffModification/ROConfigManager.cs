using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using System;
using System.IO;
using System.Xml.Serialization;

namespace Swan.ProcessingEngine.RunOffModification
{
    /// <summary>
    /// This class handles access to the run-off mitigation configuration
    /// </summary>
    public class ROConfigManager
    {

        #region Constructors

        /// <summary>
        /// Prevents a default instance of the <see cref="ROConfigManager"/> class from being created
        /// </summary>
        private ROConfigManager() { }
        #endregion

        #region Constants 

        /// <summary>
        /// File name of the run-off mitigation configuration file
        /// </summary>
        public const string ConfigFilename = "RO.config";

        /// <summary>
        /// The loaded run-off configuration
        /// </summary>
        private static ROConfig roConfig;

        /// <summary>
        /// Only locks the access to resource when needed
        /// </summary>
        private static readonly object Padlock = new();

        #endregion

        /// <summary>
        /// Gets the run-off configuration either from the instance if it got already loaded or
        /// loads the data from the configured file
        /// </summary>
        /// <returns>The run-off configuration</returns>
        public static ROConfig GetROConfig()
        {
            // The lock makes the first caller load the file once, while concurrent callers wait
            // and then share the same instance.
            lock (Padlock)
            {
                if (roConfig == null)
                {
                    LoadConfig();
                }

                return roConfig;
            }
        }

        /// <summary>
        /// Reads the configuration from the application base directory. Any read or parse failure
        /// is reported as one FOCUSException without the inner exception, and roConfig stays null
        /// so the next call tries again.
        /// </summary>
        private static void LoadConfig()
        {
            XmlSerializer xmlSerializer = new(typeof(ROConfig));
            string filename = IOHelper.EnsureDirectorySeparator(AppDomain.CurrentDomain.SetupInformation.ApplicationBase) + ConfigFilename;
            TextReader textReader = null;
            try
            {
                textReader = new StreamReader(filename);
                roConfig = (ROConfig)xmlSerializer.Deserialize(textReader);
            }
            catch
            {
                throw new FOCUSException("Error loading configuration file for run-off mitigation." + Environment.NewLine + "Please ensure the file exists and contains valid values for the parameters.");
            }
            finally
            {
                if (textReader != null)
                {
                    textReader.Close();
                }
            }
        }
    }
}
