/*
 * Shows one scenario and water body as a row with three check boxes that mirror the spray drift,
 * runoff and DAV flags of a PlannedModifications object. SetPlannedModifications loads the flags
 * and binds the object, and from then on each box's CheckedChanged handler writes its flag
 * straight back to it. GetPlannedModifications copies the box states into whatever object is
 * passed in. The handlers chain: checking runoff checks spray drift, and a spray drift change
 * recomputes the DAV box, whose own handler then stores the DAV flag.
 */
using System;
using Swan.ProcessingEngine.Parameters;

namespace SWAN.UI.GUITool
{
    public class MitigationRow : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Null until SetPlannedModifications runs, and the change handlers do nothing while it is
        /// null.
        /// </summary>
        private PlannedModifications? plannedModifications;

        /// <summary>
        /// Passed to ShouldApplyDAVMitigation each time the spray drift box changes.
        /// </summary>
        private double vapourPressureThreshold;

        public MitigationRow(double vapourPressureThreshold)
        {
            InitializeComponent();
            this.vapourPressureThreshold = vapourPressureThreshold;
        }

        public void SetPlannedModifications(PlannedModifications plannedModifications)
        {
            this.plannedModifications = plannedModifications;
            lblScenario.Text = plannedModifications.ScenarioName;
            lblWaterBody.Text = plannedModifications.WaterbodyName;
            // The handlers are detached while loading so the stored flags are shown as they are.
            // Otherwise loading runoff as true would force spray drift on, and a spray drift
            // change would overwrite the loaded DAV flag.
            chkSprayDrift.CheckedChanged -= ChkSprayDrift_CheckedChanged;
            chkRunoff.CheckedChanged -= ChkRunoff_CheckedChanged;
            chkDAV.CheckedChanged -= ChkDAV_CheckedChanged;
            chkSprayDrift.Checked = plannedModifications.SprayDriftMitigationPlanned;
            chkRunoff.Checked = plannedModifications.RunoffMitigationPlanned;
            chkDAV.Checked = plannedModifications.DAVMitigationPlanned;
            chkSprayDrift.CheckedChanged += ChkSprayDrift_CheckedChanged;
            chkRunoff.CheckedChanged += ChkRunoff_CheckedChanged;
            chkDAV.CheckedChanged += ChkDAV_CheckedChanged;
            // Only whether the box is enabled is decided here; the loaded runoff flag is shown
            // whatever this returns.
            chkRunoff.Enabled = plannedModifications.CanApplyRunoffMitigation();
        }

        public void GetPlannedModifications(PlannedModifications plannedModifications)
        {
            plannedModifications.SprayDriftMitigationPlanned = chkSprayDrift.Checked;
            plannedModifications.RunoffMitigationPlanned = chkRunoff.Checked;
            plannedModifications.DAVMitigationPlanned = chkDAV.Checked;
        }

        /// <summary>
        /// Toggling goes through the Checked property, so the change handler and its knock-on
        /// updates run as if the user had clicked. A disabled box is left alone.
        /// </summary>
        public void InvertSprayDriftPlanned()
        {
            if (chkSprayDrift.Enabled)
                chkSprayDrift.Checked = !chkSprayDrift.Checked;
        }

        public void InvertRunoffPlanned()
        {
            if (chkRunoff.Enabled)
                chkRunoff.Checked = !chkRunoff.Checked;
        }

        public void InvertDAVPlanned()
        {
            if (chkDAV.Enabled)
                chkDAV.Checked = !chkDAV.Checked;
        }

        private void ChkSprayDrift_CheckedChanged(object sender, EventArgs e)
        {
            if (plannedModifications != null)
            {
                plannedModifications.SprayDriftMitigationPlanned = chkSprayDrift.Checked;

                // The DAV box follows this rule rather than the user's last choice. Setting it
                // raises ChkDAV_CheckedChanged when the value differs, and that handler stores the
                // result.
                chkDAV.Checked = plannedModifications.ShouldApplyDAVMitigation(vapourPressureThreshold);
            }
        }

        private void ChkRunoff_CheckedChanged(object sender, EventArgs e)
        {
            if (plannedModifications != null)
            {
                plannedModifications.RunoffMitigationPlanned = chkRunoff.Checked;

                if (chkRunoff.Checked)
                {
                    // If spray drift was unchecked, this raises its handler, which in turn
                    // recomputes DAV.
                    chkSprayDrift.Checked = true;
                }
            }
        }

        private void ChkDAV_CheckedChanged(object sender, EventArgs e)
        {
            if (plannedModifications != null)
            {
                plannedModifications.DAVMitigationPlanned = chkDAV.Checked;
            }
        }

        private void MitigationRow_Resize(object sender, EventArgs e)
        {
            // Keeps the one-pixel separator line under the row as wide as the control.
            separator.Width = ClientSize.Width;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblScenario = new System.Windows.Forms.Label();
            lblWaterBody = new System.Windows.Forms.Label();
            chkSprayDrift = new System.Windows.Forms.CheckBox();
            chkRunoff = new System.Windows.Forms.CheckBox();
            chkDAV = new System.Windows.Forms.CheckBox();
            separator = new System.Windows.Forms.Label();
            tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            tableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // lblScenario
            // 
            lblScenario.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            lblScenario.Location = new System.Drawing.Point(3, 3);
            lblScenario.Name = "lblScenario";
            lblScenario.Size = new System.Drawing.Size(114, 16);
            lblScenario.TabIndex = 0;
            lblScenario.Text = "Scenario";
            lblScenario.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblWaterBody
            // 
            lblWaterBody.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            lblWaterBody.Location = new System.Drawing.Point(123, 3);
            lblWaterBody.Name = "lblWaterBody";
            lblWaterBody.Size = new System.Drawing.Size(114, 16);
            lblWaterBody.TabIndex = 1;
            lblWaterBody.Text = "Water Body";
            lblWaterBody.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chkSprayDrift
            // 
            chkSprayDrift.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            chkSprayDrift.Location = new System.Drawing.Point(412, 3);
            chkSprayDrift.Name = "chkSprayDrift";
            chkSprayDrift.Size = new System.Drawing.Size(16, 16);
            chkSprayDrift.TabIndex = 2;
            chkSprayDrift.CheckedChanged += ChkSprayDrift_CheckedChanged;
            // 
            // chkRunoff
            // 
            chkRunoff.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            chkRunoff.Location = new System.Drawing.Point(292, 3);
            chkRunoff.Name = "chkRunoff";
            chkRunoff.Size = new System.Drawing.Size(16, 16);
            chkRunoff.TabIndex = 3;
            chkRunoff.CheckedChanged += ChkRunoff_CheckedChanged;
            // 
            // chkDAV
            // 
            chkDAV.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            chkDAV.Location = new System.Drawing.Point(532, 3);
            chkDAV.Name = "chkDAV";
            chkDAV.Size = new System.Drawing.Size(16, 16);
            chkDAV.TabIndex = 4;
            chkDAV.CheckedChanged += ChkDAV_CheckedChanged;
            // 
            // separator
            // 
            separator.BackColor = System.Drawing.SystemColors.Control;
            separator.Location = new System.Drawing.Point(0, 21);
            separator.Name = "separator";
            separator.Size = new System.Drawing.Size(352, 1);
            separator.TabIndex = 5;
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.ColumnCount = 5;
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            tableLayoutPanel.Controls.Add(chkDAV, 4, 0);
            tableLayoutPanel.Controls.Add(chkSprayDrift, 3, 0);
            tableLayoutPanel.Controls.Add(lblScenario, 0, 0);
            tableLayoutPanel.Controls.Add(lblWaterBody, 1, 0);
            tableLayoutPanel.Controls.Add(chkRunoff, 2, 0);
            tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.RowCount = 1;
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel.Size = new System.Drawing.Size(600, 22);
            tableLayoutPanel.TabIndex = 6;
            // 
            // MitigationRow
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(tableLayoutPanel);
            Controls.Add(separator);
            Font = new System.Drawing.Font("Segoe UI", 8.25F);
            Name = "MitigationRow";
            Size = new System.Drawing.Size(600, 22);
            Resize += MitigationRow_Resize;
            tableLayoutPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        private System.ComponentModel.IContainer? components = null;
        private System.Windows.Forms.Label lblScenario;
        private System.Windows.Forms.Label lblWaterBody;
        private System.Windows.Forms.CheckBox chkSprayDrift;
        private System.Windows.Forms.CheckBox chkRunoff;
        private System.Windows.Forms.CheckBox chkDAV;
        private System.Windows.Forms.Label separator;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
    }
}
