using System.Text;
using SWAN.FOCUSData.DataHandlers;

namespace SWAN.FOCUSData.Data
{
    /// <summary>
    /// Represents the support data used for enhancing or extending a TOXSWA file. This can include data from either
    /// GeoPEARL, MACROPEARL, MACRO, or PRZM models.
    /// </summary>
    /// <typeparam name="TRow">The row type used by this support data.</typeparam>
    public abstract class SupportData<TRow> : FOCUSData, ISupportData<TRow> where TRow : IClonable<TRow>
    {
        /// <summary>
        /// Stored as the enum so an unrecognised name is resolved once, when set; the getter always
        /// returns the lookup's canonical name.
        /// </summary>
        private DataLookUp.Scenario scenario;
        private float[] applications = Array.Empty<float>();
        private DateTime[] applicationDate = Array.Empty<DateTime>();
        private string newFilePath = string.Empty;
        private int currentApplicationIndex;

        /// <summary>
        /// Gets the primary directory in which source data will be located. This must end with a '\'.
        /// </summary>
        public abstract string Directory { get; }

        /// <summary>
        /// Gets or sets a flag denoting whether or not <seealso cref="NewFilePath" /> shouldn't ever change. 
        /// </summary>
        public bool FixedNewFilePath { get; set; }
        /// <summary>
        /// Gets or sets the path of the supporting file after mitigation has been applied.
        /// </summary>
        public string NewFilePath
        {
            get
            {
                return newFilePath;
            }
            set
            {
                // When the path is fixed, the assignment is ignored silently, and NewFileName
                // keeps its earlier value.
                if (!FixedNewFilePath)
                {
                    newFilePath = value;
                    // NewFileName always tracks the last path that was accepted, so
                    // CreateNewFilePath can rebuild from it later.
                    NewFileName = Path.GetFileName(value);
                }
            }
        }
        /// <summary>
        /// Gets the rows of data from a support (i.e. GeoPEARL, MACROPEARL, MACRO or PRZM) file.
        /// </summary>
        public IEnumerable<TRow> Rows => RowDataCollection;
        /// <summary>
        /// Gets or sets a flag denoting if this support data file is only referenced by a single TOXSWA file.
        /// </summary>
        public bool IsReferencedBySingleTOXSWAFile { get; set; } = true;

        /// <summary>
        /// Gets or sets the number of applications.
        /// </summary>
        public int NumberOfApplications
        {
            get
            {
                return applications.Length;
            }

            set
            {
                if (value < 0)
                {
                    throw new Infrastructure.Errors.FOCUSException("Number of Applications cannot be less than zero.");
                }

                // Resizing discards every recorded application and date and restarts filling at
                // slot zero, so set this before calling AddApplication.
                currentApplicationIndex = 0;
                applications = new float[value];
                applicationDate = new DateTime[value];
            }
        }


        /// <summary>
        /// Gets the application dates.
        /// </summary>
        /// <seealso cref="applicationDate" />
        public IEnumerable<DateTime> ApplicationDates => applicationDate;

        /// <summary>
        /// Gets the compound's active substance name applications.
        /// </summary>
        /// <see cref="applications" />
        public IEnumerable<float> Applications => applications;

        /// <summary>
        /// Gets the name of the new supporting data file, after mitigation has been applied.
        /// </summary>
        public string NewFileName { get; private set; } = string.Empty;

        /// <summary>
        /// Gets the name of the crop directory in which supporting data will be contained (WITHOUT the full path).
        /// This is derived from <see cref="SourceDirectory" />, so that it can be correctly set for mitigated.
        /// supporting data files. This should be stored in order to maintain a better directory structure for mitigated.
        /// supporting data files.
        /// </summary>
        public string CropDirectory { get; private set; } = string.Empty;

        /// <summary>
        /// Gets or sets the scenario from which the supporting data was derived.
        /// </summary>
        /// <seealso cref="scenario" />
        public string Scenario
        {
            get
            {
                return DataLookUp.GetScenarioName(scenario);
            }

            set
            {
                scenario = DataLookUp.GetScenario(value);
            }
        }

        /// <summary>
        /// Gets the collection of rows within the support file (i.e. PRZM or MACRO file).
        /// </summary>
        protected abstract ICollection<TRow> RowDataCollection { get; }
        /// <summary>
        /// Gets a dictionary of row counts for dates (as an integer of <code>Ticks / 864000000000</code>).
        /// </summary>
        protected IDictionary<int, byte> RowCountsByDate { get; } = new Dictionary<int, byte>();

        /// <summary>
        /// Sets the name of the crop directory in which support data will be contained (WITHOUT the full path).
        /// This is derived from <see cref="SourceDirectory" />, so that it can be correctly set for mitigated.
        /// supporting data files. This should be stored in order to maintain a better directory structure for mitigated.
        /// supporting data files.
        /// </summary>
        public void SetCropDirectory()
        {
            // CropDirectory is the last segment of SourceDirectory plus a trailing backslash, e.g.
            // "C:\runs\maize" gives "maize\".
            string fullSourceDir = SourceDirectory;

            if (fullSourceDir != string.Empty)
            {
                // A path with no backslash, or an empty path, throws rather than guessing a crop
                // folder.
                if (fullSourceDir.LastIndexOf("\\") > -1)
                {
                    int startLoc = fullSourceDir.LastIndexOf("\\") + 1;
                    int length = fullSourceDir.Length - fullSourceDir.LastIndexOf("\\") - 1;

                    CropDirectory = fullSourceDir.Substring(startLoc, length) + "\\";
                }
                else
                {
                    throw new Infrastructure.Errors.FOCUSException("Invalid directory path: " + fullSourceDir);
                }
            }
            else
            {
                throw new Infrastructure.Errors.FOCUSException("File information must be known before the crop directory can be set");
            }
        }

        /// <summary>
        /// Creates the new file path.
        /// </summary>
        public void CreateNewFilePath()
        {
            // The folder check comes first, so it throws even when FixedNewFilePath would skip the
            // rebuild.
            if (MitigatedProjectFolder.Equals(string.Empty))
            {
                throw new Infrastructure.Errors.FOCUSException("Project directory where mitigated files will be saved must be set before this action can be performed");
            }

            if (!FixedNewFilePath)
            {
                // Plain concatenation, so MitigatedProjectFolder, Directory and CropDirectory must
                // each end with a backslash, e.g. "P\" + "macro\" + "maize\" + "a_pond.m2t".
                newFilePath = MitigatedProjectFolder + Directory + CropDirectory + NewFileName;
            }
        }

        /// <summary>
        /// Creates the name of the new file.
        /// </summary>
        /// <param name="waterBody">The water body.</param>
        /// <exception cref="SWAN.Infrastructure.Errors.FOCUSException">File name did not match either *.p2t or *.m2t: {fileName}</exception>
        /// <exception cref="SWAN.Infrastructure.Errors.FOCUSException">
        /// File name could be found for support data.
        /// or
        /// File name did not match either *.p2t or *.m2t: " + fileName
        /// </exception>
        public void CreateNewFileName(DataLookUp.WaterBody waterBody)
        {
            if (!FixedNewFilePath)
            {
                string fileName = FileName;

                if (fileName != string.Empty)
                {
                    // A file shared by several TOXSWA runs gets a water-body suffix, so each run's
                    // mitigated copy gets a file name of its own; a file used by only one run
                    // keeps its name.
                    if (!IsReferencedBySingleTOXSWAFile)
                    {
                        StringBuilder newFileNameBuilder = new();

                        try
                        {
                            // LastIndexOf returns -1 when there is no dot, and Substring then
                            // throws; that is reported as a bad extension.
                            newFileNameBuilder.Append(fileName.Substring(0, fileName.LastIndexOf('.')));
                        }
                        catch (Exception ex)
                        {
                            throw new Infrastructure.Errors.FOCUSException(
                                    "File name did not match either *.p2t or *.m2t: " + fileName, ex);
                        }

                        // Mitigated PRZM files only applies to a single TOXSWA liner. This is because we need those extra bits of 
                        // Information we have in the TOXSWA file, such as the TOXSWA run id, the application date, etc.
                        if (waterBody == DataLookUp.WaterBody.Stream)
                        {
                            newFileNameBuilder.Append("_stream");
                        }
                        else if (waterBody == DataLookUp.WaterBody.Pond)
                        {
                            newFileNameBuilder.Append("_pond");
                        }
                        else if (waterBody == DataLookUp.WaterBody.Ditch)
                        {
                            newFileNameBuilder.Append("_ditch");
                        }
                        else
                        {
                            // We should never really get here..
                            newFileNameBuilder.Append("_undefined");
                        }

                        // The extension is rebuilt from the original name, so "run.P2T" becomes
                        // "run_ditch.p2t" whatever case it had.
                        newFileNameBuilder.Append('.');
                        if (SupportFileHelpers.IsFileExtensionM2T(fileName))
                        {
                            newFileNameBuilder.Append("m2t");
                        }
                        else if (SupportFileHelpers.IsFileExtensionP2T(fileName))
                        {
                            newFileNameBuilder.Append("p2t");
                        }
                        else
                        {
                            throw new Infrastructure.Errors.FOCUSException(
                                   "File name did not match either *.p2t or *.m2t: " + fileName);
                        }

                        NewFileName = newFileNameBuilder.ToString();
                    }
                    else
                    {
                        NewFileName = fileName;
                    }
                }
                else
                {
                    throw new Infrastructure.Errors.FOCUSException("File name could be found for support data.");
                }
            }
        }

        /// <summary>
        /// Adds the application to the support data.
        /// </summary>
        /// <param name="dateAndTime">The date and time of application.</param>
        /// <param name="application">The quantity of the compound's active substance which was applied. This is typically in grams.</param>
        /// <exception cref="SWAN.Infrastructure.Errors.FOCUSException">
        /// NumberOfApplications must be set before an application can be added or
        /// Number Of Applications exceeded
        /// </exception>
        public void AddApplication(DateTime dateAndTime, float application)
        {
            // Slots fill in call order; after NumberOfApplications slots are used, further calls
            // throw.
            if (applications != null)
            {
                // Zero is accepted as a rate; only negative values are rejected.
                if (application < 0)
                {
                    throw new Infrastructure.Errors.FOCUSException("Application rate cannot be less than zero.");
                }

                if (currentApplicationIndex < applications.Length)
                {
                    applications[currentApplicationIndex] = application;
                    applicationDate[currentApplicationIndex] = dateAndTime;
                    currentApplicationIndex++;
                }
                else
                {
                    throw new Infrastructure.Errors.FOCUSException("Number Of Applications exceeded");
                }
            }
            else
            {
                throw new Infrastructure.Errors.FOCUSException("NumberOfApplications must be set before an application can be added");
            }
        }

        /// <summary>
        /// Sets the row count for date.
        /// </summary>
        /// <param name="date">The date.</param>
        protected void IncrementRowCountForDate(DateTime date)
        {
            // The key is whole days since 0001-01-01, so every time on one calendar day maps to
            // the same key.
            int dateAsInt = (int)(date.Ticks / TimeSpan.TicksPerDay);

            if (!RowCountsByDate.ContainsKey(dateAsInt))
            {
                RowCountsByDate[dateAsInt] = 1;
            }
            else
            {
                // The count stops at 25, well inside a byte, so a day with more rows still reads
                // 25.
                if (RowCountsByDate[dateAsInt] >= 25)
                {
                    return;
                }

                RowCountsByDate[dateAsInt]++;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SupportData{TRow}"/> class.
        /// </summary>
        protected SupportData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SupportData{TRow}"/> class.
        /// </summary>
        /// <param name="supportData">The support data.</param>
        protected SupportData(SupportData<TRow> supportData) : base(supportData)
        {
            scenario = supportData.scenario;
            // The arrays are copied, so adding applications to the copy never changes the source.
            applications = supportData.applications.ToArray();
            applicationDate = supportData.applicationDate.ToArray();
            currentApplicationIndex = supportData.currentApplicationIndex;
            newFilePath = supportData.newFilePath;
            IsReferencedBySingleTOXSWAFile = supportData.IsReferencedBySingleTOXSWAFile;
            FixedNewFilePath = supportData.FixedNewFilePath;
            NewFileName = supportData.NewFileName;
            CropDirectory = supportData.CropDirectory;
            foreach (TRow row in supportData.Rows)
            {
                // Each row is cloned, so the two instances do not share mutable row objects.
                RowDataCollection.Add(row.Clone());
            }

            RowCountsByDate = supportData.RowCountsByDate.ToDictionary(x => x.Key, x => x.Value);
        }

        /// <summary>
        /// Checks all of the data within all rows.
        /// </summary>
        /// <remarks>
        /// Call this when the data file is being loaded or saved in order to ensure that any settable data.
        /// for support data files is used correctly.
        /// </remarks>
        public abstract void CheckRowData();
    }
}
