using Swan.ProcessingEngine.Parameters;
using SWAN.UI.GUITool.Controls.Wizard;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SWAN.UI.GUITool
{
	public class WizardPageSelectMode : WizardPageControlBase
	{
		private IContainer components = null;

		private GroupBox modeGroup;

		private RadioButton optViewReports;

		private RadioButton optGenerateNewStep4;

		private RadioButton optLoadStepFourFile;

		private Button cmdSourceParameterFile;

		private TextBox txtSourceParameterFile;

		private Label lblFilename;

		private OpenFileDialog openFileDialog;

		private RadioButton optGenNewStep4BatchRun;

		private TableLayoutPanel tableLayoutPanelParameterFile;

		public WizardPageSelectMode()
		{
			InitializeComponent();
			openFileDialog.InitialDirectory = ConfigurationManager.AppSettings["SWASHProjectFolder"];
			// Subscribed after InitializeComponent so the designer setup does not trigger it. From
			// then on, any text change, typed or set by code, selects the load option.
			txtSourceParameterFile.TextChanged += TxtSourceParameterFile_TextChanged;
		}

		protected override void UIThreadUpdateDataFromControl(WizardData wizardData)
		{
			ToolModes previousToolMode = wizardData.ToolMode;
			// Assumes ProjectDataList has at least one entry.
			string previousParameterFilenameToLoad = wizardData.ProjectDataList[0].StepFourParameterFilenameToLoad;
			// Only the load mode keeps a filename, so every other mode stores an empty one.
			wizardData.ProjectDataList[0].StepFourParameterFilenameToLoad = string.Empty;
			if (optGenerateNewStep4.Checked)
			{
				wizardData.ToolMode = ToolModes.GenerateNewRun;
			}
			else if (optLoadStepFourFile.Checked)
			{
				wizardData.ToolMode = ToolModes.LoadStepFourFile;
				wizardData.ProjectDataList[0].StepFourParameterFilenameToLoad = txtSourceParameterFile.Text;
			}
			else if (optViewReports.Checked)
			{
				wizardData.ToolMode = ToolModes.ViewReports;
			}
			else if (optGenNewStep4BatchRun.Checked)
			{
				wizardData.ToolMode = ToolModes.GenerateNewBatchRun;
			}
			else
			{
				wizardData.ToolMode = ToolModes.Unknown;
			}
			// True if the mode or the filename differs, e.g. staying in load mode but picking
			// another file.
			wizardData.ToolModeOrFileChanged = previousToolMode != wizardData.ToolMode || previousParameterFilenameToLoad != wizardData.ProjectDataList[0].StepFourParameterFilenameToLoad;
		}

		protected override void UIThreadUpdateControlFromData(WizardData wizardData)
		{
			// Clearing the text raises TextChanged, which checks the load option, so this must run
			// before the switch re-checks the option that matches the mode.
			txtSourceParameterFile.Text = string.Empty;
			switch (wizardData.ToolMode)
			{
			case ToolModes.GenerateNewRun:
				optGenerateNewStep4.Checked = true;
				break;
			case ToolModes.LoadStepFourFile:
				optLoadStepFourFile.Checked = true;
				txtSourceParameterFile.Text = wizardData.ProjectDataList[0].StepFourParameterFilenameToLoad;
				break;
			case ToolModes.ViewReports:
				optViewReports.Checked = true;
				break;
			case ToolModes.GenerateNewBatchRun:
				optGenNewStep4BatchRun.Checked = true;
				break;
			// An unknown mode leaves no option checked.
			default:
				optGenerateNewStep4.Checked = false;
				optLoadStepFourFile.Checked = false;
				optViewReports.Checked = false;
				optGenNewStep4BatchRun.Checked = false;
				break;
			}
		}

		private void CmdSourceParameterFile_Click(object sender, EventArgs e)
		{
			// Only an existing path is passed to the dialog as the starting file.
			openFileDialog.FileName = File.Exists(txtSourceParameterFile.Text) ? txtSourceParameterFile.Text : string.Empty;
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				txtSourceParameterFile.Text = openFileDialog.FileName;
			}
		}

		private void TxtSourceParameterFile_TextChanged(object sender, EventArgs e)
		{
			optLoadStepFourFile.Checked = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.modeGroup = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanelParameterFile = new System.Windows.Forms.TableLayoutPanel();
			this.lblFilename = new System.Windows.Forms.Label();
			this.txtSourceParameterFile = new System.Windows.Forms.TextBox();
			this.cmdSourceParameterFile = new System.Windows.Forms.Button();
			this.optGenNewStep4BatchRun = new System.Windows.Forms.RadioButton();
			this.optLoadStepFourFile = new System.Windows.Forms.RadioButton();
			this.optViewReports = new System.Windows.Forms.RadioButton();
			this.optGenerateNewStep4 = new System.Windows.Forms.RadioButton();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.modeGroup.SuspendLayout();
			this.tableLayoutPanelParameterFile.SuspendLayout();
			this.SuspendLayout();
			this.modeGroup.Controls.Add(this.tableLayoutPanelParameterFile);
			this.modeGroup.Controls.Add(this.optGenNewStep4BatchRun);
			this.modeGroup.Controls.Add(this.optLoadStepFourFile);
			this.modeGroup.Controls.Add(this.optViewReports);
			this.modeGroup.Controls.Add(this.optGenerateNewStep4);
			this.modeGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.modeGroup.Location = new System.Drawing.Point(5, 5);
			this.modeGroup.Name = "modeGroup";
			this.modeGroup.Size = new System.Drawing.Size(610, 286);
			this.modeGroup.TabIndex = 0;
			this.modeGroup.TabStop = false;
			this.modeGroup.Text = "Select Tool Mode";
			this.tableLayoutPanelParameterFile.ColumnCount = 3;
			this.tableLayoutPanelParameterFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 63f));
			this.tableLayoutPanelParameterFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.tableLayoutPanelParameterFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35f));
			this.tableLayoutPanelParameterFile.Controls.Add(this.lblFilename);
			this.tableLayoutPanelParameterFile.Controls.Add(this.txtSourceParameterFile);
			this.tableLayoutPanelParameterFile.Controls.Add(this.cmdSourceParameterFile);
			this.tableLayoutPanelParameterFile.Location = new System.Drawing.Point(28, 70);
			this.tableLayoutPanelParameterFile.Name = "tableLayoutPanelParameterFile";
			this.tableLayoutPanelParameterFile.RowCount = 1;
			this.tableLayoutPanelParameterFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.tableLayoutPanelParameterFile.Size = new System.Drawing.Size(576, 30);
			this.tableLayoutPanelParameterFile.TabIndex = 10;
			this.lblFilename.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.lblFilename.AutoSize = true;
			this.lblFilename.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
			this.lblFilename.Location = new System.Drawing.Point(3, 8);
			this.lblFilename.Name = "lblFilename";
			this.lblFilename.Size = new System.Drawing.Size(57, 13);
			this.lblFilename.TabIndex = 8;
			this.lblFilename.Text = "Filename:";
			this.txtSourceParameterFile.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtSourceParameterFile.Location = new System.Drawing.Point(66, 4);
			this.txtSourceParameterFile.Name = "txtSourceParameterFile";
			this.txtSourceParameterFile.Size = new System.Drawing.Size(472, 22);
			this.txtSourceParameterFile.TabIndex = 2;
			this.cmdSourceParameterFile.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.cmdSourceParameterFile.Location = new System.Drawing.Point(544, 5);
			this.cmdSourceParameterFile.Name = "cmdSourceParameterFile";
			this.cmdSourceParameterFile.Size = new System.Drawing.Size(29, 20);
			this.cmdSourceParameterFile.TabIndex = 3;
			this.cmdSourceParameterFile.Text = "...";
			this.cmdSourceParameterFile.Click += new System.EventHandler(CmdSourceParameterFile_Click);
			this.optGenNewStep4BatchRun.AutoSize = true;
			this.optGenNewStep4BatchRun.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			this.optGenNewStep4BatchRun.ForeColor = System.Drawing.Color.FromArgb(0, 66, 99);
			this.optGenNewStep4BatchRun.Location = new System.Drawing.Point(8, 127);
			this.optGenNewStep4BatchRun.Name = "optGenNewStep4BatchRun";
			this.optGenNewStep4BatchRun.Size = new System.Drawing.Size(185, 17);
			this.optGenNewStep4BatchRun.TabIndex = 5;
			this.optGenNewStep4BatchRun.Text = "Generate new Step 4 batch run";
			this.optGenNewStep4BatchRun.UseVisualStyleBackColor = true;
			this.optLoadStepFourFile.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			this.optLoadStepFourFile.ForeColor = System.Drawing.Color.FromArgb(0, 66, 99);
			this.optLoadStepFourFile.Location = new System.Drawing.Point(8, 48);
			this.optLoadStepFourFile.Name = "optLoadStepFourFile";
			this.optLoadStepFourFile.Size = new System.Drawing.Size(196, 24);
			this.optLoadStepFourFile.TabIndex = 1;
			this.optLoadStepFourFile.Text = "Load Step 4 parameter file";
			this.optViewReports.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			this.optViewReports.ForeColor = System.Drawing.Color.FromArgb(0, 66, 99);
			this.optViewReports.Location = new System.Drawing.Point(8, 96);
			this.optViewReports.Name = "optViewReports";
			this.optViewReports.Size = new System.Drawing.Size(196, 24);
			this.optViewReports.TabIndex = 4;
			this.optViewReports.Text = "View reports";
			this.optGenerateNewStep4.Checked = true;
			this.optGenerateNewStep4.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			this.optGenerateNewStep4.ForeColor = System.Drawing.Color.FromArgb(0, 66, 99);
			this.optGenerateNewStep4.Location = new System.Drawing.Point(8, 24);
			this.optGenerateNewStep4.Name = "optGenerateNewStep4";
			this.optGenerateNewStep4.Size = new System.Drawing.Size(196, 24);
			this.optGenerateNewStep4.TabIndex = 0;
			this.optGenerateNewStep4.TabStop = true;
			this.optGenerateNewStep4.Text = "Generate new Step 4 run";
			this.openFileDialog.Filter = "Step 4 Parameter Files (*.tpf)|*.tpf";
			this.openFileDialog.RestoreDirectory = true;
			this.openFileDialog.Title = "Select Step 4 Parameter File";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.Controls.Add(this.modeGroup);
			this.Font = new System.Drawing.Font("Segoe UI", 8.25f);
			this.Name = "WizardPageSelectMode";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(620, 296);
			this.modeGroup.ResumeLayout(false);
			this.modeGroup.PerformLayout();
			this.tableLayoutPanelParameterFile.ResumeLayout(false);
			this.tableLayoutPanelParameterFile.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
