/*
 * Lets the user pick a source SWASH project folder and an output project folder, and shows loading
 * progress on the same page. The wizard base calls the UIThread overrides. UpdateControlFromData
 * fills both text boxes from the first entry of ProjectDataList and hides the output row unless
 * the tool mode needs it. UpdateDataFromControl copies the boxes back into that same entry. A
 * progress update shows the bar and locks the path inputs, and ResetProgress hides the bar and
 * unlocks them, so paths cannot change while loading runs.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Windows.Forms;
using SWAN.FOCUSData;
using SWAN.ProcessingEngine;
using Swan.ProcessingEngine.Parameters;
using SWAN.UI.GUITool.Controls.Wizard;

namespace SWAN.UI.GUITool
{
    /// <summary>
    /// Wizard page for selecting the SWASH input and output project.
    /// </summary>
    public class WizardPageSelectProject : WizardPageControlWithProgressBase
    {
        private delegate void ResetProgressDelegate();

        private delegate void UpdateProgressDelegate(object progress);

        private IContainer components;

        private GroupBox projectGroup;
        private Button cmdSourceSWASHProject;
        private TextBox txtSourceSWASHProject;
        private Label lblSourceProject;
        private Label lblOutputProject;
        private TextBox txtOutputProject;
        private Button cmdOutputProject;
        private ProgressBar progressBar;
        private Label lblProgress;
        /// <summary>
        /// Read once from the application config and shared by all instances; when the key is
        /// absent it is null, and the label built in the constructor then ends with no folder name.
        /// </summary>
        private static readonly string SwashProjectFolder = ConfigurationManager.AppSettings["SWASHProjectFolder"];
        private Label SwashProjectsFolderLabel;
        private FolderBrowserDialog sourceFolderBrowserDialog;
        private FolderBrowserDialog outputFolderBrowserDialog;
        TableLayoutPanel tableLayoutPanel;

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardPageSelectProject"/> class.
        /// </summary>
        public WizardPageSelectProject()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates both dialogs and writes the
            // placeholder label text that is replaced just below.
            sourceFolderBrowserDialog.InitialDirectory = SwashProjectFolder;
            outputFolderBrowserDialog.InitialDirectory = SwashProjectFolder;

            SwashProjectsFolderLabel.Text = $"SWASH Projects folder is {SwashProjectFolder}";
        }

        /// <summary>
        /// Updates data from control.
        /// </summary>
        /// <param name="wizardData">The wizard data.</param>
        protected override void UIThreadUpdateDataFromControl(WizardData wizardData)
        {
            // Only the first project entry is written, and the output path is copied even when the
            // tool mode has hidden its row.
            wizardData.ProjectDataList[0].SWASHProjectPath = this.txtSourceSWASHProject.Text;
            wizardData.ProjectDataList[0].OutputProjectPath = this.txtOutputProject.Text;
        }

        /// <summary>
        /// Updates control from data.
        /// </summary>
        /// <param name="wizardData">The wizard data.</param>
        protected override void UIThreadUpdateControlFromData(WizardData wizardData)
        {
            // Clears any leftover progress state and re-enables the inputs before the paths are
            // reloaded.
            this.ResetProgress();
            this.txtSourceSWASHProject.Text = wizardData.ProjectDataList[0].SWASHProjectPath;
            this.txtOutputProject.Text = wizardData.ProjectDataList[0].OutputProjectPath;

            // Output project only applicable to modification tool and convert tool modes
            var outputPageVisible = wizardData.ToolMode == ToolModes.GenerateNewRun ||
                                    wizardData.ToolMode == ToolModes.LoadStepFourFile;
            this.lblOutputProject.Visible = outputPageVisible;
            this.txtOutputProject.Visible = outputPageVisible;
            this.cmdOutputProject.Visible = outputPageVisible;
        }

        /// <summary>
        /// Resets progress.
        /// </summary>
        protected override void UIThreadResetProgress()
        {
            this.lblProgress.Visible = false;
            this.progressBar.Value = 0;
            this.progressBar.Visible = false;
            this.cmdSourceSWASHProject.Enabled = true;
            this.cmdOutputProject.Enabled = true;
            this.txtSourceSWASHProject.Enabled = true;
            this.txtOutputProject.Enabled = true;
        }

        /// <summary>
        /// Updates the progress.
        /// </summary>
        /// <param name="progress">The progress.</param>
        protected override void UIThreadUpdateProgress(object progress)
        {
            // Any other argument type is ignored and leaves the page unchanged.
            if (progress is ProgressEventArgs args)
            {
                this.lblProgress.Visible = true;
                this.progressBar.Visible = true;
                // Maximum is set before Value because ProgressBar rejects a Value outside its
                // range. For example, with an old Maximum of 100, setting Value to 150 before
                // raising Maximum to a ToProcess of 200 would throw.
                this.progressBar.Maximum = args.ToProcess;
                this.progressBar.Value = args.Current;

                this.cmdSourceSWASHProject.Enabled = false;
                this.cmdOutputProject.Enabled = false;
                this.txtSourceSWASHProject.Enabled = false;
                this.txtOutputProject.Enabled = false;
            }
        }

        private void CmdSourceSWASHProject_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the current text as it was.
            if (this.sourceFolderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.txtSourceSWASHProject.Text = this.sourceFolderBrowserDialog.SelectedPath;
            }
        }

        private void CmdOutputProject_Click(object sender, EventArgs e)
        {
            if (this.outputFolderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.txtOutputProject.Text = this.outputFolderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false to release only unmanaged resources.</c></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays the page out as a three-column grid: a fixed 133-pixel label column, a stretching
        /// text box column and a 35-pixel browse button column. Controls added without a cell fill
        /// the grid row by row. The source row comes first, the output row second, and the progress
        /// label spans row 2. The bar and the folder label are placed explicitly at rows 3 and 4.
        /// </summary>
        private void InitializeComponent()
        {
            this.projectGroup = new GroupBox();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.lblSourceProject = new Label();
            this.txtSourceSWASHProject = new TextBox();
            this.cmdSourceSWASHProject = new Button();
            this.lblOutputProject = new Label();
            this.txtOutputProject = new TextBox();
            this.cmdOutputProject = new Button();
            this.lblProgress = new Label();
            this.progressBar = new ProgressBar();
            SwashProjectsFolderLabel = new Label();
            sourceFolderBrowserDialog = new FolderBrowserDialog();
            outputFolderBrowserDialog = new FolderBrowserDialog();
            this.projectGroup.SuspendLayout();
            tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // projectGroup
            // 
            this.projectGroup.Controls.Add(tableLayoutPanel);
            this.projectGroup.Dock = DockStyle.Fill;
            this.projectGroup.Location = new System.Drawing.Point(6, 6);
            this.projectGroup.Margin = new Padding(4, 3, 4, 3);
            this.projectGroup.Name = "projectGroup";
            this.projectGroup.Padding = new Padding(4, 3, 4, 3);
            this.projectGroup.Size = new System.Drawing.Size(605, 322);
            this.projectGroup.TabIndex = 0;
            this.projectGroup.TabStop = false;
            this.projectGroup.Text = "Select SWASH Project";
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.ColumnCount = 3;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 133F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 35F));
            tableLayoutPanel.Controls.Add(this.lblSourceProject);
            tableLayoutPanel.Controls.Add(this.txtSourceSWASHProject);
            tableLayoutPanel.Controls.Add(this.cmdSourceSWASHProject);
            tableLayoutPanel.Controls.Add(this.lblOutputProject);
            tableLayoutPanel.Controls.Add(this.txtOutputProject);
            tableLayoutPanel.Controls.Add(this.cmdOutputProject);
            tableLayoutPanel.Controls.Add(this.lblProgress);
            tableLayoutPanel.Controls.Add(this.progressBar, 0, 3);
            tableLayoutPanel.Controls.Add(SwashProjectsFolderLabel, 0, 4);
            tableLayoutPanel.Dock = DockStyle.Fill;
            tableLayoutPanel.Location = new System.Drawing.Point(4, 18);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.RowCount = 5;
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            tableLayoutPanel.Size = new System.Drawing.Size(597, 301);
            tableLayoutPanel.TabIndex = 13;
            // 
            // lblSourceProject
            // 
            this.lblSourceProject.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.lblSourceProject.AutoSize = true;
            this.lblSourceProject.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
            this.lblSourceProject.Location = new System.Drawing.Point(4, 13);
            this.lblSourceProject.Margin = new Padding(4, 0, 4, 0);
            this.lblSourceProject.Name = "lblSourceProject";
            this.lblSourceProject.Size = new System.Drawing.Size(125, 13);
            this.lblSourceProject.TabIndex = 6;
            this.lblSourceProject.Text = "Source SWASH project:";
            // 
            // txtSourceSWASHProject
            // 
            this.txtSourceSWASHProject.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.txtSourceSWASHProject.Location = new System.Drawing.Point(137, 9);
            this.txtSourceSWASHProject.Margin = new Padding(4, 3, 4, 3);
            this.txtSourceSWASHProject.Name = "txtSourceSWASHProject";
            this.txtSourceSWASHProject.Size = new System.Drawing.Size(421, 22);
            this.txtSourceSWASHProject.TabIndex = 0;
            // 
            // cmdSourceSWASHProject
            // 
            this.cmdSourceSWASHProject.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.cmdSourceSWASHProject.Location = new System.Drawing.Point(566, 8);
            this.cmdSourceSWASHProject.Margin = new Padding(4, 3, 4, 3);
            this.cmdSourceSWASHProject.Name = "cmdSourceSWASHProject";
            this.cmdSourceSWASHProject.Size = new System.Drawing.Size(27, 23);
            this.cmdSourceSWASHProject.TabIndex = 1;
            this.cmdSourceSWASHProject.Text = "...";
            this.cmdSourceSWASHProject.Click += CmdSourceSWASHProject_Click;
            // 
            // lblOutputProject
            // 
            this.lblOutputProject.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.lblOutputProject.AutoSize = true;
            this.lblOutputProject.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
            this.lblOutputProject.Location = new System.Drawing.Point(4, 53);
            this.lblOutputProject.Margin = new Padding(4, 0, 4, 0);
            this.lblOutputProject.Name = "lblOutputProject";
            this.lblOutputProject.Size = new System.Drawing.Size(125, 13);
            this.lblOutputProject.TabIndex = 7;
            this.lblOutputProject.Text = "Output project name:";
            // 
            // txtOutputProject
            // 
            this.txtOutputProject.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.txtOutputProject.Location = new System.Drawing.Point(137, 49);
            this.txtOutputProject.Margin = new Padding(4, 3, 4, 3);
            this.txtOutputProject.Name = "txtOutputProject";
            this.txtOutputProject.Size = new System.Drawing.Size(421, 22);
            this.txtOutputProject.TabIndex = 2;
            // 
            // cmdOutputProject
            // 
            this.cmdOutputProject.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.cmdOutputProject.Location = new System.Drawing.Point(566, 48);
            this.cmdOutputProject.Margin = new Padding(4, 3, 4, 3);
            this.cmdOutputProject.Name = "cmdOutputProject";
            this.cmdOutputProject.Size = new System.Drawing.Size(27, 23);
            this.cmdOutputProject.TabIndex = 3;
            this.cmdOutputProject.Text = "...";
            this.cmdOutputProject.Click += CmdOutputProject_Click;
            // 
            // lblProgress
            // 
            this.lblProgress.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblProgress.AutoSize = true;
            tableLayoutPanel.SetColumnSpan(this.lblProgress, 3);
            this.lblProgress.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
            this.lblProgress.Location = new System.Drawing.Point(8, 94);
            this.lblProgress.Margin = new Padding(8, 3, 3, 3);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(58, 13);
            this.lblProgress.TabIndex = 11;
            this.lblProgress.Text = "Loading...";
            // 
            // progressBar
            // 
            tableLayoutPanel.SetColumnSpan(this.progressBar, 3);
            this.progressBar.Location = new System.Drawing.Point(8, 113);
            this.progressBar.Margin = new Padding(8, 3, 8, 3);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(581, 28);
            this.progressBar.TabIndex = 10;
            // 
            // SwashProjectsFolderLabel
            // 
            SwashProjectsFolderLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            SwashProjectsFolderLabel.AutoSize = true;
            tableLayoutPanel.SetColumnSpan(SwashProjectsFolderLabel, 3);
            SwashProjectsFolderLabel.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
            SwashProjectsFolderLabel.Location = new System.Drawing.Point(4, 284);
            SwashProjectsFolderLabel.Margin = new Padding(4);
            SwashProjectsFolderLabel.Name = "SwashProjectsFolderLabel";
            SwashProjectsFolderLabel.Size = new System.Drawing.Size(136, 13);
            SwashProjectsFolderLabel.TabIndex = 12;
            SwashProjectsFolderLabel.Text = "SWASH Projects folder is ";
            // 
            // WizardPageSelectProject
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.projectGroup);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.Margin = new Padding(4, 3, 4, 3);
            this.Name = "WizardPageSelectProject";
            this.Padding = new Padding(6);
            this.Size = new System.Drawing.Size(617, 334);
            this.projectGroup.ResumeLayout(false);
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
