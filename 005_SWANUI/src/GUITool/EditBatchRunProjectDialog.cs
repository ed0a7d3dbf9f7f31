using Swan.ProcessingEngine;
using Swan.ProcessingEngine.Parameters;
using SWAN.UI.Wizard;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using static SWAN.UI.GUITool.WizardPageBatchRunGrid;

namespace SWAN.UI.GUITool
{
    public partial class EditBatchRunProjectDialog : Form
    {
        /// <summary>
        /// Default TOXSWA directory
        /// </summary>
        private static readonly string DefaultToxswaDir = System.Configuration.ConfigurationManager.AppSettings["TOXSWAContainingFolder"];

        /// <summary>
        /// Project index
        /// </summary>
        private int projectIndex;

        private bool hasSprayDriftBeenEdited;

        private bool projectWasLoadedWhenOpened;

        public EditBatchRunProjectDialog()
        {
            InitializeComponent();
            sourceFolderBrowserDialog.InitialDirectory = System.Configuration.ConfigurationManager.AppSettings["SWASHProjectFolder"];
            outputFolderBrowserDialog.InitialDirectory = System.Configuration.ConfigurationManager.AppSettings["SWASHProjectFolder"];
        }

        /// <summary>
        /// Event Handler Delegate for when the project data changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public delegate Task FieldUpdatedEventHandler(object sender, FieldUpdatedEventArgs e);

        /// <summary>
        /// Event Args class containing new value of updated item
        /// </summary>
        public class FieldUpdatedEventArgs
        {
            public FieldUpdatedEventArgs(EditProjectDialogField updatedField, object newValue, int projectIndex)
            {
                UpdatedField = updatedField;
                NewValue = newValue;
                ProjectIndex = projectIndex;
            }

            public EditProjectDialogField UpdatedField { get; }

            public object NewValue { get; }

            public int ProjectIndex { get; }
        }

        /// <summary>
        /// Options for what field to summon the edit project dialog to focus on
        /// </summary>
        public enum EditProjectDialogField
        {
            SourceProject,
            OutputProject,
            TOXSWALocation,
            ParameterFileLocation,
            RunOff,
            Drift,
            DryDeposition,
            RunImmediately,
            None
        }

        /// <summary>
        /// Event for when a grid or project is updated
        /// </summary>
        public event FieldUpdatedEventHandler FieldUpdated;

        /// <summary>
        /// Event for when the project should be processed or a mitigation page opened
        /// </summary>
        public event BatchRunProjectUpdatedEventHandler ProjectUpdated;

        #region Public Properties

        /// <summary>
        /// Project Index
        /// </summary>
        public int ProjectIndex
        {
            get => projectIndex;
            // The assignment inside the interpolation stores the zero-based index and shows it
            // one-based in the title, e.g. index 0 gives "Edit Project 1".
            private set => Text = $"Edit Project {(projectIndex = value) + 1}";
        }

        /// <summary>
        /// Source SWASH Project path
        /// </summary>
        public string SourceProjectPath
        {
            get => textBoxSourceSwashProject.Text;
            private set => textBoxSourceSwashProject.Text = value;
        }

        /// <summary>
        /// Output SWASH Project path
        /// </summary>
        public string OutputProjectPath
        {
            get => textBoxOutputProjectPath.Text;
            private set => textBoxOutputProjectPath.Text = value;
        }

        /// <summary>
        /// TOXSWA Path
        /// </summary>
        public string TOXSWAPath
        {
            get => textBoxToxswaPath.Text;
            private set => textBoxToxswaPath.Text = value;
        }

        /// <summary>
        /// Parameter File Path
        /// </summary>
        public string ParameterFilePath
        {
            get => textBoxParameterFilePath.Text;
            private set => textBoxParameterFilePath.Text = value;
        }

        /// <summary>
        /// Run Immediately
        /// </summary>
        public bool RunImmediately
        {
            get => checkBoxRunImmediately.Checked;
            private set => checkBoxRunImmediately.Checked = value;
        }

        /// <summary>
        /// Can the project data be modified yet?
        /// </summary>
        private bool IsProjectLoaded => Directory.Exists(textBoxSourceSwashProject.Text) && Directory.Exists(textBoxOutputProjectPath.Text);

        /// <summary>
        /// The spray drift defaults need to update the first time the run off values are chosen,
        /// this value tests if that should still read as true.
        /// </summary>
        private bool ShouldSprayDriftDefaultsBeUpdated => !hasSprayDriftBeenEdited && !projectWasLoadedWhenOpened;

        #endregion Public Properties

        /// <summary>
        /// Show the dialog setting up the field values from values provided
        /// </summary>
        /// <param name="projectIndex"></param>
        /// <param name="sourceProjectPath"></param>
        /// <param name="outputProjectPath"></param>
        /// <param name="toxswaPath"></param>
        /// <param name="parameterFilePath"></param>
        /// <param name="runImmediately"></param>
        /// <returns></returns>
        public DialogResult ShowDialog(int projectIndex, string sourceProjectPath, string outputProjectPath, string toxswaPath, string parameterFilePath, bool runImmediately)
        {
            ProjectIndex = projectIndex;
            SourceProjectPath = sourceProjectPath;
            OutputProjectPath = outputProjectPath;
            TOXSWAPath = toxswaPath;
            ParameterFilePath = parameterFilePath;
            RunImmediately = runImmediately;
            // Captured before the dialog is shown, so it records whether both source and output
            // folders existed at open time. Spray drift defaults are only derived from run-off for
            // a project that was not yet loaded when the dialog opened.
            projectWasLoadedWhenOpened = IsProjectLoaded;
            // Reset on every showing because the same dialog instance can be reused for different
            // projects; a stale true would suppress the run-off to spray drift defaulting for the
            // next project.
            hasSprayDriftBeenEdited = false;
            SetMitigationsEnabled();

            RefreshControlsFromProjectData();

            return ShowDialog();
        }

        /// <summary>
        /// Open the dialog focused on a field
        /// </summary>
        /// <param name="projectIndex"></param>
        /// <param name="sourceProjectPath"></param>
        /// <param name="outputProjectPath"></param>
        /// <param name="toxswaPath"></param>
        /// <param name="parameterFilePath"></param>
        /// <param name="runImmediately"></param>
        /// <param name="selectedField"></param>
        /// <returns></returns>
        public DialogResult ShowDialog(int projectIndex, string sourceProjectPath, string outputProjectPath, string toxswaPath, string parameterFilePath, bool runImmediately, EditProjectDialogField selectedField)
        {
            // Focus is chosen before the fields and mitigation enablement are set by the inner
            // ShowDialog, so the Enabled checks below see the button states left from the previous
            // showing or from the last UpdateMitigationsControlsFromProjectData call.
            switch (selectedField)
            {
                case EditProjectDialogField.SourceProject:
                    buttonEditSourceSwashProject.Select();
                    break;

                case EditProjectDialogField.OutputProject:
                    buttonEditoutputProjectPath.Select();
                    break;

                case EditProjectDialogField.TOXSWALocation:
                    buttonEditToxswaPath.Select();
                    break;

                case EditProjectDialogField.ParameterFileLocation:
                    buttonEditParameterFilePath.Select();
                    break;

                case EditProjectDialogField.Drift:
                    if (buttonEditDrift.Enabled)
                    {
                        buttonEditDrift.Select();
                    }
                    else
                    {
                        buttonSelectMitigations.Select();
                    }

                    break;

                case EditProjectDialogField.DryDeposition:
                    if (buttonEditDryDeposition.Enabled)
                    {
                        buttonEditDryDeposition.Select();
                    }
                    else
                    {
                        buttonSelectMitigations.Select();
                    }

                    break;

                case EditProjectDialogField.RunOff:
                    if (buttonEditRunOff.Enabled)
                    {
                        buttonEditRunOff.Select();
                    }
                    else
                    {
                        buttonSelectMitigations.Select();
                    }

                    break;

                case EditProjectDialogField.RunImmediately:
                    checkBoxRunImmediately.Select();
                    break;

                default:
                    break;
            }
            // Field values are assigned here, after focus selection; swapping the order would not
            // change which control is selected but would change which Enabled state the mitigation
            // checks read.
            return ShowDialog(projectIndex, sourceProjectPath, outputProjectPath, toxswaPath, parameterFilePath, runImmediately);
        }

        /// <summary>
        /// Update the UI mitigations controls based on the passed ProjectData
        /// </summary>
        /// <param name="projectData"></param>
        public void UpdateMitigationsControlsFromProjectData(ProjectData projectData)
        {
            buttonEditRunOff.Enabled = projectData.ApplyRunoffModification;
            buttonEditDrift.Enabled = projectData.ApplySprayDriftModification;
            buttonEditDryDeposition.Enabled = projectData.ApplyDAVModification;

            toolTipmodificationDescription.RemoveAll();
            if (projectData.ApplyRunoffModification)
            {
                labelRunOffDescription.Text = projectData.RunoffData.DescriptionShort;
                toolTipmodificationDescription.SetToolTip(labelRunOffDescription, projectData.RunoffData.DescriptionLong);
            }
            else
            {
                labelRunOffDescription.Text = "N/A";
            }

            if (projectData.ApplySprayDriftModification)
            {
                labelDriftDescription.Text = projectData.SprayDriftData.DescriptionShort;
                toolTipmodificationDescription.SetToolTip(labelDriftDescription, projectData.SprayDriftData.DescriptionLong);
            }
            else
            {
                labelDriftDescription.Text = "N/A";
            }

            if (projectData.ApplyDAVModification)
            {
                labelDryDepositionDescription.Text = projectData.DAVData.DescriptionShort;
                toolTipmodificationDescription.SetToolTip(labelDryDepositionDescription, projectData.DAVData.DescriptionLong);
            }
            else
            {
                labelDryDepositionDescription.Text = "N/A";
            }
        }

        /// <summary>
        /// Modifies the given <paramref name="wizardData">WizardData</paramref> to have update to default
        /// spraydrift values for the current project
        /// </summary>
        /// <param name="wizardData"></param>
        private void UpdateDefaultSprayDriftValue(WizardData wizardData)
        {
            // Indexes with the dialog's current projectIndex, not a value carried with the
            // callback, so the dialog must still be showing the same project when this runs.
            var currentProject = wizardData.ProjectDataList[projectIndex];
            // Defaults are copied only when run-off mitigation is planned and set to strip-buffer
            // only; the spray drift buffer width then matches the run-off strip width.
            if (currentProject.PlannedModifications.Any(x => x.RunoffMitigationPlanned) && currentProject.RunoffData.ReductionMode == Swan.ProcessingEngine.RunOffModification.RunOffMode.VfsMod)
            {
                currentProject.SprayDriftData.SprayDriftMode = Swan.ProcessingEngine.SprayDriftModification.SprayDriftModes.EnterBufferWidth;
                currentProject.SprayDriftData.BufferWidth = currentProject.RunoffData.StripBufferWidth;
            }
        }

        /// <summary>
        /// Process the project data if both the source and output paths are set, otherwise do nothing
        /// </summary>
        /// <returns></returns>
        private async Task GridProjectDataUpdated(int rowIndex)
        {
            // Either path being empty skips processing, so FieldUpdated still records a single
            // path without triggering a rebuild.
            if (!String.IsNullOrEmpty(SourceProjectPath) && !String.IsNullOrEmpty(OutputProjectPath))
            {
                await ProjectUpdated(this, new BatchRunProjectUpdatedEventArgs(WizardPages.SelectProject, ProjectIndex, WizardPages.GenerateNewBatchRun));
            }
        }

        /// <summary>
        /// User pressed Edit the Source SWASH project button -> open dialog for them
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ButtonEditSourceSwashProject_Click(object sender, EventArgs e)
        {
            if (sourceFolderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The OK button stays disabled while awaited handlers run, so the dialog cannot be
                // closed mid-update. An exception in a handler would leave it disabled and the
                // wait cursor showing.
                SetProjectUpdating(true);
                SourceProjectPath = sourceFolderBrowserDialog.SelectedPath;
                await FieldUpdated(this, new FieldUpdatedEventArgs(EditProjectDialogField.SourceProject, SourceProjectPath, ProjectIndex));
                await GridProjectDataUpdated(ProjectIndex);
                // Re-evaluated after processing because the folder just chosen may complete the
                // pair that IsProjectLoaded requires.
                SetMitigationsEnabled();
                SetProjectUpdating(false);
                sourceFolderBrowserDialog.InitialDirectory = SourceProjectPath; // -> Update base folder to be most recent modification
            }
        }

        /// <summary>
        /// User pressed Edit output project path -> open dialog for them
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ButtonEditoutputProjectPath_Click(object sender, EventArgs e)
        {
            if (outputFolderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                SetProjectUpdating(true);
                OutputProjectPath = outputFolderBrowserDialog.SelectedPath;
                // Changing the output folder always resets the parameter file path to the one
                // derived from it, discarding any path picked earlier.
                ParameterFilePath = SelectProjectPage.CalculateParamsOutputPath(OutputProjectPath);
                await FieldUpdated(this, new FieldUpdatedEventArgs(EditProjectDialogField.OutputProject, OutputProjectPath, ProjectIndex));
                await GridProjectDataUpdated(ProjectIndex);
                SetMitigationsEnabled();
                SetProjectUpdating(false);
            }
        }

        /// <summary>
        /// User pressed Edit the toxswa path -> open dialog for them
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ButtonEditToxswaPath_Click(object sender, EventArgs e)
        {
            // The configured TOXSWA folder takes precedence on every open; otherwise the dialog
            // restores its own last directory.
            if (!String.IsNullOrEmpty(DefaultToxswaDir))
            {
                openTOXSWAExeDialog.InitialDirectory = DefaultToxswaDir;
            }
            if (openTOXSWAExeDialog.ShowDialog(this) == DialogResult.OK)
            {
                SetProjectUpdating(true);
                TOXSWAPath = openTOXSWAExeDialog.FileName;
                await FieldUpdated(this, new FieldUpdatedEventArgs(EditProjectDialogField.TOXSWALocation, TOXSWAPath, ProjectIndex));
                await GridProjectDataUpdated(ProjectIndex);
                SetProjectUpdating(false);
            }
        }

        /// <summary>
        /// User pressed Edit the parameter file -> open dialog for them
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ButtonEditParameterFilePath_Click(object sender, EventArgs e)
        {
            if (saveParamFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                SetProjectUpdating(true);
                ParameterFilePath = saveParamFileDialog.FileName;
                await FieldUpdated(this, new FieldUpdatedEventArgs(EditProjectDialogField.ParameterFileLocation, ParameterFilePath, ProjectIndex));
                await GridProjectDataUpdated(ProjectIndex);
                SetProjectUpdating(false);
            }
        }

        /// <summary>
        /// This dialog is waiting for processing outside of itself, set the cursor to
        /// waiting and prevent the editing of form
        /// </summary>
        /// <param name="isProjectUpdating"></param>
        private void SetProjectUpdating(bool isProjectUpdating)
        {
            Cursor = isProjectUpdating ? Cursors.WaitCursor : Cursors.Default;
            buttonOkay.Enabled = !isProjectUpdating;
        }

        /// <summary>
        /// User toggled run immediately -> update the project
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void CheckBoxRunImmediately_CheckedChanged(object sender, EventArgs e)
        {
            // Also fires when ShowDialog assigns RunImmediately, provided the value changes, so
            // handlers must tolerate updates raised during setup.
            await FieldUpdated(this, new FieldUpdatedEventArgs(EditProjectDialogField.RunImmediately, RunImmediately, ProjectIndex));
        }

        /// <summary>
        /// Enable the mitigations controls only once the project is loaded
        /// </summary>
        private void SetMitigationsEnabled()
        {
            groupBoxMitigations.Enabled = IsProjectLoaded;
        }

        #region Open mitigations form to pages

        /// <summary>
        /// User indicated they would like to edit the mitigations.  If the project has been loaded
        /// previously, we don't want to change any of the spray drift inputs -> just let user modify things
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonSelectMitigations_Click(object sender, EventArgs e)
        {
            // The event is not awaited, so any processing runs on without the wait cursor or the
            // disabled OK button.
            ProjectUpdated(this, new BatchRunProjectUpdatedEventArgs(WizardPages.SelectProject, ProjectIndex, WizardPages.SelectMitigations));
        }

        /// <summary>
        /// User indicated they would like to edit a specific file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonEditRunOff_Click(object sender, EventArgs e)
        {
            if (ShouldSprayDriftDefaultsBeUpdated)
            {
                // The callback and flag ask the handler to apply UpdateDefaultSprayDriftValue so
                // spray drift follows the run-off strip buffer until drift is edited by hand.
                var projectArgs = new BatchRunProjectUpdatedEventArgs(WizardPages.SelectProject, ProjectIndex, WizardPages.Runoff, UpdateDefaultSprayDriftValue, true);
                ProjectUpdated(this, projectArgs);
            }
            else
            {
                ProjectUpdated(this, new BatchRunProjectUpdatedEventArgs(WizardPages.SelectProject, ProjectIndex, WizardPages.Runoff));
            }

            // Runs straight after the unawaited ProjectUpdated call, so it may read data before
            // the run-off editor has finished with it.
            RefreshControlsFromProjectData();
        }

        private void ButtonEditDrift_Click(object sender, EventArgs e)
        {
            // Set before opening the editor so that any later run-off edit in this showing leaves
            // spray drift values untouched.
            hasSprayDriftBeenEdited = true;
            ProjectUpdated(this, new BatchRunProjectUpdatedEventArgs(WizardPages.SelectProject, ProjectIndex, WizardPages.SprayDrift));
        }

        private void ButtonEditDryDeposition_Click(object sender, EventArgs e)
        {
            ProjectUpdated(this, new BatchRunProjectUpdatedEventArgs(WizardPages.SelectProject, ProjectIndex, WizardPages.DAV));
        }

        #endregion Open mitigations form to pages

        /// <summary>
        /// Asks the FieldUpdated subscribers to push current project data back into the dialog;
        /// EditProjectDialogField.None with a null value signals a refresh rather than a change.
        /// Being async void, callers do not wait for it, so the controls may update after the
        /// caller has already moved on.
        /// </summary>
        private async void RefreshControlsFromProjectData()
        {
            await FieldUpdated(this, new FieldUpdatedEventArgs(EditProjectDialogField.None, null, ProjectIndex));
        }

        /// <summary>
        /// Draw the mitigation description tooltip in a monospaced font
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolTipmodificationDescription_Draw(object sender, DrawToolTipEventArgs e)
        {
            // Must use the same font as the Popup handler, which sizes the tooltip from it;
            // otherwise the text would be clipped or padded.
            using var font = new System.Drawing.Font("Courier New", 8.25f);
            e.DrawBackground();
            e.DrawBorder();
            e.Graphics.DrawString(e.ToolTipText, font, System.Drawing.Brushes.Black, new System.Drawing.PointF(2, 2));
        }

        private void ToolTipmodificationDescription_Popup(object sender, PopupEventArgs e)
        {
            using var font = new System.Drawing.Font("Courier New", 8.25f);
            // Needed because the tooltip is owner-drawn with a font different from the default
            // one, which would otherwise set the size.
            e.ToolTipSize = TextRenderer.MeasureText(toolTipmodificationDescription.GetToolTip(e.AssociatedControl), font);
        }
        /// <summary>
        /// Footer -> Close the dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonOkay_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
