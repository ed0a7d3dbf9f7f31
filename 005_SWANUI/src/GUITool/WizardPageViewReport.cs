/*
 * Wizard page that shows the text of a TOXSWA summary (.sum) file. On each wizard-data update it
 * picks the project directory by tool mode and binds the combo box to the first data manager's
 * TOXSWA entries. It then loads the selected run's file into the read-only text box, and the same
 * loading runs whenever the user commits a new selection. Only the first project and the first
 * data manager are read.
 */
using System.ComponentModel;
using SWAN.FOCUSData.DataHandlers;
using SWAN.Infrastructure.IOHelpers;
using SWAN.UI.GUITool.Controls.Wizard;

namespace SWAN.UI.GUITool
{
    public partial class WizardPageViewReport : WizardPageControlBase
    {

        #region Declarations
        /// <summary>
        /// Only element 0 is read, when the page is refreshed from wizard data.
        /// </summary>
        private readonly List<IFOCUSDataManager> focusDataManagers;
        /// <summary>
        /// Set on every data update and read when the .sum path is built.
        /// </summary>
        private string projectDirectory;
        #endregion Declarations

        #region Constructors
        /// <summary>
        /// Constructor for View Summary Report wizard page
        /// </summary>
        /// <param name="fdms">List of FOCUSDataManager objects related to different assemblies</param>
        public WizardPageViewReport(List<IFOCUSDataManager> fdms)
        {
            InitializeComponent();

            focusDataManagers = fdms;
        }


        #endregion Constructors

        /// <summary>
        /// Code to update the controls on the display form when the wizard record changes
        /// </summary>
        protected override void UIThreadUpdateControlFromData(Swan.ProcessingEngine.Parameters.WizardData wizardData)
        {
            // In ViewReports mode the reports are read from the SWASH project path, otherwise from
            // the output path. Only ProjectDataList[0] is used, so an empty list throws here.
            if (wizardData.ToolMode == Swan.ProcessingEngine.Parameters.ToolModes.ViewReports)
            {
                projectDirectory = wizardData.ProjectDataList[0].SWASHProjectPath;
            }
            else
            {
                projectDirectory = wizardData.ProjectDataList[0].OutputProjectPath;
            }

            txtViewReport.Clear();

            // DataSource is cleared before Items.Clear because the Items collection cannot be
            // modified while a data source is bound.
            cboTOXSWAFile.DataSource = null;
            cboTOXSWAFile.Items.Clear();
            cboTOXSWAFile.DataSource = focusDataManagers[0].TOXSWADataArray;
            cboTOXSWAFile.DisplayMember = "RunID";

            // Called directly with null arguments so the item selected after binding is shown at
            // once; the handler ignores its arguments.
            CboTOXSWAFile_SelectionChangeCommitted(null, null);
        }

        #region Event Handling

        /// <summary>
        /// Handle user selecting a file name
        /// </summary>     
        private void CboTOXSWAFile_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when the bound list is empty, and the text box then stays as
            // already cleared.
            if (cboTOXSWAFile.SelectedIndex != -1)
            {
                var previousCursorState = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;

                txtViewReport.Clear();

                // With no ValueMember set, SelectedValue is the bound item itself; anything that
                // is not a TOXSWAData shows nothing.
                if (cboTOXSWAFile.SelectedValue is SWAN.FOCUSData.Data.TOXSWAData selectedTOXSWAItem)
                {
                    // The file read is TOXSWA\ plus RunID plus .sum under the project directory;
                    // for RunID R1 that is TOXSWA\R1.sum.
                    try
                    {
                        using StreamReader file = new(IOHelper.EnsureDirectorySeparator(projectDirectory) + "TOXSWA\\" + selectedTOXSWAItem.RunID + ".sum", IOHelper.TextFileEncoding);

                        string summaryText = file.ReadToEnd();

                        // The phrase "The run time was" is taken to mark a complete file;
                        // otherwise a placeholder message is shown in place of partial text.
                        if (summaryText.Contains("The run time was"))
                        {
                            txtViewReport.Text = summaryText;
                        }
                        else
                        {
                            txtViewReport.Text = "The summary file is not complete";
                        }
                    }
                    catch
                    {
                        // Any exception from opening or reading the file lands here and replaces
                        // the text box content with this two-line message.
                        txtViewReport.Text = "Could not read summary data from file " + selectedTOXSWAItem.SummaryFilePath;
                        txtViewReport.Text += Environment.NewLine;
                        txtViewReport.Text += "File is incomplete, missing or corrupted";
                    }
                }

                // Restores the cursor captured earlier; since the catch above takes every
                // exception, this line is reached after a failed read as well.
                Cursor.Current = previousCursorState;
            }
        }
        #endregion Event Handling

        #region Miscellaneous Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Miscellaneous Code

        #region Windows Designer Code
        /// <summary>
        /// This member called by the constructor is required to support the Windows Forms Designer.
        /// </summary>
        private void InitializeComponent()
        {
            controlGroup = new GroupBox();
            txtViewReport = new TextBox();
            panel1 = new TableLayoutPanel();
            lblTOXSWAFile = new Label();
            cboTOXSWAFile = new ComboBox();
            controlGroup.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // controlGroup
            // 
            controlGroup.Controls.Add(txtViewReport);
            controlGroup.Controls.Add(panel1);
            controlGroup.Dock = DockStyle.Fill;
            controlGroup.Location = new System.Drawing.Point(6, 6);
            controlGroup.Margin = new Padding(4, 3, 4, 3);
            controlGroup.Name = "controlGroup";
            controlGroup.Padding = new Padding(6);
            controlGroup.Size = new System.Drawing.Size(608, 330);
            controlGroup.TabIndex = 0;
            controlGroup.TabStop = false;
            controlGroup.Text = "View TOXSWA Summary Reports";
            // 
            // txtViewReport
            // 
            txtViewReport.Dock = DockStyle.Fill;
            txtViewReport.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            txtViewReport.Location = new System.Drawing.Point(6, 64);
            txtViewReport.Margin = new Padding(4, 3, 4, 3);
            txtViewReport.MaxLength = 0;
            txtViewReport.Multiline = true;
            txtViewReport.Name = "txtViewReport";
            txtViewReport.ReadOnly = true;
            txtViewReport.ScrollBars = ScrollBars.Both;
            txtViewReport.Size = new System.Drawing.Size(596, 260);
            txtViewReport.TabIndex = 3;
            txtViewReport.WordWrap = false;
            // 
            // panel1
            // 
            panel1.ColumnCount = 2;
            panel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            panel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            panel1.Controls.Add(lblTOXSWAFile);
            panel1.Controls.Add(cboTOXSWAFile);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new System.Drawing.Point(6, 21);
            panel1.Margin = new Padding(4, 3, 4, 3);
            panel1.Name = "panel1";
            panel1.RowCount = 1;
            panel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            panel1.Size = new System.Drawing.Size(596, 43);
            panel1.TabIndex = 4;
            // 
            // lblTOXSWAFile
            // 
            lblTOXSWAFile.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            lblTOXSWAFile.AutoSize = true;
            lblTOXSWAFile.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
            lblTOXSWAFile.Location = new System.Drawing.Point(4, 15);
            lblTOXSWAFile.Margin = new Padding(4, 0, 4, 0);
            lblTOXSWAFile.Name = "lblTOXSWAFile";
            lblTOXSWAFile.Size = new System.Drawing.Size(102, 13);
            lblTOXSWAFile.TabIndex = 0;
            lblTOXSWAFile.Text = "TOXSWA SUM file:";
            // 
            // cboTOXSWAFile
            // 
            cboTOXSWAFile.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            cboTOXSWAFile.DropDownStyle = ComboBoxStyle.DropDownList;
            cboTOXSWAFile.Location = new System.Drawing.Point(114, 11);
            cboTOXSWAFile.Margin = new Padding(4, 3, 4, 3);
            cboTOXSWAFile.Name = "cboTOXSWAFile";
            cboTOXSWAFile.Size = new System.Drawing.Size(478, 21);
            cboTOXSWAFile.TabIndex = 1;
            cboTOXSWAFile.SelectionChangeCommitted += new System.EventHandler(CboTOXSWAFile_SelectionChangeCommitted);
            // 
            // WizardPageViewReport
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Controls.Add(controlGroup);
            Font = new System.Drawing.Font("Segoe UI", 8.25F);
            Margin = new Padding(4, 3, 4, 3);
            Name = "WizardPageViewReport";
            Padding = new Padding(6);
            Size = new System.Drawing.Size(620, 342);
            controlGroup.ResumeLayout(false);
            controlGroup.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }
        private IContainer components;
        private GroupBox controlGroup;
        private Label lblTOXSWAFile;
        private ComboBox cboTOXSWAFile;
        private TextBox txtViewReport;
        private TableLayoutPanel panel1;
        #endregion Windows Designer Code
    }
}
