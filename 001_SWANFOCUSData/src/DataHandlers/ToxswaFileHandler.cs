using SWAN.FOCUSData.Data;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Infrastructure.Lookups;
using System;
using System.Text.RegularExpressions;
using System.IO;

namespace SWAN.FOCUSData.DataHandlers
{

    static class TOXSWAFileHandlerConstants
    {
        /// <summary>
        /// Produces "* Mitigations applied: ".
        /// </summary>
        internal static readonly string IndicatorMitigationsApplied = string.Format("* {0}s applied: ", FOCUSFileHandler.MitigationIndicator);
        internal static readonly string IndicatorMetFileForSWAN5 = "MeteoStation  MeteoStation";
        internal static readonly string IndicatorMetFileForSWAN4 = "MeteoStation";
        /// <summary>
        /// Backslashes are regex escapes, so this text is meant for a pattern rather than a plain
        /// Contains check.
        /// </summary>
        internal static readonly string IndicatorUpstreamRatio = "RatAreaUpsApp \\(-\\)";
        internal static readonly string IndicatorWaterBody = "WaterbodyID";
        internal static readonly string IndicatorUpstreamInflow = "OptUpsInp";

        internal static readonly string IndicatorSwan3TOXSWAVersion = "TOXSWA model version";
        internal static readonly string IndicatorSwan4TOXSWAVersion = "TOXSWA 3 version";
        internal static readonly string IndicatorModifiedBy = "* Modified by";

        internal static readonly string WaterBodyTableName = "WaterBody";
        internal static readonly string IndicatorSubstanceName = "SubstanceName";
        internal static readonly string CompoundsTableName = "compounds";
        internal static readonly string LoadingsTableName = "Loadings";
        internal static readonly string Swan4SupportFilesTableName = "Soil substance files";
        internal static readonly string Swan5SupportFilesTableName = "Soil Substances";

        /// <summary>
        /// Group "b" captures the compound name between "PreVapRef_" and " (Pa)".
        /// </summary>
        internal static readonly string IndicatorVapourPressure = string.Format(@"PreVapRef_(?<{0}>.*?) \(Pa\)", FOCUSFileHandler.Data2);

        internal static readonly string ModifiedBySWANStamp = String.Format("{0} {1} {2}", IndicatorModifiedBy,
            ApplicationWideConstants.ApplicationNameShort, ApplicationWideConstants.ApplicationVersion);

        // this regex will capture multiple compounds in one row
        internal static readonly string IndicatorVapourTemperature = string.Format(@"TemRefVap_(?<{0}>.*?) \(C\)", FOCUSFileHandler.Data2);

        /// <summary>
        /// When reading the waterbody table, we can have either a ditch or lake table and these are not specified in the 
        /// header of table in FOCUS TOXSWA, just as part of the Waterbody=Ditch/Lake line.  Because we need to be able to differentiate
        /// between these, we will set a variable which notes which type of waterbody is being read and then handle the water 
        /// transformation table accordingly.   This is the indicator of where the water transformation portion of the waterbody
        /// table begins so we can then parse it.
        /// </summary>
        internal static readonly string IndicatorWaterTransformationTable = "table FraPrtDauWat";

        // File Type
        internal static readonly Regex IndicateParentFilePrzm = new Regex(@"-C1\.p2t");
        internal static readonly Regex IndicateParentFileMacro = new Regex(@"_p\.m2t");
        /// <summary>
        /// Matches mitigated copies, whose names have a suffix after "-C1_" before the extension.
        /// </summary>
        internal static readonly Regex IndicateParentFileAfterMitigationPrzm = new Regex(@"-C1_.*\.p2t");
        internal static readonly Regex IndicateParentFileAfterMitigationMacro = new Regex(@"_p_.*\.m2t");

        /// <summary>
        /// TOXSWA files will have this as the indicator of version.
        /// </summary>
        internal static readonly string FileVersion = "CallingProgramVersion";
        internal static readonly Regex IndicatorTOXSWAFile = new Regex(@"Input file for TOXSWA");
        internal static readonly Regex FileVersionRegex = new Regex(string.Format(@"^\*.*?(?<{0}>TOXSWA.*?version).*", FOCUSFileHandler.Data));
        internal static readonly Regex ReadMitigationRegex = new Regex(string.Format("{0}(?<{1}>.*)", Regex.Escape(IndicatorMitigationsApplied), FOCUSFileHandler.Data));
        /// <summary>
        /// Skips two whitespace-separated fields, then captures the third and fourth without a
        /// trailing dot.
        /// </summary>
        internal static readonly Regex ReadWaterBodyTableEntryRegex = new Regex(string.Format(@"^.*?\s+.*?\s+(?<{0}>.*?)\.?\s+(?<{1}>.*?)\.?\s+.*", FOCUSFileHandler.Data, FOCUSFileHandler.Data2));
        internal static readonly Regex ReadLoadingsTableEntryRegex = new Regex(string.Format(@"^.*?\s+.*?\s+(?<{0}>.*?)\.?\s+.*", FOCUSFileHandler.Data));

        /// <summary>
        /// Group "a" keeps the first two fields and their separators, and group "b" keeps
        /// everything after the replaced third field.
        /// </summary>
        internal static readonly Regex WriteLoadingsTableEntryRegex = new Regex(string.Format(@"^(?<{0}>.*?\s+.*?\s+).*?\.?\s+(?<{1}>.*)", FOCUSFileHandler.Data, FOCUSFileHandler.Data2));
        
        /// <summary>
        /// Swan data file elements will end with a string
        /// </summary>
        internal static readonly Regex EndTableRegex = new Regex("^\\s*[Ee]nd_table.*");// will be inferred to have an "endtable" line
    }
    /// <summary>
    /// Shared front end that picks the SWAN 4 or SWAN 5 handler based on the version detected in
    /// the file.
    /// </summary>
    class ToxswaFileHandler : FOCUSFileHandler, IToxswaFileHandler
    {
        private static readonly ToxswaFileHandler SingletonInstance = new ToxswaFileHandler();
        // used inside the DetectVersion method to lock
        private static readonly object ReadLockObject = new object();

        private readonly IToxswaFileHandler toxswaSwan4FileHandler;
        private readonly IToxswaFileHandler toxswaSwan5FileHandler;

        private ToxswaFileHandler()
        {
            toxswaSwan4FileHandler = new TOXSWASwan4FileHandler();
            toxswaSwan5FileHandler = new TOXSWASwan5FileHandler();
        }

        public static ToxswaFileHandler GetInstance()
        {
            return SingletonInstance;
        }

        public TOXSWAData Read(Stream stream, string filename)
        {   
            // Detection reads the whole stream; the chosen handler must rewind before parsing it.
            var version = DetectVersion(stream, filename);

            TOXSWAData toxswaData;

            switch (version)
            {
                case SwanToxswaVersion.Swan3:
                    // SWAN 3 files are refused outright instead of being parsed.
                    throw new OldTOXSWAFormatException("Detected an old TOXSWA file format.  Please use SWAN 3 to read these files or recreate them with FOCUS TOXSWA 4.4.2 or newer.");
                case SwanToxswaVersion.Swan4:
                    toxswaData = toxswaSwan4FileHandler.Read(stream, filename);
                    break;
                case SwanToxswaVersion.Swan5:
                    toxswaData = toxswaSwan5FileHandler.Read(stream, filename);
                    break;
                default:
                    throw new FOCUSException("TOXSWA version could not be established"); 
            }

            // Stored so Write later sends the data to the same format handler it was read with.
            toxswaData.SwanVersionNumberForTOXSWA = version;
            return toxswaData;
        }

        public void Write(Stream stream, TOXSWAData toxswaData, string newFilePath)
        {
            // Data with no SWAN 4 or SWAN 5 version set, including Unknown, cannot be written.
            switch (toxswaData.SwanVersionNumberForTOXSWA)
            {
                case SwanToxswaVersion.Swan4:
                    toxswaSwan4FileHandler.Write(stream, toxswaData, newFilePath);
                    break;
                case SwanToxswaVersion.Swan5:
                    toxswaSwan5FileHandler.Write(stream, toxswaData, newFilePath);
                    break; 
                default:
                    throw new FOCUSException("TOXSWA version could not be established");
            }
        }

        private SwanToxswaVersion DetectVersion(Stream stream, string filename)
        {
            var toxswaDetectedVersion = SwanToxswaVersion.Unknown;
            
            // all transformations are using the same stream
            // so it's better to lock the whole read process
            // so a race condition does not occur
            lock (ReadLockObject)
            {
               
                try
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    StreamReader sr = new StreamReader(stream, IOHelper.TextFileEncoding);

                    string line;
                    // Scans the whole file with no early exit, so the last matching line decides
                    // the version.
                    while ((line = sr.ReadLine()) != null)
                    {
                        Match match = GetRegex_ValueThenIdentifier(TOXSWAFileHandlerConstants.FileVersion).Match(line);
                        if (match.Success)
                        {
                            string dataLine = FOCUSFileHandler.GetData(match);
                            // Uses the major number before the first dot, e.g. "5.2" gives 5. A
                            // non-numeric value throws and is wrapped below. A major number other
                            // than 4 or 5 leaves the previous result unchanged.
                            int major = Int32.Parse(dataLine.Split('.')[0]);
                            if (major == 4)
                                toxswaDetectedVersion = SwanToxswaVersion.Swan4;
                            else if (major == 5)
                                toxswaDetectedVersion = SwanToxswaVersion.Swan5;
                        }
                        else if (line.Contains(TOXSWAFileHandlerConstants.IndicatorSwan3TOXSWAVersion))
                            toxswaDetectedVersion = SwanToxswaVersion.Swan3;
                    }
                }
                catch (Exception exc)
                {
                    throw new FOCUSException(string.Format("TOXSWA file could not be parsed: {0}", filename), exc);
                }
            }
            // Unknown is returned when no line matches, and Read rejects it.
            return toxswaDetectedVersion;
        }

    }
}
