using SWAN.Infrastructure.IOHelpers;
using SWAN.UI.Wizard;

namespace SWAN.UI.GUITool
{
    /// <summary>
    /// Popup step to edit the step of a batch run
    /// </summary>
    public partial class BatchRunPopupStep : Form
    {
        #region Declarations

        private WizardPages currentWizardStep;

        private int currentProjectIndex;

        #endregion Declarations

        #region Initialisation

        /// <summary>
        /// Pop up form to edit the step of a batch run
        /// </summary>
        public BatchRunPopupStep()
        {
            InitializeComponent();
        }

        #endregion Initialisation

        #region Events

        /// <summary>
        /// Method to communicate with main form about the batch run step is updated
        /// </summary>
        public event BatchRunPopupStepUpdatedEventHandler BatchRunPopupStepUpdated;

        #endregion Events

        #region Other Functions

        /// <summary>
        /// Method to add the control on the step to the mainPanel of the step tool.
        /// </summary>
        /// <param name="newPage"> Total control page created to add to the mainPanel</param>
        public void SetControl(Control newPage,
                               string stepTitle,
                               WizardPages currentWizardStep,
                               int currentProjectIndex)
        {
            // Kept so Save can report which step and which project entry were edited.
            this.currentWizardStep = currentWizardStep;
            this.currentProjectIndex = currentProjectIndex;
            Text = stepTitle;
            // Mono's ShowDialog keeps the result of the last showing; a saved step left OK.
            DialogResult = DialogResult.None;

            // Only one page is hosted at a time; the page shown before is removed first.
            mainPanel.Controls.Clear();
            mainPanel.Controls.Add(newPage);
            newPage.Dock = DockStyle.Fill;
        }

        #endregion Other Functions

        #region Form Functions

        /// <summary>
        /// Method to control the closing event
        /// </summary>
        private void BatchRunPopupStep_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only closes started by the user are confirmed; other close reasons go ahead
            // unchanged.
            // Mono reports a close by DialogResult (a saved step) as UserClosing too.
            if (e.CloseReason == CloseReason.UserClosing && DialogResult != DialogResult.OK)
            {
                var result = UIHelper.ShowWarningMessage(this, "Any changes made will be lost, continue?",
                    new TaskDialogButtonCollection { TaskDialogButton.OK, TaskDialogButton.Cancel });

                if (result == TaskDialogButton.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                // Once the user confirms, the close goes ahead: a modal form is only hidden by it,
                // so the same instance can be shown again (Mono's Hide would leave the edit
                // dialog beneath it disabled).
            }
        }

        #endregion Form Functions

        /// <summary>
        /// Method on save button click to communicate with main form.
        /// </summary>
        private async void SaveBtn_Click(object sender, EventArgs e)
        {
            // Throws if nothing has subscribed; the Task the handler returns is awaited, so its
            // failure reaches the window's exception handler.
            await BatchRunPopupStepUpdated.Invoke(
                this, new BatchRunPopupStepUpdatedEventHandlerArgs(currentWizardStep, currentProjectIndex));
        }

        #region Nested Types
        public class BatchRunPopupStepUpdatedEventHandlerArgs
        {
            public BatchRunPopupStepUpdatedEventHandlerArgs(WizardPages batchRunWizardStepUpdated,
                int projectDataIndexUpdated)
            {
                BatchRunWizardStepUpdated = batchRunWizardStepUpdated;
                ProjectDataIndexUpdated = projectDataIndexUpdated;
            }

            public int ProjectDataIndexUpdated { get; }

            public WizardPages BatchRunWizardStepUpdated { get; }
        }
        
        /// <summary>
        /// The handler returns a Task so subscribers can be async; the save click awaits it.
        /// </summary>
        public delegate Task BatchRunPopupStepUpdatedEventHandler(object sender,
            BatchRunPopupStepUpdatedEventHandlerArgs args);
        #endregion
    }
}
