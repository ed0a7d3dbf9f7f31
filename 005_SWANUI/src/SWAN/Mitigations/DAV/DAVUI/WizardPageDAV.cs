/*
 * Edits a 24-row grid of hourly dry-deposition rates, with a read-only hour label column followed
 * by one float rate column per application. Values move between a project's
 * DAVData.DepositionValues array and a DataTable that the DataGridView shows through a DataView.
 * Loading calls ReconfigureGrid before UpdateGridData, because the table's column count decides
 * how many values are copied. Clipboard paste, Set All and Copy To All all write straight into the
 * DataTable rows, so GetGridData picks up their changes when the page is saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using SWAN.Infrastructure.Errors;
using SWAN.UI.GUITool.Controls.Wizard;
using Swan.ProcessingEngine.Parameters;

namespace SWAN.Mitigations.DAV.DAVUI
{
    /// <summary>
    /// The wizard page for the DAV tool
    /// </summary>
    public class WizardPageDAV : WizardPageControlBase
    {
        private const string HourColumnHeader = "Hour";
        private const string RateColumnHeader = "Rate";
        /// <summary>
        /// Fixed row count: one row per hour, 0 - 1 through 23 - 24.
        /// </summary>
        private const int NumberOfRowsInGrid = 24;
        /// <summary>
        /// Column width of the stored deposition array; GetGridData requires 24 × 8 = 192 elements.
        /// </summary>
        private const int MaximumColumnCountInGrid = 8;

        /// <summary>
        /// Holds the Hour column plus one rate column per application; the grid only ever shows
        /// this table through dataView.
        /// </summary>
        private readonly DataTable dataTable = new DataTable("GridData");
        private DataView dataView;
        private IContainer components;
        private ToolStripMenuItem mnuPaste;
        private GroupBox controlGroup;
        private ContextMenuStrip contextMenu;
        private DataGridView grid;
        private Panel setAllPanel;
        private Button setAllButton;
        private TextBox setAllTextBox;
        private Button copyToAllButton;
        private Panel panel1;
        private ToolTip toolTip;
        private TableLayoutPanel tableLayoutPanelSetAll;

        /// <summary>
        /// Construct a DAV wizard page
        /// </summary>
        public WizardPageDAV()
        {
            // The grid must exist before ReconfigureGrid can bind to it. The empty table has 0
            // columns, and 0 - 1 differs from 1, so a single-rate layout is built.
            InitializeComponent();

            ReconfigureGrid(1);
        }

        /// <summary>
        /// Perform some processing required to move data from the
        /// control to the data object in the wizard class
        /// </summary>
        /// <param name="wizardData">The wizard data object</param>
        protected override void UIThreadUpdateDataFromControl(WizardData wizardData)
        {
            // The single-project path always works on the first project data entry.
            UIThreadUpdateProjectDataFromControl(wizardData, 0);
        }

        /// <summary>
        /// Copy the grid values into the deposition values of the project data
        /// </summary>
        /// <param name="wizardData">The wizard data object</param>
        /// <param name="projectDataIndex">The project data index</param>
        protected override void UIThreadUpdateProjectDataFromControl(WizardData wizardData, int projectDataIndex)
        {
            ProjectData projectData = wizardData.ProjectDataList[projectDataIndex];
            GetGridData(projectData.DAVData.DepositionValues);
        }

        /// <summary>
        /// Update the grid from the data
        /// </summary>
        /// <param name="wizardData">The wizard data object</param>
        protected override void UIThreadUpdateControlFromData(WizardData wizardData)
        {
            UIThreadUpdateControlFromProjectData(wizardData, 0);
        }

        /// <summary>
        /// Update the grid from the project data
        /// </summary>
        /// <param name="wizardData">The wizard data object</param>
        /// <param name="projectDataIndex">The project data index</param>
        protected override void UIThreadUpdateControlFromProjectData(WizardData wizardData, int projectDataIndex)
        {
            ProjectData projectData = wizardData.ProjectDataList[projectDataIndex];

            // Columns must match the project's application count before UpdateGridData runs, since
            // that method copies one value per rate column.
            ReconfigureGrid(projectData.NumberOfApplications);

            UpdateGridData(projectData.DAVData.DepositionValues);
        }

        /// <summary>
        /// Reset the dataset and grid to match the required number of columns
        /// </summary>
        /// <param name="numberOfApplications">Number of applications</param>
        private void ReconfigureGrid(int numberOfApplications)
        {
            // Column count minus the Hour column is compared with the request. When they already
            // match, the columns are left as they are and only the rows change later.
            if (dataTable.Columns.Count - 1 != numberOfApplications)
            {
                grid.SuspendLayout();
                // The grid is detached while the table's columns are rebuilt, then rebound at the
                // DataSource assignment below so it generates columns from the new layout.
                grid.DataSource = null;

                // Clear columns and add Hour column
                dataTable.Columns.Clear();
                dataTable.Columns.Add(HourColumnHeader, typeof(string));
                // Don't want the user to be able to edit the hour column
                dataTable.Columns[HourColumnHeader].ReadOnly = true;

                // Add in the rate columns
                for (int i = 0; i < numberOfApplications; i++)
                {
                    // Rate columns are numbered from 1. For 3 applications this gives Rate (1),
                    // Rate (2) and Rate (3), and the grid looks up its columns by these exact
                    // names.
                    dataTable.Columns.Add($"{RateColumnHeader} ({i + 1})", typeof(float));
                }

                dataView = new DataView(dataTable)
                {
                    // Don't want the user to be able to add rows
                    AllowNew = false
                };

                grid.DataSource = dataView;

                // Set the grid properties to remove sorting and centre the text
                grid.Columns[HourColumnHeader].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                grid.Columns[HourColumnHeader].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                grid.Columns[HourColumnHeader].SortMode = DataGridViewColumnSortMode.NotSortable;

                for (int i = 0; i < numberOfApplications; i++)
                {
                    grid.Columns[$"{RateColumnHeader} ({i + 1})"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    grid.Columns[$"{RateColumnHeader} ({i + 1})"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    grid.Columns[$"{RateColumnHeader} ({i + 1})"].SortMode = DataGridViewColumnSortMode.NotSortable;
                }

                grid.RowHeadersVisible = false;
                grid.AllowUserToOrderColumns = false;

                grid.ResumeLayout();
                // Shown only when there are at least two rate columns, for example Hour, Rate (1)
                // and Rate (2) give a count of 3.
                copyToAllButton.Visible = dataTable.Columns.Count > 2;
            }
        }

        /// <summary>
        /// The paste menu was clicked and need to handle the copying of
        /// data from the clipboard into the grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MnuPaste_Click(object sender, EventArgs e)
        {
            float[,] data = GetClipboardData();
            if (data != null)
            {
                // A null result means the clipboard did not hold a complete grid, so the rows are
                // left untouched.
                UpdateGridData(data);
            }
        }

        /// <summary>
        /// Update the grid with the provided data
        /// </summary>
        /// <param name="newData">Two dimensional array of the data</param>
        private void UpdateGridData(float[,] newData)
        {
            if (newData != null)
            {
                // Removes rows only; the columns set by ReconfigureGrid remain.
                dataTable.Clear();

                int numberOfColumns = dataTable.Columns.Count - 1;
                for (int i = 0; i < NumberOfRowsInGrid; i++)
                {
                    object[] rowData = new object[numberOfColumns + 1];
                    // Hour label for row i, for example row 5 becomes "5 - 6".
                    rowData[0] = $"{i} - {i + 1}";
                    for (int j = 0; j < numberOfColumns; j++)
                    {
                        // Only the first numberOfColumns entries of each source row are read; any
                        // further columns in the array are ignored.
                        rowData[j + 1] = newData[i, j];
                    }
                    dataTable.Rows.Add(rowData);
                }
            }
        }

        /// <summary>
        /// Put the data from the grid into the array of floats
        /// </summary>
        /// <param name="data">The float array to place the values into</param>
        private void GetGridData(float[,] data)
        {
            if (data != null)
            {
                int numberOfColumns = dataTable.Columns.Count - 1;
                // Length counts every element, so the array must be exactly 24 × 8 whatever the
                // number of applications.
                if (data.Length != NumberOfRowsInGrid * MaximumColumnCountInGrid)
                {
                    throw new FOCUSException("Incorrect number of grid data points");
                }

                // A cleared rate cell holds DBNull. It is refused before anything is written, so
                // the stored values stay as they were.
                if (dataTable.Rows.Cast<DataRow>().Any(r => r.ItemArray.Contains(DBNull.Value)))
                {
                    throw new FOCUSException("Every rate of dry deposition must be a valid number");
                }

                for (int i = 0; i < NumberOfRowsInGrid; i++)
                {
                    for (int j = 0; j < numberOfColumns; j++)
                    {
                        // Every rate cell holds a float here, as DBNull was refused above.
                        data[i, j] = (float)dataTable.Rows[i].ItemArray[j + 1];
                    }
                    // Columns beyond the current application count are zeroed. With 2
                    // applications, data[i, 2] through data[i, 7] become 0.
                    for (int j = numberOfColumns; j < MaximumColumnCountInGrid; j++)
                    {
                        data[i, j] = 0f;
                    }
                }
            }
        }

        /// <summary>
        /// Enable/disable the paste if the clipboard has correct data on it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContextMenu_Popup(object sender, CancelEventArgs e)
        {
            // The clipboard is parsed completely each time the menu opens, so Paste is enabled
            // only for text that would paste in full.
            bool hasValidClipboardData = GetClipboardData() != null;
            mnuPaste.Enabled = hasValidClipboardData;
        }

        /// <summary>
        /// Get clipboard data in a format usable by the grid control
        /// </summary>
        /// <returns>Two dimensional array of floats containing the data from the clipboard</returns>
        private float[,] GetClipboardData()
        {
            float[,] returnData = null;

            // Each pasted line must supply exactly this many values, one per rate column; the hour
            // labels are not part of the pasted text.
            int numberOfDataColumns = dataTable.Columns.Count - 1;

            try
            {
                IDataObject data = Clipboard.GetDataObject();
                if (data != null)
                {
                    if (data.GetDataPresent(DataFormats.StringFormat))
                    {
                        if (data.GetData(DataFormats.StringFormat) is string allText)
                        {
                            // Sized to the current rate columns, so text copied for a different
                            // number of applications is rejected by the length check below.
                            returnData = new float[NumberOfRowsInGrid, numberOfDataColumns];

                            using (System.IO.StringReader reader = new System.IO.StringReader(allText))
                            {
                                string line = null;
                                int lineNumber = 0;
                                // ReadLine does not return an empty line after a final newline, so
                                // text ending in a newline after the 24th row still counts as 24
                                // lines.
                                while ((line = reader.ReadLine()) != null)
                                {
                                    // A 25th line means more rows than the grid holds, and the
                                    // whole paste is refused.
                                    if (lineNumber == NumberOfRowsInGrid)
                                    {
                                        returnData = null;
                                        break;
                                    }

                                    // Values are tab-separated, as in a spreadsheet row copied to
                                    // the clipboard.
                                    string[] lineData = line.Split('\t');
                                    if (lineData.Length != numberOfDataColumns)
                                    {
                                        // Incorrect items on line
                                        returnData = null;
                                        break;
                                    }

                                    for (int i = 0; i < numberOfDataColumns; i++)
                                    {
                                        // Parsing uses the current culture, so the decimal
                                        // separator must match the user's settings, for example
                                        // "0,5" under a comma-decimal culture.
                                        returnData[lineNumber, i] = float.Parse(lineData[i], System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
                                    }

                                    lineNumber++;
                                }

                                // Fewer than 24 lines also refuses the paste, for example when 23
                                // rows are copied.
                                if (lineNumber != NumberOfRowsInGrid)
                                {
                                    // Did not get a complete set of data
                                    returnData = null;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any failure, whether in clipboard access or in a value float.Parse cannot read,
                // produces null. That disables Paste and makes a paste do nothing.
                returnData = null;
            }

            return returnData;
        }

        /// <summary>
        /// Writes the text box value into every rate cell of every row and leaves the hour labels
        /// unchanged.
        /// </summary>
        private void SetAllButton_Click(object sender, EventArgs e)
        {
            foreach (DataRow r in dataTable.Rows.OfType<DataRow>())
            {
                foreach (DataColumn c in dataTable.Columns.OfType<DataColumn>())
                {
                    // The first column is Hour, which is read-only, so it is skipped.
                    if (c != dataTable.Columns.OfType<DataColumn>().First())
                    {
                        // The text is parsed again for each cell; the button is only enabled while
                        // the text parses (see SetAllTextBox_TextChanged).
                        r[c] = float.Parse(setAllTextBox.Text);
                    }
                }
            }
        }

        private void SetAllTextBox_TextChanged(object sender, EventArgs e)
        {
            // Enables Set All only while the text is a valid float, so the click handler's parse
            // succeeds.
            setAllButton.Enabled = float.TryParse(setAllTextBox.Text, out _);
        }

        /// <summary>
        /// Copies each row's Rate (1) value into all of that row's other rate columns.
        /// </summary>
        private void CopyToAllButton_Click(object sender, EventArgs e)
        {
            // Loop through and copy the first rate to all rates
            foreach (DataRow r in dataTable.Rows.OfType<DataRow>())
            {
                // Starts at index 2 because index 0 is Hour and index 1 is Rate (1), the source
                // column.
                for (int i = 2; i < dataTable.Columns.Count; i++)
                {
                    // A cleared Rate (1) cell copies its DBNull across, and GetGridData then
                    // rejects it on save.
                    r[i] = r[1];
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the tool tip and the context menu, so disposing it releases both.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.copyToAllButton = new System.Windows.Forms.Button();
            this.setAllButton = new System.Windows.Forms.Button();
            this.grid = new System.Windows.Forms.DataGridView();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.controlGroup = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.setAllPanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanelSetAll = new System.Windows.Forms.TableLayoutPanel();
            this.setAllTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.controlGroup.SuspendLayout();
            this.panel1.SuspendLayout();
            this.setAllPanel.SuspendLayout();
            this.tableLayoutPanelSetAll.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 5000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 500;
            this.toolTip.ShowAlways = true;
            // 
            // copyToAllButton
            // 
            this.copyToAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.copyToAllButton.Location = new System.Drawing.Point(467, 6);
            this.copyToAllButton.Name = "copyToAllButton";
            this.copyToAllButton.Size = new System.Drawing.Size(133, 30);
            this.copyToAllButton.TabIndex = 3;
            this.copyToAllButton.Text = "Copy \"Rate (1)\" to All";
            this.toolTip.SetToolTip(this.copyToAllButton, "Copies the entire \"Rate (1)\" column to the other rate columns");
            this.copyToAllButton.UseVisualStyleBackColor = true;
            this.copyToAllButton.Click += new System.EventHandler(this.CopyToAllButton_Click);
            // 
            // setAllButton
            // 
            this.setAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.setAllButton.Enabled = false;
            this.setAllButton.Location = new System.Drawing.Point(83, 3);
            this.setAllButton.Name = "setAllButton";
            this.setAllButton.Size = new System.Drawing.Size(74, 20);
            this.setAllButton.TabIndex = 1;
            this.setAllButton.Text = "Set All";
            this.toolTip.SetToolTip(this.setAllButton, "Sets all rates in the table to this value");
            this.setAllButton.UseVisualStyleBackColor = true;
            this.setAllButton.Click += new System.EventHandler(this.SetAllButton_Click);
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeColumns = false;
            this.grid.AllowUserToResizeRows = false;
            this.grid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.grid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.ContextMenuStrip = this.contextMenu;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(5, 20);
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(600, 221);
            this.grid.TabIndex = 1;
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuPaste});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(103, 26);
            this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenu_Popup);
            // 
            // mnuPaste
            // 
            this.mnuPaste.Name = "mnuPaste";
            this.mnuPaste.Size = new System.Drawing.Size(102, 22);
            this.mnuPaste.Text = "Paste";
            this.mnuPaste.Click += new System.EventHandler(this.MnuPaste_Click);
            // 
            // controlGroup
            // 
            this.controlGroup.Controls.Add(this.grid);
            this.controlGroup.Controls.Add(this.panel1);
            this.controlGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlGroup.Location = new System.Drawing.Point(5, 5);
            this.controlGroup.Name = "controlGroup";
            this.controlGroup.Padding = new System.Windows.Forms.Padding(5);
            this.controlGroup.Size = new System.Drawing.Size(610, 289);
            this.controlGroup.TabIndex = 0;
            this.controlGroup.TabStop = false;
            this.controlGroup.Text = "Enter Hourly Rates Of Dry Deposition After Volatilisation For Each Application";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.copyToAllButton);
            this.panel1.Controls.Add(this.setAllPanel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(5, 241);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(600, 43);
            this.panel1.TabIndex = 4;
            // 
            // setAllPanel
            // 
            this.setAllPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.setAllPanel.AutoSize = true;
            this.setAllPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.setAllPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.setAllPanel.Controls.Add(this.tableLayoutPanelSetAll);
            this.setAllPanel.Location = new System.Drawing.Point(3, 3);
            this.setAllPanel.Name = "setAllPanel";
            this.setAllPanel.Size = new System.Drawing.Size(167, 33);
            this.setAllPanel.TabIndex = 2;
            // 
            // tableLayoutPanelSetAll
            // 
            this.tableLayoutPanelSetAll.ColumnCount = 2;
            this.tableLayoutPanelSetAll.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelSetAll.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanelSetAll.Controls.Add(this.setAllTextBox);
            this.tableLayoutPanelSetAll.Controls.Add(this.setAllButton);
            this.tableLayoutPanelSetAll.Location = new System.Drawing.Point(2, 2);
            this.tableLayoutPanelSetAll.Name = "tableLayoutPanelSetAll";
            this.tableLayoutPanelSetAll.RowCount = 1;
            this.tableLayoutPanelSetAll.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelSetAll.Size = new System.Drawing.Size(160, 26);
            this.tableLayoutPanelSetAll.TabIndex = 2;
            // 
            // setAllTextBox
            // 
            this.setAllTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.setAllTextBox.Location = new System.Drawing.Point(3, 3);
            this.setAllTextBox.Name = "setAllTextBox";
            this.setAllTextBox.Size = new System.Drawing.Size(74, 22);
            this.setAllTextBox.TabIndex = 0;
            this.setAllTextBox.TextChanged += new System.EventHandler(this.SetAllTextBox_TextChanged);
            // 
            // WizardPageDAV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoSize = true;
            this.Controls.Add(this.controlGroup);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "WizardPageDAV";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(620, 299);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.controlGroup.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.setAllPanel.ResumeLayout(false);
            this.tableLayoutPanelSetAll.ResumeLayout(false);
            this.tableLayoutPanelSetAll.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
