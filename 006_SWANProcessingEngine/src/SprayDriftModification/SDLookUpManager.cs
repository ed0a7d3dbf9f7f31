namespace Swan.ProcessingEngine.SprayDriftModification
{
    using System;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using SWAN.Infrastructure.Errors;
    using SWAN.Infrastructure.IOHelpers;

    /// <summary>
    /// Provides access to the Spray Drift lookup.
    /// </summary>
    public static class SDLookUpManager
    {
        /// <summary>
        /// Defines the crop regex group name.
        /// </summary>
        public const string CropMatchRegexGroupIndicator = "a";

        /// <summary>
        /// Defines the parameter regex group name.
        /// </summary>
        public const string ParameterMatchRegexGroupIndicator = "b";

        /// <summary>
        /// Defines the water body regex group name.
        /// </summary>
        public const string WaterBodyMatchRegexGroupIndicator = "c";

        /// <summary>
        /// Defines the width regex group name.
        /// </summary>
        public const string WidthMatchRegexGroupIndicator = "d";

        /// <summary>
        /// Defines the R Uptreat Uptotal regex group name.
        /// </summary>
        public const string RUptreatUptotalRegexGroupIndicator = "e";

        private const string SprayDriftLookupFileName = "SD.config";
        private const string TableA = "Table of Regression Parameters A";
        private const string TableB = "Table of Regression Parameters B";
        private const string TableC = "Table of Regression Parameters C";
        private const string TableD = "Table of Regression Parameters D";
        private const string TableHinge = "Table of Regression Parameters";
        private static string[] applicationMatches;
        private static Regex regexRegressionParameters;
        private static Regex regexWaterBody;
        private static Regex regexCropGrouping;
        private static SDLookUp sdLookUp;

        static SDLookUpManager()
        {
            // Group "b" takes the leading integer and group "a" the rest of the line as the crop
            // name, which is trimmed later.
            regexCropGrouping = new Regex("^\\s*(?<" + ParameterMatchRegexGroupIndicator + ">\\d+)\\s+(?<" + CropMatchRegexGroupIndicator + ">.*)");
            // Any line that starts with a word followed by two more non-space tokens matches, so
            // the reader relies on the file order to reach the water body table.
            regexWaterBody = new Regex("^\\s*(?<" + WaterBodyMatchRegexGroupIndicator + ">\\w+)\\s+(?<" + WidthMatchRegexGroupIndicator + ">\\S+)\\s+(?<" + RUptreatUptotalRegexGroupIndicator + ">\\S+).*");

            applicationMatches = new string[SDLookUp.MaximumApplicationsCount];
            StringBuilder regex = new StringBuilder();

            // After the crop number, any run of characters other than digits, '|' or '-' is
            // skipped before the first value, so a leading minus sign belongs to the value.
            regex.Append("^\\s*(?<" + CropMatchRegexGroupIndicator + ">\\d+)[^\\d|-]+");
            for (int i = 0; i < SDLookUp.MaximumApplicationsCount; i++)
            {
                // Group names are b0 to b7, one per application count; ReadParameters looks them
                // up by these same names.
                applicationMatches[i] = ParameterMatchRegexGroupIndicator + i.ToString();
                regex.Append("(?<" + applicationMatches[i] + ">\\S+)\\s*");
            }

            regex.Append(".*");

            regexRegressionParameters = new Regex(regex.ToString());
        }

        /// <summary>
        /// Gets the regression parameters regular expression.
        /// </summary>
        public static Regex RegressionParametersRegex
        {
            get { return regexRegressionParameters; }
        }

        /// <summary>
        /// Gets the water body regular expression.
        /// </summary>
        public static Regex WaterBodyRegex
        {
            get { return regexWaterBody; }
        }

        /// <summary>
        /// Gets the Ganzelmeier crop grouping regular expression.
        /// </summary>
        public static Regex GanzelmeierCropGroupingRegex
        {
            get { return regexCropGrouping; }
        }

        /// <summary>
        /// Gets an instance of SDLookUp.
        /// </summary>
        /// <returns>SDLookUp instance.</returns>
        public static SDLookUp GetSDLookUp()
        {
            // The lock covers both creation and file loading, so concurrent first callers share
            // one fully loaded instance.
            lock (typeof(SDLookUp))
            {
                if (sdLookUp == null)
                {
                    var newSdLookUp = new SDLookUp();
                    // The field is set only once loading has succeeded, so a failed load is tried
                    // again by the next call.
                    Initialize(newSdLookUp);
                    sdLookUp = newSdLookUp;
                }

                return sdLookUp;
            }
        }

        /// <summary>
        /// Loads the spray drift parameters into the SDLookUp instance.
        /// </summary>
        /// <param name="sdLookUp">Spray drift look up instance.</param>
        public static void Initialize(SDLookUp sdLookUp)
        {
            // The file is looked up next to the application binaries, not the working directory.
            string sdFilename = IOHelper.EnsureDirectorySeparator(AppDomain.CurrentDomain.SetupInformation.ApplicationBase) + SprayDriftLookupFileName;
            FileInfo sdFileinfo = new FileInfo(sdFilename);

            if (sdFileinfo.Exists == false)
            {
                throw new FOCUSException("The Spray Drift parameter file could not be found: " + sdFilename);
            }

            try
            {
                // The stream opened here is closed when reading ends, whether or not it fails.
                using (var stream = sdFileinfo.OpenRead())
                {
                    Read(stream, sdLookUp);
                }
            }
            catch (Exception e)
            {
                throw new FOCUSException("Spray Drift parameter file could not be read: SD.config", e);
            }
        }

        /// <summary>
        /// Reads the Spray Drift parameters from the Stream.
        /// </summary>
        /// <param name="stream">Input Stream from which to populate Spray Drift parameters.</param>
        /// <param name="sdLookUp">Spray Drift lookup instance to be populated.</param>
        public static void Read(Stream stream, SDLookUp sdLookUp)
        {
            try
            {
                // Rewinding means the stream must be seekable; a caller's position is ignored.
                stream.Seek(0, SeekOrigin.Begin);
                StreamReader streamReader = new StreamReader(stream, IOHelper.TextFileEncoding);
                // Tables are read in a single forward pass, so the order of these calls must match
                // the order of tables in the file.
                ReadRegressionParameters_A(streamReader, sdLookUp);
                ReadRegressionParameters_B(streamReader, sdLookUp);
                ReadRegressionParameters_C(streamReader, sdLookUp);
                ReadRegressionParameters_D(streamReader, sdLookUp);
                ReadHingePointParameters(streamReader, sdLookUp);
                ReadWaterBodyParameters(streamReader, sdLookUp);
                // The crop table is read last and runs to the end of the file; anything after it
                // is read as crop lines.
                ReadGanzelmeierCropGroupings(streamReader, sdLookUp);
                streamReader.Close();
            }
            catch (Exception e)
            {
                throw new FOCUSException("Spray Drift parameter file could not be read: SD.config", e);
            }
        }

        /// <summary>
        /// Reads the Table of Regression A parameters from the provided stream.
        /// </summary>
        /// <param name="streamReader">Input stream from which to populate Spray Drift parameters.</param>
        /// <param name="sdLookUp">Spray Drift lookup instance to be populated.</param>
        public static void ReadRegressionParameters_A(StreamReader streamReader, SDLookUp sdLookUp)
        {
            ReadParameters(streamReader, sdLookUp, new ParameterAssigner(sdLookUp.AddRegressionParameters_A), TableA);
        }

        /// <summary>
        /// Reads the Table of Regression B parameters from the provided stream.
        /// </summary>
        /// <param name="streamReader">Input stream from which to populate Spray Drift parameters.</param>
        /// <param name="sdLookUp">Spray Drift lookup instance to be populated.</param>
        public static void ReadRegressionParameters_B(StreamReader streamReader, SDLookUp sdLookUp)
        {
            ReadParameters(streamReader, sdLookUp, new ParameterAssigner(sdLookUp.AddRegressionParameters_B), TableB);
        }

        /// <summary>
        /// Reads the Table of Regression C parameters from the provided stream.
        /// </summary>
        /// <param name="streamReader">Input stream from which to populate Spray Drift parameters.</param>
        /// <param name="sdLookUp">Spray Drift lookup instance to be populated.</param>
        public static void ReadRegressionParameters_C(StreamReader streamReader, SDLookUp sdLookUp)
        {
            ReadParameters(streamReader, sdLookUp, new ParameterAssigner(sdLookUp.AddRegressionParameters_C), TableC);
        }

        /// <summary>
        /// Reads the Table of Regression D parameters from the provided stream.
        /// </summary>
        /// <param name="streamReader">Input stream from which to populate Spray Drift parameters.</param>
        /// <param name="sdLookUp">Spray Drift lookup instance to be populated.</param>
        public static void ReadRegressionParameters_D(StreamReader streamReader, SDLookUp sdLookUp)
        {
            ReadParameters(streamReader, sdLookUp, new ParameterAssigner(sdLookUp.AddRegressionParameters_D), TableD);
        }

        /// <summary>
        /// Reads the Table of Hinge Points Parameters from the provided stream.
        /// </summary>
        /// <param name="streamReader">Input stream from which to populate Spray Drift parameters.</param>
        /// <param name="sdLookUp">Spray Drift lookup instance to be populated.</param>
        public static void ReadHingePointParameters(StreamReader streamReader, SDLookUp sdLookUp)
        {
            // The hinge table is read by position like the others; its title string is used only
            // in the error message.
            ReadParameters(streamReader, sdLookUp, new ParameterAssigner(sdLookUp.AddHingePointParameters), TableHinge);
        }

        /// <summary>
        /// Reads the Table of Water Body Parameters from the provided stream.
        /// </summary>
        /// <param name="streamReader">Input stream from which to populate Spray Drift parameters.</param>
        /// <param name="sdLookUp">Spray Drift lookup instance to be populated.</param>
        public static void ReadWaterBodyParameters(StreamReader streamReader, SDLookUp sdLookUp)
        {
            string line = null;
            int waterBodyCounter = 0;
            float width = 0;
            float rUptreatUptotal = 0;

            while ((line = streamReader.ReadLine()) != null)
            {
                Match match = regexWaterBody.Match(line);

                if (match.Success)
                {
                    waterBodyCounter++;
                    try
                    {
                        // float.Parse uses the IO culture, so values written with a dot are read
                        // the same whatever the machine's locale.
                        width = float.Parse(match.Groups[WidthMatchRegexGroupIndicator].Value, IOHelper.IOCulture);
                        rUptreatUptotal = float.Parse(match.Groups[RUptreatUptotalRegexGroupIndicator].Value, IOHelper.IOCulture);
                    }
                    catch (FormatException e)
                    {
                        throw new FOCUSException("Bad number format in: " + Environment.NewLine + line, e);
                    }

                    sdLookUp.AddWaterBodyParameters(match.Groups[WaterBodyMatchRegexGroupIndicator].Value, width, rUptreatUptotal);
                }

                // Reading stops after three water bodies, so anything past the third is left for
                // the crop table reader.
                if (waterBodyCounter == 3)
                {
                    break;
                }
            }

            if (waterBodyCounter != 3)
            {
                throw new FOCUSException("Table of Water Body Parameters could not be parsed.");
            }
        }

        /// <summary>
        /// Reads the Table of Ganzelmeier Crop Groupings from the provided stream.
        /// </summary>
        /// <param name="streamReader">Input stream from which to populate Spray Drift parameters.</param>
        /// <param name="sdLookUp">Spray Drift lookup instance to be populated.</param>
        public static void ReadGanzelmeierCropGroupings(StreamReader streamReader, SDLookUp sdLookUp)
        {
            string line;
            int gmNumber = 0;

            while ((line = streamReader.ReadLine()) != null)
            {
                Match match = regexCropGrouping.Match(line);
                if (match.Success)
                {
                    try
                    {
                        gmNumber = int.Parse(match.Groups[ParameterMatchRegexGroupIndicator].Value);
                    }
                    catch (FormatException e)
                    {
                        throw new FOCUSException("Bad number format in: " + Environment.NewLine + line, e);
                    }

                    // Every matching line is applied, so a crop listed twice keeps the last
                    // grouping number.
                    sdLookUp.AddCropToGanzelmeierMapping(match.Groups[CropMatchRegexGroupIndicator].Value.Trim(), gmNumber);
                }
            }
        }

        private static void ReadParameters(StreamReader streamReader, SDLookUp sdLookUp, ParameterAssigner assigner, string tableName)
        {
            string line = null;
            int cropCounter = 0;

            while ((line = streamReader.ReadLine()) != null)
            {
                Match match = regexRegressionParameters.Match(line);

                if (match.Success)
                {
                    cropCounter++;

                    float[] parameters = new float[SDLookUp.MaximumApplicationsCount];
                    for (int i = 0; i < SDLookUp.MaximumApplicationsCount; i++)
                    {
                        try
                        {
                            // Parsed with the IO culture, like the water body values.
                            parameters[i] = float.Parse(match.Groups[applicationMatches[i]].Value, IOHelper.IOCulture);
                        }
                        catch (FormatException e)
                        {
                            throw new FOCUSException("Expected a number: " + match.Groups[applicationMatches[i]].Value + Environment.NewLine + line, e);
                        }
                    }

                    try
                    {
                        // Only a FormatException from the crop number is caught here; errors
                        // raised by the assigner pass through to Read's wrapper.
                        assigner(int.Parse(match.Groups[CropMatchRegexGroupIndicator].Value), parameters);
                    }
                    catch (FormatException e)
                    {
                        throw new FOCUSException("Expected a number: " + match.Groups[CropMatchRegexGroupIndicator].Value + Environment.NewLine + line, e);
                    }
                }

                // Each table must have exactly one matching row per crop grouping; non-matching
                // lines, such as titles, are skipped and do not count.
                if (cropCounter == SDLookUp.NumberOfGanzelMeierCropGroupings)
                {
                    break;
                }
            }

            // Running out of lines before enough rows were found fails the whole load under this
            // table's name.
            if (cropCounter != SDLookUp.NumberOfGanzelMeierCropGroupings)
            {
                throw new FOCUSException(tableName + " could not be parsed.");
            }
        }

        private delegate void ParameterAssigner(int cropNumber, params float[] parameters);
    }
}
