namespace SWAN.UI.GUITool.Controls
{
    public partial class CreateStepFourSingleProject
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Gets or sets the toxswa configuration group.
        /// </summary>
        /// <value>
        /// The toxswa configuration group.
        /// </value>
        private System.Windows.Forms.GroupBox toxswaGroup;

        /// <summary>
        /// Gets or sets the chk run toxswa checkbox.
        /// </summary>
        /// <value>
        /// The chk run toxswa checkbox.
        /// </value>
        internal System.Windows.Forms.CheckBox chkRunTOXSWA;

        /// <summary>
        /// Gets or sets the toxswa location selection button.
        /// </summary>
        /// <value>
        /// The toxswa location selection button.
        /// </value>
        internal System.Windows.Forms.Button cmdBrowse;

        /// <summary>
        /// Gets or sets the toxswa location selection textbox.
        /// </summary>
        /// <value>
        /// The toxswa location selection textbox.
        /// </value>
        internal System.Windows.Forms.TextBox txtTOXSWALocation;

        /// <summary>
        /// Gets or sets the toxswa location label.
        /// </summary>
        /// <value>
        /// The toxswa location label.
        /// </value>
        private System.Windows.Forms.Label lblTOXSWALocation;

        /// <summary>
        /// Gets or sets the open toxswa file dialog.
        /// </summary>
        /// <value>
        /// The open toxswa file dialog.
        /// </value>
        private System.Windows.Forms.OpenFileDialog openFileDialog;

        /// <summary>
        /// Gets or sets the table layout panel for toxswa location.
        /// </summary>
        /// <value>
        /// The table layout panel for toxswa location.
        /// </value>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelToxswaLocation;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method initialises the form components.
        /// </summary>
        private void InitializeComponent()
        {
            toxswaGroup = new System.Windows.Forms.GroupBox();
            tableLayoutPanelToxswaLocation = new System.Windows.Forms.TableLayoutPanel();
            lblTOXSWALocation = new System.Windows.Forms.Label();
            txtTOXSWALocation = new System.Windows.Forms.TextBox();
            cmdBrowse = new System.Windows.Forms.Button();
            chkRunTOXSWA = new System.Windows.Forms.CheckBox();
            openFileDialog = new System.Windows.Forms.OpenFileDialog();
            toxswaGroup.SuspendLayout();
            tableLayoutPanelToxswaLocation.SuspendLayout();
            SuspendLayout();
            // 
            // toxswaGroup
            // 
            toxswaGroup.Controls.Add(tableLayoutPanelToxswaLocation);
            toxswaGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            toxswaGroup.Location = new System.Drawing.Point(0, 0);
            toxswaGroup.Name = "toxswaGroup";
            toxswaGroup.Size = new System.Drawing.Size(620, 150);
            toxswaGroup.TabIndex = 2;
            toxswaGroup.TabStop = false;
            toxswaGroup.Text = "Configure TOXSWA";
            // 
            // tableLayoutPanelToxswaLocation
            // 
            tableLayoutPanelToxswaLocation.ColumnCount = 3;
            tableLayoutPanelToxswaLocation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            tableLayoutPanelToxswaLocation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            tableLayoutPanelToxswaLocation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            tableLayoutPanelToxswaLocation.Controls.Add(txtTOXSWALocation, 1, 1);
            tableLayoutPanelToxswaLocation.Controls.Add(cmdBrowse, 2, 1);
            tableLayoutPanelToxswaLocation.Controls.Add(chkRunTOXSWA, 1, 2);
            tableLayoutPanelToxswaLocation.Controls.Add(lblTOXSWALocation, 0, 1);
            tableLayoutPanelToxswaLocation.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanelToxswaLocation.Location = new System.Drawing.Point(3, 18);
            tableLayoutPanelToxswaLocation.Name = "tableLayoutPanelToxswaLocation";
            tableLayoutPanelToxswaLocation.RowCount = 3;
            tableLayoutPanelToxswaLocation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tableLayoutPanelToxswaLocation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            tableLayoutPanelToxswaLocation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
            tableLayoutPanelToxswaLocation.Size = new System.Drawing.Size(614, 129);
            tableLayoutPanelToxswaLocation.TabIndex = 9;
            // 
            // lblTOXSWALocation
            // 
            lblTOXSWALocation.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            lblTOXSWALocation.AutoSize = true;
            lblTOXSWALocation.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
            lblTOXSWALocation.Location = new System.Drawing.Point(3, 37);
            lblTOXSWALocation.Name = "lblTOXSWALocation";
            lblTOXSWALocation.Size = new System.Drawing.Size(178, 13);
            lblTOXSWALocation.TabIndex = 5;
            lblTOXSWALocation.Text = "TOXSWA location:";
            lblTOXSWALocation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtTOXSWALocation
            // 
            txtTOXSWALocation.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtTOXSWALocation.Location = new System.Drawing.Point(187, 33);
            txtTOXSWALocation.Name = "txtTOXSWALocation";
            txtTOXSWALocation.Size = new System.Drawing.Size(331, 22);
            txtTOXSWALocation.TabIndex = 6;
            // 
            // cmdBrowse
            // 
            cmdBrowse.Anchor = System.Windows.Forms.AnchorStyles.Left;
            cmdBrowse.Location = new System.Drawing.Point(524, 34);
            cmdBrowse.Name = "cmdBrowse";
            cmdBrowse.Size = new System.Drawing.Size(24, 20);
            cmdBrowse.TabIndex = 7;
            cmdBrowse.Text = "...";
            cmdBrowse.Click += CmdBrowse_Click;
            // 
            // chkRunTOXSWA
            // 
            chkRunTOXSWA.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            chkRunTOXSWA.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
            chkRunTOXSWA.Location = new System.Drawing.Point(187, 72);
            chkRunTOXSWA.Name = "chkRunTOXSWA";
            chkRunTOXSWA.Size = new System.Drawing.Size(331, 24);
            chkRunTOXSWA.TabIndex = 8;
            chkRunTOXSWA.Text = "Run TOXSWA after creating batch file";
            // 
            // openFileDialog
            // 
            openFileDialog.Filter = "Executable Files (*.exe)|*.exe";
            openFileDialog.RestoreDirectory = true;
            openFileDialog.Title = "Select TOXSWA Executable";
            // 
            // CreateStepFourSingleProject
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(toxswaGroup);
            Font = new System.Drawing.Font("Segoe UI", 8.25F);
            Name = "CreateStepFourSingleProject";
            Size = new System.Drawing.Size(620, 150);
            toxswaGroup.ResumeLayout(false);
            tableLayoutPanelToxswaLocation.ResumeLayout(false);
            tableLayoutPanelToxswaLocation.PerformLayout();
            ResumeLayout(false);
        }
    }
}
