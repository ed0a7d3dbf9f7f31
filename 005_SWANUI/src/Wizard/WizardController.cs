/*
 * Drives a linear wizard over a fixed page order, plus a separate set of per-project pages used by
 * the batch-run grid. Each move asks the current page to Leave, which writes control values into
 * the shared WizardData and may validate, then shows the returned warnings one at a time, and any
 * Cancel stops the move. Otherwise the destination page is entered and PageChanged is raised. Grid
 * operations work on one project index, skip warnings the user already accepted, and raise
 * BatchRunStepChanged. Adding, copying and deleting projects keep WizardData's project list and
 * the FOCUS data manager list aligned by index.
 */
using System.Text.RegularExpressions;

using Swan.ProcessingEngine.Parameters;

using SWAN.FOCUSData.DataHandlers;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.ProcessManagement;

namespace SWAN.UI.Wizard
{
    public class WizardController
    {
        /// <summary>
        /// Carries the page that just became current and the direction of the move; SetPage always
        /// reports Next here.
        /// </summary>
        public class PageChangedEventArgs
        {
            public PageChangedEventArgs(WizardPages newPage, WizardDirections direction)
            {
                this.NewPage = newPage;
                this.Direction = direction;
            }

            public WizardPages NewPage { get; }

            public WizardDirections Direction { get; }
        }

        public delegate void PageChangedEventHandler(object sender, PageChangedEventArgs e);

        /// <summary>
        /// Raised only after the destination page's Enter has returned and currentPage has been
        /// updated, so it is not raised when a warning was cancelled.
        /// </summary>
        public event PageChangedEventHandler PageChanged;

        /////// Related to Step 4 batch runs
        ///
        public class BatchRunStepChangedEventArgs
        {
            public BatchRunStepChangedEventArgs(WizardPages nextWizardStep, int projectDataIndexUpdated)
            {
                this.NextWizardStep = nextWizardStep;
                this.ProjectDataIndexUpdated = projectDataIndexUpdated;
            }

            /// <summary>
            /// Index of the grid row (project) that was processed; the synchronous grid overload
            /// passes it through unchanged.
            /// </summary>
            public int ProjectDataIndexUpdated { get; }

            public WizardPages NextWizardStep { get; }
        }

        public delegate void BatchRunStepChangedEventHandler(object sender, BatchRunStepChangedEventArgs e);

        /// <summary>
        /// Raised by both ProcessIncompleteBatchGrid overloads, so the grid can switch to
        /// NextWizardStep for that project.
        /// </summary>
        public event BatchRunStepChangedEventHandler BatchRunStepChanged;

        /////// End primarily Step 4 batch run

        private readonly WizardData wizardData;

        /// <summary>
        /// Shared with every page built in the constructor; AddNewProject, CopyProject and
        /// DeleteProject change it through the FOCUSDataManager helpers, using the same indexes as
        /// ProjectDataList.
        /// </summary>
        private readonly List<IFOCUSDataManager> focusDataManagers;
        /// <summary>
        /// SetPage, MovePage and the async grid overload check this for null, and if it is null
        /// they drop the returned warnings and carry on.
        /// </summary>
        private readonly IStepFourWarningHandler warningHandler;

        /// <summary>
        /// Warnings the user chose to continue past in grid processing, matched by Message and
        /// Owner. Nothing in this class removes entries, so an accepted warning is not shown again
        /// while this controller lives.
        /// </summary>
        private readonly IList<StepFourWarning> gridHandledWarnings = new List<StepFourWarning>();

        /// <summary>
        /// Starts at SelectMode and changes only after the destination page has been entered.
        /// </summary>
        private WizardPages currentPage;

        /// <summary>
        /// Hashtable returns null for an unregistered key, so GetPage on such a value yields null
        /// rather than throwing.
        /// </summary>
        private readonly System.Collections.Hashtable wizardPagesHT = new System.Collections.Hashtable();

        /// <summary>
        /// Sequence used by Next and Back; the insertion order in the constructor does not matter.
        /// GetNewPage skips pages whose IsPageRequired is false.
        /// </summary>
        private readonly WizardPages[] pageOrder = new WizardPages[] {
            WizardPages.SelectMode,
            WizardPages.SelectProject,
            WizardPages.SelectMitigations,
            WizardPages.Runoff,
            WizardPages.SprayDrift,
            WizardPages.DAV,
            WizardPages.ReviewParameterFile,
            WizardPages.GenerateNewBatchRun,
            WizardPages.CreateStepFourFiles,
            WizardPages.ViewSummary,
            WizardPages.ViewReport,
            WizardPages.Finished,
        };

        /// <summary>
        /// Separate instances of four pages, so grid editing has its own controls and warning lists
        /// apart from the linear wizard's pages. Its indexer throws KeyNotFoundException for any
        /// other key.
        /// </summary>
        private readonly IDictionary<WizardPages, WizardPage> batchRunGridWizardPagesHM = new Dictionary<WizardPages, WizardPage>();

        /// <summary>
        /// No page gets a control here. MapControlToWizardPage must be called for a page before it
        /// is entered or left, because Enter and Leave use its PageControl.
        /// </summary>
        public WizardController(List<IFOCUSDataManager> focusDataManagers, IStepFourWarningHandler warningHandler, TOXSWAProcessHandler toxswaProcessHandler)
        {
            this.wizardData = new WizardData();

            this.focusDataManagers = focusDataManagers;
            this.warningHandler = warningHandler;

            // Create wizards and put them in a hashtable for easy accessibility
            this.wizardPagesHT.Add(WizardPages.SelectMode, new SelectModePage(focusDataManagers));
            this.wizardPagesHT.Add(WizardPages.SelectProject, new SelectProjectPage(focusDataManagers));
            this.wizardPagesHT.Add(WizardPages.SelectMitigations, new SelectMitigationsPage());
            this.wizardPagesHT.Add(WizardPages.SprayDrift, new SprayDriftPage(focusDataManagers));
            this.wizardPagesHT.Add(WizardPages.Runoff, new RunoffPage());
            this.wizardPagesHT.Add(WizardPages.DAV, new DAVPage(focusDataManagers));
            this.wizardPagesHT.Add(WizardPages.GenerateNewBatchRun, new BatchRunGridPage(focusDataManagers));
            this.wizardPagesHT.Add(WizardPages.ReviewParameterFile, new ReviewParameterFilePage());
            this.wizardPagesHT.Add(WizardPages.CreateStepFourFiles, new CreateStepFourFilesPage(toxswaProcessHandler));
            this.wizardPagesHT.Add(WizardPages.ViewSummary, new ViewSummaryPage());
            this.wizardPagesHT.Add(WizardPages.ViewReport, new ViewReportPage());
            this.wizardPagesHT.Add(WizardPages.Finished, new FinishedPage(focusDataManagers));

            /////// Special pages for Step 4 batch processing
            this.batchRunGridWizardPagesHM.Add(WizardPages.SelectMitigations, new SelectMitigationsPage());
            this.batchRunGridWizardPagesHM.Add(WizardPages.SprayDrift, new SprayDriftPage(focusDataManagers));
            this.batchRunGridWizardPagesHM.Add(WizardPages.Runoff, new RunoffPage());
            this.batchRunGridWizardPagesHM.Add(WizardPages.DAV, new DAVPage(focusDataManagers));
            /////// End primarily Step 4 batch processing

            // Initialize wizard data to the defaults
            this.wizardData.Reset();

            // The start page is not entered here, so its control is filled from data only once a
            // caller maps and enters it.
            this.currentPage = WizardPages.SelectMode;
        }

        public WizardPages CurrentPage => currentPage;

        /// <summary>
        /// Picks the next free numbered sibling directory and creates it. Example: "out\proj" has
        /// no suffix and becomes "out\proj_1", and the first candidate is "out\proj_2"; if that
        /// exists, "out\proj_3" is tried, and so on. Numbering restarts at 2 whatever the input
        /// suffix, so "proj_7" also tries "proj_2" first.
        /// </summary>
        public static string CreateUniqueProjectOutputPath(string outputProjectPath)
        {
            if (outputProjectPath.Equals(string.Empty))
            {
                return string.Empty;
            }

            string newPath;
            // Matches an underscore and digits only at the very end, so the suffix replaced is
            // always the trailing one.
            Regex regex = new Regex("_\\d+$");

            // Check if the path already has a unique appended (e.g. path_1)
            if (!regex.IsMatch(outputProjectPath))
            {
                outputProjectPath += "_1";
            }

            int suffix = 1;

            do
            {
                // The pre-increment makes the first candidate _2, never _1.
                newPath = regex.Replace(outputProjectPath, "_" + ++suffix);
            }
            while (Directory.Exists(newPath));

            // The directory is created now, so a later call sees this number as taken.
            Directory.CreateDirectory(newPath);

            return newPath;
        }

        public void LoadProjectPath(string filepath)
        {
            this.LoadProjectPath(filepath, out WizardData _);
        }

        /// <summary>
        /// Loads into the first project, switches to load mode and jumps to SelectProject without
        /// reading the current page's controls. The current page is still left with Next, so its
        /// validation runs. The out value is the controller's own WizardData instance.
        /// </summary>
        public void LoadProjectPath(string filepath, out WizardData data, bool moveNext = true)
        {
            this.wizardData.ProjectDataList[0].StepFourParameterFilenameToLoad = filepath;

            wizardData.ToolMode = ToolModes.LoadStepFourFile;
            wizardData.ToolModeOrFileChanged = true;

            this.SetPage(WizardPages.SelectProject, updateDataFromUI: false);

            if (moveNext)
            {
                this.MovePage(WizardDirections.Next);
            }

            data = wizardData;
        }

        /// <summary>
        /// wizardPage must be one of the twelve registered values; otherwise the lookup yields null
        /// and the assignment fails.
        /// </summary>
        public void MapControlToWizardPage(WizardPages wizardPage, IWizardPageControl pageControl)
        {
            if (pageControl == null)
            {
                throw new ArgumentNullException("Cannot map a null page control to a wizard page");
            }

            ((WizardPage)this.wizardPagesHT[wizardPage]).PageControl = pageControl;
        }

        public void Next()
        {
            this.MovePage(WizardDirections.Next);
        }

        public void Back()
        {
            this.MovePage(WizardDirections.Back);
        }

        /// <summary>
        /// Jumps straight to a page, bypassing pageOrder and IsPageRequired. The current page is
        /// always left as Next, so its validation runs even when jumping backwards.
        /// </summary>
        public void SetPage(WizardPages page, bool updateDataFromUI = true)
        {
            // A Cancel inside the page's WarnImmediately comes out of Leave as a FOCUSException
            // and reaches the caller, with currentPage unchanged.
            var warnings = GetPage(currentPage).Leave(WizardDirections.Next, this.wizardData, this.warningHandler, updateDataFromUI);
            if (warningHandler != null)
            {
                foreach (var w in warnings)
                {
                    var result = warningHandler.PresentWarning(w, allowCancel: true);

                    switch (result)
                    {
                        case WarningResult.Continue:
                            break;
                        case WarningResult.Cancel:
                            // Cancel aborts the whole switch. Later warnings are not shown and the
                            // destination page is not entered.
                            return;
                    }
                }
            }

            var destinationPage = this.GetPage(page);
            destinationPage.Enter(wizardData);

            this.currentPage = page;
            this.PageChanged?.Invoke(this, new PageChangedEventArgs(this.currentPage, WizardDirections.Next));
        }

        public bool IsBackEnabled()
        {
            return currentPage switch
            {
                WizardPages.SelectMode => false,
                WizardPages.ViewSummary => false,
                WizardPages.Finished => false,
                _ => true,
            };
        }

        /// <summary>
        /// On CreateStepFourFiles the Next button is off, so Next from this page is driven by other
        /// code.
        /// </summary>
        public bool IsNextEnabled()
        {
            return currentPage switch
            {
                WizardPages.CreateStepFourFiles => false,
                _ => true,
            };
        }

        public WizardPage GetPage(WizardPages wizardPage)
        {
            return (WizardPage)this.wizardPagesHT[wizardPage];
        }

        public WizardPages[] GetPages()
        {
            // A copy is returned, so callers cannot reorder the controller's sequence.
            return (WizardPages[])pageOrder.Clone();
        }

        public bool IsPageRequired(WizardPages wizardPage)
        {
            var page = GetPage(wizardPage);
            return page.IsPageRequired(this.wizardData);
        }

        /// <summary>
        /// Applies updateFunction to the shared data and raises BatchRunStepChanged without any
        /// page processing, validation, warnings or Enter.
        /// </summary>
        public void ProcessIncompleteBatchGrid(
            WizardPages batchGridWizardPageUpdated,
            int projectDataIndexUpdated,
            WizardPages nextWizardStep,
            Action<WizardData> updateFunction)
        {
            // Grid processing is only valid while the grid page is current.
            if (currentPage != WizardPages.GenerateNewBatchRun)
            {
                throw new InvalidOperationException("ProcessIncompleteBatchGrid:Invalid state.");
            }

            var page = batchGridWizardPageUpdated == WizardPages.SelectProject ? GetPage(currentPage) : GetBatchRunPage(batchGridWizardPageUpdated);
            updateFunction(this.wizardData);
            this.BatchRunStepChanged?.Invoke(this, new BatchRunStepChangedEventArgs(nextWizardStep, projectDataIndexUpdated));
        }

        /// <summary>
        /// Returns false when the user cancels a warning, true once the next step is entered.
        /// </summary>
        public async Task<bool> ProcessIncompleteBatchGrid(WizardPages batchGridWizardPageUpdated, int projectDataIndexUpdated, WizardPages nextWizardStep)
        {
            if (currentPage != WizardPages.GenerateNewBatchRun)
            {
                throw new InvalidOperationException("ProcessIncompleteBatchGrid:Invalid state.");
            }

            // SelectProject stands for the grid page's own data; the other four values route to
            // the batch-run page instances.
            var page = batchGridWizardPageUpdated == WizardPages.SelectProject ? GetPage(currentPage) : GetBatchRunPage(batchGridWizardPageUpdated);
            // Reading controls and validation run on the calling thread, and post-processing runs
            // on a background thread. Deferred warnings are presented here once that work
            // finishes.
            var warnings = await page.ProcessIncompleteBatchRunState(this.wizardData, projectDataIndexUpdated, warningHandler);
            if (warningHandler != null)
            {
                // Example: if "X" from owner P was accepted earlier, another "X" from P is
                // skipped, but "X" from a different owner is still shown.
                foreach (var w in warnings.Where(x => !gridHandledWarnings.Any(y => y.Message == x.Message && y.Owner == x.Owner)))
                {
                    var result = warningHandler.PresentWarning(w, allowCancel: true);
                    switch (result)
                    {
                        case WarningResult.Continue:
                            break;
                        case WarningResult.Cancel:
                            // On Cancel, no page is entered and BatchRunStepChanged is not raised,
                            // so the grid stays on the current step.
                            return false;
                    }
                    // Only accepted warnings reach this point, so a cancelled warning is shown
                    // again next time.
                    gridHandledWarnings.Add(w);
                }
            }

            if (nextWizardStep != WizardPages.GenerateNewBatchRun)
            {
                // Entering with the index refreshes only that project's part of the control.
                this.GetBatchRunPage(nextWizardStep).Enter(wizardData, projectDataIndexUpdated);
            }
            else
            {
                this.GetPage(WizardPages.GenerateNewBatchRun).Enter(wizardData, projectDataIndexUpdated);
            }
            this.BatchRunStepChanged?.Invoke(this, new BatchRunStepChangedEventArgs(nextWizardStep, projectDataIndexUpdated));
            return true;
        }

        /// <summary>
        /// Runs updateFunction only when processing returned true; exceptions from processing
        /// propagate and skip it.
        /// </summary>
        public async Task ProcessIncompleteBatchGridWithUpdateFunction(
            WizardPages batchGridWizardPageUpdated,
            int projectDataIndexUpdated,
            WizardPages nextWizardStep,
            Action<WizardData> updateFunction)
        {
            // This is for cases where say you make a modification to project 1 and then once it's complete you copy it to a new project 2.

            // The update runs after processing completes, and not when a warning was cancelled.
            if (await ProcessIncompleteBatchGrid(batchGridWizardPageUpdated, projectDataIndexUpdated, nextWizardStep))
            {
                updateFunction(this.wizardData);
            }
        }

        /// <summary>
        /// Only the four batch-run keys are valid; any other key throws KeyNotFoundException.
        /// </summary>
        public WizardPage GetBatchRunPage(WizardPages wizardPage)
        {
            return batchRunGridWizardPagesHM[wizardPage];
        }

        public void MapBatchRunGridControlToWizardPage(WizardPages wizardPage, IWizardPageControl pageControl)
        {
            if (pageControl == null)
            {
                throw new ArgumentNullException("Cannot map a null page control to a wizard page");
            }

            batchRunGridWizardPagesHM[wizardPage].PageControl = pageControl;
        }

        public void AddNewProject()
        {
            // The index returned by WizardData is reused for the data manager, so the two lists
            // stay parallel.
            var newProjectIndex = this.wizardData.AddNewProject();
            FOCUSDataManager.AddNewFocusDataManager(focusDataManagers, newProjectIndex);

            this.GetPage(WizardPages.GenerateNewBatchRun).Enter(wizardData, newProjectIndex);
        }

        public void CopyProject(int projectIndexToCopy)
        {
            // Steps run in this order: copy the data, copy its manager, create a new output
            // directory on disk, then derive the parameter save file from that new path.
            var newProjectIndex = this.wizardData.CopyProject(projectIndexToCopy);
            FOCUSDataManager.CopyFocusDataManager(focusDataManagers, projectIndexToCopy, newProjectIndex);

            /////// Check for unique project copy
            CreateUniqueProjectOutputPath(this.wizardData, projectIndexToCopy, newProjectIndex);

            var newProjectData = this.wizardData.ProjectDataList[newProjectIndex];

            // A copy with no output path gets no new directory and no recalculated save filename
            // here.
            if (!newProjectData.OutputProjectPath.Equals(string.Empty))
            {
                newProjectData.StepFourParameterFilenameToSave = SelectProjectPage.CalculateParamsOutputPath(newProjectData.OutputProjectPath);
            }

            this.GetPage(WizardPages.GenerateNewBatchRun).Enter(wizardData, newProjectIndex);
        }

        public void DeleteProject(int projectIndexToDelete)
        {
            // Shown number is one-based: index 0 appears as "project: 1".
            StepFourWarning warning = new StepFourWarning("Are you sure you want to delete project: " + (projectIndexToDelete + 1), warningOwner: null);
            var result = warningHandler.PresentWarning(warning, allowCancel: true);

            switch (result)
            {
                case WarningResult.Continue:

                    this.wizardData.DeleteProject(projectIndexToDelete);
                    FOCUSDataManager.DeleteFocusDataManager(this.focusDataManagers, projectIndexToDelete);

                    break;

                case WarningResult.Cancel:
                    break;
            }

            // Just always Enter no matter what because even if you don't delete we don't want to save any modifications you made in the UI.
            this.GetPage(WizardPages.GenerateNewBatchRun).Enter(wizardData);
        }

        /// <summary>
        /// Reads the source project's path and writes the new unique one only to the copy; the
        /// source keeps its path.
        /// </summary>
        private static void CreateUniqueProjectOutputPath(WizardData wizardData, int projectIndexToCopy, int newProjectIndex)
        {
            var newOutputPath = wizardData.ProjectDataList[projectIndexToCopy].OutputProjectPath;
            if (newOutputPath.Equals(string.Empty))
            {
                return;
            }

            var uniqueOutputPath = CreateUniqueProjectOutputPath(newOutputPath);
            wizardData.ProjectDataList[newProjectIndex].OutputProjectPath = uniqueOutputPath;
        }

        private void MovePage(WizardDirections direction)
        {
            // Unlike SetPage, the real direction is passed, so going Back still reads controls and
            // post-processes but skips Validate.
            var warnings = GetPage(currentPage).Leave(direction, this.wizardData, this.warningHandler);
            if (warningHandler != null)
            {
                foreach (var w in warnings)
                {
                    var result = warningHandler.PresentWarning(w, allowCancel: true);

                    switch (result)
                    {
                        case WarningResult.Continue:
                            break;

                        case WarningResult.Cancel:
                            return;
                    }
                }
            }

            var newPage = GetNewPage(currentPage, direction);
            var destinationPage = GetPage(newPage);
            destinationPage.Enter(wizardData);

            this.currentPage = newPage;
            this.PageChanged?.Invoke(this, new PageChangedEventArgs(this.currentPage, direction));
        }

        /// <summary>
        /// Next from Finished wraps to SelectMode; Back from SelectMode stays at index 0. Pages not
        /// required are skipped by recursing from the skipped page in the same direction, e.g. Next
        /// from SelectMitigations with Runoff not required lands on SprayDrift.
        /// </summary>
        private WizardPages GetNewPage(WizardPages startPage, WizardDirections direction)
        {
            int pageIndex = Array.IndexOf(pageOrder, startPage);
            if (pageIndex < 0)
            {
                throw new InvalidOperationException("Current page not found in list of pages");
            }

            switch (direction)
            {
                case WizardDirections.Next:

                    pageIndex++;
                    if (pageIndex >= pageOrder.Length)
                    {
                        pageIndex = 0;
                    }

                    break;

                case WizardDirections.Back:

                    if (pageIndex > 0)
                    {
                        pageIndex--;
                    }

                    break;

                default:
                    throw new InvalidOperationException("Unknown wizard direction");
            }

            var possiblePage = pageOrder[pageIndex];
            // Each candidate's requirement is judged on the current wizardData, which Leave has
            // already updated.
            if (GetPage(possiblePage).IsPageRequired(this.wizardData))
            {
                return possiblePage;
            }

            return GetNewPage(possiblePage, direction);
        }
    }
}
