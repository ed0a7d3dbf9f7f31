/*
 * Builds the main wizard window and connects it to a WizardController, which decides page order
 * and holds project state; the form only shows the page control the controller names and keeps the
 * Next and Back buttons in step with it. OnLoad registers every page control, single-project and
 * batch-grid versions, before picking a start-up path from the command-line mode: normal
 * interactive use, open a project, execute a project, or run TOXSWA headless. Controller and grid
 * events can arrive on worker threads, so each handler re-enters itself on the UI thread through
 * Invoke before touching controls. A track bar sets how many TOXSWA processes may run at once and
 * is locked while any are running.
 */
using Swan.ProcessingEngine.Parameters;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.Lookups;
using SWAN.Infrastructure.ProcessManagement;
using SWAN.Mitigations.DAV.DAVUI;
using SWAN.Mitigations.RunOff.RunOffUI;
using SWAN.Mitigations.SprayDrift.SprayDriftUI;
using SWAN.FOCUSData.DataHandlers;
using SWAN.UI.Wizard;
using System.ComponentModel;
using System.Diagnostics;
using Swan.ProcessingEngine;
using SWAN.ProcessingEngine;

namespace SWAN.UI.GUITool;

public partial class MainForm : Form
{
    /// <summary>
    /// Logo height in pixels; SetFixedTopRowHeight adds a DPI-scaled margin to it to size the top
    /// layout row.
    /// </summary>
    private const int TopBarContentHeight = 81;
    private const int TopBarContentWidth = 160;

    /// <summary>
    /// One list handed to the controller and to the mitigation and report pages, so they all work
    /// on the same data managers. It starts empty and is filled elsewhere.
    /// </summary>
    private readonly List<IFOCUSDataManager> focusDataManager = [];
    /// <summary>
    /// One popup reused for every batch-grid step; UIThreadBatchRunStepChanged loads a step page
    /// into it before each modal show.
    /// </summary>
    private readonly BatchRunPopupStep batchRunPopupStepControl = new();
    private readonly IStepFourWarningHandler warningHandler;
    private readonly TOXSWAProcessHandler toxswaProcessHandler;
    private readonly Options options;
    /// <summary>
    /// Assigned in OnLoad, not the constructor, so it is null until the form loads; handlers that
    /// use it rely on that order.
    /// </summary>
    private WizardController wizardController;
    /// <summary>
    /// Assigned in SetupBatchWizardControls; the batch pending helpers and the delete handler use
    /// it.
    /// </summary>
    private WizardPageBatchRunGrid wizardPageBatchRunGrid;

    public MainForm(Options opts)
    {
        // Runs first so the designer controls exist before handlers refer to them.
        InitializeComponent();
        // The form is passed as owner so warnings open over this window; TOXSWA mode later swaps
        // in a handler with no owner.
        this.warningHandler = new WarningHandler(this);
        this.toxswaProcessHandler = new(this.warningHandler);
        // Enables or disables the parallelism track bar whenever the handler starts or stops
        // processes.
        this.toxswaProcessHandler.ProcessStartedOrStopped += this.UpdateDegreeOfParallelismControlEnabled;
        this.options = opts;
    }

    /// <summary>
    /// Carries the track-bar position as a DegreeOfParallelism value.
    /// </summary>
    private delegate void DegreeOfParallelismUpdated(DegreeOfParallelism degreeOfParallelism);

    /// <summary>
    /// Its only subscriber is the CreateStepFourFiles page, added in SetupSingleProjectControls
    /// before OnLoad first raises it.
    /// </summary>
    private event DegreeOfParallelismUpdated DegreeOfParallelismUpdatedEventHandler;

    /// <summary>
    /// Startup order matters: sizes are fixed and pages are registered before any mode loads a
    /// project, because loading can change pages. The method is async void, so an exception after
    /// the await in TOXSWA mode does not reach the catch below on the caller's side; the catch
    /// handles only what is thrown inside the try.
    /// </summary>
    protected override async void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        this.SetFixedTopRowHeight();

        // Setting version number in window title
        this.Text = $"{ApplicationWideConstants.ApplicationNameShort} {ApplicationWideConstants.ApplicationVersionShort}";

        // The controller shares this form's data-manager list, warning handler and process
        // handler, so its warnings and runs use the same objects.
        this.wizardController = new WizardController(this.focusDataManager, this.warningHandler, this.toxswaProcessHandler);

        // Setup single project controls
        this.SetupSingleProjectControls();

        // Setup batch wizard controls
        this.SetupBatchWizardControls();

        // The navigator is positioned by hand and given its intended height; its width is the
        // navigation panel width less 15 pixels of margin.
        this.pageNavigator.SetWizardController(this.wizardController);
        this.pageNavigator.Left = 8;
        this.pageNavigator.Top = 0;
        this.pageNavigator.Size = new Size(this.navigationPanel.Width - 15, this.pageNavigator.IntendedHeight);

        try
        {
            // Any mode not listed here skips the switch and reaches the normal interactive startup
            // below.
            switch (this.options.Mode)
            {
                // Open only loads the project, then startup continues as normal with the splash
                // screen.
                case OperationMode.Open:
                    this.wizardController.LoadProjectPath(this.options.ProjectFile);
                    break;
                case OperationMode.Execute:
                    this.wizardController.LoadProjectPath(this.options.ProjectFile);
                    // Leaving the Review page saves the loaded settings as the output folder's
                    // parameter file, which the run reads, as in "Load Step 4 parameter file".
                    this.wizardController.SetPage(WizardPages.ReviewParameterFile);
                    // The page is fetched from the controller's current page rather than by name,
                    // so it is whichever page SetPage left current.
                    this.wizardController.SetPage(WizardPages.CreateStepFourFiles);
                    WizardPage wizard = this.wizardController.GetPage(this.wizardController.CurrentPage);
                    WizardPageCreateStepFourFiles? wizardPageCreateStepFourFiles = wizard.PageControl as WizardPageCreateStepFourFiles;
                    // The cast fails when the current page's control is not the Step 4 creation
                    // page; the error dialog is then shown on the UI thread.
                    if (wizardPageCreateStepFourFiles is null)
                    {
                        void showErrorMessageAction() => TaskDialog.ShowDialog(
                            this,
                            new TaskDialogPage
                            {
                                Text = "Unable to execute project file. Try running SWAN manually.",
                                Caption = ApplicationWideConstants.ApplicationName,
                                Buttons = { TaskDialogButton.OK },
                                Icon = TaskDialogIcon.Error,
                                SizeToContent = true
                            },
                            TaskDialogStartupLocation.CenterOwner);

                        if (this.InvokeRequired)
                        {
                            this.Invoke(showErrorMessageAction);
                        }
                        else
                        {
                            showErrorMessageAction();
                        }

                        Application.Exit();
                    }

                    // StartRun begins the run from the Step 4 page with the loaded settings.
                    wizardPageCreateStepFourFiles!.StartRun();
                    break;
                // Headless mode: the window is hidden as soon as it is first shown, and all
                // warnings go to a handler with no owner window.
                case OperationMode.TOXSWA:
                    this.Shown += (s, args) =>
                    {
                        this.Hide();
                    };
                    this.toxswaProcessHandler.WarningHandler = new WarningHandler(null);
                    this.wizardController.LoadProjectPath(
                        this.options.ProjectFile,
                        out WizardData wizardData,
                        false);
                    // Only the first project is flagged to run TOXSWA; an empty project list
                    // throws here and is reported by the catch below.
                    wizardData.ProjectDataList[0].AutoRunTOXSWA = true;
                    var processHandler = ProcessingService.CreateToxswaProcesses(wizardData.ProjectDataList);
                    // Headless runs ignore the track bar and use one process per logical
                    // processor.
                    this.toxswaProcessHandler.UserSelectedNumberOfProcesses = Environment.ProcessorCount;
                    await this.toxswaProcessHandler.StartProcesses(processHandler);
                    // The window exits after all processes finish; return skips the splash screen
                    // and the parallelism setup.
                    Application.Exit();
                    return;
            }
        }
        catch (Exception ex)
        {
            // Runs when any mode fails during load. The inner exception's message is preferred
            // when it is a FOCUSException, because it is meant for the user; otherwise the outer
            // message is shown.
            void showErrorMessageAction()
            {
                var message = ex.Message;
                if (ex.InnerException is FOCUSException)
                {
                    message = ex.InnerException.Message;
                }

                var taskDialogPage = new TaskDialogPage
                {
                    Text = "Unable to execute project file. \r\n" +
                    $"Reason: {message}",
                    Caption = ApplicationWideConstants.ApplicationName,
                    Buttons = { TaskDialogButton.OK },
                    Icon = TaskDialogIcon.Error,
                    SizeToContent = true
                };
                TaskDialog.ShowDialog(this, taskDialogPage, TaskDialogStartupLocation.CenterOwner);
            }

            if (this.InvokeRequired)
            {
                this.Invoke(showErrorMessageAction);
            }
            else
            {
                showErrorMessageAction();
            }

            // The application exits after the error, whatever the mode, and return skips the
            // splash screen.
            Application.Exit();
            return;
        }

        // Applies the track bar's starting value, 2 of 2 in the designer, so the process count
        // starts at the processor count and the Step 4 page receives its first degree of
        // parallelism.
        this.UpdateDegreeOfParallelism();
        SplashScreen splashScreen = new();
        splashScreen.ShowDialog(this);
        // Brings the main window back to the front once the modal splash screen closes.
        this.Activate();
    }

    private void SetupBatchWizardControls()
    {
        // The grid is a normal wizard page shown in the display panel, unlike the batch step pages
        // below, which only appear inside the popup.
        this.wizardPageBatchRunGrid = new WizardPageBatchRunGrid();

        this.RenderAndMapControl(
            wizardPage: WizardPages.GenerateNewBatchRun,
            wizardPageControl: this.wizardPageBatchRunGrid);

        this.wizardPageBatchRunGrid.BatchRunProjectAdded += this.BatchRunGridBatchProjectAdded;
        this.wizardPageBatchRunGrid.BatchRunProjectDeleted += this.BatchRunGridBatchProjectDeleted;

        this.wizardPageBatchRunGrid.BatchRunProjectUpdated += this.BatchRunGridBatchRunProjectUpdated;
        // Edits made from the grid itself and from its edit dialog take the same update path.
        this.wizardPageBatchRunGrid.EditBatchRunProjectDialog.ProjectUpdated += this.BatchRunGridBatchRunProjectUpdated;

        // Setup the wizard controller to set the popup dialog.
        this.wizardController.BatchRunStepChanged += this.WizardController_BatchRunStepChanged;

        // The popup reports a finished step here so the controller can process it.
        this.batchRunPopupStepControl.BatchRunPopupStepUpdated += this.BatchRunPopupStep_StepUpdated;

        // Setup wizard pages on batch wizard
        this.RenderAndMapBatchRunGridControl(
            wizardPage: WizardPages.SelectMitigations,
            wizardPageControl: new WizardPageSelectMitigations(this.focusDataManager));

        this.RenderAndMapBatchRunGridControl(
            wizardPage: WizardPages.SprayDrift,
            wizardPageControl: new WizardPageSprayDrift(this.focusDataManager));

        this.RenderAndMapBatchRunGridControl(
            wizardPage: WizardPages.Runoff,
            wizardPageControl: new WizardPageRunOff());

        this.RenderAndMapBatchRunGridControl(
            wizardPage: WizardPages.DAV,
            wizardPageControl: new WizardPageDAV());

        // Calling the handler directly shows the SelectMode page and sets the button states at
        // once, without waiting for the controller to raise PageChanged.
        this.wizardController.PageChanged += this.WizardController_PageChanged;
        this.WizardController_PageChanged(
            this,
            new WizardController.PageChangedEventArgs(WizardPages.SelectMode, WizardDirections.Next));
    }

    /// <summary>
    /// Registers one control per single-project page with the controller; pages are shown later
    /// only through UIThreadPageChanged.
    /// </summary>
    private void SetupSingleProjectControls()
    {
        this.RenderAndMapControl(
            wizardPage: WizardPages.SelectMode,
            wizardPageControl: new WizardPageSelectMode());

        this.RenderAndMapControl(
            wizardPage: WizardPages.SelectProject,
            wizardPageControl: new WizardPageSelectProject());

        this.RenderAndMapControl(
            wizardPage: WizardPages.SelectMitigations,
            wizardPageControl: new WizardPageSelectMitigations(this.focusDataManager));

        this.RenderAndMapControl(
            wizardPage: WizardPages.SprayDrift,
            wizardPageControl: new WizardPageSprayDrift(this.focusDataManager));

        this.RenderAndMapControl(
            wizardPage: WizardPages.Runoff,
            wizardPageControl: new WizardPageRunOff());

        this.RenderAndMapControl(
            wizardPage: WizardPages.DAV,
            wizardPageControl: new WizardPageDAV());

        this.RenderAndMapControl(
            wizardPage: WizardPages.ReviewParameterFile,
            wizardPageControl: new WizardPageReviewParameterFile());

        // This page receives the Next and Back buttons themselves, not copies of their state.
        WizardPageCreateStepFourFiles wizardPageCreateStepFourFiles = new(this.cmdNext, this.cmdBack);
        this.DegreeOfParallelismUpdatedEventHandler += wizardPageCreateStepFourFiles.OnDegreeOfParallelismChanged;
        this.RenderAndMapControl(
            wizardPage: WizardPages.CreateStepFourFiles,
            wizardPageControl: wizardPageCreateStepFourFiles);

        this.RenderAndMapControl(
            wizardPage: WizardPages.ViewSummary,
            wizardPageControl: new WizardPageViewModSummary());

        this.RenderAndMapControl(
            wizardPage: WizardPages.ViewReport,
            wizardPageControl: new WizardPageViewReport(this.focusDataManager));

        // Setup finish controls last to ensure the display panel is populated first.
        this.RenderAndMapControl(
            wizardPage: WizardPages.Finished,
            wizardPageControl: new WizardPageFinished());
    }

    /// <summary>
    /// Page changes can come from Next running on a worker thread, so the change is re-run on the
    /// UI thread before controls are touched.
    /// </summary>
    private void WizardController_PageChanged(
        object? sender,
        WizardController.PageChangedEventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.Invoke(new WizardController.PageChangedEventHandler(this.UIThreadPageChanged), sender, e);
            return;
        }

        this.UIThreadPageChanged(sender, e);
    }

    private void UIThreadPageChanged(
        object? sender,
        WizardController.PageChangedEventArgs e)
    {
        // Layout is suspended while the old page is removed and the new one is added and sized, so
        // the panel is laid out once.
        this.SuspendLayout();
        this.displayPanel.Controls.Clear();

        // The page control is cast to Control; if it is not one, the result is null and the else
        // branch throws.
        Control newControl = (this.wizardController.GetPage(e.NewPage).PageControl as Control)!;

        if (newControl is not null)
        {
            this.displayPanel.Controls.Add(newControl);
            newControl.Left = 0;
            newControl.Top = 0;
            // Fills the display panel with the page; SetWizardPageSize sizes control index 0,
            // which is this page after the clear.
            this.SetWizardPageSize();
        }
        else
        {
            throw new InvalidOperationException("Failed to load wizard page successfully.");
        }

        // Button states come from the controller every time, not from their previous values.
        this.cmdBack.Enabled = this.wizardController.IsBackEnabled();
        this.cmdNext.Enabled = this.wizardController.IsNextEnabled();
        this.ResumeLayout();
    }

    private void WizardController_BatchRunStepChanged(
        object? sender,
        WizardController.BatchRunStepChangedEventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.Invoke(new WizardController.BatchRunStepChangedEventHandler(this.UIThreadBatchRunStepChanged), sender, e);
            return;
        }

        this.UIThreadBatchRunStepChanged(sender, e);
    }

    private void UIThreadBatchRunStepChanged(
        object? sender,
        WizardController.BatchRunStepChangedEventArgs e)
    {
        // Any step other than the grid itself is shown in the modal popup; the grid value means
        // the step sequence is over.
        if (e.NextWizardStep != WizardPages.GenerateNewBatchRun)
        {
            WizardPage wizard = this.wizardController.GetBatchRunPage(e.NextWizardStep);

            Control? content = wizard.PageControl as Control;
            string title = wizard.Title;

            // The project index goes with the control so the popup can report which grid row it
            // edited.
            this.batchRunPopupStepControl.SetControl(content, title, e.NextWizardStep, e.ProjectDataIndexUpdated);
            // ShowDialog blocks here until the popup's DialogResult is set, for example by the
            // else branch when the sequence returns to the grid.
            this.batchRunPopupStepControl.ShowDialog(this);
        }
        else
        {
            // Setting the result ends the popup's modal loop as Hide does on Windows; Mono's Hide
            // leaves the edit dialog beneath it disabled.
            this.batchRunPopupStepControl.DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// Marshals grid update events to the UI thread, where the grid is disabled while the
    /// controller processes the update.
    /// </summary>
    private async Task BatchRunGridBatchRunProjectUpdated(object? sender, WizardPageBatchRunGrid.BatchRunProjectUpdatedEventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.Invoke(new WizardPageBatchRunGrid.BatchRunProjectUpdatedEventHandler(
                async (s, args) => await this.UIThreadBatchRunStepUpdated(s, args)),
                sender,
                e);

            return;
        }

        await this.UIThreadBatchRunStepUpdated(sender, e);
    }

    private async Task UIThreadBatchRunStepUpdated(
        object? sender,
        WizardPageBatchRunGrid.BatchRunProjectUpdatedEventArgs batchRunProjectUpdatedEventArgs)
    {
        // The grid and the Next and Back buttons are disabled for the whole update, and every exit
        // path re-enables them.
        this.SetBatchGridWizardPending();

        try
        {
            // Three paths: with an update function and a page to show, with an update function
            // only, and without one. Only the first and last calls are awaited.
            if (batchRunProjectUpdatedEventArgs.HasWizardUpdateFunPtr)
            {
                if (batchRunProjectUpdatedEventArgs.PageShouldBeDisplayedWhenUpdateFunctionProvided)
                {
                    await this.wizardController.ProcessIncompleteBatchGridWithUpdateFunction(
                        batchGridWizardPageUpdated: batchRunProjectUpdatedEventArgs.BatchRunGridWizardStep,
                        projectDataIndexUpdated: batchRunProjectUpdatedEventArgs.ProjectDataIndex,
                        nextWizardStep: batchRunProjectUpdatedEventArgs.NextWizardStep,
                        updateFunction: batchRunProjectUpdatedEventArgs.UpdateData);
                }
                else
                {
                    this.wizardController.ProcessIncompleteBatchGrid(
                        batchGridWizardPageUpdated: batchRunProjectUpdatedEventArgs.BatchRunGridWizardStep,
                        projectDataIndexUpdated: batchRunProjectUpdatedEventArgs.ProjectDataIndex,
                        nextWizardStep: batchRunProjectUpdatedEventArgs.NextWizardStep,
                        updateFunction: batchRunProjectUpdatedEventArgs.UpdateData);
                }
            }
            else
            {
                await this.wizardController.ProcessIncompleteBatchGrid(
                    batchGridWizardPageUpdated: batchRunProjectUpdatedEventArgs.BatchRunGridWizardStep,
                    projectDataIndexUpdated: batchRunProjectUpdatedEventArgs.ProjectDataIndex,
                    nextWizardStep: batchRunProjectUpdatedEventArgs.NextWizardStep);
            }

            this.ClearBatchGridWizardPending();
        }
        catch (FOCUSException ex)
        {
            this.ClearBatchGridWizardPending();
            // FOCUSException messages are meant for the user and are shown as warnings; any other
            // exception is rethrown after the grid is re-enabled.
            UIHelper.ShowWarningMessage(this, ex.UserPresentableMessage);
        }
        catch
        {
            this.ClearBatchGridWizardPending();
            throw;
        }
    }

    private async Task BatchRunPopupStep_StepUpdated(
        object? sender,
        BatchRunPopupStep.BatchRunPopupStepUpdatedEventHandlerArgs e)
    {
        if (this.InvokeRequired)
        {
            // Invoke returns the Task produced by the UI-thread handler, so it is cast and awaited
            // to finish only when that handler does.
            await (Task)this.Invoke(
                new BatchRunPopupStep.BatchRunPopupStepUpdatedEventHandler(this.UIThreadBatchRunPopupStepUpdated),
                sender,
                e);
            return;
        }

        await this.UIThreadBatchRunPopupStepUpdated(sender, e);
    }

    private async Task UIThreadBatchRunPopupStepUpdated(
        object? sender,
        BatchRunPopupStep.BatchRunPopupStepUpdatedEventHandlerArgs e)
    {
        // Only the popup is disabled here; Next and Back are left as they are.
        this.SetBatchPopupStepPending();

        try
        {
            // Process next
            await this.wizardController.ProcessIncompleteBatchGrid(
                e.BatchRunWizardStepUpdated,
                e.ProjectDataIndexUpdated,
                WizardPages.GenerateNewBatchRun);

            this.ClearBatchPopupStepPending();
        }
        catch (FOCUSException ex)
        {
            this.ClearBatchPopupStepPending();
            // Popup errors go through the warning handler instead of a plain message box, as Step
            // 4 warnings do.
            this.ShowStepFourWarning(ex);
        }
        catch
        {
            this.ClearBatchPopupStepPending();
            throw;
        }
    }

    /// <summary>
    /// Lets a FOCUSException be passed through Invoke when the warning is raised off the UI thread.
    /// </summary>
    public delegate void ShowStepFourWarningDelegate(FOCUSException ex);

    private void ShowStepFourWarning(FOCUSException ex)
    {
        if (this.InvokeRequired)
        {
            this.Invoke(new ShowStepFourWarningDelegate(this.UIThreadShowStepFourWarning), ex);
            return;
        }

        this.UIThreadShowStepFourWarning(ex);
    }

    private void UIThreadShowStepFourWarning(FOCUSException ex)
        => this.warningHandler.PresentWarning(new StepFourWarning(ex.UserPresentableMessage, null), false);

    /// <summary>
    /// Marshals the grid's add-row event to the UI thread.
    /// </summary>
    private void BatchRunGridBatchProjectAdded(object? sender, WizardPageBatchRunGrid.BatchRunProjectAddedEventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.Invoke(
                new WizardPageBatchRunGrid.BatchRunProjectAddedEventHandler(this.UIThreadBatchRunGridRowAdded),
                sender,
                e);
            return;
        }

        this.UIThreadBatchRunGridRowAdded(sender, e);
    }

    private void UIThreadBatchRunGridRowAdded(
        object? sender,
        WizardPageBatchRunGrid.BatchRunProjectAddedEventArgs e)
    {
        this.SetBatchGridWizardPending();

        try
        {
            // A row index to copy means the new project duplicates that row's project; no index
            // means a blank project is added.
            if (e.ProjectIndexToCopy != null)
            {
                this.wizardController.CopyProject(e.ProjectIndexToCopy.Value);
            }
            else
            {
                this.wizardController.AddNewProject();
            }

            this.ClearBatchGridWizardPending();
        }
        catch (FOCUSException ex)
        {
            this.ClearBatchGridWizardPending();
            UIHelper.ShowWarningMessage(this, ex.UserPresentableMessage);
        }
        catch
        {
            this.ClearBatchGridWizardPending();
            throw;
        }
    }

    private void BatchRunGridBatchProjectDeleted(object? sender, WizardPageBatchRunGrid.BatchRunProjectDeletedEventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.Invoke(
                new WizardPageBatchRunGrid.BatchRunProjectDeletedEventHandler(this.UIThreadBatchRunProjectDeleted),
                sender,
                e);
            return;
        }

        this.UIThreadBatchRunProjectDeleted(sender, e);
    }

    /// <summary>
    /// Deletes a project through the controller, then puts the saved source and output paths back
    /// into the rebuilt grid.
    /// </summary>
    private void UIThreadBatchRunProjectDeleted(
        object? sender,
        WizardPageBatchRunGrid.BatchRunProjectDeletedEventArgs e)
    {
        this.SetBatchGridWizardPending();

        // Store current grid data so it can be restored after the controller causes a reset of grid.
        List<(string SourceProject, string OutputProject)> pathColumnData = this.wizardPageBatchRunGrid.GetPathColumnsFromGrid();

        try
        {
            this.wizardController.DeleteProject(e.ProjectIndexToDelete);
            // The saved rows are indexed like the projects, so the same index is removed to keep
            // rows aligned with the remaining projects. If the delete throws, the list is restored
            // unchanged, as it is when the user declines the delete and the grid keeps its rows.
            if (this.wizardPageBatchRunGrid.GetPathColumnsFromGrid().Count < pathColumnData.Count)
            {
                pathColumnData.RemoveAt(e.ProjectIndexToDelete);
            }

            this.ClearBatchGridWizardPending();
        }
        catch (FOCUSException ex)
        {
            this.ClearBatchGridWizardPending();
            UIHelper.ShowWarningMessage(this, ex.UserPresentableMessage);
        }
        catch
        {
            this.ClearBatchGridWizardPending();
            throw;
        }

        // Restore grid data so paths are populated for existing rows if possible.
        this.wizardPageBatchRunGrid.RestorePathColumnsToGrid(pathColumnData);
    }

    /// <summary>
    /// Next runs on a thread-pool thread so the window stays responsive; as a result, controller
    /// events raised during it arrive off the UI thread.
    /// </summary>
    private async void CmdNext_Click(object sender, EventArgs e)
    {
        this.SetPending();

        try
        {
            await Task.Run(this.wizardController.Next);
            this.ClearPending();
        }
        catch (FOCUSException ex)
        {
            this.ClearPending();
            // Unlike Back, every exception from Next is shown as a warning instead of being
            // rethrown, since this async void handler has no caller to catch it.
            UIHelper.ShowWarningMessage(this, ex.UserPresentableMessage);
        }
        catch (Exception ex)
        {
            this.ClearPending();
            UIHelper.ShowWarningMessage(this, ex.Message);
        }
    }

    /// <summary>
    /// Back runs synchronously on the UI thread; only FOCUSException is shown, and other exceptions
    /// are rethrown after the buttons are restored.
    /// </summary>
    private void CmdBack_Click(object sender, EventArgs e)
    {
        this.SetPending();

        try
        {
            this.wizardController.Back();
            this.ClearPending();
        }
        catch (FOCUSException ex)
        {
            this.ClearPending();
            UIHelper.ShowWarningMessage(this, ex.UserPresentableMessage);
        }
        catch
        {
            this.ClearPending();
            throw;
        }
    }

    /// <summary>
    /// The cursor is set before marshalling, so it changes even when called off the UI thread.
    /// </summary>
    private void SetPending()
    {
        Cursor.Current = Cursors.WaitCursor;

        if (this.InvokeRequired)
        {
            this.Invoke(new VoidDelegate(this.UIThreadSetPending));
            return;
        }

        this.UIThreadSetPending();
    }

    /// <summary>
    /// Parameterless delegate used to pass the pending helpers to Invoke.
    /// </summary>
    private delegate void VoidDelegate();

    private void ClearPending()
    {
        if (this.InvokeRequired)
        {
            this.Invoke(new VoidDelegate(this.UIThreadClearPending));
            return;
        }

        this.UIThreadClearPending();
    }

    /// <summary>
    /// Grid variant: the same as SetPending, plus the whole batch grid is disabled so no second
    /// edit starts mid-update.
    /// </summary>
    private void SetBatchGridWizardPending()
    {
        Cursor.Current = Cursors.WaitCursor;

        if (this.InvokeRequired)
        {
            this.Invoke(new VoidDelegate(this.UIThreadSetBatchGridWizardPending));
            return;
        }

        this.UIThreadSetBatchGridWizardPending();
    }

    private void UIThreadSetBatchGridWizardPending()
    {
        this.UIThreadSetPending();
        this.wizardPageBatchRunGrid.Enabled = false;
    }

    private void ClearBatchGridWizardPending()
    {
        if (this.InvokeRequired)
        {
            this.Invoke(new VoidDelegate(this.UIThreadClearBatchGridWizardPending));
            return;
        }

        this.UIThreadClearBatchGridWizardPending();
    }

    private void UIThreadClearBatchGridWizardPending()
    {
        this.UIThreadClearPending();
        this.wizardPageBatchRunGrid.Enabled = true;
    }

    /// <summary>
    /// Popup variant: only the popup is disabled; the main Next and Back buttons are not changed.
    /// </summary>
    private void SetBatchPopupStepPending()
    {
        Cursor.Current = Cursors.WaitCursor;

        if (this.InvokeRequired)
        {
            this.Invoke(new VoidDelegate(this.UIThreadSetBatchPopupStepPending));
            return;
        }

        this.UIThreadSetBatchPopupStepPending();
    }

    private void UIThreadSetBatchPopupStepPending()
    {
        this.batchRunPopupStepControl.Enabled = false;
    }

    private void ClearBatchPopupStepPending()
    {
        // Unlike ClearBatchGridWizardPending, this resets the cursor itself, since the popup
        // helpers do not call UIThreadClearPending.
        Cursor.Current = Cursors.Default;

        if (this.InvokeRequired)
        {
            this.Invoke(new VoidDelegate(this.UIThreadClearBatchPopupStepPending));
            return;
        }

        this.UIThreadClearBatchPopupStepPending();
    }

    private void UIThreadClearBatchPopupStepPending()
    {
        this.batchRunPopupStepControl.Enabled = true;
    }

    private void UIThreadSetPending()
    {
        this.cmdNext.Enabled = false;
        this.cmdBack.Enabled = false;
        Cursor.Current = Cursors.WaitCursor;
    }

    /// <summary>
    /// Re-enables the buttons from the controller's current page, so a page that forbids Back stays
    /// disabled after the work ends.
    /// </summary>
    private void UIThreadClearPending()
    {
        this.cmdNext.Enabled = this.wizardController.IsNextEnabled();
        this.cmdBack.Enabled = this.wizardController.IsBackEnabled();
        Cursor.Current = Cursors.Default;
    }

    /// <summary>
    /// The control is added to the display panel and then cleared out, so the panel is empty after
    /// each call; the mapping lets the controller return this control when the page is shown.
    /// </summary>
    private void RenderAndMapControl(WizardPages wizardPage, IWizardPageControl wizardPageControl)
    {
        this.displayPanel.Controls.Add(wizardPageControl as Control);
        this.displayPanel.Controls.Clear();
        this.wizardController.MapControlToWizardPage(wizardPage, wizardPageControl);
    }

    /// <summary>
    /// Same as RenderAndMapControl, but registers the control as a batch-grid page that the popup
    /// reads.
    /// </summary>
    private void RenderAndMapBatchRunGridControl(WizardPages wizardPage, IWizardPageControl wizardPageControl)
    {
        this.displayPanel.Controls.Add(wizardPageControl as Control);
        this.displayPanel.Controls.Clear();
        this.wizardController.MapBatchRunGridControlToWizardPage(wizardPage, wizardPageControl);
    }

    /// <summary>
    /// Opens a separate splash screen that stays until the user closes it, is not kept on top, and
    /// is disposed when the dialog returns.
    /// </summary>
    private void CmdAbout_Click(object sender, EventArgs e)
    {
        using SplashScreen sp = new()
        {
            AutoClose = false,
            TopMost = false,
        };
        sp.ShowDialog();
    }

    private void CmdExit_Click(object sender, EventArgs e) => this.Close();

    private void MainForm_Closing(object sender, CancelEventArgs e)
    {
        // Read once so the condition and the message agree, even if a process stops while the
        // dialog is open.
        bool processesAreRunning = this.toxswaProcessHandler.AnyProcessesRunning;
        // The && binds tighter than ||. Confirmation is asked when the user is mid-wizard, meaning
        // neither SelectMode nor Finished, or whenever TOXSWA processes are running, even on those
        // two pages. In TOXSWA mode only the program closes its hidden window (Mono's
        // Application.Exit raises Closing too), so nothing is asked.
        if (this.options.Mode != OperationMode.TOXSWA && (
            this.wizardController.CurrentPage != WizardPages.SelectMode &&
            this.wizardController.CurrentPage != WizardPages.Finished ||
            processesAreRunning))
        {
            var message = "Close " + ApplicationWideConstants.ApplicationName + "?";
            if (processesAreRunning)
            {
                message += Environment.NewLine + Environment.NewLine + "All running and queued TOXSWA jobs will be stopped.";
            }

            if (UIHelper.ShowWarningMessage(this, message, [TaskDialogButton.OK, TaskDialogButton.Cancel]) == TaskDialogButton.Cancel)
            {
                e.Cancel = true;
            }
        }

        // Cancel is false here when the user pressed OK or no question was asked, so running
        // processes are stopped in TOXSWA mode too.
        if (!e.Cancel)
        {
            // Try and cancel any processes if the user wants to end the application.
            this.toxswaProcessHandler.CancelProcesses();
        }
    }

    /// <summary>
    /// The Help button uses the same path as F1; the point is unused by the handler.
    /// </summary>
    private void CmdHelp_Click(object sender, EventArgs e) =>
        this.MainForm_HelpRequested(sender, new HelpEventArgs(new Point(0, 0)));

    private void MainForm_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
        // Picks a help page from the controller's current page; Finished and any unlisted page
        // fall back to the contents page.
        string page = this.wizardController.CurrentPage switch
        {
            WizardPages.SelectMode => "SelectMode.html",
            WizardPages.SelectProject => "SelectProjectModeGenerateNew.html",
            WizardPages.SelectMitigations => "SelectMitigations.html",
            WizardPages.Runoff => "Runoff.html",
            WizardPages.SprayDrift => "SprayDrift.html",
            WizardPages.DAV => "DAV.html",
            WizardPages.ReviewParameterFile => "ReviewParameterFile.html",
            WizardPages.CreateStepFourFiles => "CreateStepFourFilesSingle.html",
            WizardPages.ViewSummary => "ViewSummary.html",
            WizardPages.ViewReport => "SelectProjectModeReport.html",
            WizardPages.GenerateNewBatchRun => "CreateStepFourFilesBatch.html",
            _ => "Contents.html"
        };
        // GetDirectoryName on a base directory that ends in a separator returns that directory
        // itself, so for example C:\App\ gives C:\App\UserGuide\SelectMode.html.
        string helpPath = Path.GetDirectoryName(AppContext.BaseDirectory) + "\\UserGuide\\" + page;

        if (File.Exists(helpPath))
        {
            using Process p = new()
            {
                StartInfo = new ProcessStartInfo(helpPath)
                {
                    UseShellExecute = true,
                }
            };
            // Shell execute opens the HTML page with whatever program the system has set for it.
            p.Start();
        }
        else
        {
            UIHelper.ShowWarningMessage(
                this,
                $"Couldn't find the documentation contents at {helpPath}. Please make sure that the UserGuide folder is present.");
        }

        // Marks the help request as handled so the F1 key is not passed on to other handlers.
        hlpevent.Handled = true;
    }

    /// <summary>
    /// Locks the track bar while any TOXSWA process runs, so the process count cannot change
    /// mid-run. The event may come from a worker thread, hence the Invoke.
    /// </summary>
    private void UpdateDegreeOfParallelismControlEnabled(object sender, EventArgs e)
    {
        if (this.trackBarParallelismSelector.InvokeRequired)
        {
            this.trackBarParallelismSelector.Invoke(new Action(() =>
            {
                this.trackBarParallelismSelector.Enabled = !this.toxswaProcessHandler.AnyProcessesRunning;
            }));

            return;
        }

        this.trackBarParallelismSelector.Enabled = !this.toxswaProcessHandler.AnyProcessesRunning;
    }

    private void UpdateDegreeOfParallelism(object sender, EventArgs e) => this.UpdateDegreeOfParallelism();

    private void UpdateDegreeOfParallelism()
    {
        var trackBarValue = this.trackBarParallelismSelector.Value;

        // Integer division by the track bar's maximum of 2. With 8 processors, positions 2, 1 and
        // 0 give 8, 4 and 0; 0 is raised to 1. With 1 processor, position 1 gives 0, which also
        // becomes 1.
        var processorCount = Convert.ToInt32((Environment.ProcessorCount * trackBarValue) / this.trackBarParallelismSelector.Maximum);
        this.toxswaProcessHandler.UserSelectedNumberOfProcesses = processorCount < 1 ? 1 : processorCount;

        // The track-bar position, 0 to 2, is cast to the enum; the label shows the enum's name for
        // that value.
        DegreeOfParallelism degreeOfParallelism = (DegreeOfParallelism)this.trackBarParallelismSelector.Value;
        this.DegreeOfParallelismUpdatedEventHandler(degreeOfParallelism);
        this.labelParallelismSelected.Text = $"Degree of Parallelism: {degreeOfParallelism}";
    }

    /// <summary>
    /// Sets the logo row to 81 pixels plus 6 scaled by screen DPI: 96 DPI gives 87, matching the
    /// designer, and 144 DPI gives 90. At 120 DPI, 7.5 rounds to even, giving 8 and a row of 89.
    /// </summary>
    private void SetFixedTopRowHeight()
    {
        this.SuspendLayout();
        using Graphics graphics = this.CreateGraphics();
        var scaleFactor = graphics.DpiX / 96;
        this.tableLayoutPanelOuter.RowStyles[0] = new RowStyle(SizeType.Absolute, TopBarContentHeight + (Convert.ToInt32(6 * scaleFactor)));
        this.swanLogo.Height = TopBarContentHeight;
        this.swanLogo.Width = TopBarContentWidth;
        // A page is resized only when one is already in the panel, since SetWizardPageSize reads
        // control index 0.
        if (this.displayPanel.Controls.Count > 0)
        {
            this.SetWizardPageSize();
        }

        this.ResumeLayout();
    }

    /// <summary>
    /// Assumes the panel holds exactly one page control, at index 0, and makes it fill the panel's
    /// client area.
    /// </summary>
    private void SetWizardPageSize() => this.displayPanel.Controls[0].Size = this.displayPanel.ClientSize;
}
