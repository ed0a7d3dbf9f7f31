/*
 * Shows one MitigationRow per planned modification of a project and writes the choices back.
 * Loading disposes the old rows, builds new ones stacked in a scrolling panel and sets the group
 * and substance texts. Saving pairs the rows with the project's PlannedModifications by position,
 * so that list must keep its count and order between loading and saving. The overloads without a
 * project index use project 0.
 */
using SWAN.FOCUSData.DataHandlers;
using SWAN.UI.GUITool.Controls.Wizard;
using Swan.ProcessingEngine.Parameters;

namespace SWAN.UI.GUITool
{
    /// <summary>
    /// Wizard page listing one MitigationRow per planned modification (scenario / water body) of
    /// a project; the choices made here decide which mitigation pages follow.
    /// </summary>
    public class WizardPageSelectMitigations : WizardPageControlBase
    {
        /// <summary>
        /// Indexed like ProjectDataList; read only for the vapour pressure shown in the substance
        /// text.
        /// </summary>
        private readonly List<IFOCUSDataManager> focusDataManagers;
        /// <summary>
        /// Rows currently shown, in the order of the project's PlannedModifications.
        /// </summary>
        private readonly List<MitigationRow> rows = [];

        private GroupBox mitigationsGroup;
        private TableLayoutPanel tableLayoutPanelHeader;
        private Label lblScenarioHeader;
        private Label lblWaterBodyHeader;
        private Label lblRunoffHeader;
        private Label lblSprayDriftHeader;
        private Label lblDAVHeader;
        private Panel rowsPanel;
        private Label lblSubstance;

        public WizardPageSelectMitigations(List<IFOCUSDataManager> focusDataManagers)
        {
            InitializeComponent();
            this.focusDataManagers = focusDataManagers;
        }

        protected override void UIThreadUpdateDataFromControl(WizardData wizardData)
        {
            // Without a project index the first project is used.
            UIThreadUpdateProjectDataFromControl(wizardData, 0);
        }

        protected override void UIThreadUpdateProjectDataFromControl(WizardData wizardData, int projectDataIndex)
        {
            // Rows were built from this project's list in the same order, so they pair by position.
            foreach (var (row, plannedModifications) in rows.Zip(wizardData.ProjectDataList[projectDataIndex].PlannedModifications, (r, p) => (r, p)))
            {
                // Zip stops at the shorter list, so extra rows or extra modifications are left
                // untouched.
                row.GetPlannedModifications(plannedModifications);
            }
        }

        protected override void UIThreadUpdateControlFromData(WizardData wizardData)
        {
            UIThreadUpdateControlFromProjectData(wizardData, 0);
        }

        protected override void UIThreadUpdateControlFromProjectData(WizardData wizardData, int projectDataIndex)
        {
            ProjectData projectData = wizardData.ProjectDataList[projectDataIndex];
            // The same threshold is given to every row and shown in the substance text.
            double vapourPressureThreshold = projectData.DAVData.DAVConfig.VapourPressureThreshold;

            rowsPanel.SuspendLayout();
            // Old rows are disposed and cleared first, so reloading does not leave duplicates in
            // the panel.
            rows.ForEach(x => x.Dispose());
            rows.Clear();
            foreach (PlannedModifications plannedModifications in projectData.PlannedModifications)
            {
                // Location uses rows.Count before this row is added: with a row height of 30, the
                // third row gets y = 60.
                var row = new MitigationRow(vapourPressureThreshold);
                // Rows stack downwards in list order and stretch with the panel.
                row.Location = new Point(0, rows.Count * row.Height);
                // Width follows the panel's client area, which leaves out a visible scroll bar.
                row.Width = rowsPanel.ClientSize.Width;
                row.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                row.SetPlannedModifications(plannedModifications);
                rows.Add(row);
                rowsPanel.Controls.Add(row);
            }

            // Layout was suspended while rows were added and is recalculated once here.
            rowsPanel.ResumeLayout();

            // The texts are set from this project's data on each load.
            mitigationsGroup.Text = "Select mitigations for project: " + projectData.SourceProjectName;
            // focusDataManagers is indexed like ProjectDataList; the vapour pressure decides the
            // dry deposition default of each row.
            lblSubstance.Text = $"Substance: {projectData.Substance} (vapour pressure = {focusDataManagers[projectDataIndex].VapourPressure} Pa; dry deposition mitigation is planned from {vapourPressureThreshold} Pa)";
        }

        /// <summary>
        /// Clicking a column header inverts that mitigation on every row where it can be changed.
        /// </summary>
        private void LblRunoffHeader_Click(object sender, EventArgs e) => rows.ForEach(x => x.InvertRunoffPlanned());

        /// <summary>
        /// Each row decides whether its spray drift choice can be changed.
        /// </summary>
        private void LblSprayDriftHeader_Click(object sender, EventArgs e) => rows.ForEach(x => x.InvertSprayDriftPlanned());

        /// <summary>
        /// Each row decides whether its dry deposition choice can be changed.
        /// </summary>
        private void LblDAVHeader_Click(object sender, EventArgs e) => rows.ForEach(x => x.InvertDAVPlanned());

        /// <summary>
        /// Lays out a group filled by a top header, a scrolling rows panel and a bottom substance
        /// label. The header splits into five 20 percent columns. The three mitigation headers get
        /// a hand cursor and a click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.mitigationsGroup = new GroupBox();
            this.tableLayoutPanelHeader = new TableLayoutPanel();
            this.lblScenarioHeader = new Label();
            this.lblWaterBodyHeader = new Label();
            this.lblRunoffHeader = new Label();
            this.lblSprayDriftHeader = new Label();
            this.lblDAVHeader = new Label();
            this.rowsPanel = new Panel();
            this.lblSubstance = new Label();
            this.mitigationsGroup.SuspendLayout();
            this.tableLayoutPanelHeader.SuspendLayout();
            this.SuspendLayout();
            this.mitigationsGroup.Controls.Add(this.rowsPanel);
            this.mitigationsGroup.Controls.Add(this.tableLayoutPanelHeader);
            this.mitigationsGroup.Controls.Add(this.lblSubstance);
            this.mitigationsGroup.Dock = DockStyle.Fill;
            this.mitigationsGroup.Location = new Point(5, 5);
            this.mitigationsGroup.Name = "mitigationsGroup";
            this.mitigationsGroup.Size = new Size(613, 331);
            this.mitigationsGroup.TabIndex = 0;
            this.mitigationsGroup.TabStop = false;
            this.mitigationsGroup.Text = "<SET BY CODE>";
            // The header has the five equal columns of MitigationRow.
            this.tableLayoutPanelHeader.ColumnCount = 5;
            for (int i = 0; i < 5; i++)
            {
                this.tableLayoutPanelHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            }
            this.tableLayoutPanelHeader.Controls.Add(this.lblScenarioHeader, 0, 0);
            this.tableLayoutPanelHeader.Controls.Add(this.lblWaterBodyHeader, 1, 0);
            this.tableLayoutPanelHeader.Controls.Add(this.lblRunoffHeader, 2, 0);
            this.tableLayoutPanelHeader.Controls.Add(this.lblSprayDriftHeader, 3, 0);
            this.tableLayoutPanelHeader.Controls.Add(this.lblDAVHeader, 4, 0);
            this.tableLayoutPanelHeader.Dock = DockStyle.Top;
            this.tableLayoutPanelHeader.Name = "tableLayoutPanelHeader";
            this.tableLayoutPanelHeader.RowCount = 1;
            this.tableLayoutPanelHeader.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelHeader.Size = new Size(607, 24);
            this.tableLayoutPanelHeader.TabIndex = 1;
            foreach (Label header in new Label[] { this.lblScenarioHeader, this.lblWaterBodyHeader, this.lblRunoffHeader, this.lblSprayDriftHeader, this.lblDAVHeader })
            {
                header.Dock = DockStyle.Fill;
                header.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold);
                header.ForeColor = Color.FromArgb(0, 66, 99);
                header.TextAlign = ContentAlignment.MiddleCenter;
            }
            foreach (Label header in new Label[] { this.lblRunoffHeader, this.lblSprayDriftHeader, this.lblDAVHeader })
            {
                header.Cursor = Cursors.Hand;
            }
            this.lblScenarioHeader.Text = "Scenario";
            this.lblWaterBodyHeader.Text = "Water Body";
            this.lblRunoffHeader.Text = "Run-off";
            this.lblRunoffHeader.Click += this.LblRunoffHeader_Click;
            this.lblSprayDriftHeader.Text = "Spray Drift";
            this.lblSprayDriftHeader.Click += this.LblSprayDriftHeader_Click;
            this.lblDAVHeader.Text = "Dry Deposition";
            this.lblDAVHeader.Click += this.LblDAVHeader_Click;
            this.rowsPanel.AutoScroll = true;
            this.rowsPanel.BackColor = Color.White;
            this.rowsPanel.Dock = DockStyle.Fill;
            this.rowsPanel.Name = "rowsPanel";
            this.rowsPanel.TabIndex = 2;
            this.lblSubstance.Dock = DockStyle.Bottom;
            this.lblSubstance.ForeColor = Color.FromArgb(0, 44, 77);
            this.lblSubstance.Name = "lblSubstance";
            this.lblSubstance.Size = new Size(607, 24);
            this.lblSubstance.TabIndex = 3;
            this.lblSubstance.TextAlign = ContentAlignment.MiddleLeft;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.Controls.Add(this.mitigationsGroup);
            this.Font = new Font("Segoe UI", 8.25F);
            this.Name = "WizardPageSelectMitigations";
            this.Padding = new Padding(5);
            this.Size = new Size(623, 341);
            this.tableLayoutPanelHeader.ResumeLayout(false);
            this.mitigationsGroup.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
