namespace SWAN.FOCUSData.DataHandlers
{
    using SWAN.FOCUSData.Data;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using SWAN.Infrastructure.Errors;

    /// <summary>
    /// Class that is capable of reading and writing TOXSWA files.
    /// </summary>
    public class TOXSWASwan4FileHandler : FOCUSFileHandler, IToxswaFileHandler
    {
        #region Fields

        /// <summary>
        /// List of possible mitigations that are applicable in SWAN.
        /// </summary>
        private static readonly List<Mitigation> PossibleMitigations = [Mitigation.DepositionAfterVolatisation, Mitigation.SprayDrift, Mitigation.RunOff];

        /// <summary>
        /// Lock object used to prevent concurrent reads from the file handler.
        /// </summary>
        private static readonly object ReadLockObject = new();

        /// <summary>
        /// Lock object used to prevent concurrent writes from the file handler.
        /// </summary>
        private static readonly object WriteLockObject = new();

        /// <summary>
        /// Dictionary containing regular expressions to be used when reading the data from a TOXSWA file.
        /// </summary>
        private readonly IDictionary<DataToRead, Regex> readRegexes = new Dictionary<DataToRead, Regex>();

        /// <summary>
        /// Dictionary containing delegates handling the line read specific to data type denoted by the <see cref="DataToRead"/> key.
        /// </summary>
        private readonly IDictionary<DataToRead, ReadLineHandler> readHandlers =
            new Dictionary<DataToRead, ReadLineHandler>();

        /// <summary>
        /// Dictionary containing regular expressions to be used when writing the data from a TOXSWA file.
        /// </summary>
        private readonly IDictionary<DataToWrite, Regex> writeRegexes = new Dictionary<DataToWrite, Regex>();

        /// <summary>
        /// Dictionary containing delegates handling the line read/write specific to data type denoted by the <see cref="DataToWrite"/> key.
        /// </summary>
        private readonly IDictionary<DataToWrite, WriteLineHandler> writeHandlers =
            new Dictionary<DataToWrite, WriteLineHandler>();

        #endregion

        #region Delegates

        /// <summary>
        /// Delegate giving the expected prototype for functions that handle the reading of a specific line from
        /// a TOXSWA input file.
        /// </summary>
        /// <param name="toxswaData">Object containing TOXSWA information being read from the parent file.</param>
        /// <param name="match">Regular expression match that triggered the reading of this line.</param>
        /// <param name="readingStreamReader">Object that wraps the stream we are reading.</param>
        private delegate void ReadLineHandler(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader);

        /// <summary>
        /// Delegate giving the expected prototype for functions that handle the writing of a specific line to
        /// a TOXSWA input file.
        /// </summary>
        /// <param name="toxswaData">Object containing TOXSWA information being read from the parent file.</param>
        /// <param name="match">Regular expression match that triggered the reading of this line.</param>
        /// <param name="writeQueue">Queue of strings that we can dequeue new lines from to write to the output file.</param>
        /// <returns>he value to write out, or NULL if the original lines should be used.</returns>
        private delegate string? WriteLineHandler(TOXSWAData toxswaData, Match match, Queue<string> writeQueue);

        #endregion

        #region Constructors

        /// <summary>
        /// Initialises a new instance of the <see cref="TOXSWASwan4FileHandler" /> class.
        /// </summary>
        public TOXSWASwan4FileHandler() : base()
        {
            // Order matters only loosely here, but every read and write key must be registered
            // before Read or Write runs, since the dispatch loops index these dictionaries
            // directly and a missing key throws KeyNotFoundException.
            InitializeReadRegexes();
            InitializeReadLineHandlers();
            InitializeWriteRegexes();
            InitializeWriteLineHandlers();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Reads data from the given stream, storing it in such a way that
        /// from elsewhere we are able to find the relevant data fields.
        /// </summary>
        /// <param name="stream">Stream containing input data from a TOXSWA file.</param>
        /// <param name="filename">Name of the file being read from.</param>
        /// <returns>Object containing TOXSWA data.</returns>
        public TOXSWAData Read(Stream stream, string filename)
        {
            // The lock is static, so reads are serialised across all handler instances, not just
            // this one. Reads and writes use separate locks and can still run at the same time.
            lock (ReadLockObject)
            {
                TOXSWAData toxswaData = new TOXSWAData();
                toxswaData.RunID = Path.GetFileNameWithoutExtension(filename);
                StreamReader? readingStreamReader = null;
                try
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    readingStreamReader = new StreamReader(stream, Infrastructure.IOHelpers.IOHelper.TextFileEncoding);
                    // Each data type is searched for in turn, and its search resumes from wherever
                    // the previous one stopped, because they share one reader. The DataToRead enum
                    // order is therefore the order the items must appear in the file; moving an
                    // enum member, or an item appearing earlier than the one before it, makes the
                    // scan run past it and fail at end of file.
                    foreach (DataToRead dataType in Enum.GetValues(typeof(DataToRead)).OfType<DataToRead>())
                    {
                        ReadSpecificDataType(toxswaData, dataType, readingStreamReader);
                    }

                    // Copy out the rest of file.
                    while (ReadLine(readingStreamReader, toxswaData) != null)
                    {
                        // Keep reading the data
                    }
                }
                catch (Exception ex)
                {
                    // FOCUSException and subclasses such as OldTOXSWAFormatException pass through
                    // with their own message; any other failure (parse errors, null lines at end
                    // of file) is wrapped so callers only need to catch one exception type.
                    if (ex is FOCUSException)
                    {
                        throw;
                    }
                    throw new FOCUSException("TOXSWA file could not be parsed.", ex);
                }
                finally
                {
                    if (readingStreamReader != null)
                    {
                        // Closing the reader also closes the stream passed in, so a caller cannot
                        // reuse that stream after Read returns.
                        readingStreamReader.Close();
                    }
                }
                return toxswaData;
            }
        }

        /// <summary>
        /// Writes out the TOXSWA data, given previously read, to the specified stream.
        /// </summary>
        /// <param name="stream">Stream containing input data from a TOXSWA file.</param>
        /// <param name="toxswaData">Object containing TOXSWA data which needs writing out.</param>
        /// <param name="newFilePath">Path to the new TOXSWA file being written out.</param>
        public void Write(Stream stream, TOXSWAData toxswaData, string newFilePath)
        {
            lock (WriteLockObject)
            {
                stream.Seek(0, SeekOrigin.Begin);
                StreamWriter streamWriter = new StreamWriter(stream, Infrastructure.IOHelpers.IOHelper.TextFileEncoding);
                // The writer works from the lines captured during Read, not from the stream
                // contents, so toxswaData must come from Read on the same file layout.
                Queue<string> originalDataLines = new Queue<string>(toxswaData.Lines);
                try
                {
                    // As on the read side, the DataToWrite enum order must match the order of
                    // these sections in the file. Lines before each match are copied through
                    // unchanged, so an out-of-order section would never be found.
                    foreach (DataToWrite dataType in Enum.GetValues(typeof(DataToWrite)).OfType<DataToWrite>())
                    {
                        WriteSpecificDataType(toxswaData, dataType, originalDataLines, streamWriter);
                    }

                    // Copy out the rest of the file.
                    while (originalDataLines.Any())
                    {
                        streamWriter.WriteLine(originalDataLines.Dequeue());
                    }
                }
                catch (Exception ex)
                {
                    throw new FOCUSException("TOXSWA file could not be saved: " + newFilePath, ex);
                }
                finally
                {
                    // Flush and Close run even after a failure, so a partly written file can be
                    // left in the stream. Closing the writer also closes the caller's stream.
                    streamWriter.Flush();
                    streamWriter.Close();
                }
            }
        }

        #endregion

        #region Private/protected methods

        /// <summary>
        /// Manages parsing the TOXSWA file line by line to pick up an expected piece of data, saving what if finds
        /// into the <see cref="TOXSWAData"/> object.
        /// </summary>
        /// <param name="toxswaData">Object containing TOXSWA information being read from the parent file.</param>
        /// <param name="dataToRead">Enum indicating what piece of data we expect to find.</param>
        /// <param name="readingStreamReader">Object that wraps the stream we are reading.</param>
        private void ReadSpecificDataType(TOXSWAData toxswaData, DataToRead dataToRead, StreamReader readingStreamReader)
        {
            string? line;
            while ((line = ReadLine(readingStreamReader, toxswaData)) != null)
            {
                Match match = readRegexes[dataToRead].Match(line);
                if (match.Success)
                {
                    readHandlers[dataToRead](toxswaData, match, readingStreamReader);
                    return;
                }
            }

            // Reached only when the whole rest of the file was consumed without a match, so a
            // missing or out-of-order item fails the read rather than leaving the field at its
            // default.
            throw new FOCUSException(string.Format("Failed to parse TOXSWA file data type {0}", dataToRead));
        }

        /// <summary>
        /// Manages writing out the TOXSWA input file, whose input data has been read in, specifically at the
        /// current point for a given data type by replacing the input data with the output data from
        /// the TOXSWA data object.
        /// </summary>
        /// <param name="toxswaData">Object containing TOXSWA information being read from the parent file.</param>
        /// <param name="dataToWrite">Enum indicating what piece of data we expect to find.</param>
        /// <param name="originalDataLines">The TOXSWA original data lines that were read in.</param>
        /// <param name="streamWriter">TOXSWA input file stream in text form.</param>
        private void WriteSpecificDataType(TOXSWAData toxswaData, DataToWrite dataToWrite, Queue<string> originalDataLines, StreamWriter streamWriter)
        {
            while (originalDataLines.Any())
            {
                string line = originalDataLines.Dequeue();
                Match match = writeRegexes[dataToWrite].Match(line);
                // A non-matching line is echoed as is. A matching line is handed to the write
                // handler, which may also consume further lines from the queue (table rows, end
                // markers) so they are not echoed twice. A null result writes nothing for that
                // line.
                string? newValue = match.Success ? writeHandlers[dataToWrite](toxswaData, match, originalDataLines) : line;
                if (newValue != null)
                {
                    streamWriter.WriteLine(newValue);
                }

                // Stop at the first match, so the next data type starts searching from the line
                // after the section just rewritten.
                if (match.Success)
                {
                    return;
                }
            }

            throw new FOCUSException(string.Format("Failed to write out TOXSWA data type {0}", dataToWrite));
        }

        #region ReadLineHandlers
        
        /// <summary>
        /// Extracts information from a file version marker line.
        /// </summary>
        /// <param name="toxswaData">Object containing TOXSWA information being read from the parent file.</param>
        /// <param name="match">Regular expression match that triggered the reading of this line.</param>
        /// <param name="readingStreamReader">Object that wraps the stream we are reading.</param>
        private void ReadFileVersionAndSwanModificationMarker(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader)
        {
            if (GetData(match).Equals(TOXSWAFileHandlerConstants.IndicatorSwan3TOXSWAVersion))
            {
                throw new OldTOXSWAFormatException("Detected an old TOXSWA file format.  Please use SWAN 3 to read these files or recreate them with FOCUS TOXSWA 4.4.2.");
            }

            // The line straight after the version line is checked for the modified-by marker. If
            // it is present, the next line holds the mitigation list. The null-forgiving operator
            // means a file ending here throws, and that is wrapped as a parse failure.
            if (ReadLine(readingStreamReader, toxswaData)!.StartsWith(TOXSWAFileHandlerConstants.IndicatorModifiedBy))
            {
                string? markerLine = ReadLine(readingStreamReader, toxswaData);

                Match mitigationsMatch = TOXSWAFileHandlerConstants.ReadMitigationRegex.Match(markerLine!);
                if (mitigationsMatch.Success)
                {
                    // The list is separated by spaces, and empty entries from repeated spaces are
                    // dropped. For example, "  a  b " yields the two values a and b.
                    foreach (var mitigationValue in GetData(mitigationsMatch).Trim().Split(" ".ToCharArray()).Where(x => !string.IsNullOrWhiteSpace(x)))
                    {
                        toxswaData.SetMitigationApplied(mitigationValue, true);
                    }
                }
            }
        }

        /// <summary>
        /// Extracts information from a row containing the name of the water body.
        /// </summary>
        /// <param name="toxswaData">Object containing TOXSWA information being read from the parent file.</param>
        /// <param name="match">Regular expression match that triggered the reading of this line.</param>
        /// <param name="readingStreamReader">Object that wraps the stream we are reading.</param>
        private void ReadWaterBodyName(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader)
        {
            // Split the line on the underscore.
            string stripped = Regex.Match(GetData(match), @".*?_(.*)").Groups[1].Value;
            toxswaData.WaterBody = stripped.Trim();
        }

        /// <summary>
        /// Extracts information from the water body table.
        /// </summary>
        /// <param name="toxswaData">Object containing TOXSWA information being read from the parent file.</param>
        /// <param name="_">Regular expression match that triggered the reading of this line.</param>
        /// <param name="readingStreamReader">Object that wraps the stream we are reading.</param>
        /// <exception cref="FOCUSException">Unable to read some aspect of the file.</exception>
        private void ReadWaterBodyTable(TOXSWAData toxswaData, Match _, StreamReader readingStreamReader)
        {
            // Two more skipped rows then the water body information.
            ReadLine(readingStreamReader, toxswaData);
            ReadLine(readingStreamReader, toxswaData);
            Match itemMatch = TOXSWAFileHandlerConstants.ReadWaterBodyTableEntryRegex.Match(ReadLine(readingStreamReader, toxswaData)!);
            if (!itemMatch.Success)
            {
                throw new FOCUSException("Unable to read water body data from TOXSWA file.");
            }

            toxswaData.WaterBodyBottomWidth = double.Parse(GetData(itemMatch), CultureInfo.InvariantCulture);
            // Both numbers are parsed with the invariant culture, so a decimal point is required
            // whatever the machine locale. A comma decimal throws FormatException and becomes a
            // parse failure.
            toxswaData.WaterBodySideSlope = double.Parse(GetData2(itemMatch), CultureInfo.InvariantCulture);
            Match endMatch = TOXSWAFileHandlerConstants.EndTableRegex.Match(ReadLine(readingStreamReader, toxswaData)!);
            if (!endMatch.Success)
            {
                throw new FOCUSException("Multiple water bodies in single TOXSWA file not supported.");
            }
        }

        /// <summary>
        /// Extracts information from a row containing a value for the upstream inflow.
        /// </summary>
        /// <param name="toxswaData">Object containing TOXSWA information being read from the parent file.</param>
        /// <param name="match">Regular expression match that triggered the reading of this line.</param>
        /// <param name="readingStreamReader">Object that wraps the stream we are reading.</param>
        private void ReadUpstreamInflow(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader)
        {
            string upstreamInflow = GetData(match).Trim();
            // Only yes or no, in any letter case, are accepted. Anything else stops the read
            // rather than defaulting.
            if (upstreamInflow.Equals("yes", StringComparison.InvariantCultureIgnoreCase))
            {
                toxswaData.UpstreamInflow = true;
            }
            else if (upstreamInflow.Equals("no", StringComparison.InvariantCultureIgnoreCase))
            {
                toxswaData.UpstreamInflow = false;
            }
            else
            {
                throw new FOCUSException("Unrecognised value for upstream inflow flag.");
            }
        }

        /// <summary>
        /// Extracts information from a row containing the path to the met file.
        /// </summary>
        /// <param name="toxswaData">Object containing TOXSWA information being read from the parent file.</param>
        /// <param name="match">Regular expression match that triggered the reading of this line.</param>
        /// <param name="readingStreamReader">Object that wraps the stream we are reading.</param>
        private void ReadMetFilePath(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader)
        {
            // The captured value is stored without an extension, and ".met" is appended. For
            // example, "Station" becomes "Station.met".
            toxswaData.MetFileName = string.Format("{0}.met", GetData(match));
        }

        /// <summary>
        /// Extracts information from a row containing the name of the compound.
        /// </summary>
        /// <param name="toxswaData">Object containing TOXSWA information being read from the parent file.</param>
        /// <param name="match">Regular expression match that triggered the reading of this line.</param>
        /// <param name="readingStreamReader">Object that wraps the stream we are reading.</param>
        private void ReadSubstanceName(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader)
        {
            toxswaData.Substance = GetData(match);
        }

        /// <summary>
        /// Extracts information from a row containing the contents of the compounds table.
        /// </summary>
        /// <param name="toxswaData">Object containing TOXSWA information being read from the parent file.</param>
        /// <param name="_">Regular expression match that triggered the reading of this line.</param>
        /// <param name="readingStreamReader">Object that wraps the stream we are reading.</param>
        /// <exception cref="FOCUSException">Unable to read some aspect of the file.</exception>
        private void ReadCompoundsTable(TOXSWAData toxswaData, Match _, StreamReader readingStreamReader)
        {
            string line;
            while (!TOXSWAFileHandlerConstants.EndTableRegex.Match(line = ReadLine(readingStreamReader, toxswaData)!).Success)
            {
                // Running into the water transformation table means the compounds table never
                // closed. Without this check the loop would keep consuming lines belonging to
                // later items.
                if (line.Contains(TOXSWAFileHandlerConstants.IndicatorWaterTransformationTable))
                {
                    throw new FOCUSException("End table marker missing for compounds table.");
                }

                string compound = line.Trim();
                if (compound != string.Empty)
                {
                    // Blank rows are skipped, so CompoundsList holds only non-empty trimmed names
                    // in file order. WriteSupportFilesTable relies on that order.
                    toxswaData.CompoundsList.Add(compound);
                }
            }
        }

        /// <summary>
        /// Extracts information from a row containing information on the vapour pressure.
        /// </summary>
        /// <param name="toxswaData">Object containing TOXSWA information being read from the parent file.</param>
        /// <param name="match">Regular expression match that triggered the reading of this line.</param>
        /// <param name="readingStreamReader">Object that wraps the stream we are reading.</param>
        private void ReadVapourPressure(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader)
        {
            // The second captured group must name the same substance read earlier, which is why
            // SubstanceName must be read before these lines.
            if (GetData2(match) != toxswaData.Substance)
            {
                throw new FOCUSException("Unrecognised format for TOXSWA vapour pressure.");
            }

            toxswaData.VapourPressure = double.Parse(GetData(match), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Extracts information from a row containing information on the vapour temperature.
        /// </summary>
        /// <param name="toxswaData">Object containing TOXSWA information being read from the parent file.</param>
        /// <param name="match">Regular expression match that triggered the reading of this line.</param>
        /// <param name="readingStreamReader">Object that wraps the stream we are reading.</param>
        private void ReadVapourTemperature(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader)
        {
            if (GetData2(match) != toxswaData.Substance)
            {
                throw new FOCUSException("Unrecognised format for TOXSWA vapour pressure temperature.");
            }

            toxswaData.Temperature = double.Parse(GetData(match), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Extracts information from the spray drift loadings table.
        /// </summary>
        /// <param name="toxswaData">Object containing TOXSWA information being read from the parent file.</param>
        /// <param name="_">Regular expression match that triggered the reading of this line.</param>
        /// <param name="readingStreamReader">Object that wraps the stream we are reading.</param>
        /// <exception cref="FOCUSException">Unable to read some aspect of the file.</exception>
        private void ReadSprayDriftLoadingsTable(TOXSWAData toxswaData, Match _, StreamReader readingStreamReader)
        {
            string line;
            while (!TOXSWAFileHandlerConstants.EndTableRegex.Match(line = ReadLine(readingStreamReader, toxswaData)!).Success)
            {
                Match match = TOXSWAFileHandlerConstants.ReadLoadingsTableEntryRegex.Match(line);
                if (!match.Success)
                {
                    throw new FOCUSException("Unable to read spray drift loading from TOXSWA file.");
                }

                // Loadings are held as float, so precision beyond single precision is lost on the
                // round trip through Write.
                toxswaData.SprayDriftLoadings.Add(Convert.ToSingle(GetData(match), CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Extracts information from the support files table.
        /// </summary>
        /// <param name="toxswaData">Object containing TOXSWA information being read from the parent file.</param>
        /// <param name="_">Regular expression match that triggered the reading of this line.</param>
        /// <param name="readingStreamReader">Object that wraps the stream we are reading.</param>
        private void ReadSubstanceFilesTable(TOXSWAData toxswaData, Match _, StreamReader readingStreamReader)
        {
            string line;
            while (!TOXSWAFileHandlerConstants.EndTableRegex.Match(line = ReadLine(readingStreamReader, toxswaData)!).Success)
            {
                // A row matching any of the parent-file patterns becomes the single
                // SupportFilePath, and a later match overwrites an earlier one. Every other row is
                // taken as a metabolite path, in file order.
                if (TOXSWAFileHandlerConstants.IndicateParentFileMacro.Match(line).Success ||
                    TOXSWAFileHandlerConstants.IndicateParentFilePrzm.Match(line).Success ||
                    TOXSWAFileHandlerConstants.IndicateParentFileAfterMitigationMacro.Match(line).Success ||
                    TOXSWAFileHandlerConstants.IndicateParentFileAfterMitigationPrzm.Match(line).Success)
                {
                    toxswaData.SupportFilePath = line.Trim();
                }
                else
                {
                    toxswaData.MetaboliteSupportFilePaths.Add(line.Trim());
                }
            }
        }

        /// <summary>
        /// Extracts information from a row containing the value for the ratio to the upstream inflow.
        /// </summary>
        /// <param name="toxswaData">Object containing TOXSWA information being read from the parent file.</param>
        /// <param name="match">Regular expression match that triggered the reading of this line.</param>
        /// <param name="readingStreamReader">Object that wraps the stream we are reading.</param>
        private void ReadUpstreamRatio(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader)
        {
            toxswaData.UpstreamRatio = Convert.ToDouble(GetData(match), CultureInfo.InvariantCulture);
        }
        #endregion

        #region WriteLineHandlers
        /// <summary>
        /// Replaces SWAN modification marker value with the SWAN mitigations
        /// that have actually been applied to the TOXSWA run.
        /// </summary>
        /// <param name="toxswaData">Object containing TOXSWA information being read from the parent file.</param>
        /// <param name="match">Regular expression match that triggered the reading of this line.</param>
        /// <param name="writeQueue">Queue of strings that we can dequeue new lines from to write to the output file.</param>
        /// <returns>The new value to write to file.</returns>
        private string? WriteSWANModificationMarker(TOXSWAData toxswaData, Match match, Queue<string> writeQueue)
        {
            StringBuilder builder = new StringBuilder();
            // match.Value is the version line itself, so it is written back first, followed by a
            // fresh stamp and mitigations line.
            builder.AppendLine(match.Value);
            builder.AppendLine(TOXSWAFileHandlerConstants.ModifiedBySWANStamp);
            builder.Append(TOXSWAFileHandlerConstants.IndicatorMitigationsApplied);
            if (toxswaData.HasAnyMitigationBeenApplied())
            {
                // Only mitigations in PossibleMitigations are stamped, always in that fixed list
                // order, whatever order they were set in.
                builder.Append(string.Join(" ", PossibleMitigations.Where(toxswaData.HasMitigationBeenApplied).Select(FOCUSData.GetMitigationString)));
            }
            else
            {
                builder.Append(FOCUSData.GetMitigationString(Mitigation.None));
            }

            // Ignore these lines, as we always write the mitigations next.
            string dequeuedLine = writeQueue.Dequeue();
            if (!dequeuedLine.StartsWith(TOXSWAFileHandlerConstants.IndicatorModifiedBy))
            {
                builder.AppendLine();
                builder.Append(dequeuedLine);
            }
            else
            {
                writeQueue.Dequeue();
            }
            return builder.ToString();
        }

        /// <summary>
        /// Writes out the loadings table.
        /// </summary>
        /// <param name="toxswaData">Object containing TOXSWA information being read from the parent file.</param>
        /// <param name="match">Regular expression match that triggered the reading of this line.</param>
        /// <param name="writeQueue">Queue of strings that we can dequeue new lines from to write to the output file.</param>
        /// <returns>Queue of new lines that need writing.</returns>
        /// <exception cref="FOCUSException">Failure to write out file due to original input and current data structures being mismatched.</exception>
        private string WriteLoadingsTable(TOXSWAData toxswaData, Match match, Queue<string> writeQueue)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(match.Value);
            // One original row is dequeued per stored loading, so the stored count must equal the
            // original row count. If there are fewer loadings, the end-marker check below fails;
            // if there are more, a Dequeue throws.
            foreach (float sprayDriftLoading in toxswaData.SprayDriftLoadings)
            {
                string loading = writeQueue.Dequeue();
                // Only the value between named groups a and b is replaced; the text around it is
                // kept. The value is padded to 11 characters, which keeps column alignment for
                // values up to that width.
                builder.AppendLine(TOXSWAFileHandlerConstants.WriteLoadingsTableEntryRegex.Replace(loading, string.Format("${{{0}}}{1}${{{2}}}", Data, FormatSixChars(sprayDriftLoading).PadRight(11), Data2)));
            }

            string endTable = writeQueue.Dequeue();
            if (!TOXSWAFileHandlerConstants.EndTableRegex.Match(endTable).Success)
            {
                throw new FOCUSException("End of spray drift loadings table mismatched in TOXSWA file.");
            }

            builder.Append(endTable);
            return builder.ToString();
        }

        /// <summary>
        /// Writes out the support files table.
        /// </summary>
        /// <param name="toxswaData">Object containing TOXSWA information being read from the parent file.</param>
        /// <param name="match">Regular expression match that triggered the reading of this line.</param>
        /// <param name="writeQueue">Queue of strings that we can dequeue new lines from to write to the output file.</param>
        /// <returns>The new value to write to file.</returns>
        /// <exception cref="FOCUSException">Failure to write out file due to original input and current data structures being mismatched.</exception>
        private string WriteSupportFilesTable(TOXSWAData toxswaData, Match match, Queue<string> writeQueue)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(match.Value);
            // SupportData and its NewFilePath must be set before writing; they are dereferenced
            // without a null check.
            string supportDataNewFilePath = toxswaData.SupportData!.NewFilePath!;
            // The parent path is placed first or last depending on whether the substance is the
            // first entry in the compounds table, so that the order of the table rows matches the
            // compounds table.
            if (toxswaData.CompoundsList.First() == toxswaData.Substance)
            {
                builder.AppendLine(supportDataNewFilePath);
                writeQueue.Dequeue();
                // One original row is dequeued for each path written. The number of metabolite
                // entries must equal the original metabolite rows, or the end-marker check below
                // throws.
                if (toxswaData.CompoundsList.Count > 1 && toxswaData.MetaboliteSupportData != null && toxswaData.SupportData != null)
                {
                    foreach (ISupportData metaboliteSupportData in toxswaData.MetaboliteSupportData)
                    {
                        builder.AppendLine(metaboliteSupportData.NewFilePath);
                        writeQueue.Dequeue();
                    }
                }
            }
            else
            {
                if (toxswaData.CompoundsList.Count > 1 && toxswaData.MetaboliteSupportData != null && toxswaData.SupportData != null)
                {
                    foreach (ISupportData metaboliteSupportData in toxswaData.MetaboliteSupportData)
                    {
                        builder.AppendLine(metaboliteSupportData.NewFilePath);
                        writeQueue.Dequeue();
                    }
                }

                builder.AppendLine(supportDataNewFilePath);
                writeQueue.Dequeue();
            }

            string endTable = writeQueue.Dequeue();
            if (!TOXSWAFileHandlerConstants.EndTableRegex.Match(endTable).Success)
            {
                throw new FOCUSException("End of support files table mismatched in TOXSWA file.");
            }

            builder.Append(endTable);
            return builder.ToString();
        }
        #endregion

        #region Initialize Methods
        /// <summary>
        /// Initializes the regular expressions needed when we are reading from a TOXSWA text file.
        /// </summary>
        private void InitializeReadRegexes()
        {
            // Clear makes re-initialisation idempotent. Each DataToRead value needs an entry here
            // and in readHandlers.
            readRegexes.Clear();

            // File version plus confirmation of previous write from SWAN.
            readRegexes[DataToRead.FileVersionAndSWANModificationMarker] = TOXSWAFileHandlerConstants.FileVersionRegex;

            // Water body information.
            readRegexes[DataToRead.WaterBodyName] = GetRegex_ValueThenIdentifier(TOXSWAFileHandlerConstants.IndicatorWaterBody);
            readRegexes[DataToRead.WaterBodyTable] = GetTableStartRegex(TOXSWAFileHandlerConstants.WaterBodyTableName);

            // Met file location.
            readRegexes[DataToRead.MeteoStation] = GetRegex_ValueThenIdentifier(TOXSWAFileHandlerConstants.IndicatorMetFileForSWAN4);

            // Substance information.
            readRegexes[DataToRead.SubstanceName] = GetRegex_ValueThenIdentifier(TOXSWAFileHandlerConstants.IndicatorSubstanceName);
            readRegexes[DataToRead.CompoundsTable] = GetTableStartRegex(TOXSWAFileHandlerConstants.CompoundsTableName);
            readRegexes[DataToRead.VapourPressure] = GetRegex_ValueThenIdentifier(TOXSWAFileHandlerConstants.IndicatorVapourPressure);
            readRegexes[DataToRead.VapourTemperature] = GetRegex_ValueThenIdentifier(TOXSWAFileHandlerConstants.IndicatorVapourTemperature);

            // Spray drift information.
            readRegexes[DataToRead.LoadingsTable] = GetTableStartRegex(TOXSWAFileHandlerConstants.LoadingsTableName);

            // Substance files table.
            readRegexes[DataToRead.SubstanceFilesTable] = GetTableStartRegex(TOXSWAFileHandlerConstants.Swan4SupportFilesTableName);

            // Upstream stuff.
            readRegexes[DataToRead.UpstreamInflow] = GetRegex_ValueThenIdentifier(TOXSWAFileHandlerConstants.IndicatorUpstreamInflow);
            readRegexes[DataToRead.UpstreamRatio] = GetRegex_ValueThenIdentifier(TOXSWAFileHandlerConstants.IndicatorUpstreamRatio);
        }

        /// <summary>
        /// Initialises the delegates handling the reading of specific TOXSWA data types.
        /// </summary>
        private void InitializeReadLineHandlers()
        {
            readHandlers.Clear();
            readHandlers[DataToRead.FileVersionAndSWANModificationMarker] =
                ReadFileVersionAndSwanModificationMarker;
            readHandlers[DataToRead.WaterBodyName] = ReadWaterBodyName;
            readHandlers[DataToRead.WaterBodyTable] = ReadWaterBodyTable;
            readHandlers[DataToRead.MeteoStation] = ReadMetFilePath;
            readHandlers[DataToRead.SubstanceName] = ReadSubstanceName;
            readHandlers[DataToRead.CompoundsTable] = ReadCompoundsTable;
            readHandlers[DataToRead.VapourPressure] = ReadVapourPressure;
            readHandlers[DataToRead.VapourTemperature] = ReadVapourTemperature;
            readHandlers[DataToRead.LoadingsTable] = ReadSprayDriftLoadingsTable;
            readHandlers[DataToRead.SubstanceFilesTable] = ReadSubstanceFilesTable;
            readHandlers[DataToRead.UpstreamInflow] = ReadUpstreamInflow;
            readHandlers[DataToRead.UpstreamRatio] = ReadUpstreamRatio;
        }

        /// <summary>
        /// Initialises the regular expressions needed when we are writing to a TOXSWA text file.
        /// </summary>
        private void InitializeWriteRegexes()
        {
            writeRegexes.Clear();
            writeRegexes[DataToWrite.SWANModificationMarker] = TOXSWAFileHandlerConstants.FileVersionRegex;
            writeRegexes[DataToWrite.LoadingsTable] = GetTableStartRegex(TOXSWAFileHandlerConstants.LoadingsTableName);
            writeRegexes[DataToWrite.SubstanceFilesTable] = GetTableStartRegex(TOXSWAFileHandlerConstants.Swan4SupportFilesTableName);
        }

        /// <summary>
        /// Initialises the delegates handling the writing of specific TOXSWA data types.
        /// </summary>
        private void InitializeWriteLineHandlers()
        {
            writeHandlers.Clear();

            writeHandlers[DataToWrite.SWANModificationMarker] = WriteSWANModificationMarker;
            writeHandlers[DataToWrite.LoadingsTable] = WriteLoadingsTable;
            writeHandlers[DataToWrite.SubstanceFilesTable] = WriteSupportFilesTable;
        }

        #endregion

        /// <summary>Enum denoting the type of data we are trying to read from TOXSWA file.</summary>
        private enum DataToRead
        {
            /// <summary>Denotes the file version marker and a SWAN modification marker should this file have been saved out previously by SWAN.</summary>
            FileVersionAndSWANModificationMarker,

            /// <summary>Denotes the name of the water body</summary>
            WaterBodyName,

            /// <summary>Denotes the contents of the water body table</summary>
            WaterBodyTable,

            /// <summary>Denotes the met file path</summary>
            MeteoStation,

            /// <summary>Denotes the substance name</summary>
            SubstanceName,

            /// <summary>Denotes the compounds table.</summary>
            CompoundsTable,

            /// <summary>Denotes the vapour pressure.</summary>
            VapourPressure,

            /// <summary>Denotes the vapour temperature.</summary>
            VapourTemperature,

            /// <summary>Denotes the loadings table.</summary>
            LoadingsTable,

            /// <summary>Denotes the support file table.</summary>
            SubstanceFilesTable,

            /// <summary>Denotes the upstream inflow flag.</summary>
            UpstreamInflow,

            /// <summary>Denotes the upstream ratio value.</summary>
            UpstreamRatio
        }

        /// <summary>Enum denoting the type of data we are trying to write to TOXSWA file.</summary>
        private enum DataToWrite
        {
            /// <summary>Denotes the SWAN modification marker.</summary>
            SWANModificationMarker,

            /// <summary>Denotes the loadings table.</summary>
            LoadingsTable,

            /// <summary>Denotes the support file table.</summary>
            SubstanceFilesTable
        }
        #endregion
    }
}
