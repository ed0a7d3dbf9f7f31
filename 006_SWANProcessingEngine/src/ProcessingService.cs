/*
 * Turns one parameter file and one SWASH project into a mitigated TOXSWA output project, and
 * reports progress to subscribers as a step number from 1 to TotalSteps. Process runs a fixed
 * sequence: it loads parameters into wizardData, loads the FOCUS data into focusDataManager, and
 * validates. It then applies run-off, spray drift and dry-deposition mitigations and drops the
 * files that needed none. Finally it saves, copies the met and report files and writes the TOXSWA
 * batch file. Each later step reads the shared wizardData, focusDataManager and logger set by the
 * earlier ones, so the order matters. CreateToxswaProcesses is a separate static helper that
 * builds one TOXSWA process per .txw file found in the output folders.
 */
namespace SWAN.ProcessingEngine;

using System;
using System.Linq;
using System.IO;
using System.Collections;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.Concurrent;
using FOCUSData;
using FOCUSData.DataHandlers;
using Swan.ProcessingEngine;
using Swan.ProcessingEngine.Parameters;
using Infrastructure;
using Infrastructure.Lookups;
using Infrastructure.Errors;
using FOCUSData.Data;
using Swan.ProcessingEngine.RunOffModification;
using Swan.ProcessingEngine.SprayDriftModification;
using Swan.ProcessingEngine.DAVModification;
using SWAN.Mitigations.RunOff.VfsMod;
using Infrastructure.IOHelpers;
using System.Collections.Immutable;
using SWAN.Infrastructure.ProcessManagement;

/// <summary>
/// Handles processing of a SWASH project, performing mitigations and generating TOXSWA file.
/// </summary>
public class ProcessingService
{
    /// <summary>
    /// Signature for StatusChanged subscribers, who get the processing stage and either a step
    /// number, a percentage or a detailed VFSMOD progress object.
    /// </summary>
    public delegate void StatusChangedEventHandler(object source, StatusChangedEventArgs e);

    /// <summary>
    /// Signature for the notice raised once before run-off work starts, which carries one entry per
    /// file and substance about to be processed.
    /// </summary>
    public delegate void VfsModProcessesBeginningEventHandler(object source, IEnumerable<VfsModProcessesStartingEventArgs> e);

    /// <summary>
    /// Total steps taking place in the processing service.
    /// This is used to give a user some indication on progression via a progress bar.
    /// </summary>
    public const int TotalSteps = 281;

    /// <summary>
    /// Extension of met file.
    /// </summary>
    private const string MetFileExtension = ".met";

    /// <summary>
    /// Suffix of SWASH report file.
    /// </summary>
    private const string SwashReportSuffix = "_report.txt";

    #region "Steps."

    /// <summary>
    /// Arbitary load steps.
    /// </summary>
    private const int LoadSteps = 100;

    /// <summary>
    /// Arbitary save steps.
    /// </summary>
    private const int SaveSteps = 100;

    /// <summary>
    /// Arbitary simple steps.
    /// </summary>
    private const int SimpleSteps = 10;

    /// <summary>
    /// Start.
    /// </summary>
    private const int StepStarting = 1;

    /// <summary>
    /// Loading Parameters.
    /// </summary>
    private const int StepLoadingParameters = 11;

    /// <summary>
    /// Loading FOCUS Data.
    /// </summary>
    private const int StepLoadingFocusData = 21;

    /// <summary>
    /// Validating.
    /// </summary>
    private const int StepValidating = 121;

    /// <summary>
    /// Run-off Modification.
    /// </summary>
    private const int StepRunoff = 131;

    /// <summary>
    /// Spray Drift Modification.
    /// </summary>
    private const int StepSprayDrift = 141;

    /// <summary>
    /// Dry Deposition after Volitilisation Modification.
    /// </summary>
    private const int StepDav = 151;

    /// <summary>
    /// FOCUS Data saving.
    /// </summary>
    private const int StepSaving = 161;

    /// <summary>
    /// Met files copy.
    /// </summary>
    private const int StepMetFiles = 261;

    /// <summary>
    /// Batch file generation.
    /// </summary>
    private const int StepBatchFile = 271;

    /// <summary>
    /// Finished.
    /// </summary>
    private const int StepFinished = TotalSteps;

    #endregion "Steps."

    /// <summary>
    /// Event that is fires when one of the steps changes.
    /// </summary>
    public event StatusChangedEventHandler? StatusChanged;

    /// <summary>
    /// Raised once, before any run-off work, and only in VFSMOD mode, with one entry per file and
    /// substance in processing order.
    /// </summary>
    public event VfsModProcessesBeginningEventHandler? VfsModProcessesBeginning;

    /// <summary>
    /// Filename of the generated TOXSWA batch file.
    /// </summary>
    private const string BatchFilename = "TOXSWABat.bat";

    /// <summary>
    /// Filename of the log file.
    /// </summary>
    private const string LogFilename = "SWAN_log.txt";

    /// <summary>
    /// Filename of the parameter file to be processed.
    /// </summary>
    private readonly string? parameterFilename;

    /// <summary>
    /// Filename of the TOXSWA to be executed.
    /// </summary>
    private string? toxswaFilename;

    /// <summary>
    /// Instance of the FOCUS data manager.
    /// </summary>
    private IFOCUSDataManager? focusDataManager;

    /// <summary>
    /// Instance of the wizard data.
    /// </summary>
    private WizardData? wizardData = null;

    /// <summary>
    /// Instance of the logger.
    /// </summary>
    private Logger? logger;

    /// <summary>
    /// Time the process starts.
    /// </summary>
    private DateTime startTime;

    /// <summary>
    /// Chosen at construction; GetNumberOfVFSmodProcesses maps it to how many VFSMOD runs may
    /// execute at once.
    /// </summary>
    private DegreeOfParallelism degreeOfParallelism;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parameterFilename">Filename of the parameter file to be processed.</param>
    /// <param name="toxswaFilename">Filename of the TOXSWA to be executed.</param>
    public ProcessingService(string parameterFilename, string? toxswaFilename, DegreeOfParallelism degreeOfParallelism)
    {
        // The parameter file path is only read later, in Start (for the log header) and
        // LoadParameters.
        this.parameterFilename = parameterFilename;
        // May be null here; GenerateBatchFile then falls back to the TOXSWA location from the
        // parameter file.
        this.toxswaFilename = toxswaFilename;
        this.degreeOfParallelism = degreeOfParallelism;
    }

    /// <summary>
    /// Returns the full path and FOCUS compliant filename for the TOXSWA batch file.
    /// </summary>
    public static string GetBatchFilename(string outputProjectPath)
    {
        lock (typeof(ProcessingService))
        {
            // The result has the form "<output project path>\TOXSWA\TOXSWABat.bat", with exactly
            // one separator after the project path.
            return IOHelper.EnsureDirectorySeparator(outputProjectPath) + $"TOXSWA\\{BatchFilename}";
        }
    }

    /// <summary>
    /// Returns the full path and FOCUS compliant filename for the log file.
    /// </summary>
    public static string GetLogFilename(string outputProjectPath)
    {
        lock (typeof(ProcessingService))
        {
            // The log file sits directly in the output project folder, not in its TOXSWA
            // subfolder.
            return IOHelper.EnsureDirectorySeparator(outputProjectPath) + LogFilename;
        }
    }

    /// <summary>
    /// For each project, lists the *.txw files in "&lt;OutputProjectPath&gt;\TOXSWA\" and pairs
    /// each with the project's TOXSWA location, the working directory and a matching .ERR path. For
    /// example, a project with run1.txw and run2.txw yields two processes with ids "run1" and
    /// "run2", whose error files are run1.ERR and run2.ERR.
    /// </summary>
    public static IEnumerable<(ToxswaProcess Process, string Err)> CreateToxswaProcesses(IEnumerable<ProjectData> projectDataList)
    {
        // Each sequence here is lazy, so the directory listing is run again by every later
        // enumeration. The zips below depend on every listing returning the files in the same
        // order.
        var toxswaLocations = projectDataList.Select(x => x.TOXSWALocation);
        var toxswaWorkingDirectories = projectDataList.Select(x => x.OutputProjectPath)
            .Select(x => Directory.GetFiles(Path.Combine(x, "TOXSWA\\"), "*.txw"));
        var txwFilenames = toxswaWorkingDirectories
            .Select(x => x.Select(y => Path.GetFileNameWithoutExtension(y)));
        // Flattened across all projects in the same project and file order as the processes built
        // below, so the final Zip lines each process up with its own error file.
        var errFilenames = toxswaWorkingDirectories.SelectMany(x => x.Select(y => Path.Combine(Path.GetDirectoryName(y), Path.GetFileNameWithoutExtension(y) + ".ERR")));

        // Produces one inner sequence per project, made of (location, id) pairs.
        var toxswaCommandsZippedWithLocations = toxswaLocations
            .Zip(txwFilenames, (location, ids) => ids.Select(id => (location, id)));

        // Repeats each project's TOXSWA folder once per .txw file, so the flattened list lines up
        // one-to-one with the flattened (location, id) pairs. For example, file counts 2 and 3
        // give 2 copies of the first folder and 3 of the second.
        var workingDirectoriesZippedWithToxswaCommands = toxswaCommandsZippedWithLocations
            .SelectMany((x, i) => Enumerable.Repeat(Path.Combine(projectDataList.ElementAt(i).OutputProjectPath, "TOXSWA\\"), x.Count()));

        // ToList materialises the result, so the directories are read now and not each time the
        // caller enumerates.
        return toxswaCommandsZippedWithLocations
            .SelectMany(x => x)
            .Zip(workingDirectoriesZippedWithToxswaCommands, (cmd, wd) => (cmd.location, cmd.id, wd))
            .Select(x => new ToxswaProcess(x.location, x.id, x.wd))
            .Zip(errFilenames, (p, e) => (p, e))
            .ToList();
    }

    /// <summary>
    /// Processes, includes performing tests, mitigations and saving.
    /// </summary>
    public void Process(IVfsModFeedbackHandler handler)
    {
        // A fresh logger is created per run; the finally block writes its contents to disk even
        // when a step fails.
        logger = new Logger();
        try
        {
            // The order of these calls is required. Each step relies on state set by earlier ones,
            // such as wizardData, focusDataManager and startTime, and on the files produced before
            // it.
            Start();

            LoadParameters();
            LoadFOCUSData();

            Validate();

            ProcessRunoff(handler);
            ProcessSprayDrift();
            ProcessDAV();

            // Must come after all three mitigations and before saving, so that only mitigated
            // files are saved and put in the batch file.
            StripNonMitigatedFiles();

            SaveFOCUSData();

            CopyMETFiles();
            CopyAndRenameSwashReportFile();
            GenerateBatchFile();

            Finish();
        }
        catch (FOCUSException focusEx)
        {
            // FOCUSException carries a message meant for the user, which is logged in place of the
            // raw exception text. The exception is then rethrown unchanged.
            logger.WriteLine("An error occurred during processing.");
            logger.WriteLine(focusEx.UserPresentableMessage);
            throw;
        }
        catch (AggregateException ae)
        {
            // If every inner exception has the same message, that message alone is logged.
            // Otherwise a generic line points to the log. A null InnerExceptions gives an empty
            // list, a count of 0, and so the generic text.
            var distinctExceptionMessages = ae.InnerExceptions?.Select(x => x.Message).Distinct() ?? Enumerable.Empty<string>();
            string exceptionMessage;

            if (distinctExceptionMessages.Count() == 1)
                exceptionMessage = distinctExceptionMessages.Single();
            else
                exceptionMessage = ae.Message + "  See log file for more details.";

            logger.WriteLine("An error occurred during processing.");
            logger.WriteLine(exceptionMessage);

            // The logged text is only a summary; the original AggregateException still reaches the
            // caller.
            throw;
        }
        catch (Exception ex)
        {
            logger.WriteLine("An error occurred during processing.");
            logger.WriteLine(ex.Message);
            throw;
        }
        finally
        {
            //write log, even if there was an error
            StreamWriter? writer = null;

            // The log goes to the first project's output folder. Any failure here, such as
            // wizardData not yet set or the folder missing, is swallowed so it cannot hide the
            // exception already being rethrown.
            try
            {
                writer = new StreamWriter(
                    GetLogFilename(this.wizardData.ProjectDataList[0].OutputProjectPath),
                    false,
                    IOHelper.TextFileEncoding
                );
                writer.Write(logger.LogContents);
            }
            catch
            {
            }
            finally
            {
                if (writer is not null)
                {
                    // Flushing before Close makes sure all the log text written so far reaches the
                    // file.
                    writer.Flush();
                    writer.Close();
                }
            }
        }
    }

    /// <summary>
    /// Returns the last folder name of a path that ends in a backslash. For example,
    /// "C:\Projects\Run1\" splits into "C:", "Projects", "Run1" and "", giving "Run1". "C:\" splits
    /// into only two parts and throws.
    /// </summary>
    private static string ExtractFolderNameFromDirectory(string sourceDirectory)
    {
        string[] splitValues = sourceDirectory.Split('\\');
        if (splitValues.Length < 3)
            throw new FOCUSException("Directory invalid.");
        return splitValues[splitValues.Length - 2];
    }

    /// <summary>
    /// Executes logic specific to the start.
    /// </summary>
    private void Start()
    {
        // startTime is set here and read by Finish to report the total elapsed time.
        UpdateStatus(ProcessingStatus.Starting, StepStarting);
        startTime = System.DateTime.Now;
        var paramCommentChar = ApplicationWideConstants.ParameterCommentChar;
        var paramCommentSpace = " ";

        logger.WriteLine(ApplicationWideConstants.ParameterSectionBreak);
        logger.WriteLine(paramCommentChar);
        logger.WriteLine($"{paramCommentChar}{paramCommentSpace}{ApplicationWideConstants.ApplicationNameShort} log file");
        logger.WriteLine($"{paramCommentChar}{paramCommentSpace}Created by {ApplicationWideConstants.ApplicationNameShort} {ApplicationWideConstants.ApplicationVersion} at {startTime.ToString("dd-MMM-yyyy, HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture)}");
        logger.WriteLine(paramCommentChar);
        logger.WriteLine($"{paramCommentChar}{paramCommentSpace}Processing parameter file: {parameterFilename}");
        logger.WriteLine(paramCommentChar);
        logger.WriteLine(ApplicationWideConstants.ParameterSectionBreak);
        logger.WriteLine(paramCommentChar);
    }

    /// <summary>
    /// Executes logic specific to the parameter loading.
    /// </summary>
    private void LoadParameters()
    {
        // Progress runs from step 11 to step 21 across this method.
        UpdateStatus(ProcessingStatus.LoadingParameters, StepLoadingParameters);

        // A new WizardData is assigned before the reader is opened, so later steps and the final
        // log write see a non-null object even if loading fails part way.
        wizardData = new WizardData();

        StreamReader? parameterFileReader = null;
        try
        {
            parameterFileReader = new StreamReader(parameterFilename, IOHelper.TextFileEncoding);

            ParameterFileHandler.Load(wizardData, parameterFileReader);
            logger.WriteLine($"Loaded parameter file: {parameterFilename}");
        }
        catch (FOCUSException)
        {
            throw;
        }
        catch (Exception ex)
        {
            // Any non-FOCUS error, such as a missing file or an I/O failure, is wrapped so that
            // Process logs it as a user-presentable message. FOCUSExceptions pass through as they
            // are.
            throw new FOCUSException("Could not load parameter file." +
                System.Environment.NewLine +
                ex.Message);
        }
        finally
        {
            if (parameterFileReader is not null)
                parameterFileReader.Close();
        }

        // Reports the starting step of the next stage, so the progress bar does not stall while
        // the FOCUS data manager is created.
        UpdateStatus(ProcessingStatus.LoadingParameters, StepLoadingFocusData);
    }

    /// <summary>
    /// Executes logic specific to the FOCUS loading.
    /// </summary>
    private void LoadFOCUSData()
    {
        UpdateStatus(ProcessingStatus.LoadingFOCUSData, StepLoadingFocusData);
        logger.WriteLine(string.Empty);

        // The manager logs through the same logger, so its messages appear in this run's log file.
        focusDataManager = new FOCUSDataManager(logger);
        focusDataManager.LoadProgressChanged += FOCUSDataManager_LoadProgressChanged;

        try
        {
            // The load always uses the first project's SWASH path. VFSMOD-specific data is
            // requested only when run-off reduction uses VFSMOD.
            focusDataManager.Load(
                wizardData.ProjectDataList[0].SWASHProjectPath,
                isUsingVFSmod: wizardData.ProjectDataList[0].RunoffData.ReductionMode == RunOffMode.VfsMod,
                true
            );
        }
        catch (FOCUSException)
        {
            throw;
        }
        catch (Exception ex)
        {
            throw new FOCUSException($"Could not load SWASH project data.{Environment.NewLine}{ex.Message}", ex);
        }
        finally
        {
            // Unsubscribing in finally keeps the handler from staying attached to the manager
            // after this step, whether or not the load succeeded.
            focusDataManager.LoadProgressChanged -= FOCUSDataManager_LoadProgressChanged;
        }

        UpdateStatus(ProcessingStatus.LoadingFOCUSData, StepValidating);
    }

    /// <summary>
    /// Eventhandler for the FOCUS Data Manager load progress.
    /// </summary>
    private void FOCUSDataManager_LoadProgressChanged(object sender, ProgressEventArgs e)
    {
        // Maps load progress into the 100-step window that starts at 21. For example, Current 5 of
        // ToProcess 20 gives 25, so the reported step is 46. The division yields NaN or infinity
        // if ToProcess is 0.
        var status = StepLoadingFocusData + Convert.ToInt32((Convert.ToSingle(e.Current * 100) / Convert.ToSingle(e.ToProcess)));
        UpdateStatus(ProcessingStatus.LoadingFOCUSData, status);
    }

    /// <summary>
    /// Executes logic specific to validation.
    /// </summary>
    private void Validate()
    {
        // Update status.
        this.UpdateStatus(ProcessingStatus.Validating, StepValidating);

        // Log.
        logger.WriteLine(string.Empty);
        logger.WriteLine("Validating...");

        // Parameter checks against the loaded data run before any mitigation. A failure here stops
        // Process before any file is changed.
        ParameterValidator.Validate(this.wizardData, this.focusDataManager);

        // Validate planned modifications.
        string warningText = PlannedModifications.BuildWarningText(
                                this.wizardData.ProjectDataList[0].PlannedModifications,
                                this.wizardData.ProjectDataList[0].DAVData.DAVConfig.VapourPressureThreshold,
                                true);
        // An empty warning text means the planned modifications raised nothing, so no line is
        // logged.
        if (warningText != string.Empty)
        {
            // Log.
            logger.WriteLine(warningText);
        }

        // Check modified.
        if (this.focusDataManager.HaveAnyMitigationsBeenAppliedToProject)
        {
            // Only logged; processing continues even if the project already holds mitigations.
            logger.WriteLine("Step 4 mitigations have already been applied to this project.");
        }

        // Log.
        logger.WriteLine("Validation complete");

        // Update status.
        this.UpdateStatus(ProcessingStatus.Validating, StepRunoff);
    }

    /// <summary>
    /// Executes logic specific to run-off processing.
    /// </summary>
    private void ProcessRunoff(IVfsModFeedbackHandler handler)
    {
        // The lock and the last-shown value make task-level progress only move forward. Parallel
        // workers can finish in any order, and a smaller total reported late would otherwise move
        // the bar backwards. The start value of -1 lets the first report of 0 through.
        object taskLevelProgressDisplayedStatusLock = new();
        var currentDisplayedTaskLevelStatus = -1f;

        void UpdateStatusWithTaskLevelVfsModProgress(float status)
        {
            lock (taskLevelProgressDisplayedStatusLock)
            {
                if (status <= currentDisplayedTaskLevelStatus)
                {
                    return;
                }

                currentDisplayedTaskLevelStatus = status;
            }
            // The event is raised outside the lock, so a slow subscriber does not block the other
            // workers.
            this.UpdateStatusWithTaskLevelVfsModProgress(ProcessingStatus.ProgressUpdate, status);
        }

        // The float argument is ignored. The detailed state is read from the handler itself, which
        // must be a VfsModProgress or the cast throws.
        void UpdateStatusWithDetailedVfsModProgress(float status)
        {
            this.UpdateStatusWithDetailedVfsModProgress(ProcessingStatus.ProgressUpdate, (VfsModProgress)handler);
        }

        // Parallel runs are allowed only when some file needs run-off and the mode is VFSMOD; in
        // any other case the loop below runs one item at a time.
        bool anyRunoffNeeded = this.focusDataManager.TOXSWADataArray.Any(x => this.wizardData.IsRunoffRequired(x.Scenario, x.WaterBody, 0)) && wizardData.ProjectDataList[0].RunoffData.ReductionMode == RunOffMode.VfsMod;
        var numberOfVfsModProcesses = GetNumberOfVFSmodProcesses();
        // Holds the ids 0 to n-1, one per allowed concurrent VFSMOD run, so no two runs at the
        // same time share an id. For example, n = 4 gives the ids 0, 1, 2 and 3.
        var vfsModIdStack = new ConcurrentStack<int>(Enumerable.Range(0, numberOfVfsModProcesses));
        // Limits the number of running items to the number of ids. A worker past the semaphore can
        // therefore always pop an id, unless ids are not pushed back.
        using var semaphore = new Semaphore(numberOfVfsModProcesses, numberOfVfsModProcesses);

        // Guards the shared running total, which several workers add to.
        object lockObject = new();

        //Perform run-off mitigation.
        this.UpdateStatus(ProcessingStatus.ProcessingRunoff, StepRunoff, wizardData.ProjectDataList[0].RunoffData.ReductionMode == RunOffMode.VfsMod);
        this.WriteLogSectionHeader("Run-off mitigation");

        if (ROConfigManager.GetROConfig().HasVFSModChanged && wizardData.ProjectDataList[0].RunoffData.ReductionMode == RunOffMode.VfsMod)
        {
            logger.WriteLine(ApplicationWideConstants.ParameterCommentChar);
            logger.WriteLine($"  The version of VFSMOD is not the version originally shipped with application.");
            logger.WriteLine(ApplicationWideConstants.ParameterCommentChar);
        }

        // With nothing to mitigate, this returns before handler.Starting and handler.Done are
        // called and before the VFSMOD notice is raised.
        if (!this.focusDataManager.TOXSWADataArray.Any(x => this.wizardData.IsRunoffRequired(x.Scenario, x.WaterBody, 0)))
        {
            logger.WriteLine("Run-off mitigation was not applied to any file");
            this.UpdateStatus(ProcessingStatus.ProcessingRunoff, StepSprayDrift);

            return;
        }

        // Writes the run-off settings into the log ahead of the per-file output.
        ROFileHandler.Save(logger.TextWriter, wizardData.ProjectDataList[0].RunoffData);
        logger.WriteLine(string.Empty);

        // ----------------------------------------
        // Policy: Active files first
        //
        // All the files are ordered by the
        // active file first instead of
        // metabolite. An active file reads
        // nothing from a metabolite, but a
        // metabolite read the emissions water
        // and sediment concentrations derived
        // from the drainage simulated for the
        // active substance.
        // ----------------------------------------

        var toxswaDataIncludeMetabolitesOrderByPriority = this.focusDataManager.TOXSWADataArray.Where(x => this.wizardData.IsRunoffRequired(x.Scenario, x.WaterBody, 0))
            .Where(x => x.MetabolitePrzmData is not null && x.MetabolitePrzmData.Any())
            .SelectMany(x => x.MetabolitePrzmData?.Zip(Enumerable.Repeat(x, x.MetabolitePrzmData.Count()), (mpd, td) => (isMetabolite: true, toxswaData: td, mpd)));

        // Primary substance entries use the file's own PRZM data. Metabolite entries above pair
        // each metabolite PRZM entry with its parent file. Files with no metabolite data add no
        // metabolite entries.
        var toxswaDataIncludePrimaryOrderByPriority = this.focusDataManager.TOXSWADataArray.Where(x => this.wizardData.IsRunoffRequired(x.Scenario, x.WaterBody, 0))
            .Select(x => (isMetabolite: false, toxswaData: x, mpd: x.PrzmData));

        // Primaries are placed ahead of metabolites in the sequence. The index given to each item
        // below is its position in this combined order and matches the range passed to
        // handler.Starting.
        var allSubstanceTypes = toxswaDataIncludePrimaryOrderByPriority.Concat(toxswaDataIncludeMetabolitesOrderByPriority);

        if (wizardData.ProjectDataList[0].RunoffData.ReductionMode == RunOffMode.VfsMod)
        {
            var events = allSubstanceTypes.Select(x => new VfsModProcessesStartingEventArgs(x.toxswaData.RunID, x.toxswaData.Scenario, x.toxswaData.WaterBodyEnum.ToString(), x.isMetabolite, x.mpd.FileName));

            VfsModProcessesBeginning?.Invoke(this, events);
            logger.Write(ROProcessor.GetVfsmodConfigStringRepresentation());
        }

        // Each finished item adds an equal share of 100. For example, 8 items give 12.5 each. The
        // early return above ensures at least one primary entry, so the count is never zero.
        var step = (1f / allSubstanceTypes.Count()) * 100;
        var total = 0f;

        UpdateStatusWithTaskLevelVfsModProgress(total);

        handler.Starting(Enumerable.Range(0, allSubstanceTypes.Count()));
        // Detailed VFSMOD progress from the handler is passed on through the local function
        // defined above.
        handler.SetStepUpdater(UpdateStatusWithDetailedVfsModProgress);

        Parallel.ForEach(
            allSubstanceTypes.Select((data, i) => (data, i)),
            new ParallelOptions
            {
                // use max degree of parallelism, but if necessary, processing
                // queue will negotiate. Consumers will wait with calling VFSMOD
                // until semaphore is released by task exiting.
                MaxDegreeOfParallelism = anyRunoffNeeded ? int.MaxValue : 1
            },
            data =>
            {
                // Blocks until a VFSMOD slot is free. The matching Release in finally runs even if
                // processing throws.
                semaphore.WaitOne();
                int vfsModId = -1;
                try
                {
                    // vfsModId stays -1 if the pop fails, so the finally block pushes nothing
                    // back.
                    if (!vfsModIdStack.TryPop(out vfsModId))
                    {
                        throw new FOCUSException($"Tried to run more VFSMOD instances than were available.");
                    }

                    ROProcessor.Process(
                        data.data.toxswaData,
                        logger,
                        wizardData.ProjectDataList[0].RunoffData,
                        wizardData.ProjectDataList[0].OutputProjectPath,
                        handler,
                        data.data.isMetabolite,
                        data.data.mpd,
                        vfsModId,
                        data.i);
                }
                finally
                {
                    if (vfsModId >= 0)
                    {
                        // Returns the id to the pool before releasing the semaphore, so the next
                        // worker admitted can pop it.
                        vfsModIdStack.Push(vfsModId);
                    }
                    semaphore.Release();
                }

                // Task-level progress is used only when the handler is not tracking detailed
                // progress, so the two kinds of report do not both drive the bar.
                if (!handler.TrackDetailedProgress)
                {
                    lock (lockObject)
                    {
                        total += step;
                    }
                    UpdateStatusWithTaskLevelVfsModProgress(total);
                }
            }
        );

        // Reached only after every parallel item has finished. An exception in any item surfaces
        // as an AggregateException, which Process handles.
        this.UpdateStatus(ProcessingStatus.ProcessingRunoff, StepSprayDrift);

        handler.Done();
    }

    private int GetNumberOfVFSmodProcesses()
    {
        // Medium halves the processor count and rounds with Convert.ToInt32, which rounds to the
        // nearest even number on a tie. For example, 6 cores give 3, 5 cores give 2.5 and then 2,
        // and 3 cores give 1.5 and then 2.
        int numberOfVfsMods = degreeOfParallelism switch
        {
            DegreeOfParallelism.None => 1,
            DegreeOfParallelism.Medium => Convert.ToInt32(Environment.ProcessorCount / 2D),
            DegreeOfParallelism.High => Environment.ProcessorCount,
            _ => 1,
        };
        // A single core under Medium gives 0.5, which rounds to 0, so the count is raised to 1 to
        // keep at least one VFSMOD slot.
        if (numberOfVfsMods < 1) numberOfVfsMods = 1;

        return numberOfVfsMods;
    }
    /// <summary>
    /// Executes logic specific to spray drift processing.
    /// </summary>
    private void ProcessSprayDrift()
    {
        this.UpdateStatus(ProcessingStatus.ProcessingSprayDrift, StepSprayDrift);
        this.WriteLogSectionHeader("Spray drift mitigation");

        bool didMitigate = false;
        foreach (TOXSWAData toxswaData in focusDataManager.TOXSWADataArray)
        {
            if (wizardData.IsSprayDriftRequired(toxswaData.Scenario, toxswaData.WaterBody, 0))
            {
                // The spray drift settings are logged once, just before the first file that is
                // mitigated, and not at all if no file needs it.
                if (!didMitigate)
                {
                    SDFileHandler.Save(logger.TextWriter, wizardData.ProjectDataList[0].SprayDriftData);
                    logger.WriteLine(string.Empty);
                }
                SDProcessor.Process(toxswaData, logger, wizardData.ProjectDataList[0].SprayDriftData);
                didMitigate = true;
            }
        }

        if (!didMitigate)
        {
            logger.WriteLine("Spray drift mitigation was not applied to any file");
        }

        // Reports the starting step of the DAV stage, which follows.
        this.UpdateStatus(ProcessingStatus.ProcessingSprayDrift, StepDav);
    }

    /// <summary>
    /// Executes logic specific to DAV processing.
    /// </summary>
    private void ProcessDAV()
    {
        this.UpdateStatus(ProcessingStatus.ProcessingDAV, StepDav);
        this.WriteLogSectionHeader("Dry deposition after volatilisation");

        bool didMitigate = false;
        foreach (TOXSWAData toxswaData in focusDataManager.TOXSWADataArray)
        {
            if (wizardData.IsDAVRequired(toxswaData.Scenario, toxswaData.WaterBody, 0))
            {
                // The DAV settings and the number of applications are logged once, before the
                // first file that needs DAV.
                if (!didMitigate)
                {
                    DAVFileHandler.Save(logger.TextWriter, wizardData.ProjectDataList[0].DAVData);
                    logger.WriteLine(string.Empty);
                    logger.WriteLine($"Number of applications: {wizardData.ProjectDataList[0].NumberOfApplications}");
                    logger.WriteLine(string.Empty);
                }
                DAVProcessor.Process(toxswaData, logger, wizardData.ProjectDataList[0].DAVData);
                didMitigate = true;
            }
        }

        if (!didMitigate)
        {
            logger.WriteLine("Dry deposition mitigation was not applied to any file");
        }
        this.UpdateStatus(ProcessingStatus.ProcessingDAV, StepSaving);
    }

    private void StripNonMitigatedFiles()
    {
        // Keeps only the files that need at least one of the three mitigations. Replacing the
        // array means saving and batch generation see only those files.
        var data = new ArrayList();
        foreach (TOXSWAData toxswaData in focusDataManager.TOXSWADataArray)
        {
            if (wizardData.IsRunoffRequired(toxswaData.Scenario, toxswaData.WaterBody, 0) ||
                wizardData.IsSprayDriftRequired(toxswaData.Scenario, toxswaData.WaterBody, 0) ||
                wizardData.IsDAVRequired(toxswaData.Scenario, toxswaData.WaterBody, 0))
            {
                data.Add(toxswaData);
            }
        }

        focusDataManager.TOXSWADataArray = (TOXSWAData[])data.ToArray(typeof(TOXSWAData));
    }

    /// <summary>
    /// Saves the FOCUS data.
    /// </summary>
    private void SaveFOCUSData()
    {
        UpdateStatus(ProcessingStatus.Saving, StepSaving);

        logger.WriteLine(ApplicationWideConstants.ParameterCommentChar);
        logger.WriteLine(ApplicationWideConstants.ParameterSectionBreak);
        logger.WriteLine(ApplicationWideConstants.ParameterCommentChar);

        // Save progress is mapped into steps 161 to 261 by the handler below; it is unsubscribed
        // in finally.
        focusDataManager.SaveProgressChanged += FOCUSDataManager_SaveProgressChanged;
        try
        {
            // The data is saved to the first project's output path, which must differ from the
            // source for the copies that follow to make sense.
            focusDataManager.Save(wizardData.ProjectDataList[0].OutputProjectPath);
        }
        catch (FOCUSException)
        {
            throw;
        }
        catch (Exception ex)
        {
            throw new FOCUSException("Could not save SWASH project data." +
                Environment.NewLine +
                ex.Message);
        }
        finally
        {
            focusDataManager.SaveProgressChanged -= FOCUSDataManager_SaveProgressChanged;
        }

        UpdateStatus(ProcessingStatus.Saving, StepMetFiles);
    }

    /// <summary>
    /// Event handler for the FOCUS data manager's save progress.
    /// </summary>
    private void FOCUSDataManager_SaveProgressChanged(object sender, ProgressEventArgs e)
    {
        // For example, Current 50 of ToProcess 200 gives 25, so the reported step is 186.
        var status = StepSaving + Convert.ToInt32((Convert.ToSingle(e.Current * 100) / Convert.ToSingle(e.ToProcess)));
        UpdateStatus(ProcessingStatus.Saving, status);
    }

    /// <summary>
    /// Copies met. files to output.
    /// </summary>
    private void CopyMETFiles()
    {
        UpdateStatus(ProcessingStatus.CopyingMETFiles, StepMetFiles);

        logger.WriteLine(string.Empty);

        try
        {
            //Copy met files.
            string sourceDirectory = IOHelper.EnsureDirectorySeparator(wizardData.ProjectDataList[0].SWASHProjectPath) + "TOXSWA\\";
            string destinationDirectory = IOHelper.EnsureDirectorySeparator(wizardData.ProjectDataList[0].OutputProjectPath) + "TOXSWA\\";

            foreach (string filePath in Directory.GetFiles(sourceDirectory, "*.met"))
            {
                // The case-insensitive suffix check keeps only names that truly end in ".met". The
                // search pattern alone can also match longer extensions that start with it.
                if (filePath.ToLower().EndsWith(MetFileExtension.ToLower()))
                {
                    string filenameOutput = destinationDirectory + System.IO.Path.GetFileName(filePath);
                    // File.Copy does not overwrite, so an existing met file in the output folder
                    // makes the whole step fail as a FOCUSException.
                    File.Copy(filePath, filenameOutput);

                    //Log.
                    logger.WriteLine("Copied " + System.IO.Path.GetFileName(filePath));
                }
            }
        }
        catch (Exception ex)
        {
            throw new FOCUSException("Could not copy .MET files." +
                Environment.NewLine +
                ex.Message);
        }

        UpdateStatus(ProcessingStatus.CopyingMETFiles, StepBatchFile);
    }

    private void CopyAndRenameSwashReportFile()
    {
        logger.WriteLine(string.Empty);

        try
        {
            string sourceDirectory = IOHelper.EnsureDirectorySeparator(wizardData.ProjectDataList[0].SWASHProjectPath);
            string destinationDirectory = IOHelper.EnsureDirectorySeparator(wizardData.ProjectDataList[0].OutputProjectPath);
            // The report is found by the SWASH project folder name and renamed to the output
            // folder name. For example, "ProjA_report.txt" from folder "ProjA" is copied as
            // "ProjA_mit_report.txt" into folder "ProjA_mit".
            string sourceDirectoryFilenameWithoutPath = ExtractFolderNameFromDirectory(sourceDirectory);
            string destinationDirectoryFilenameWithoutPath = ExtractFolderNameFromDirectory(destinationDirectory);

            //Copy report file.
            foreach (string filePath in Directory.GetFiles(sourceDirectory, $"*{SwashReportSuffix}"))
            {
                // Only reports whose name starts with the source folder name, in any case, are
                // copied. Other files ending in "_report.txt" are ignored.
                if (System.IO.Path.GetFileName(filePath).ToLower().StartsWith(sourceDirectoryFilenameWithoutPath.ToLower()))
                {
                    string filenameOutput = $"{destinationDirectory}{destinationDirectoryFilenameWithoutPath}{SwashReportSuffix}";
                    // Every match is copied to the same target name without overwriting, so a
                    // second match or an existing target raises an error.
                    File.Copy(filePath, filenameOutput);

                    //Log.
                    logger.WriteLine("Copied " + System.IO.Path.GetFileName(filePath));
                }
            }
        }
        catch (Exception ex)
        {
            throw new FOCUSException("Could not copy SWASH report file." +
                Environment.NewLine +
                ex.Message);
        }
    }

    /// <summary>
    /// Generates the TOXSWA Batch file.
    /// </summary>
    private void GenerateBatchFile()
    {
        UpdateStatus(ProcessingStatus.GeneratingBatchFile, StepBatchFile);

        logger.WriteLine(string.Empty);

        StreamWriter? batchFile = null;

        try
        {
            // If no TOXSWA executable was passed to the constructor, the one named in the
            // parameter file is used, and the field is replaced with it.
            if (toxswaFilename is null)
            {
                toxswaFilename = wizardData.TOXSWALocation;
            }

            //Create and populate batch file.
            batchFile = new StreamWriter(
                GetBatchFilename(wizardData.ProjectDataList[0].OutputProjectPath),
                false,
                IOHelper.TextFileEncoding);

            foreach (TOXSWAData toxswaData in focusDataManager.TOXSWADataArray)
            {
                //Only files that need processing are added to the batch.
                if (wizardData.IsRunoffRequired(toxswaData.Scenario, toxswaData.WaterBody, 0) ||
                    wizardData.IsSprayDriftRequired(toxswaData.Scenario, toxswaData.WaterBody, 0) ||
                    wizardData.IsDAVRequired(toxswaData.Scenario, toxswaData.WaterBody, 0))
                {
                    // Each line quotes the executable path, so paths that contain spaces still
                    // work, and passes the file's run id as the argument.
                    batchFile.WriteLine($"\"{toxswaFilename}\" {toxswaData.RunID}");
                }
            }

            //Log.
            logger.WriteLine($"Generated TOXSWA batch file: {GetBatchFilename(wizardData.ProjectDataList[0].OutputProjectPath)}");
        }
        catch (Exception ex)
        {
            throw new FOCUSException("Could not create TOXSWA batch file." +
                Environment.NewLine +
                ex.Message);
        }
        finally
        {
            if (batchFile is not null)
            {
                batchFile.Flush();
                batchFile.Close();
            }
        }

        // The batch step jumps straight to the final step; Finish reports the same step with the
        // Finished status.
        UpdateStatus(ProcessingStatus.GeneratingBatchFile, StepFinished);
    }

    /// <summary>
    /// Executes logic specific to the finish.
    /// </summary>
    private void Finish()
    {
        // The elapsed time covers the whole run since Start, and is logged in seconds with one
        // decimal in the current culture.
        TimeSpan timeSpan = System.DateTime.Now.Subtract(startTime);
        var paramCommentChar = ApplicationWideConstants.ParameterCommentChar;
        var paramCommentSpace = " ";

        logger.WriteLine(paramCommentChar);
        logger.WriteLine(ApplicationWideConstants.ParameterSectionBreak);
        logger.WriteLine(paramCommentChar);
        logger.WriteLine($"{paramCommentChar}{paramCommentSpace}Completed in {timeSpan.TotalSeconds.ToString("0.0", System.Globalization.CultureInfo.CurrentCulture)} seconds");
        logger.WriteLine(paramCommentChar);
        logger.WriteLine(ApplicationWideConstants.ParameterSectionBreak);

        UpdateStatus(ProcessingStatus.Finished, StepFinished);
    }

    /// <summary>
    /// Fires status changed event to update subscribers of a change in step.
    /// </summary>
    private void UpdateStatus(ProcessingStatus status, int currentStep, bool usingVFSmod = false)
    {
        // usingVFSmod defaults to false; only the start of the run-off stage passes true.
        StatusChanged?.Invoke(this, new StatusChangedEventArgs(status, currentStep, usingVFSmod));
    }

    /// <summary>
    /// Fires status changed event to update subscribers of VFSMOD progress. The progress value is required.
    /// </summary>
    private void UpdateStatusWithTaskLevelVfsModProgress(ProcessingStatus processingStatus, float progress)
    {
        // ensure passed progress in range
        if (progress > 100)
        {
            // Clamping guards against float rounding in the running total. For example, three
            // additions of 33.333334 give just over 100.
            progress = 100;
        }

        if (progress < 0)
        {
            progress = 0;
        }

        // This overload sends a percentage, not a step number, so subscribers tell the two apart
        // by the constructor overload used.
        StatusChanged?.Invoke(this, new StatusChangedEventArgs(processingStatus, progress, true));
    }

    /// <summary>
    /// Fires status changed event to update subscribers of VFSMOD progress.
    /// </summary>
    private void UpdateStatusWithDetailedVfsModProgress(ProcessingStatus status, VfsModProgress progressHandler)
    {
        StatusChanged?.Invoke(this, new StatusChangedEventArgs(status, progressHandler, true));
    }

    /// <summary>
    /// Writes a framed section title to the log, so each mitigation stage has its own header.
    /// </summary>
    private void WriteLogSectionHeader(string sectionName)
    {
        var paramCommentChar = ApplicationWideConstants.ParameterCommentChar;
        var paramCommentSpace = " ";
        logger.WriteLine(paramCommentChar);
        logger.WriteLine(ApplicationWideConstants.ParameterSectionBreak);
        logger.WriteLine(paramCommentChar);
        logger.WriteLine($"{paramCommentChar}{paramCommentSpace}{sectionName}");
        logger.WriteLine(ApplicationWideConstants.ParameterSectionBreak);
        logger.WriteLine(paramCommentChar);
    }
}
