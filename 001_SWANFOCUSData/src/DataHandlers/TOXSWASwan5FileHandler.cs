/*
 * Parses a SWAN 5 TOXSWA input file section by section into a TOXSWAData and writes a changed copy
 * back. Reading walks the DataToRead values in order: for each one, lines are consumed until that
 * section's regex matches, and then its handler pulls out the value or table, possibly reading
 * more lines itself, so sections must occur in the file in that order. Writing replays the lines
 * stored on the TOXSWAData through a queue, copying them unchanged until each DataToWrite section
 * matches. At that point its handler substitutes new text and dequeues the lines it replaces.
 * Static locks serialize all reads and, separately, all writes across instances.
 */
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

using SWAN.FOCUSData.Data;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;

namespace SWAN.FOCUSData.DataHandlers
{
    internal class TOXSWASwan5FileHandler : FOCUSFileHandler, IToxswaFileHandler
    {
        /// <summary>
        /// Fixes the order in which applied mitigation abbreviations are written after the marker;
        /// None is left out because it is written only when nothing in this list is applied.
        /// </summary>
        private static readonly List<Mitigation> PossibleMitigations = new List<Mitigation>
                                                                       {
                                                                           Mitigation.DepositionAfterVolatisation,
                                                                           Mitigation.SprayDrift,
                                                                           Mitigation.RunOff
                                                                       };

        /// <summary>
        /// Shared by every instance, so two reads never run at once; reads and writes use different
        /// locks and can overlap.
        /// </summary>
        private static readonly object ReadLockObject = new object();

        private static readonly object WriteLockObject = new object();

        /// <summary>
        /// Each DataToRead value needs an entry here and in readHandlers, otherwise the lookup in
        /// ReadSpecificDataType throws KeyNotFoundException, which Read wraps in a FOCUSException.
        /// </summary>
        private readonly IDictionary<DataToRead, Regex> readRegexes = new Dictionary<DataToRead, Regex>();

        private readonly IDictionary<DataToRead, ReadLineHandler> readHandlers = new Dictionary<DataToRead, ReadLineHandler>();

        /// <summary>
        /// Same pairing rule as the read dictionaries, keyed by DataToWrite.
        /// </summary>
        private readonly IDictionary<DataToWrite, Regex> writeRegexes = new Dictionary<DataToWrite, Regex>();

        private readonly IDictionary<DataToWrite, WriteLineHandler> writeHandlers = new Dictionary<DataToWrite, WriteLineHandler>();

        #region Constructors

        /// <summary>
        /// Fills the per-instance lookup tables; each Initialize method clears its dictionary
        /// first, so calling one again just rebuilds it.
        /// </summary>
        public TOXSWASwan5FileHandler()
        {
            InitializeReadRegexes();
            InitializeReadLineHandlers();

            InitializeWriteRegexes();
            InitializeWriteLineHandlers();
        }

        #endregion Constructors

        #region Private delegates

        /// <summary>
        /// Gets the matched header line and the reader, so a handler may consume further lines,
        /// such as table rows, before the next section is searched.
        /// </summary>
        private delegate void ReadLineHandler(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader);
        /// <summary>
        /// Returns the text to write in place of the matched line, or null to write nothing, and
        /// dequeues any stored lines that this text replaces so they are not copied again.
        /// </summary>
        private delegate string WriteLineHandler(TOXSWAData toxswaData, Match match, Queue<string> writeQueue);

        #endregion Private delegates

        #region Public methods

        public TOXSWAData Read(Stream stream, string filename)
        {
            lock (ReadLockObject)
            {
                // RunID is the file name without folder or extension, so a name ending in
                // run01.txw gives run01.
                TOXSWAData toxswaData = new TOXSWAData { RunID = Path.GetFileNameWithoutExtension(filename) };

                StreamReader readingStreamReader = null;
                try
                {
                    // Rewinds so parsing starts at the top even if the stream was read before;
                    // this needs a seekable stream.
                    stream.Seek(0, SeekOrigin.Begin);
                    readingStreamReader = new StreamReader(stream, IOHelper.TextFileEncoding);

                    // Enum.GetValues returns values sorted by their underlying numbers, which here
                    // follow declaration order, so sections are searched one after another. A
                    // section that sits in the file before the one preceding it in the enum is
                    // skipped over, and its own later search then fails.
                    foreach (DataToRead dataToRead in Enum.GetValues(typeof(DataToRead)).OfType<DataToRead>())
                    {
                        ReadSpecificDataType(toxswaData, dataToRead, readingStreamReader);
                    }

                    // Drains the lines after the last section through ReadLine, so whatever
                    // ReadLine does with each line also covers the rest of the file.
                    while (ReadLine(readingStreamReader, toxswaData) != null)
                    {
                    }
                }
                catch (Exception er)
                {
                    // FOCUSExceptions from the handlers pass through with their own message; any
                    // other exception, such as a number that fails to parse, is wrapped.
                    if (er is FOCUSException)
                    {
                        throw;
                    }

                    throw new FOCUSException("TOXSWA file could not be parsed.", er);
                }
                finally
                {
                    // Closing the reader also closes the caller's stream.
                    readingStreamReader?.Close();
                }

                return toxswaData;
            }
        }

        /// <summary>
        /// The output is rebuilt from toxswaData.Lines, not from the stream's current content, so
        /// Lines must hold the file's lines in their original order.
        /// </summary>
        public void Write(Stream stream, TOXSWAData toxswaData, string newFilePath)
        {
            lock (WriteLockObject)
            {
                // Output overwrites the stream from its start; the writer is closed in finally,
                // which also closes the caller's stream.
                stream.Seek(0, SeekOrigin.Begin);
                StreamWriter streamWriter = new StreamWriter(stream, IOHelper.TextFileEncoding);

                // A working copy of the stored lines that handlers dequeue from, so
                // toxswaData.Lines itself is left as it was.
                Queue<string> originalDataLines = new Queue<string>(toxswaData.Lines);

                try
                {
                    // Sections are rewritten in DataToWrite order; each pass copies unmatched
                    // lines straight through until its section matches, so these sections must
                    // appear in the file in this order.
                    foreach (DataToWrite dataToWrite in Enum.GetValues(typeof(DataToWrite)).OfType<DataToWrite>())
                    {
                        WriteSpecificDataType(toxswaData, dataToWrite, originalDataLines, streamWriter);
                    }

                    // Copies everything after the last rewritten section unchanged.
                    while (originalDataLines.Any())
                    {
                        streamWriter.WriteLine(originalDataLines.Dequeue());
                    }
                }
                catch (Exception er)
                {
                    // Every failure, including a FOCUSException from a handler, is wrapped with
                    // the target path, unlike Read, which rethrows FOCUSExceptions as they are.
                    throw new FOCUSException($"TOXSWA file could not be saved: {newFilePath}", er);
                }
                finally
                {
                    streamWriter.Flush();
                    streamWriter.Close();
                }
            }
        }

        #endregion Public methods

        #region Private enums

        /// <summary>
        /// Declaration order is the order the sections are searched for, and so the order they must
        /// occur in the file; SubstanceName precedes VapourPressure and VapourTemperature because
        /// those handlers compare against the substance already read.
        /// </summary>
        private enum DataToRead
        {
            SWANModificationMarker,
            WaterBodyName,
            SubstanceName,
            WaterBodyTable,
            MeteoStation,
            CompoundsTable,
            VapourPressure,
            VapourTemperature,
            LoadingsTable,
            SubstanceFilesTable,
            UpstreamInflow,
            UpstreamRatio
        }

        /// <summary>
        /// Only these sections are regenerated on save, searched in this order; all other lines are
        /// copied as stored.
        /// </summary>
        private enum DataToWrite
        {
            SWANModificationMarker,
            LoadingsTable,
            SubstanceFilesTable
        }

        #endregion Private enums

        #region Private methods

        private void InitializeReadRegexes()
        {
            this.readRegexes.Clear();
            this.readRegexes[DataToRead.SWANModificationMarker] = TOXSWAFileHandlerConstants.IndicatorTOXSWAFile;
            this.readRegexes[DataToRead.WaterBodyName] = FOCUSFileHandler.GetRegex_ValueThenIdentifier(TOXSWAFileHandlerConstants.IndicatorWaterBody);
            this.readRegexes[DataToRead.SubstanceName] = FOCUSFileHandler.GetRegex_ValueThenIdentifier(TOXSWAFileHandlerConstants.IndicatorSubstanceName);
            this.readRegexes[DataToRead.WaterBodyTable] = FOCUSFileHandler.GetTableStartRegex(TOXSWAFileHandlerConstants.WaterBodyTableName);
            this.readRegexes[DataToRead.MeteoStation] = FOCUSFileHandler.GetRegex_ValueThenIdentifier(TOXSWAFileHandlerConstants.IndicatorMetFileForSWAN5);
            this.readRegexes[DataToRead.CompoundsTable] = FOCUSFileHandler.GetTableStartRegex(TOXSWAFileHandlerConstants.CompoundsTableName);
            this.readRegexes[DataToRead.VapourPressure] = FOCUSFileHandler.GetRegex_ValueThenIdentifier(TOXSWAFileHandlerConstants.IndicatorVapourPressure);
            this.readRegexes[DataToRead.VapourTemperature] = FOCUSFileHandler.GetRegex_ValueThenIdentifier(TOXSWAFileHandlerConstants.IndicatorVapourTemperature);
            this.readRegexes[DataToRead.LoadingsTable] = FOCUSFileHandler.GetTableStartRegex(TOXSWAFileHandlerConstants.LoadingsTableName);
            this.readRegexes[DataToRead.SubstanceFilesTable] = FOCUSFileHandler.GetTableStartRegex(TOXSWAFileHandlerConstants.Swan5SupportFilesTableName);
            this.readRegexes[DataToRead.UpstreamInflow] = FOCUSFileHandler.GetRegex_ValueThenIdentifier(TOXSWAFileHandlerConstants.IndicatorUpstreamInflow);
            this.readRegexes[DataToRead.UpstreamRatio] = FOCUSFileHandler.GetRegex_ValueThenIdentifier(TOXSWAFileHandlerConstants.IndicatorUpstreamRatio);
        }

        /// <summary>
        /// Binds each section to its parser; the order of these assignments does not matter, only
        /// the enum order does.
        /// </summary>
        private void InitializeReadLineHandlers()
        {
            this.readHandlers.Clear();
            this.readHandlers[DataToRead.SWANModificationMarker] = ReadSwanModificationMarker;
            this.readHandlers[DataToRead.WaterBodyName] = ReadWaterBodyName;
            this.readHandlers[DataToRead.SubstanceName] = ReadSubstanceName;
            this.readHandlers[DataToRead.WaterBodyTable] = ReadWaterBodyTable;
            this.readHandlers[DataToRead.MeteoStation] = ReadMetFilePath;
            this.readHandlers[DataToRead.CompoundsTable] = ReadCompoundsTable;
            this.readHandlers[DataToRead.VapourPressure] = ReadVapourPressure;
            this.readHandlers[DataToRead.VapourTemperature] = ReadVapourTemperature;
            this.readHandlers[DataToRead.LoadingsTable] = ReadSprayDriftLoadingsTable;
            this.readHandlers[DataToRead.SubstanceFilesTable] = ReadSubstanceFilesTable;
            this.readHandlers[DataToRead.UpstreamInflow] = ReadUpstreamInflow;
            this.readHandlers[DataToRead.UpstreamRatio] = ReadUpstreamRatio;
        }

        /// <summary>
        /// The marker and table starts use the same patterns as reading, so a file that was read
        /// also yields these sections on write as long as its stored lines are unchanged.
        /// </summary>
        private void InitializeWriteRegexes()
        {
            this.writeRegexes.Clear();
            this.writeRegexes[DataToWrite.SWANModificationMarker] = TOXSWAFileHandlerConstants.IndicatorTOXSWAFile;
            this.writeRegexes[DataToWrite.LoadingsTable] = FOCUSFileHandler.GetTableStartRegex(TOXSWAFileHandlerConstants.LoadingsTableName);
            this.writeRegexes[DataToWrite.SubstanceFilesTable] = FOCUSFileHandler.GetTableStartRegex(TOXSWAFileHandlerConstants.Swan5SupportFilesTableName);
        }

        private void InitializeWriteLineHandlers()
        {
            this.writeHandlers.Clear();
            this.writeHandlers[DataToWrite.SWANModificationMarker] = WriteSWANModificationMarker;
            this.writeHandlers[DataToWrite.LoadingsTable] = WriteLoadingsTable;
            this.writeHandlers[DataToWrite.SubstanceFilesTable] = WriteSupportFilesTable;
        }

        /// <summary>
        /// Consumes lines up to and including the first one the section's regex matches, hands that
        /// line to the handler and stops; reaching the end of the stream without a match throws,
        /// naming the missing section.
        /// </summary>
        private void ReadSpecificDataType(TOXSWAData toxswaData, DataToRead dataToRead, StreamReader readingStreamReader)
        {
            string data;
            while ((data = ReadLine(readingStreamReader, toxswaData)) != null)
            {
                Match match = this.readRegexes[dataToRead].Match(data);
                if (match.Success)
                {
                    this.readHandlers[dataToRead]
                        .Invoke(toxswaData, match, readingStreamReader);

                    return;
                }
            }

            throw new FOCUSException($"Failed to parse TOXSWA file data type {dataToRead}");
        }

        private void ReadWaterBodyName(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader)
        {
            string waterBodyId = GetData(match);

            // Keeps everything after the first underscore, because the lazy prefix stops there:
            // A_B_C gives B_C. Without an underscore the match fails and the group value is an
            // empty string.
            string waterBody = Regex.Match(waterBodyId, ".*?_(.*)").Groups[1].Value;

            toxswaData.WaterBody = waterBody.Trim();
        }

        private void ReadWaterBodyTable(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader)
        {
            // Read Column Headers.
            ReadLine(readingStreamReader, toxswaData);
            ReadLine(readingStreamReader, toxswaData);

            // Only one data row is read; its two captured values become bottom width and side
            // slope, parsed with invariant culture so the decimal separator is a dot whatever the
            // machine's locale.
            Match waterBodyEntryMatch = TOXSWAFileHandlerConstants.ReadWaterBodyTableEntryRegex.Match(ReadLine(readingStreamReader, toxswaData));

            if (!waterBodyEntryMatch.Success)
            {
                throw new FOCUSException("Unable to read water body data from TOXSWA file.");
            }

            toxswaData.WaterBodyBottomWidth = double.Parse(GetData(waterBodyEntryMatch), CultureInfo.InvariantCulture);
            toxswaData.WaterBodySideSlope = double.Parse(GetData2(waterBodyEntryMatch), CultureInfo.InvariantCulture);

            // The row after the entry must end the table; a second data row there means more than
            // one water body.
            if (!TOXSWAFileHandlerConstants.EndTableRegex.Match(ReadLine(readingStreamReader, toxswaData)).Success)
            {
                throw new FOCUSException("Multiple water bodies in single TOXSWA file not supported.");
            }
        }

        private void ReadUpstreamInflow(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader)
        {
            // Trimmed and compared case-insensitively, so YES or No are accepted; anything else,
            // including an empty value, throws.
            string data = GetData(match).Trim();
            if (data.Equals("yes", StringComparison.InvariantCultureIgnoreCase))
            {
                toxswaData.UpstreamInflow = true;
            }
            else if (data.Equals("no", StringComparison.InvariantCultureIgnoreCase))
            {
                toxswaData.UpstreamInflow = false;
            }
            else
            {
                throw new FOCUSException("Unrecognised value for upstream inflow flag.");
            }
        }

        private void ReadMetFilePath(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader)
        {
            string data = GetData(match);

            // The captured value gets a .met extension appended to form the file name, so X
            // becomes X.met.
            toxswaData.MetFileName = data + ".met";
        }

        private void ReadSubstanceName(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader)
        {
            toxswaData.Substance = GetData(match);
        }

        private void ReadCompoundsTable(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader)
        {
            string data;
            // Each row until the end marker is one compound, trimmed, with blank rows skipped. The
            // order is kept because the writer checks whether the first compound is the substance.
            // If the stream ends first, matching a null line throws and Read wraps that exception.
            while (!TOXSWAFileHandlerConstants.EndTableRegex.Match(data = ReadLine(readingStreamReader, toxswaData)).Success)
            {
                // Reaching the transformation table indicator means the compounds table ran on
                // without its end marker.
                if (data.Contains(TOXSWAFileHandlerConstants.IndicatorWaterTransformationTable))
                {
                    throw new FOCUSException("End table marker missing for compounds table.");
                }
                string trimmed = data.Trim();
                if (trimmed != string.Empty)
                {
                    toxswaData.CompoundsList.Add(trimmed);
                }
            }
        }

        private void ReadVapourPressure(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader)
        {
            // The second captured part must equal the substance name read earlier, which the enum
            // order guarantees is already set; any other value rejects the line's format.
            if (GetData2(match) != toxswaData.Substance)
            {
                throw new FOCUSException("Unrecognised format for TOXSWA vapour pressure.");
            }

            toxswaData.VapourPressure = double.Parse(GetData(match), CultureInfo.InvariantCulture);
        }

        private void ReadVapourTemperature(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader)
        {
            // Same substance check as ReadVapourPressure, with the value stored as Temperature.
            if (GetData2(match) != toxswaData.Substance)
            {
                throw new FOCUSException("Unrecognised format for TOXSWA vapour pressure temperature.");
            }

            toxswaData.Temperature = double.Parse(GetData(match), CultureInfo.InvariantCulture);
        }

        private void ReadSprayDriftLoadingsTable(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader)
        {
            string data;
            // One float per row, kept in row order; WriteLoadingsTable later replaces rows one for
            // one in this same order, so the list's count must still match the row count when
            // saving.
            while (!TOXSWAFileHandlerConstants.EndTableRegex.Match(data = ReadLine(readingStreamReader, toxswaData)).Success)
            {
                Match dataMatch = TOXSWAFileHandlerConstants.ReadLoadingsTableEntryRegex.Match(data);
                if (!dataMatch.Success)
                {
                    throw new FOCUSException("Unable to read spray drift loading from TOXSWA file.");
                }
                toxswaData.SprayDriftLoadings.Add(Convert.ToSingle(GetData(dataMatch), CultureInfo.InvariantCulture));
            }
        }

        private void ReadSubstanceFilesTable(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader)
        {
            string data;
            while (!TOXSWAFileHandlerConstants.EndTableRegex.Match(data = ReadLine(readingStreamReader, toxswaData)).Success)
            {
                // A row matching any of the four parent patterns, before or after mitigation,
                // becomes the parent support file path, with the last such row winning; every
                // other row is taken as a metabolite path.
                if (TOXSWAFileHandlerConstants.IndicateParentFileMacro.Match(data).Success
                    || TOXSWAFileHandlerConstants.IndicateParentFilePrzm.Match(data).Success
                    || TOXSWAFileHandlerConstants.IndicateParentFileAfterMitigationMacro.Match(data).Success
                    || TOXSWAFileHandlerConstants.IndicateParentFileAfterMitigationPrzm.Match(data).Success)
                {
                    toxswaData.SupportFilePath = data.Trim();
                }
                else
                {
                    toxswaData.MetaboliteSupportFilePaths.Add(data.Trim());
                }
            }
        }

        private void ReadUpstreamRatio(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader)
        {
            // Parsed with invariant culture, so 0.5 is read as one half whatever the machine's
            // locale.
            toxswaData.UpstreamRatio = Convert.ToDouble(GetData(match), CultureInfo.InvariantCulture);
        }

        private void ReadSwanModificationMarker(TOXSWAData toxswaData, Match match, StreamReader readingStreamReader)
        {
            // The line after the marker is consumed either way, so it is never checked against the
            // next section's regex. Only a stamp line leads on to the mitigations line; otherwise
            // every mitigation stays unset here.
            string modificationsString = ReadLine(readingStreamReader, toxswaData);

            if (modificationsString.StartsWith(TOXSWAFileHandlerConstants.IndicatorModifiedBy))
            {
                modificationsString = ReadLine(readingStreamReader, toxswaData);

                Match mitigations = TOXSWAFileHandlerConstants.ReadMitigationRegex.Match(modificationsString);

                if (mitigations.Success)
                {
                    // Abbreviations are split on spaces with empty pieces dropped, so two
                    // abbreviations separated by three spaces give two entries, each marked
                    // applied.
                    string[] listModificationAbbreviations = GetData(mitigations).Trim().Split(" ".ToCharArray()).Where(x => !string.IsNullOrWhiteSpace(x)).ToArray();
                    foreach (string modification in listModificationAbbreviations)
                    {
                        toxswaData.SetMitigationApplied(modification, true);
                    }
                }
            }
        }

        private void WriteSpecificDataType(TOXSWAData toxswaData, DataToWrite dataToWrite, Queue<string> originalDataLines, StreamWriter streamWriter)
        {
            string data;
            // Dequeues lines and writes each unmatched one unchanged. The first matching line goes
            // to the handler, whose text replaces it (nothing is written for null), and the loop
            // stops there. An exhausted queue throws, naming the section.
            while (originalDataLines.Any())
            {
                data = originalDataLines.Dequeue();

                Match match = this.writeRegexes[dataToWrite].Match(data);
                string dataToWriteString = match.Success ? this.writeHandlers[dataToWrite].Invoke(toxswaData, match, originalDataLines) : data;

                if (dataToWriteString != null)
                {
                    streamWriter.WriteLine(dataToWriteString);
                }

                if (match.Success)
                {
                    return;
                }
            }

            throw new FOCUSException($"Failed to write out TOXSWA data type {dataToWrite}");
        }

        private string WriteSWANModificationMarker(TOXSWAData toxswaData, Match match, Queue<string> writeQueue)
        {
            StringBuilder sb = new StringBuilder();

            // Output is the marker line, a fresh SWAN stamp line, and the mitigations line listing
            // applied abbreviations in PossibleMitigations order, or the None string when none
            // apply; with spray drift and run-off applied, their two strings are joined by one
            // space.
            sb.AppendLine(match.Value);
            sb.AppendLine(TOXSWAFileHandlerConstants.ModifiedBySWANStamp);

            sb.Append(TOXSWAFileHandlerConstants.IndicatorMitigationsApplied);

            if (toxswaData.HasAnyMitigationBeenApplied())
            {
                sb.Append(string.Join(" ", PossibleMitigations.Where(toxswaData.HasMitigationBeenApplied).Select(FOCUSData.Data.FOCUSData.GetMitigationString)));
            }
            else
            {
                sb.Append(FOCUSData.Data.FOCUSData.GetMitigationString(Mitigation.None));
            }

            string nextLine = writeQueue.Dequeue();
            // If the next stored line is already a stamp, it and the mitigations line after it are
            // dropped so repeated saves don't stack stamps; otherwise that line is kept after a
            // line break. The last line gets no newline here because WriteLine adds one.
            if (!nextLine.StartsWith(TOXSWAFileHandlerConstants.IndicatorModifiedBy))
            {
                sb.AppendLine();
                sb.Append(nextLine);
            }
            else
            {
                writeQueue.Dequeue();
            }

            return sb.ToString();
        }

        private string WriteLoadingsTable(TOXSWAData toxswaData, Match match, Queue<string> writeQueue)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(match.Value);

            // Each loading replaces the value in the next stored row, keeping the text around it
            // captured as groups a and b; the value is padded on the right to 11 characters, so an
            // 8-character value gets three spaces, and longer values are not cut.
            foreach (float loading in toxswaData.SprayDriftLoadings)
            {
                string loadingString = writeQueue.Dequeue();
                sb.AppendLine(TOXSWAFileHandlerConstants.WriteLoadingsTableEntryRegex
                                  .Replace(loadingString, $"${{a}}{FOCUSFileHandler.LoadingFormatForSWAN5(loading).PadRight(11)}${{b}}"));
            }

            // After one row per loading the end marker must follow; a loading count that differs
            // from the stored row count lands on the wrong line here or empties the queue, and
            // either case throws.
            string nextLine = writeQueue.Dequeue();
            if (!TOXSWAFileHandlerConstants.EndTableRegex.Match(nextLine).Success)
            {
                throw new FOCUSException("End of spray drift loadings table mismatched in TOXSWA file.");
            }

            sb.Append(nextLine);

            return sb.ToString();
        }

        private string WriteSupportFilesTable(TOXSWAData toxswaData, Match match, Queue<string> writeQueue)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(match.Value);

            // Rows are rebuilt from the new file paths, with one stored row dropped per path
            // written. The parent goes first when the first compound is the substance; otherwise
            // metabolites come first and the parent last. An empty compounds list makes First
            // throw, which Write wraps.
            string supportFilePath = toxswaData.SupportData.NewFilePath;
            if (toxswaData.CompoundsList.First() == toxswaData.Substance)
            {
                sb.AppendLine(supportFilePath);
                writeQueue.Dequeue();
                // Metabolite rows are written only when there is more than one compound and both
                // support data references are set; otherwise just the parent row is replaced.
                if (toxswaData.CompoundsList.Count > 1 && toxswaData.MetaboliteSupportData != null && toxswaData.SupportData != null)
                {
                    foreach (ISupportData metabolite in toxswaData.MetaboliteSupportData)
                    {
                        sb.AppendLine(metabolite.NewFilePath);
                        writeQueue.Dequeue();
                    }
                }
            }
            else
            {
                if (toxswaData.CompoundsList.Count > 1 && toxswaData.MetaboliteSupportData != null && toxswaData.SupportData != null)
                {
                    foreach (ISupportData metabolite in toxswaData.MetaboliteSupportData)
                    {
                        sb.AppendLine(metabolite.NewFilePath);
                        writeQueue.Dequeue();
                    }
                }

                sb.AppendLine(supportFilePath);
                writeQueue.Dequeue();
            }

            // The row after the rewritten paths must be the end marker, so the number of stored
            // rows has to match the number of paths written.
            string nextLine = writeQueue.Dequeue();
            if (!TOXSWAFileHandlerConstants.EndTableRegex.Match(nextLine).Success)
            {
                throw new FOCUSException("End of support files table mismatched in TOXSWA file.");
            }

            sb.Append(nextLine);

            return sb.ToString();
        }

        #endregion Private methods
    }
}
