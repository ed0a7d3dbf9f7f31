using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using SWAN.FOCUSData.Data;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Infrastructure.Lookups;


namespace SWAN.FOCUSData.DataHandlers
{
    /// <summary>
    /// Base for line-oriented readers and writers of soil-model support files. Each DataToExtract
    /// value indexes the regex, handler and match-count arrays, so the enum order is also the order
    /// data must appear in the file.
    /// </summary>
    public abstract class SupportFileHandler<T, TRowData> : FOCUSFileHandler where T : SupportData<TRowData> where TRowData : IClonable<TRowData>
    {
        /// <summary>
        /// Captures the digits after a leading '#' and whitespace, e.g. "#   3" yields 3
        /// applications.
        /// </summary>
        public const string ReadNumberOfApplicationsRegex = @"^#\s+(?<a>\d+)\s*";
        /// <summary>
        /// Captures exactly the two characters after "Scenario...:" and any spaces; longer scenario
        /// codes are truncated to two characters.
        /// </summary>
        public const string ReadScenarioRegex = @"^\*\s+Scenario[^:]*:\s*(?<a>..).*";
        /// <summary>
        /// Per data item, how many matches to consume before moving on: 0 means move on after the
        /// first match, -1 never equals a positive count so that item runs to end of file.
        /// </summary>
        private readonly int[] numberOfMatchesRequired;

        protected enum DataToExtract
        {
            Scenario = 0,
            NumberOfApplications = 1,
            Application = 2,
            MultiLineData = 3
        }

        protected delegate void ReadLineHandler(T supportData, Match match);
        protected delegate string WriteLineHandler(T supportData, Match match);

        protected IEnumerator<TRowData> RowEnumerator { get; private set; }

        protected IEnumerator<float> ApplicationsEnumerator { get; private set; }

        protected ReadLineHandler[] ReadLineHandlers { get; set; }

        protected WriteLineHandler[] WriteLineHandlers { get; set; }

        protected int[] NumberOfOccurrencesWriting { get; set; }

        protected Regex[] ReadRegexes { get; set; }
        protected Regex[] WriteRegexes { get; set; }

        /// <summary>
        /// In SWAN3 and SWAN4 the reading of these support files was handled by selecting regular expressions/data handlers
        /// using Enumerators which were moved along as required by results. 4 or so of these in total with a few enumerator
        /// switches here and there. 
        /// 
        /// Using the new implementation with lists of regular expressions/handlers, we enumerate through them based 
        /// on what is required, which is defined by the number of times a regex match is required to be read before we proceed
        /// to the next line and the next regex.
        /// 
        /// In the case of these support files, all of the necessary data we require is stored in a certain order in the 
        /// lines of the PRZM/TOXSWA files which they are written to, which means after the full file is read by the FOCUSFileHandler
        /// and lines and the support data are stored, we can use a List of regexes and enumerate through this list to pull
        /// out the required data from the lines of the parsed file.  It will be important to pay extra attention when 
        /// adding further fields to be read/written in the future that this ordering is maintained or the consequences
        /// will be disastrous.
        /// 
        /// Step 1 - read the scenario from the appropriate line
        /// Step 2 - read the number of applications to allow the handlers for Step 3 and 4 to know how many matches to read
        /// Step 3 - the line(s) associated with the applications of the chemical, one match per application
        /// Step 4 - the TOXSWA file has the 'multiline' data steps for the day number and the pesticides applied on multiple lines
        /// </summary>
        protected SupportFileHandler()
        {
            numberOfMatchesRequired = new int[Enum.GetValues(typeof(DataToExtract)).Length];
            // A match count is never -1, so the multi-line item stays current for every remaining
            // line.
            numberOfMatchesRequired[(int)DataToExtract.MultiLineData] = -1; // -1 is an instruction to read until end of file
        }



        protected void InitializeReadLineHandlers()
        {
            // Must be called before Read; Read indexes this array directly and Read(string) locks
            // on it, so a null array fails there.
            ReadLineHandlers = new ReadLineHandler[Enum.GetValues(typeof(DataToExtract)).Length];
            ReadLineHandlers[(int)DataToExtract.Scenario] = GetScenario;
            ReadLineHandlers[(int)DataToExtract.NumberOfApplications] = GetNumberOfApplications;
            ReadLineHandlers[(int)DataToExtract.Application] = GetApplication;
            ReadLineHandlers[(int)DataToExtract.MultiLineData] = GetRowData;
        }

        public void GetMitigationLineToWrite(T supportData, StringBuilder sb)
        {
            if (supportData.HasAnyMitigationBeenApplied())
            {
                // Runoff mitigation is written only for PRZMData instances; an exact type check,
                // so subclasses of PRZMData are excluded.
                if (supportData.HasMitigationBeenApplied(Mitigation.RunOff) && supportData.GetType() == typeof(PRZMData))
                {
                    // When both mitigations apply they are written space-separated on one line.
                    sb.Append(SWAN.FOCUSData.Data.FOCUSData.GetMitigationString(Mitigation.RunOff));
                    sb.Append(" ");
                }

                if (supportData.HasMitigationBeenApplied(Mitigation.DepositionAfterVolatisation))
                    sb.Append(SWAN.FOCUSData.Data.FOCUSData.GetMitigationString(Mitigation.DepositionAfterVolatisation));
            }
            else
                sb.Append(SWAN.FOCUSData.Data.FOCUSData.GetMitigationString(Mitigation.None));
        }
            
        public virtual void GetScenario(T supportData, Match match)
        {
            supportData.Scenario = GetData(match);
        }


        public virtual void GetNumberOfApplications(T supportData, Match match)
        {
            // Convert.ToInt32 throws on a capture that is not an integer; the read regex only
            // admits digits, but an overflowing value still throws.
            int applications = Convert.ToInt32(GetData(match));
            supportData.NumberOfApplications = applications;
            // Sets how many application lines Read consumes next. With 0 applications the next
            // application match still advances, because a required count of 0 means one match.
            numberOfMatchesRequired[(int)DataToExtract.Application] = applications;
        }

        public abstract void GetApplication(T supportData, Match match);

        public abstract void GetRowData(T supportData, Match match);

        /// <summary>
        /// Reads line by line, trying only the current data item's regex on each line, so items
        /// must appear in DataToExtract order and any line matching out of turn is ignored.
        /// </summary>
        public T Read(Stream stream, bool loadSupportDataRows)
        {
            T supportData = GetNewSupportDataInstance();


            int currentDataItem = (int)DataToExtract.Scenario;

            try
            {
                // Rewinds so a stream already consumed by version detection or an earlier read is
                // parsed from the start.
                stream.Seek(0, SeekOrigin.Begin);
                StreamReader sr = new StreamReader(stream, IOHelper.TextFileEncoding);

                string line;
                int numberMatchesForThisData = 0;

                while ((line = sr.ReadLine()) != null)
                {
                    // if we've read everything and aren't loading the supporting data details, we can shortcut the reading of this file
                    if (!loadSupportDataRows && currentDataItem == (int) DataToExtract.MultiLineData)
                        break;

                    // Every line read is kept so Write can reproduce the file, but lines after the
                    // break below are not stored.
                    supportData.AddLine(line);

                    Match match = ReadRegexes[currentDataItem].Match(line);

                    if (match.Success)
                    {
                        ReadLineHandlers[currentDataItem](supportData, match);
                        numberMatchesForThisData++;

                        if (numberOfMatchesRequired[currentDataItem] == 0 || numberMatchesForThisData == numberOfMatchesRequired[currentDataItem])
                        {
                            // we found the required number of matches for this data item, so move on to the next one

                            currentDataItem++;
                            numberMatchesForThisData = 0;
                        }
                    }
                }

                // Closing the reader also closes the caller's stream.
                sr.Close();
            }
            catch (NullReferenceException nullRefEx)
            {
                throw new FOCUSException(nullRefEx.Message, nullRefEx);
            }

            // Runs after the loop, so a file that ends before the multi-line data section is
            // rejected, while one with no data rows is accepted.
            CheckFileReadCorrectly(currentDataItem);

            return supportData;
        }

        /// <summary>
        /// Read keeps match counts in instance state, so calls on the same handler are serialised
        /// by locking on the handler array.
        /// </summary>
        public T Read(string filePath, bool loadSupportDataRows)
        {
            lock (ReadLineHandlers)
            {
                try
                {

                    using (FileStream stream = new FileInfo(filePath).OpenRead())
                    {
                        return Read(stream, loadSupportDataRows);
                    }
                }
                catch (Exception exc)
                {
                    // Any failure, including a parse failure already wrapped by the stream
                    // overload, is wrapped again with the file path.
                    throw new FOCUSException("File could not be read: " + filePath, exc);
                }
            }
        }

        /// <summary>
        /// Clears the per-write enumerators so a later write cannot continue from where the last
        /// one stopped.
        /// </summary>
        protected virtual void ResetAfterWrite()
        {
            RowEnumerator = null;
            ApplicationsEnumerator = null;
        }

        /// <summary>
        /// Rewrites the stored lines in order. Lines matched by the current write regex are
        /// replaced by that item's handler, and all other lines are copied unchanged.
        /// </summary>
        public void Write(Stream stream, T supportData)
        {
            lock (WriteLineHandlers)
            {

                // Runs before the enumerators are taken, so subclasses can set the regexes,
                // handlers and occurrence counts for this data first.
                InitializeWrite(supportData);
                RowEnumerator = supportData.Rows.GetEnumerator();
                ApplicationsEnumerator = supportData.Applications.GetEnumerator();

                stream.Seek(0, SeekOrigin.Begin);
                // The writer is only flushed on success, leaving the caller's stream open; it is
                // closed only on failure.
                StreamWriter sw = new StreamWriter(stream, IOHelper.TextFileEncoding);

                try
                {
                    int currentDataItem = 0;
                    int numberMatchesForThisData = 0;

                    // the support data lines are already populated with the original file contents from 
                    // when it was first read from the disk or as a clone of an existing object

                    foreach (string line in supportData.Lines)
                    {
                        string lineToWrite;

                        Match match = WriteRegexes[currentDataItem].Match(line);
                        if (match.Success)
                        {
                            // A handler may return null to drop this line, for example when
                            // another handler writes that content.
                            lineToWrite = WriteLineHandlers[currentDataItem](supportData, match);
                            numberMatchesForThisData++;

                            // Same advance rule as Read: 0 means one match, and otherwise the item
                            // moves on after exactly that many matches.
                            if (NumberOfOccurrencesWriting[currentDataItem] == 0 ||
                                numberMatchesForThisData == NumberOfOccurrencesWriting[currentDataItem])
                            {
                                // we found the required number of matches for this data item, so move on to the next one

                                currentDataItem++;
                                numberMatchesForThisData = 0;
                            }
                        }
                        else
                            lineToWrite = line;

                        // the line will be returned as null by a write handler (such as application ones)
                        // when they are not required as they will be written by a different handler
                        if (lineToWrite != null)
                            sw.WriteLine(lineToWrite);
                    }
                }
                catch (Exception exc)
                {
                    // Reset and close happen before rethrowing, and errors during the close are
                    // swallowed so they do not hide the original exception.
                    ResetAfterWrite();
                    try
                    {
                        sw.Flush();
                        sw.Close();
                    }
                    catch { }

                    throw new FOCUSException("File could not be saved: " + supportData.NewFilePath, exc);
                }

                ResetAfterWrite();
                sw.Flush();
            }
        }

        protected static void CheckFileReadCorrectly(int currentDataItem)
        {
            // Reaching MultiLineData means the scenario, count and all applications were found;
            // data rows are optional.
            if (currentDataItem < (int)DataToExtract.MultiLineData)  // we can ignore missing data rows
            {
                throw new FOCUSException("File could not be parsed beyond: " + (DataToExtract)(currentDataItem));
            }
        }


        protected abstract T GetNewSupportDataInstance();

        protected abstract void InitializeWrite(T supportData);
    }
}
