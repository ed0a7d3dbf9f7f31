/*
 * Runs the wizard's fourth processing step on a background thread, either for one project or for
 * every project row in a status grid, and shows ProcessingService status events on a progress bar
 * and six numbered stage labels. CmdGo_Click checks input and locks the controls, then starts
 * DoProcessing, which calls ProcessProject once per project; ProcessProject attaches the service's
 * events only while that run lasts. Each method that touches controls has a wrapper that goes
 * through Invoke when called off the UI thread, and a UIThread counterpart that does the work.
 * DoProcessing reads currentToolMode, parameterFilename and the grid rows set by
 * UIThreadUpdateControlFromData, so that method must have run first.
 */
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Mitigations.RunOff.VfsMod;
using SWAN.ProcessingEngine;
using Swan.ProcessingEngine;
using Swan.ProcessingEngine.Parameters;
using SWAN.UI.GUITool.Controls;
using SWAN.UI.GUITool.Controls.Wizard;
using SWAN.UI.Wizard;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace SWAN.UI.GUITool
{
    public partial class WizardPageCreateStepFourFiles : WizardPageControlBase
    {
        /// <summary>
        /// Maps each stage label to its designer text, which may hold a {0} placeholder. An entry
        /// is added only by SetLabelPending, and UpdateLabelInProgress and SetLabelComplete index
        /// it directly, so a label must pass through SetLabelPending before either is used on it.
        /// </summary>
        private readonly IDictionary<Label, string> unformattedLabels;
        private readonly Button buttonNext;
        private readonly Button buttonBack;
        /// <summary>
        /// Both child views are built once and reused; UIThreadUpdateControlFromData puts just one
        /// of them into singleOrMultipleProjectPanel.
        /// </summary>
        private readonly CreateStepFourMultipleProjects createStepFourMultipleProjects = new CreateStepFourMultipleProjects();
        private readonly CreateStepFourSingleProject createStepFourSingleProject = new CreateStepFourSingleProject();
        /// <summary>
        /// GenerateNewBatchRun selects the multi-project grid path everywhere in this class; any
        /// other mode uses the single-project view.
        /// </summary>
        private ToolModes currentToolMode;
        /// <summary>
        /// Replaced on every Go click and passed to each ProcessProject call of that run, so all
        /// projects in a batch share one instance.
        /// </summary>
        private VfsModProgress vfsProgress;
        /// <summary>
        /// Used only in single-project mode; batch mode reads each parameter file path from its
        /// grid row.
        /// </summary>
        private string parameterFilename;
        /// <summary>
        /// Read when each ProcessingService is created, so a change takes effect from the next
        /// project processed.
        /// </summary>
        private DegreeOfParallelism degreeOfParallelism;

        /// <summary>
        /// Delegate types matching the UIThread methods, so Invoke can call them on the UI thread.
        /// </summary>
        private delegate void UpdateDatagridDelegate(DataGridViewRow dataGridViewRow);
        private delegate void UpdateDatagridPostDelegate(DataGridViewRow dataGridViewRow, bool projectSucess);
        private delegate void VoidDelegate();
        private delegate void BoolDelegate(bool success);

        /// <summary>
        /// Texts written into the grid's project status column.
        /// </summary>
        private static class ProjectStatus
        {
            public const string Pending = "Pending";
            public const string Running = "Running...";
            public const string Complete = "Complete";
            public const string Error = "Error";
        }

        /// <summary>
        /// Texts for the grid's TOXSWA column; ManualRun has the project's batch file name
        /// appended.
        /// </summary>
        private static class ToxswaStatus
        {
            public const string ManualRun = "Run run later by executing: ";
            public const string AutoRun = "After Step 4 has completed successfully, click 'Next' to start";
        }

        public WizardPageCreateStepFourFiles(Button buttonNext, Button buttonBack)
        {
            InitializeComponent();
            unformattedLabels = new Dictionary<Label, string>();
            this.buttonNext = buttonNext;
            this.buttonBack = buttonBack;
            Location = singleOrMultipleProjectPanel.Location;
            // Matches the maximum that UIThreadUpdateStatus restores for step-based events.
            progressBar.Maximum = 281;
        }
        /// <summary>
        /// Label most recently passed to SetLabelInProgress; ProgressUpdate and run-off events
        /// write their text into it.
        /// </summary>
        private Label LabelInProgress { get; set; }

        public void StartRun()
        {
            // Goes through the same path as clicking Go, including the TOXSWA file check.
            CmdGo_Click(this, new EventArgs());
        }

        public override void OnDegreeOfParallelismChanged(DegreeOfParallelism degreeOfParallelism)
        {
            this.degreeOfParallelism = degreeOfParallelism;
        }

        /// <summary>
        /// Writes the single-project TOXSWA path and auto-run choice back to the wizard data; in
        /// batch mode nothing is written.
        /// </summary>
        protected override void UIThreadUpdateDataFromControl(WizardData wizardData)
        {
            //Don't update Toxswa location if multi mode (ToxswaLocation is always blank)
            if (wizardData.ToolMode != ToolModes.GenerateNewBatchRun)
            {
                wizardData.TOXSWALocation = createStepFourSingleProject.txtTOXSWALocation.Text;
                wizardData.ProjectDataList[0].AutoRunTOXSWA = createStepFourSingleProject.chkRunTOXSWA.Checked;

                // cmdGo is disabled only while processing runs or after a successful run, so this
                // warning appears when leaving a finished single project that will not auto-run
                // TOXSWA.
                if ((!cmdGo.Enabled) && (!wizardData.ProjectDataList[0].AutoRunTOXSWA))
                {
                    UIHelper.ShowWarningMessage(this, "TOXSWA can be run later by executing " + ProcessingService.GetBatchFilename(wizardData.ProjectDataList[0].OutputProjectPath));
                }
            }
        }

        /// <summary>
        /// Rebuilds the page for the current mode. Example: three projects give grid rows showing
        /// 1, 2, 3 in the user column and 0, 1, 2 in the index column, each Pending.
        /// </summary>
        protected override void UIThreadUpdateControlFromData(WizardData wizardData)
        {
            currentToolMode = wizardData.ToolMode;
            singleOrMultipleProjectPanel.Controls.Clear();
            if (currentToolMode == ToolModes.GenerateNewBatchRun)
            {
                singleOrMultipleProjectPanel.Controls.Add(createStepFourMultipleProjects);
                createStepFourMultipleProjects.Dock = DockStyle.Fill;

                var dataGridView = createStepFourMultipleProjects.projectStatusDataGrid;
                dataGridView.Rows.Clear();

                for(int x = 0; x < wizardData.ProjectDataList.Count; x++)
                {
                    var projectData = wizardData.ProjectDataList[x];
                    var dataGridViewRow = new DataGridViewRow();
                    dataGridViewRow.CreateCells(dataGridView);
                    dataGridViewRow.Cells[createStepFourMultipleProjects.ProjectIndexForUserIndex].Value = x + 1;
                    dataGridViewRow.Cells[createStepFourMultipleProjects.ProjectStatusIndex].Value = ProjectStatus.Pending;
                    // With auto-run off the cell reads ManualRun followed by the batch file name
                    // derived from the project's output path.
                    dataGridViewRow.Cells[createStepFourMultipleProjects.ToxswaStatusIndex].Value = projectData.AutoRunTOXSWA ? ToxswaStatus.AutoRun : ToxswaStatus.ManualRun + ProcessingService.GetBatchFilename(projectData.OutputProjectPath);
                    dataGridViewRow.Cells[createStepFourMultipleProjects.ProjectIndexIndex].Value = x;
                    dataGridViewRow.Cells[createStepFourMultipleProjects.ToxswaPathIndex].Value = projectData.TOXSWALocation;
                    dataGridViewRow.Cells[createStepFourMultipleProjects.ParamsFilePathIndex].Value = projectData.StepFourParameterFilenameToSave;
                    dataGridView.Rows.Add(dataGridViewRow);
                }
            }
            else
            {
                singleOrMultipleProjectPanel.Controls.Add(createStepFourSingleProject);
                createStepFourSingleProject.Dock = DockStyle.Fill;

                parameterFilename = wizardData.ProjectDataList[0].StepFourParameterFilenameToSave;

                createStepFourSingleProject.txtTOXSWALocation.Text = wizardData.TOXSWALocation;
                createStepFourSingleProject.chkRunTOXSWA.Checked = wizardData.ProjectDataList[0].AutoRunTOXSWA;
            }

            // Puts the page in its idle state: Go enabled and labelled "Go", Next disabled, all
            // six labels pending (which also fills unformattedLabels) and the bar emptied.
            SetControlsAfterProcessing(false);
        }

        private void CmdGo_Click(object sender, EventArgs e)
        {
            // A fresh progress object per run, so nothing carries over from an earlier attempt.
            vfsProgress = new VfsModProgress();

            // Only single mode checks the TOXSWA file; batch rows carry their own TOXSWA paths and
            // are not checked here.
            if ((currentToolMode != ToolModes.GenerateNewBatchRun) && !File.Exists(createStepFourSingleProject.txtTOXSWALocation.Text))
            {
                UIHelper.ShowWarningMessage(this, "Please specify a valid TOXSWA location\nThe specified file does not exist");
                return;
            }

            SetControlsDuringProcessing();

            // IOHelper.IOCulture governs number and date formatting on the worker, and
            // IsBackground keeps the thread from holding the process open once the UI closes.
            var thread = new Thread(DoProcessing)
            {
                CurrentCulture = IOHelper.IOCulture,
                IsBackground = true
            };
            thread.Start();
        }

        /// <summary>
        /// Runs on the worker thread; every control change goes through the Invoke wrappers.
        /// </summary>
        private void DoProcessing()
        {
            var success = true;

            if (currentToolMode == ToolModes.GenerateNewBatchRun)
            {
                // Rows run one after another in grid order. A failing project does not stop later
                // ones; success becomes the AND of all results, so one Error row makes the whole
                // run fail.
                foreach (DataGridViewRow projectRow in createStepFourMultipleProjects.projectStatusDataGrid.Rows)
                {
                    UpdateProjectRowPreProcess(projectRow);

                    var paramFilePath = projectRow.Cells[createStepFourMultipleProjects.ParamsFilePathIndex].Value.ToString();
                    var toxswaFilePath = projectRow.Cells[createStepFourMultipleProjects.ToxswaPathIndex].Value.ToString();

                    var processProjectSuccess = ProcessProject(paramFilePath, toxswaFilePath);
                    success &= processProjectSuccess;

                    UpdateProjectRowPostProcess(projectRow, processProjectSuccess);
                    // Clears the stage labels so the next project's stages start from pending.
                    ResetProcessingStatusLabels();
                }
            }
            else
            {
                success = ProcessProject(parameterFilename, createStepFourSingleProject.txtTOXSWALocation.Text);
            }

            // After a failed batch the rows keep their Complete and Error values, and a new Go
            // press processes every row again from the first.
            SetControlsAfterProcessing(success);
        }

        /// <summary>
        /// If called off the UI thread, Invoke marshals the call and blocks until the grid row is
        /// updated.
        /// </summary>
        private void UpdateProjectRowPostProcess(DataGridViewRow projectRow, bool processProjectSuccess)
        {
            if (InvokeRequired)
            {
                Invoke(new UpdateDatagridPostDelegate(UIThreadUpdateProjectRowPostProcess), projectRow, processProjectSuccess);
            }
            else
            {
                UIThreadUpdateProjectRowPostProcess(projectRow, processProjectSuccess);
            }
        }

        private void UIThreadUpdateProjectRowPostProcess(DataGridViewRow projectRow, bool processProjectSuccess)
        {
            projectRow.Cells[createStepFourMultipleProjects.ProjectStatusIndex].Value = processProjectSuccess ? ProjectStatus.Complete : ProjectStatus.Error;
            projectRow.Selected = false;
        }

        private void UpdateProjectRowPreProcess(DataGridViewRow projectRow)
        {
            if (InvokeRequired)
            {
                Invoke(new UpdateDatagridDelegate(UIThreadUpdateProjectRowPreProcess), new[] { projectRow });
            }
            else
            {
                UIThreadUpdateProjectRowPreProcess(projectRow);
            }
        }

        /// <summary>
        /// Selects the running row and scrolls it to the top so the user sees which project is
        /// active.
        /// </summary>
        private void UIThreadUpdateProjectRowPreProcess(DataGridViewRow projectRow)
        {
            projectRow.Cells[createStepFourMultipleProjects.ProjectStatusIndex].Value = ProjectStatus.Running;
            projectRow.Selected = true;
            createStepFourMultipleProjects.projectStatusDataGrid.FirstDisplayedScrollingRowIndex = projectRow.Index;
        }

        private void ResetProcessingStatusLabels()
        {
            if (InvokeRequired)
            {
                Invoke(new VoidDelegate(UIThreadResetProcessingStatusLabels));
            }
            else
            {
                UIThreadResetProcessingStatusLabels();
            }
        }

        private void UIThreadResetProcessingStatusLabels()
        {
            //Reset status labels ready for next process
            SetLabelPending(lblLoadFiles);
            SetLabelPending(lblRunoff);
            SetLabelPending(lblSprayDrift);
            SetLabelPending(lblDAV);
            SetLabelPending(lblSaveChanges);
            SetLabelPending(lblFinished);
        }

        /// <summary>
        /// A new ProcessingService per project. Handlers are attached before Process and detached
        /// in finally, so a finished or failed service stops updating this page. Any exception
        /// becomes a warning box and a false result instead of reaching the worker thread.
        /// </summary>
        private bool ProcessProject(string paramFilePath, string toxswaFilePath)
        {
            var processingService = new ProcessingService(paramFilePath, toxswaFilePath, degreeOfParallelism);
            processingService.StatusChanged += ProcessingService_StatusChanged;
            processingService.VfsModProcessesBeginning += ProcessingService_VfsModProcessesStarted;
            var success = true;
            try
            {
                processingService.Process(vfsProgress);
            }
            catch (Exception ex)
            {
                var exceptionMessage = ex.Message;
                if (ex is FOCUSException focusException)
                {
                    exceptionMessage = focusException.UserPresentableMessage;
                }
                else if (ex is AggregateException ag)
                {
                    // Duplicate inner messages are merged. Example: two inner exceptions with the
                    // same text show that text alone; two different texts, or no inner exceptions,
                    // show the aggregate message with the log-file hint.
                    var messageList = ag.InnerExceptions?.Select(x => x.Message).Distinct() ?? Enumerable.Empty<string>();
                    exceptionMessage = messageList.Count() == 1
                        ? messageList.Single()
                        : ag.Message + "  See log file for details.";
                }

                // The message box must be created on the UI thread; Invoke makes the worker wait
                // until the user closes it.
                Action showErrorAction = 
                    () => UIHelper.ShowWarningMessage(this, $"An error occurred during processing.{Environment.NewLine}{Environment.NewLine}{exceptionMessage}");

                if (InvokeRequired)
                {
                    Invoke(showErrorAction);
                }
                else
                {
                    showErrorAction();
                }
                ResetProcessingStatusLabels();

                success = false;
            }
            finally
            {
                processingService.StatusChanged -= ProcessingService_StatusChanged;
                processingService.VfsModProcessesBeginning -= ProcessingService_VfsModProcessesStarted;
            }

            return success;
        }

        /// <summary>
        /// Service events arrive on the processing thread; this forwards them to
        /// UIThreadUpdateStatus on the UI thread.
        /// </summary>
        private void ProcessingService_StatusChanged(object source, StatusChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new ProcessingService.StatusChangedEventHandler(UIThreadUpdateStatus), source, e);
            }
            else
            {
                UIThreadUpdateStatus(source, e);
            }
        }

        private void ProcessingService_VfsModProcessesStarted(object source, IEnumerable<VfsModProcessesStartingEventArgs> e)
        {
            if (InvokeRequired)
            {
                Invoke(new ProcessingService.VfsModProcessesBeginningEventHandler(UIThreadVfsModProcessesStarted), source, e);
            }
            else
            {
                UIThreadVfsModProcessesStarted(source, e);
            }
        }

        /// <summary>
        /// Fills the detailed VFSMOD table with the processes about to start, ready for later
        /// ProgressUpdate rows.
        /// </summary>
        private void UIThreadVfsModProcessesStarted(object source, IEnumerable<VfsModProcessesStartingEventArgs> e)
        {
            vfsModDetailedProgress.PopulateDataTableWithVfsModProcessInformation(e);
        }

        private void UIThreadUpdateStatus(object source, StatusChangedEventArgs e)
        {
            // ProgressUpdate events drive their own 0 to 100 scale below. All other events
            // put the bar back onto the overall step scale, which has a maximum of 281, and hide
            // the detailed-progress toggle.
            if (e.Status != ProcessingStatus.ProgressUpdate)
            {
                if (progressBar.Style == ProgressBarStyle.Marquee)
                {
                    progressBar.Style = ProgressBarStyle.Blocks;
                }

                progressBar.Maximum = 281;
                // The WinForms Value setter throws when the value lies outside Minimum to Maximum,
                // so e.CurrentStep has to stay within 0 to 281.
                progressBar.Value = e.CurrentStep;

                checkBoxVfsModDetailedProgress.Visible = false;
            }

            // Each new stage marks the label before it complete and its own label in progress;
            // several statuses share one label, such as the four loading statuses on lblLoadFiles.
            switch (e.Status)
            {
                case ProcessingStatus.Starting:
                case ProcessingStatus.LoadingParameters:
                case ProcessingStatus.LoadingFOCUSData:
                case ProcessingStatus.Validating:
                    SetLabelInProgress(lblLoadFiles);
                    break;
                case ProcessingStatus.ProcessingRunoff:
                    // Marquee style is used because the run-off stage reports no step count of its
                    // own. ProgressUpdate events can later switch the bar to Continuous.
                    progressBar.Style = ProgressBarStyle.Marquee;
                    // Setting Checked raises CheckedChanged, so a VFSmod run switches the top area
                    // to the detailed progress view automatically.
                    checkBoxVfsModDetailedProgress.Checked = e.IsUsingVFSmod;
                    checkBoxVfsModDetailedProgress.Visible = e.IsUsingVFSmod;

                    SetLabelComplete(lblLoadFiles);
                    SetLabelInProgress(lblRunoff);
                    // Fills the run-off label's placeholder, giving "2) Apply run-off mitigation
                    // (...)".
                    UpdateLabelInProgress(LabelInProgress, "(...)");
                    break;
                case ProcessingStatus.ProcessingSprayDrift:
                    SetLabelComplete(lblRunoff);
                    SetLabelInProgress(lblSprayDrift);
                    break;
                case ProcessingStatus.ProcessingDAV:
                    SetLabelComplete(lblSprayDrift);
                    SetLabelInProgress(lblDAV);
                    break;
                // The save stage marks the dry deposition label complete.
                case ProcessingStatus.Saving:
                    SetLabelComplete(lblDAV);
                    SetLabelInProgress(lblSaveChanges);
                    break;
                case ProcessingStatus.CopyingMETFiles:
                case ProcessingStatus.GeneratingBatchFile:
                case ProcessingStatus.Finished:
                    SetLabelComplete(lblSaveChanges);
                    SetLabelInProgress(lblFinished);
                    break;
                case ProcessingStatus.ProgressUpdate:
                    // Only positive percentages move the bar, which switches to a 0 to 100 scale;
                    // a fractional percentage is rounded by Convert.ToInt32.
                    if (e.ProgressPercentage > 0)
                    {
                        // A label whose template has no {0} ignores the message; for example
                        // lblSprayDrift keeps "3) Apply spray drift mitigation".
                        UpdateLabelInProgress(LabelInProgress, e.Message);
                        progressBar.Style = ProgressBarStyle.Continuous;
                        progressBar.Minimum = 0;
                        progressBar.Maximum = 100;
                        progressBar.Value = Convert.ToInt32(e.ProgressPercentage);
                    }
                    if (e.VfsModProgress is not null)
                    {
                        vfsModDetailedProgress.UpdateDataTableFromVfsModProgress(e.VfsModProgress);
                    }
                    break;
            }
        }

        private void SetControlsDuringProcessing()
        {
            if (InvokeRequired)
            {
                Invoke(new VoidDelegate(UIThreadSetControlsDuringProcessing));
            }
            else
            {
                UIThreadSetControlsDuringProcessing();
            }
        }

        private void SetControlsAfterProcessing(bool success)
        {
            if (InvokeRequired)
            {
                Invoke(new BoolDelegate(UIThreadSetControlsAfterProcessing), success);
            }
            else
            {
                UIThreadSetControlsAfterProcessing(success);
            }
        }

        /// <summary>
        /// Locks Go, the TOXSWA path and browse controls and both wizard buttons, so settings and
        /// pages cannot change mid-run.
        /// </summary>
        private void UIThreadSetControlsDuringProcessing()
        {
            cmdGo.Enabled = false;
            createStepFourSingleProject.txtTOXSWALocation.Enabled = false;
            createStepFourSingleProject.cmdBrowse.Enabled = false;

            if (buttonNext != null)
            {
                buttonNext.Enabled = false;
            }
            if (buttonBack != null)
            {
                buttonBack.Enabled = false;
            }

        }

        /// <summary>
        /// On success Go stays disabled with the text "Finished" and only Next is enabled. On
        /// failure the page returns to its idle state so the user can change input and press Go
        /// again.
        /// </summary>
        private void UIThreadSetControlsAfterProcessing(bool success)
        {
            if (success)
            {
                cmdGo.Text = "Finished";
                //Enable next button ready to go to next page
                if (buttonNext != null)
                {
                    buttonNext.Enabled = true;
                }
            }
            else
            {
                cmdGo.Enabled = true;
                cmdGo.Text = "Go";
                createStepFourSingleProject.txtTOXSWALocation.Enabled = true;
                createStepFourSingleProject.cmdBrowse.Enabled = true;
                //Enable back button so can just fix error
                buttonBack.Enabled = true;
                //Disable Next button
                buttonNext.Enabled = false;
                ResetProcessingStatusLabels();
                progressBar.Value = progressBar.Minimum;
                progressBar.Style = ProgressBarStyle.Blocks;
            }
        }

        /// <summary>
        /// Records the designer text on the first call, then renders it with an empty placeholder:
        /// "2) Apply run-off mitigation {0}" becomes "2) Apply run-off mitigation " with a trailing
        /// space.
        /// </summary>
        private void SetLabelPending(Label label)
        {
            label.Font = new System.Drawing.Font(label.Font, System.Drawing.FontStyle.Regular);
            label.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
            if (!unformattedLabels.ContainsKey(label))
            {
                unformattedLabels.Add(label, label.Text);
            }
            label.Text = string.Format(unformattedLabels[label], string.Empty);
        }

        /// <summary>
        /// Bold with the lighter colour marks the active stage; the label also becomes the target
        /// for later progress text.
        /// </summary>
        private void SetLabelInProgress(Label label)
        {
            label.Font = new System.Drawing.Font(label.Font, System.Drawing.FontStyle.Bold);
            label.ForeColor = System.Drawing.Color.FromArgb(0, 66, 99);
            LabelInProgress = label;
        }

        /// <summary>
        /// Replaces the template's placeholder with value; the label must already be in
        /// unformattedLabels.
        /// </summary>
        private void UpdateLabelInProgress(Label label, string value)
        {
            label.Text = string.Format(unformattedLabels[label], value);
        }

        /// <summary>
        /// Back to regular weight but keeps the lighter colour, which is what sets a completed
        /// label apart from a pending one, and any progress text is removed.
        /// </summary>
        private void SetLabelComplete(Label label)
        {
            label.Font = new System.Drawing.Font(label.Font, System.Drawing.FontStyle.Regular);
            label.ForeColor = System.Drawing.Color.FromArgb(0, 66, 99);
            label.Text = string.Format(unformattedLabels[label], string.Empty);
        }

        /// <summary>
        /// singleOrMultipleProjectPanel and the detailed view overlap in panelTop; this shows one,
        /// hides the other and brings the visible one to the front.
        /// </summary>
        private void CheckBoxVfsModDetailedProgress_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxVfsModDetailedProgress.Checked)
            {
                singleOrMultipleProjectPanel.Hide();
                vfsModDetailedProgress.Show();
                vfsModDetailedProgress.BringToFront();
            }
            else
            {
                singleOrMultipleProjectPanel.Show();
                vfsModDetailedProgress.Hide();
                singleOrMultipleProjectPanel.BringToFront();
            }
        }
    }
}
