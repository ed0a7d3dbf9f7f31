/*
 * Loads a FOCUS project folder into an array of TOXSWAData records, links each record to its PRZM
 * or MACRO support files, checks that the records agree, and writes a modified copy to a new
 * project folder. Load reads each .txw file in the TOXSWA folder one after another, takes crop and
 * application method from the project's _report.txt, reads support files in parallel, then
 * validates and rebuilds the applied-modification list; on any failure it resets the instance and
 * throws a FOCUSException. Save needs new TOXSWA, PRZM and MACRO sub-folders, writes TOXSWA files
 * one at a time, writes support files in parallel, then copies .inp and .zts files once per PRZM
 * crop directory. Both report progress through events that share a counter whose total is fixed
 * before the work starts.
 */
namespace SWAN.FOCUSData.DataHandlers
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Data;
    using Infrastructure;
    using Infrastructure.Errors;
    using Infrastructure.IOHelpers;

    /// <summary>
    /// Handles the reading and writing of all input and output files. It knows where all files
    /// are stored on disk e.g. TOXSWA & support input files, output files.
    /// </summary>
    public class FOCUSDataManager : IFOCUSDataManager
    {
        /// <summary>
        /// Search pattern for DirectoryInfo.GetFiles, which searches only the top level, so only
        /// .txw files lying directly in the TOXSWA folder are loaded.
        /// </summary>
        private const string ToxswaFileExtension = "*.txw";
        /// <summary>
        /// Positions in the three-element sub-folder array built in Save; they only need to be
        /// distinct and within 0 to 2.
        /// </summary>
        private const int ToxswaIndex = 0;
        private const int PrzmIndex = 1;
        private const int MacroIndex = 2;

        // eurovap conversion
        private static readonly double VapourPressureTemperatureEU = Convert.ToDouble(ConfigurationManager.AppSettings["EUROVapourPressure"], CultureInfo.InvariantCulture);
        /// <summary>
        /// May be null; Log checks for that, so every logging call in this class is optional.
        /// </summary>
        private readonly Logger logger;
        /// <summary>
        /// Set by Load to ProjectFolder plus "PRZM\\" and set to null by Reset. The support-file
        /// readers build crop paths from these two folders, so they can only run after Load has set
        /// them.
        /// </summary>
        private string przmDir;        // PRZM folder of the loaded project
        private string macroDir;         // MACRO folder of the loaded project
        /// <summary>
        /// Load creates this with a total of 2n+1 for n TOXSWA files. LoadTOXSWAFiles, the parallel
        /// support-file loop (from worker threads) and the final step of Load each increment it.
        /// For example, 3 files give 7 steps: 3, then 3, then 1.
        /// </summary>
        private ProgressEventArgs loadProgressEventArgs;
        /// <summary>
        /// Holds one entry per distinct Scenario+WaterBody pair. SetUpAppliedModifications replaces
        /// the whole list rather than editing it.
        /// </summary>
        private List<AppliedModifications> appliedModifications = new List<AppliedModifications>();

        /// <summary>
        /// Passes a null logger, so this instance logs nothing.
        /// </summary>
        public FOCUSDataManager()
            : this((Logger)null)
        {
        }

        /// <summary>
        /// The array is set before Reset runs. Reset then leaves empty folder strings, an empty
        /// array, null sub-folder paths and UsingVfsMod false.
        /// </summary>
        public FOCUSDataManager(Logger logger)
        {
            this.TOXSWADataArray = Array.Empty<TOXSWAData>();
            this.logger = logger;
            this.Reset();
        }

        /// <summary>
        /// Initialise a copy of the passed in FOCUSDataManager
        /// </summary>
        /// <param name="focusDataManager">The entity to be copied</param>
        public FOCUSDataManager(FOCUSDataManager focusDataManager)
        {
            // The logger and folder strings are shared with the source. Applied modifications and
            // TOXSWA records are rebuilt through their own copy constructors into a new list and a
            // new array. Event subscribers are not carried over, so the copy starts with no
            // progress handlers.
            this.logger = focusDataManager.logger;
            this.przmDir = focusDataManager.przmDir;
            this.macroDir = focusDataManager.macroDir;
            this.appliedModifications = focusDataManager.appliedModifications.Select(x => new AppliedModifications(x)).ToList();
            this.ProjectFolder = focusDataManager.ProjectFolder;
            this.MitigatedProjectFolder = focusDataManager.MitigatedProjectFolder;
            this.TOXSWADataArray = focusDataManager.TOXSWADataArray.Select(x => new TOXSWAData(x)).ToArray();
            this.UsingVfsMod = focusDataManager.UsingVfsMod;
        }

        public event ProgressChangedEventHandler LoadProgressChanged;

        public event ProgressChangedEventHandler SaveProgressChanged;

        public string ProjectFolder { get; set; }

        /// <summary>
        /// True when any single record lists more than one distinct metabolite support path. For
        /// example, paths [a, a] give false and [a, b] give true.
        /// </summary>
        public bool HasMultipleMetabolites => this.TOXSWADataArray.Any(x => x.MetaboliteSupportFilePaths.Distinct().Count() > 1);

        /// <summary>
        /// Returns the first non-null Substance in array order, or an empty string when there is
        /// none. After a successful Load, validation has already rejected projects with mixed
        /// substances.
        /// </summary>
        public string ParentSubstance => this.TOXSWADataArray.Where(x => x.Substance != null).Select(x => x.Substance).FirstOrDefault() ?? string.Empty;

        /// <summary>
        /// Taken from the first record that has SupportData, or 0 when no record has any, as before
        /// any Load. Validation rejects projects whose positive application counts differ.
        /// </summary>
        public int NumberOfApplications => this.TOXSWADataArray.Any(x => x.SupportData != null) ? this.TOXSWADataArray.First(x => x.SupportData != null).SupportData.NumberOfApplications : 0;

        public bool HaveAnyMitigationsBeenAppliedToProject => this.TOXSWADataArray.Any(x => x.HasAnyMitigationBeenApplied());

        /// <summary>
        /// Uses exact floating-point inequality, so a temperature that differs from the configured
        /// value only by rounding still counts as non-standard.
        /// </summary>
        public IEnumerable<double> NonStandardVapourTemperatures => this.TOXSWADataArray.Where(x => x.Temperature != VapourPressureTemperatureEU).Select(x => x.Temperature);

        /// <summary>
        /// The guard returns 0 for an empty array, because Max throws on an empty sequence.
        /// </summary>
        public double VapourPressure => this.TOXSWADataArray.Any() ? this.TOXSWADataArray.Max(x => x.VapourPressure) : 0;

        public IEnumerable<AppliedModifications> ModificationsApplied => this.appliedModifications;

        public int ModificationsAppliedCount => this.appliedModifications.Count;

        /// <summary>
        /// Returns the last path segment after trailing backslashes are trimmed. For example,
        /// "C:\\Projects\\Run1\\" gives "Run1", while a folder with no backslash at all throws a
        /// FOCUSException.
        /// </summary>
        public string ProjectName
        {
            get
            {
                if (this.ProjectFolder == string.Empty)
                {
                    return string.Empty;
                }

                // Trimming lets the folder form that Load stores, which ends with a separator,
                // still give its last segment instead of an empty string.
                var path = this.ProjectFolder.TrimEnd('\\');
                if (path.LastIndexOf("\\", StringComparison.InvariantCulture) == -1)
                {
                    throw new FOCUSException("Invalid project folder: " + this.ProjectFolder);
                }

                try
                {
                    return path.Substring(path.LastIndexOf("\\", StringComparison.InvariantCulture) + 1);
                }
                catch (Exception e)
                {
                    throw new FOCUSException("Invalid project folder: " + this.ProjectFolder, e);
                }
            }
        }

        /// <summary>
        /// Set only by Save. It is cleared when Save fails and when Reset runs.
        /// </summary>
        public string MitigatedProjectFolder { get; private set; }

        /// <summary>
        /// Distinct crops in array order. After validation this holds at most one name, because
        /// mixed crops are rejected.
        /// </summary>
        public string[] CropList => this.TOXSWADataArray.Select(x => x.Crop).Distinct().ToArray();

        /// <summary>
        /// Reads only the first record, which is enough because validation allows one crop per
        /// project. An empty project gives the name of the undefined crop.
        /// </summary>
        public string Crop
        {
            get
            {
                if (this.TOXSWADataArray.Length != 0)
                {
                    return this.TOXSWADataArray[0].Crop;
                }
                else
                {
                    return DataLookUp.GetCropName(DataLookUp.Crop.Undefined);
                }
            }
        }

        public string[] SubstanceList => this.TOXSWADataArray.Select(x => x.Substance).Distinct().ToArray();

        public string[] ScenarioList => this.TOXSWADataArray.Select(x => x.Scenario).Distinct().ToArray();

        /// <summary>
        /// Public setter: a caller can replace the records without running the validation or
        /// modification rebuild that Load performs.
        /// </summary>
        public TOXSWAData[] TOXSWADataArray { get; set; }

        public bool UsingVfsMod { get; private set; }

        /// <summary>
        /// Leaves the list holding exactly one fresh, empty manager at index 0.
        /// </summary>
        public static void ResetAll(List<IFOCUSDataManager> fdmCollection)
        {
            fdmCollection.Clear();
            fdmCollection.Add(new FOCUSDataManager());
        }

        /// <summary>
        /// The index must not already be in use (Count must not exceed it). The new manager is
        /// appended at Count, so it only ends up at newProjectIndex when the caller passes the
        /// current count; with Count 2 and index 5 it lands at 2.
        /// </summary>
        public static void AddNewFocusDataManager(List<IFOCUSDataManager> focusDataManagers, int newProjectIndex)
        {
            if (focusDataManagers.Count > newProjectIndex)
            {
                throw new ArgumentException("focusDataManagers already contains a FDM with index:" + newProjectIndex);
            }

            focusDataManagers.Add(new FOCUSDataManager());
        }

        /// <summary>
        /// Follows the same index rule as AddNewFocusDataManager. The entry to copy must be a
        /// concrete FOCUSDataManager, or the cast throws InvalidCastException.
        /// </summary>
        public static void CopyFocusDataManager(List<IFOCUSDataManager> focusDataManagers, int projectIndexToCopy, int newProjectIndex)
        {
            if (focusDataManagers.Count > newProjectIndex)
            {
                throw new ArgumentException("focusDataManagers already contains a FDM with index:" + newProjectIndex);
            }

            var newFocusDataManager = new FOCUSDataManager((FOCUSDataManager)focusDataManagers[projectIndexToCopy]);
            focusDataManagers.Add(newFocusDataManager);
        }

        /// <summary>
        /// Looks up the entry by index and then removes it by value. List.Remove drops the first
        /// equal element, and later entries move down one index.
        /// </summary>
        public static void DeleteFocusDataManager(List<IFOCUSDataManager> focusDataManagers, int projectIndexToDelete)
        {
            if (focusDataManagers.Count <= projectIndexToDelete)
            {
                throw new ArgumentException("focusDataManagers does not contain a FDM with index:" + projectIndexToDelete);
            }

            focusDataManagers.Remove(focusDataManagers[projectIndexToDelete]);
        }

        /// <summary>
        /// This loads a FOCUS project as specified by the path given
        /// </summary>
        /// <param name="sourceProjectFolder">
        /// Path to the Toxswa, Macro and przm directories
        /// </param>
        public void Load(string sourceProjectFolder, bool isUsingVfsMod, bool loadSupportDataRows)
        {
            // Clears any previous project first, so old records and folders never mix with the new
            // ones. UsingVfsMod is set afterwards because Reset sets it back to false.
            this.Reset();
            this.UsingVfsMod = isUsingVfsMod;
            try
            {
                this.Log("Loading source project: " + sourceProjectFolder);
                var projectDirInfo = new DirectoryInfo(sourceProjectFolder);
                if (!projectDirInfo.Exists)
                {
                    throw new FOCUSException("Project folder does not exist.");
                }

                // EnsureDirectorySeparator lets the sub-folder paths below be built by plain
                // string concatenation.
                this.ProjectFolder = IOHelper.EnsureDirectorySeparator(sourceProjectFolder);
                this.przmDir = this.ProjectFolder + "PRZM\\";
                this.macroDir = this.ProjectFolder + "MACRO\\";
                var toxswaDirInfo = new DirectoryInfo(this.ProjectFolder + "TOXSWA\\");
                if (!toxswaDirInfo.Exists)
                {
                    throw new FOCUSException("TOXSWA folder does not exist.");
                }

                var toxswaFiles = toxswaDirInfo.GetFiles(ToxswaFileExtension);

                // An empty TOXSWA folder stops the load before the record array is sized.
                if (toxswaFiles.Length == 0)
                {
                    throw new FOCUSException("No TOXSWA files could be found.");
                }

                var toxswaFileHandler = ToxswaFileHandler.GetInstance();
                // Sized once from the file count. LoadTOXSWAFiles fills it by position, in the
                // order GetFiles returned the files.
                this.TOXSWADataArray = new TOXSWAData[toxswaFiles.Length];

                // the number of expected IncrementCurrent calls from supporting threads.
                this.loadProgressEventArgs = new ProgressEventArgs((this.TOXSWADataArray.Length * 2) + 1);

                // This order matters. TOXSWA files must be parsed first, the report file then sets
                // Crop and ApplicationMethod on those records, and support files are read only
                // after that.
                this.LoadTOXSWAFiles(toxswaFileHandler, toxswaFiles);
                this.ProcessReportFile(projectDirInfo);

                // int.MaxValue places no limit beyond the scheduler's own. Each iteration reads
                // and updates only its own record, apart from reading the shared sub-folder paths.
                var options = new ParallelOptions() { MaxDegreeOfParallelism = int.MaxValue };
                Parallel.ForEach(
                    this.TOXSWADataArray,
                    options,
                    x =>
                    {
                        this.ReadSupportFiles(x, loadSupportDataRows);
                        // The handler is copied to a local so the null check and the call use the
                        // same delegate. The counter moves only when someone subscribes, and the
                        // event is raised on worker threads.
                        ProgressChangedEventHandler handler = this.LoadProgressChanged;
                        if (handler != null)
                        {
                            this.loadProgressEventArgs.IncrementCurrent();
                            handler(this, this.loadProgressEventArgs);
                        }
                    });

                // Runs only after every record's support data is loaded, because it compares
                // support files across records and assigns the new file names that Save uses.
                this.ValidateTOXSWAAndSupportData();

                // Rebuilt here because Reset built it from the empty array.
                this.SetUpAppliedModifications();

                // This last increment brings the counter to its 2n+1 total.
                if (this.LoadProgressChanged != null)
                {
                    this.loadProgressEventArgs.IncrementCurrent();
                    this.LoadProgressChanged(this, this.loadProgressEventArgs);
                }

                this.Log("Load complete");
            }
            catch (Exception e)
            {
                // The folder is captured before Reset clears it, so the message can name it. It is
                // empty if the failure came before ProjectFolder was set, such as when the folder
                // is missing.
                var failedProjectFolder = this.ProjectFolder;
                this.Reset();
                throw new FOCUSException("Project could not be loaded: " + failedProjectFolder, e);
            }
        }

        /// <summary>
        /// Saves all TOXSWA and support data to the specified mitigation project folder.
        /// The TOXSWA, MACRO and PRZM sub-directories must not already exist.
        /// </summary>
        public void Save(string mitigationProjectFolder)
        {
            ProgressEventArgs saveProgressEventArgs;

            try
            {
                this.Log("Saving mitigated project: " + mitigationProjectFolder);
                // Set before anything else, so the catch block can name the target folder.
                this.MitigatedProjectFolder = IOHelper.EnsureDirectorySeparator(mitigationProjectFolder);
                // The root folder may already exist; only the three sub-folders have to be new.
                if (!new DirectoryInfo(this.MitigatedProjectFolder).Exists)
                {
                    Directory.CreateDirectory(this.MitigatedProjectFolder);
                }

                string[] fileSubDirs = new string[3];
                fileSubDirs[ToxswaIndex] = this.MitigatedProjectFolder + "TOXSWA\\";
                fileSubDirs[MacroIndex] = this.MitigatedProjectFolder + "MACRO\\";
                fileSubDirs[PrzmIndex] = this.MitigatedProjectFolder + "PRZM\\";

                // Check mitigated project directory and its sub-directories for existing files
                foreach (string d in fileSubDirs)
                {
                    // Any sub-folder that already exists aborts the save before any file is
                    // written. Each missing one is created as the loop reaches it.
                    if (!new DirectoryInfo(d).Exists)
                    {
                        Directory.CreateDirectory(d);
                    }
                    else
                    {
                        throw new FOCUSException(
                            "A project directory must be completely empty before new files can be written to it." +
                            Environment.NewLine + "Directory already exists: " + d);
                    }
                }

                // Create crop sub-directories for each TOXSWA/support file
                foreach (var toxswa in this.TOXSWADataArray)
                {
                    string cropSubDir;
                    // Records with PRZM parent data get their crop folder under PRZM, and every
                    // other record gets one under MACRO, named by the CropDirectory set during
                    // load.
                    if (toxswa.PrzmData != null)
                    {
                        cropSubDir = fileSubDirs[PrzmIndex] + "\\" + toxswa.CropDirectory;
                    }
                    else
                    {
                        cropSubDir = fileSubDirs[MacroIndex] + "\\" + toxswa.CropDirectory;
                    }

                    DirectoryInfo cropDir = new DirectoryInfo(cropSubDir);
                    if (!cropDir.Exists)
                    {
                        cropDir.Create();
                    }
                }

                // Number of files to be saved = number of TOXSWA's + number of supports files (1 per TOXSWA) = 2 * TOXSWADataArray.Length
                saveProgressEventArgs = new ProgressEventArgs(this.TOXSWADataArray.Length * 2);

                // Save all the TOXSWA Input files.
                var toxswaFileHandler = ToxswaFileHandler.GetInstance();
                // TOXSWA files are written one after another. For each record, the new
                // support-file paths are created here, before SaveSupportFiles later reads
                // NewFilePath in the parallel loop.
                foreach (var toxswa in this.TOXSWADataArray)
                {
                    toxswa.MitigatedProjectFolder = this.MitigatedProjectFolder;
                    // SupportData must be non-null here, or this throws and the catch reports the
                    // save as failed.
                    toxswa.SupportData.MitigatedProjectFolder = this.MitigatedProjectFolder;
                    toxswa.SupportData.CreateNewFilePath();

                    // Metabolite support files
                    if (toxswa.MetaboliteSupportData != null)
                    {
                        foreach (var metaboliteData in toxswa.MetaboliteSupportData)
                        {
                            metaboliteData.MitigatedProjectFolder = this.MitigatedProjectFolder;
                            metaboliteData.CreateNewFilePath();
                        }
                    }

                    // Each file keeps its original FileName and goes directly into the new TOXSWA
                    // sub-folder.
                    var toxswaPath = fileSubDirs[ToxswaIndex] + toxswa.FileName;
                    var toxswaFile = new FileInfo(toxswaPath);
                    // The finally block closes the stream even when Write throws, so the error
                    // surfaces through the catch below without leaving the file open.
                    FileStream fs = toxswaFile.OpenWrite();
                    try
                    {
                        toxswaFileHandler.Write(fs, toxswa, toxswaPath);
                    }
                    finally
                    {
                        fs.Close();
                    }

                    // Each TOXSWA file adds one of the 2n progress steps; the parallel loop below
                    // adds the other n.
                    if (this.SaveProgressChanged != null)
                    {
                        saveProgressEventArgs.IncrementCurrent();
                        this.SaveProgressChanged(this, saveProgressEventArgs);
                    }

                    this.Log("Saved TOXSWA file: " + toxswaFile.Name);
                }

                // Save all the support data files.
                Parallel.ForEach(
                    this.TOXSWADataArray,
                    toxswaData =>
                    {
                        this.SaveSupportFiles(toxswaData);
                        ProgressChangedEventHandler handler = this.SaveProgressChanged;
                        if (handler != null)
                        {
                            saveProgressEventArgs.IncrementCurrent();
                            handler(this, saveProgressEventArgs);
                        }
                    });

                this.Log("Saved updated MACRO/PRZM files. Copying auxiliary files...");

                // Copy any remaining files that PRZM may need, which were not saved by the PRZM writer (.inp, .zts etc.)
                var copiedDirectories = new List<string>();
                // copiedDirectories makes sure each crop directory is copied only once, even when
                // several records share it. File.Copy without overwrite would throw on a second
                // copy to the same target.
                foreach (TOXSWAData t in this.TOXSWADataArray)
                {
                    // PRZM file extensions can be .p2t or .p2ti
                    if (SupportFileHelpers.IsFileExtensionP2T(t.SupportFilePath) && !copiedDirectories.Contains(t.CropDirectory))
                    {
                        // PRZM
                        this.Log(string.Format("Saving files for crop {0}", t.Crop));

                        var przmSaveDir = Path.Combine(fileSubDirs[PrzmIndex], t.CropDirectory);
                        // SourceDirectory was set during load to the parent support folder.
                        // Records whose parent path has a PRZM extension are expected to have
                        // PrzmData here.
                        var przmSrcDir = t.PrzmData.SourceDirectory;

                        // .inp files
                        this.Log(string.Format("Copying .{0} files..", FOCUSFileHandler.InpFileExtension));
                        // Only top-level .inp files in the source folder are copied, and they keep
                        // their file names.
                        foreach (var inpFile in Directory.GetFiles(przmSrcDir, string.Format("*.{0}", FOCUSFileHandler.InpFileExtension)))
                        {
                            var inpSaveFile = Path.Combine(przmSaveDir, Path.GetFileName(inpFile));
                            this.Log(string.Format("Copying {0} to {1}", inpFile, inpSaveFile));
                            File.Copy(inpFile, inpSaveFile);
                        }

                        // .zts files
                        this.Log(string.Format("Copying .{0} files..", FOCUSFileHandler.ZtsFileExtension));
                        foreach (var ztsFile in Directory.GetFiles(przmSrcDir, string.Format("*.{0}", FOCUSFileHandler.ZtsFileExtension)))
                        {
                            var ztsSaveFile = Path.Combine(przmSaveDir, Path.GetFileName(ztsFile));
                            this.Log(string.Format("Copying {0} to {1}", ztsFile, ztsSaveFile));
                            File.Copy(ztsFile, ztsSaveFile);
                        }

                        copiedDirectories.Add(t.CropDirectory);
                    }
                }

                this.Log("Save complete");
            }
            catch (Exception e)
            {
                // Clears the target folder but leaves the loaded records in place. Files already
                // written stay on disk, and the cause is kept as the inner exception.
                var failedProjectFolder = this.MitigatedProjectFolder;
                this.MitigatedProjectFolder = string.Empty;
                throw new FOCUSException("Project could not be saved: " + failedProjectFolder, e);
            }
        }

        /// <summary>
        /// Reinitializes this instance. 
        /// </summary>
        public void Reset()
        {
            // Running SetUpAppliedModifications over the now-empty array leaves an empty
            // modification list.
            this.ProjectFolder = string.Empty;
            this.MitigatedProjectFolder = string.Empty;
            this.TOXSWADataArray = Array.Empty<TOXSWAData>();
            this.SetUpAppliedModifications();
            this.przmDir = null;
            this.macroDir = null;
            this.UsingVfsMod = false;
        }

        internal void ValidateTOXSWAAndSupportData()
        {
            // Each rule throws on the first violation, in this order: compounds, spray drift
            // loadings, crop, application counts, substance, TOXSWA format, then per-file row
            // checks.
            if (this.TOXSWADataArray.Any(x => x.CompoundsList.Count == 0))
            {
                throw new FOCUSException("TOXSWA file contained no compounds");
            }

            if (this.TOXSWADataArray.Any(x => x.NumberOfSprayDriftLoadings == 0))
            {
                throw new FOCUSException("Number of spray drift loadings is zero.");
            }

            // Distinct also counts one crop value across every record, so two records with
            // different CropEnum values reject the project.
            if (this.TOXSWADataArray.Select(x => x.CropEnum).Distinct().Count() > 1)
            {
                throw new FOCUSException("Multiple crops are not permitted for a single project.");
            }

            // Only support data with more than zero applications takes part; null SupportData is
            // dropped by the null-conditional test. For example, counts 3 and 3 pass, while 3 and
            // 4 fail.
            var parentSupportData = this.TOXSWADataArray.Where(x => x.SupportData?.NumberOfApplications > 0).Select(x => x.SupportData);
            var metaboliteSupportData = this.TOXSWADataArray.SelectMany(x => x.MetaboliteSupportData).Where(x => x != null && x.NumberOfApplications > 0);

            if (parentSupportData.Union(metaboliteSupportData).Select(x => x.NumberOfApplications).Distinct().Count() > 1)
            {
                throw new FOCUSException("The number of applications must be the same across a single project.");
            }

            if (this.TOXSWADataArray.Select(x => x.Substance).Distinct().Count() > 1)
            {
                throw new FOCUSException("Multiple substances are not permitted for a single project.");
            }

            // Check that runs were done using the same version of TOXSWA
            if (this.TOXSWADataArray.Select(x => x.SwanVersionNumberForTOXSWA).Distinct().Count() > 1)
            {
                throw new FOCUSException("Multiple TOXSWA file formats detected for a single project.");
            }

            // The inner loop starts at i+1, so each unordered pair is checked once. For example, 4
            // records give 6 pairs.
            for (var i = 0; i < this.TOXSWADataArray.Length; i++)
            {
                // check all pairs of files, once and only once
                for (var j = i + 1; j < this.TOXSWADataArray.Length; j++)
                {
                    this.CheckIfSupportDataHaveIdenticalFileNames(this.TOXSWADataArray[i], this.TOXSWADataArray[j]);
                }

                // CheckRowData runs before the new name is built from the water body. Save later
                // turns that name into NewFilePath through CreateNewFilePath.
                if (this.TOXSWADataArray[i].SupportData != null)
                {
                    this.TOXSWADataArray[i].SupportData.CheckRowData();
                    this.TOXSWADataArray[i].SupportData.CreateNewFileName(this.TOXSWADataArray[i].WaterBodyEnum);
                }

                if (this.TOXSWADataArray[i].MetaboliteSupportData != null)
                {
                    foreach (var supportData in this.TOXSWADataArray[i].MetaboliteSupportData)
                    {
                        supportData.CheckRowData();
                        supportData.CreateNewFileName(this.TOXSWADataArray[i].WaterBodyEnum);
                    }
                }
            }
        }

        internal void SetUpAppliedModifications()
        {
            this.appliedModifications = new List<AppliedModifications>();
            var idsAdded = new List<string>();

            // The key is plain concatenation, so Scenario "D1" and WaterBody "Ditch" give
            // "D1Ditch". Only the first record with each key produces an entry.
            foreach (var toxswaData in this.TOXSWADataArray)
            {
                var identifier = toxswaData.Scenario + toxswaData.WaterBody;

                if (!idsAdded.Contains(identifier))
                {
                    this.appliedModifications.Add(new AppliedModifications(toxswaData));
                    idsAdded.Add(identifier);
                }
            }

            // Sorting uses AppliedModifications' own comparison, so the list order does not depend
            // on the order of the TOXSWA files.
            this.appliedModifications.Sort();
        }

        private void Log(string text)
        {
            if (this.logger != null)
            {
                this.logger.WriteLine(text);
            }
        }

        /// <summary>
        /// Prefers a file with the same name inside baseDir\cropDir. For example,
        /// "X:\\old\\maize\\run.p2t" with cropDir "maize" becomes the project's own maize\\run.p2t
        /// if that file exists, and otherwise the original path is returned unchanged.
        /// </summary>
        private string CheckPath(string baseDir, string cropDir, string filePath)
        {
            var correctedPath = Path.Combine(baseDir, cropDir, Path.GetFileName(filePath));
            if (File.Exists(correctedPath))
            {
                return correctedPath;
            }

            return filePath;
        }

        /// <summary>
        /// It is possible to reference the same support file from multiple TOXSWA input files.
        /// Any support file shared between the two given TOXSWA files (parent or metabolite) is
        /// marked as no longer being referenced by a single TOXSWA file.
        /// </summary>
        private void CheckIfSupportDataHaveIdenticalFileNames(TOXSWAData toxswaDataOne, TOXSWAData toxswaDataTwo)
        {
            // check parent files
            if (toxswaDataOne.SupportData.IsReferencedBySingleTOXSWAFile)
            {
                // File names are compared only when both records use the same model, PRZM with
                // PRZM or MACRO with MACRO. Comparing FileName ignores folders and is
                // case-sensitive. Once the flag is false, later pairs skip this test.
                if ((toxswaDataOne.PrzmData != null && toxswaDataTwo.PrzmData != null) ||
                    (toxswaDataOne.MacroData != null && toxswaDataTwo.MacroData != null))
                {
                    var isIdenticalFile = toxswaDataOne.SupportData.FileName.Equals(toxswaDataTwo.SupportData.FileName);
                    if (isIdenticalFile)
                    {
                        toxswaDataOne.SupportData.IsReferencedBySingleTOXSWAFile = false;
                        toxswaDataTwo.SupportData.IsReferencedBySingleTOXSWAFile = false;
                    }
                }
            }

            // check if any of the first file's metabolites are the same as the second file's metabolites
            if (toxswaDataOne.MetaboliteSupportData != null && toxswaDataTwo.MetaboliteSupportData != null)
            {
                foreach (ISupportData metaboliteDataOne in toxswaDataOne.MetaboliteSupportData)
                {
                    foreach (ISupportData metaboliteDataTwo in toxswaDataTwo.MetaboliteSupportData)
                    {
                        // Every metabolite of the first record is compared with every metabolite
                        // of the second. Only the first one's flag gates the comparison, and a
                        // match clears the flag on both.
                        if (metaboliteDataOne.IsReferencedBySingleTOXSWAFile)
                        {
                            if ((toxswaDataOne.MetabolitePrzmData != null && toxswaDataTwo.MetabolitePrzmData != null)
                                || (toxswaDataOne.MetaboliteMacroData != null && toxswaDataTwo.MetaboliteMacroData != null))
                            {
                                var isIdenticalFile = metaboliteDataOne.FileName.Equals(metaboliteDataTwo.FileName);
                                if (isIdenticalFile)
                                {
                                    metaboliteDataOne.IsReferencedBySingleTOXSWAFile = false;
                                    metaboliteDataTwo.IsReferencedBySingleTOXSWAFile = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void LoadTOXSWAFiles(ToxswaFileHandler toxswaFileHandler, IEnumerable<FileInfo> toxswaFileInfoList)
        {
            // This counter keeps each parsed record at the same position in the array that Load
            // sized from the file count.
            var i = 0;
            foreach (var toxswaFileInfo in toxswaFileInfoList)
            {
                var toxswaFileStream = toxswaFileInfo.OpenRead();
                try
                {
                    // Parsing uses the file's short name; SetFileInfo attaches the full FileInfo
                    // after the stream is closed.
                    this.TOXSWADataArray[i] = toxswaFileHandler.Read(toxswaFileStream, toxswaFileInfo.Name);
                }
                catch (Exception e)
                {
                    // A parse failure closes the stream and reports the full path of the file that
                    // failed.
                    toxswaFileStream.Close();
                    // The wrapped exception reaches Load's catch, which resets the manager, so one
                    // bad file fails the whole load.
                    throw new FOCUSException(string.Format("TOXSWA file could not be parsed: {0}", toxswaFileInfo.FullName), e);
                }

                toxswaFileStream.Close();
                this.TOXSWADataArray[i].SetFileInfo(toxswaFileInfo, null);
                i++;

                // Adds one of the n steps counted for TOXSWA parsing.
                if (this.LoadProgressChanged != null)
                {
                    this.loadProgressEventArgs.IncrementCurrent();
                    this.LoadProgressChanged(this, this.loadProgressEventArgs);
                }

                this.Log("Loaded TOXSWA file: " + toxswaFileInfo.Name);
            }
        }

        private void ProcessReportFile(DirectoryInfo projectDirectoryInfo)
        {
            var reportFileHandler = ReportFileHandler.SingletonInstance;
            // Searches only the project root. If several files match, the first one returned is
            // used.
            var reportFileInfo = projectDirectoryInfo.GetFiles("*_report.txt");

            if (!reportFileInfo.Any())
            {
                throw new FOCUSException("Couldn't find a '_report.txt' file.");
            }

            var reportDataItems = reportFileHandler.Read(reportFileInfo.First().OpenRead());

            foreach (var toxswaData in this.TOXSWADataArray)
            {
                // Records are matched on RunID equal to the report entry's Id; the first matching
                // entry wins.
                var matchingReportItem = reportDataItems.FirstOrDefault(x => x.Id == toxswaData.RunID);

                // A record with no report entry stops the load, because its crop and application
                // method could not be set.
                if (matchingReportItem == null)
                {
                    throw new FOCUSException(string.Format("Unable to find entry for TOXSWA ID '{0}' in _report.txt file.", toxswaData.RunID));
                }

                toxswaData.Crop = matchingReportItem.CropName;
                toxswaData.ApplicationMethod = DataLookUp.GetApplicationMethod(matchingReportItem.ApplicationMethod);
            }
        }

        private void ReadSupportFiles(TOXSWAData toxswaData, bool loadSupportDataRows)
        {
            // Parse the parent support file path to set some fields
            var parentSupportFileParts = toxswaData.SupportFilePath.Split('\\');
            var parentSupportFilePartCount = parentSupportFileParts.Length;

            // The directory for the parent crop is the second-to-last element of the path
            var parentCropDir = parentSupportFileParts[parentSupportFilePartCount - 2];
            var parentSupportDir = Path.Combine(this.przmDir, parentCropDir);

            // If the parent crop doesn't exist (one level up), try it further up the path
            if (!Directory.Exists(parentSupportDir))
            {
                parentCropDir = parentSupportFileParts[parentSupportFilePartCount - 4];
                parentSupportDir = Path.Combine(this.przmDir, parentCropDir);
            }

            // Load the parent support file
            toxswaData.CropDirectory = parentCropDir;
            this.ReadIndividualSupportFile(toxswaData, parentCropDir, parentSupportDir, loadSupportDataRows);

            // Load the metabolite support files
            if (toxswaData.MetaboliteSupportFilePaths.Count() > 0)
            {
                this.ReadMetaboliteSupportFiles(toxswaData, parentCropDir, parentSupportDir, loadSupportDataRows);
            }
        }

        /// <summary>
        /// Each metabolite path is handled in list order, so MetaboliteSupportData stays in step
        /// with MetaboliteSupportFilePaths. The list must already be non-null to be added to.
        /// </summary>
        private void ReadMetaboliteSupportFiles(TOXSWAData toxswaData, string cropDirectory, string sourceDirectory, bool loadSupportDataRows)
        {
            // Each metabolite file in MetaboliteSupportFilePaths list of this TOXSWA file may be either a PARENT or another METABOLITE support file
            for (int i = 0; i < toxswaData.MetaboliteSupportFilePaths.Count; ++i)
            {
                var metaboliteFilePath = toxswaData.MetaboliteSupportFilePaths[i];

                // The model is chosen by file extension alone; a path that is neither PRZM nor
                // MACRO fails the whole load.
                bool isFilePRZM = SupportFileHelpers.IsFileExtensionP2T(metaboliteFilePath);
                bool isFileMACRO = SupportFileHelpers.IsFileExtensionM2T(metaboliteFilePath);

                var supportFilePath = CheckPath(
                        isFilePRZM ? this.przmDir : this.macroDir,
                        cropDirectory,
                        metaboliteFilePath);
                var supportFileInfo = new FileInfo(supportFilePath);

                // Update the TOXSWA field (the path might have changed if this is running on a different computer - when sharing projects)
                toxswaData.MetaboliteSupportFilePaths[i] = supportFileInfo.FullName;

                if (isFilePRZM)
                {
                    // PRZM file type
                    var przmFileHandler = new PRZMFileHandler();
                    var przmData = przmFileHandler.Read(supportFileInfo.FullName, loadSupportDataRows);
                    this.Log("Loaded support file: " + supportFileInfo.Name);
                    przmData.SetFileInfo(supportFileInfo, sourceDirectory);
                    przmData.SetCropDirectory();

                    // Add to the list of metabolite data - order retains the metabolite order 
                    toxswaData.MetaboliteSupportData.Add(przmData);
                }
                else if (isFileMACRO)
                {
                    // MACRO file type
                    var macroFileHandler = new MACROFileHandler();
                    var macroData = macroFileHandler.Read(supportFileInfo.FullName, loadSupportDataRows);
                    this.Log("Loaded support file: " + supportFileInfo.Name);
                    macroData.SetFileInfo(supportFileInfo, sourceDirectory);
                    macroData.SetCropDirectory();

                    // Add to the list of metabolite data - order retains the metabolite order 
                    toxswaData.MetaboliteSupportData.Add(macroData);
                }
                else
                {
                    throw new FOCUSException("MACRO/PRZM file path not found.");
                }
            }
        }

        /// <summary>
        /// Sets exactly one of PrzmData or MacroData from the parent file's extension. The
        /// SupportData that validation and Save use is expected to reflect whichever one is set.
        /// </summary>
        private void ReadIndividualSupportFile(TOXSWAData toxswaData, string cropDirectory, string sourceDirectory, bool loadSupportDataRows)
        {
            // The SupportFilePath field of the TOXSWA file in this case will be the PARENT support file

            var parentPath = toxswaData.SupportFilePath;

            bool isFilePRZM = SupportFileHelpers.IsFileExtensionP2T(parentPath);
            bool isFileMACRO = SupportFileHelpers.IsFileExtensionM2T(parentPath);

            // Check if the file exists in the crop folder of this project, otherwise keep the original path.
            var supportFilePath = CheckPath(
                    isFilePRZM ? this.przmDir : this.macroDir,
                    cropDirectory,
                    parentPath);
            var supportFileInfo = new FileInfo(supportFilePath);

            // Update the TOXSWA field (the path might have changed if this is running on a different computer - when sharing projects)
            toxswaData.SupportFilePath = supportFileInfo.FullName;

            if (isFilePRZM)
            {
                // PRZM file type
                var przmFileHandler = new PRZMFileHandler();
                // loadSupportDataRows is passed through, so callers can skip loading row data when
                // they only need the headers.
                var przmData = przmFileHandler.Read(supportFileInfo.FullName, loadSupportDataRows); 
                przmData.SetFileInfo(supportFileInfo, sourceDirectory);
                przmData.SetCropDirectory();
                toxswaData.PrzmData = przmData;
            }
            else if (isFileMACRO)
            {
                // MACRO file type
                var macroFileHandler = new MACROFileHandler();
                var macroData = macroFileHandler.Read(supportFileInfo.FullName, loadSupportDataRows);
                macroData.SetFileInfo(supportFileInfo, sourceDirectory);
                macroData.SetCropDirectory();
                toxswaData.MacroData = macroData;
            }
            else
            {
                throw new FOCUSException("MACRO/PRZM file path not found.");
            }

            this.Log("Loaded support file: " + supportFileInfo.Name);
        }

        private void SaveSupportFiles(TOXSWAData toxswaData)
        {
            // The model is decided by the extension of the new path and by which data object is
            // present. When neither pair matches, no parent file is written for this record.
            var isPrzmParent = SupportFileHelpers.IsFileExtensionP2T(toxswaData.SupportData.NewFilePath);
            var isMacroParent = SupportFileHelpers.IsFileExtensionM2T(toxswaData.SupportData.NewFilePath);

            if (isPrzmParent && toxswaData.PrzmData != null)
            {
                this.SaveSupportFile(toxswaData.PrzmData, x => { new PRZMFileHandler().Write(x, toxswaData.PrzmData); });
            }
            else if (isMacroParent && toxswaData.MacroData != null)
            {
                this.SaveSupportFile(toxswaData.MacroData, x => { new MACROFileHandler().Write(x, toxswaData.MacroData); });
            }

            // Metabolite files (it might be empty)
            if (toxswaData.MetaboliteSupportData != null)
            {
                // Metabolites are split by the extension of each NewFilePath, so each is written
                // by the handler for its own model.
                foreach (var metabolitePrzmData in toxswaData.MetabolitePrzmData.Where(x => SupportFileHelpers.IsFileExtensionP2T(x.NewFilePath)))
                {
                    this.SaveSupportFile(metabolitePrzmData, x => { new PRZMFileHandler().Write(x, metabolitePrzmData); });
                }

                foreach (var metaboliteMacroData in toxswaData.MetaboliteMacroData.Where(x => SupportFileHelpers.IsFileExtensionM2T(x.NewFilePath)))
                {
                    this.SaveSupportFile(metaboliteMacroData, x => { new MACROFileHandler().Write(x, metaboliteMacroData); });
                }
            }
        }

        /// <summary>
        /// Opens the target for writing, lets the caller's delegate fill it, and closes the stream
        /// before logging.
        /// </summary>
        private void SaveSupportFile(ISupportData supportData, Action<FileStream> writeAction)
        {
            FileInfo fileInfo = null;
            try
            {
                fileInfo = new FileInfo(supportData.NewFilePath);
                using (var fileStream = fileInfo.OpenWrite())
                {
                    writeAction.Invoke(fileStream);
                }
                this.Log("Save support file: " + fileInfo.Name);
            }
            catch (Exception e)
            {
                // A null fileInfo means the FileInfo constructor itself threw, for example on an
                // invalid path, so the message falls back to the support data's FileName.
                if (fileInfo != null)
                {
                    throw new FOCUSException("Support file could not be saved: " + fileInfo.FullName, e);
                }

                throw new FOCUSException("Support file could not be saved: " + supportData.FileName, e);
            }
        }

        /// <summary>
        /// The method to call back to when the thread completes
        /// </summary>
        /// <param name="sender">
        /// The sender of the event
        /// </param>
        /// <param name="e">
        /// The <see cref="ProgressEventArgs"/> instance containing the event data.
        /// </param>
        public delegate void ProgressChangedEventHandler(object sender, ProgressEventArgs e);
    }
}
