namespace SWAN.UI.GUITool
{
    partial class WizardPageCreateStepFourFiles
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.controlGroup = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanelProgress = new System.Windows.Forms.TableLayoutPanel();
            this.lblLoadFiles = new System.Windows.Forms.Label();
            this.lblRunoff = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblSprayDrift = new System.Windows.Forms.Label();
            this.lblFinished = new System.Windows.Forms.Label();
            this.lblDAV = new System.Windows.Forms.Label();
            this.lblSaveChanges = new System.Windows.Forms.Label();
            this.cmdGo = new System.Windows.Forms.Button();
            this.checkBoxVfsModDetailedProgress = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanelOuter = new System.Windows.Forms.TableLayoutPanel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.singleOrMultipleProjectPanel = new System.Windows.Forms.Panel();
            this.vfsModDetailedProgress = new SWAN.UI.GUITool.Controls.VfsModDetailedProgress();
            this.controlGroup.SuspendLayout();
            this.tableLayoutPanelProgress.SuspendLayout();
            this.tableLayoutPanelOuter.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlGroup
            // 
            this.controlGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.controlGroup.Controls.Add(this.tableLayoutPanelProgress);
            this.controlGroup.Location = new System.Drawing.Point(3, 172);
            this.controlGroup.Name = "controlGroup";
            this.controlGroup.Size = new System.Drawing.Size(610, 163);
            this.controlGroup.TabIndex = 0;
            this.controlGroup.TabStop = false;
            this.controlGroup.Text = "Create Step 4 Files";
            // 
            // tableLayoutPanelProgress
            // 
            this.tableLayoutPanelProgress.ColumnCount = 3;
            this.tableLayoutPanelProgress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelProgress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tableLayoutPanelProgress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelProgress.Controls.Add(this.lblLoadFiles, 0, 0);
            this.tableLayoutPanelProgress.Controls.Add(this.lblRunoff, 0, 1);
            this.tableLayoutPanelProgress.Controls.Add(this.progressBar, 0, 3);
            this.tableLayoutPanelProgress.Controls.Add(this.lblSprayDrift, 0, 2);
            this.tableLayoutPanelProgress.Controls.Add(this.lblFinished, 2, 2);
            this.tableLayoutPanelProgress.Controls.Add(this.lblDAV, 2, 0);
            this.tableLayoutPanelProgress.Controls.Add(this.lblSaveChanges, 2, 1);
            this.tableLayoutPanelProgress.Controls.Add(this.cmdGo, 1, 5);
            this.tableLayoutPanelProgress.Controls.Add(this.checkBoxVfsModDetailedProgress, 2, 5);
            this.tableLayoutPanelProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelProgress.Location = new System.Drawing.Point(3, 18);
            this.tableLayoutPanelProgress.Name = "tableLayoutPanelProgress";
            this.tableLayoutPanelProgress.RowCount = 6;
            this.tableLayoutPanelProgress.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanelProgress.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanelProgress.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanelProgress.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanelProgress.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelProgress.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelProgress.Size = new System.Drawing.Size(604, 142);
            this.tableLayoutPanelProgress.TabIndex = 11;
            // 
            // lblLoadFiles
            // 
            this.lblLoadFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLoadFiles.AutoSize = true;
            this.lblLoadFiles.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(44)))), ((int)(((byte)(77)))));
            this.lblLoadFiles.Location = new System.Drawing.Point(3, 4);
            this.lblLoadFiles.Name = "lblLoadFiles";
            this.lblLoadFiles.Size = new System.Drawing.Size(258, 13);
            this.lblLoadFiles.TabIndex = 3;
            this.lblLoadFiles.Text = "1) Load and validate files";
            this.lblLoadFiles.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRunoff
            // 
            this.lblRunoff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRunoff.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(44)))), ((int)(((byte)(77)))));
            this.lblRunoff.Location = new System.Drawing.Point(3, 25);
            this.lblRunoff.Name = "lblRunoff";
            this.lblRunoff.Size = new System.Drawing.Size(258, 15);
            this.lblRunoff.TabIndex = 4;
            this.lblRunoff.Text = "2) Apply run-off mitigation {0}";
            this.lblRunoff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanelProgress.SetColumnSpan(this.progressBar, 3);
            this.progressBar.Location = new System.Drawing.Point(3, 71);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(598, 24);
            this.progressBar.TabIndex = 0;
            // 
            // lblSprayDrift
            // 
            this.lblSprayDrift.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSprayDrift.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(44)))), ((int)(((byte)(77)))));
            this.lblSprayDrift.Location = new System.Drawing.Point(3, 47);
            this.lblSprayDrift.Name = "lblSprayDrift";
            this.lblSprayDrift.Size = new System.Drawing.Size(258, 15);
            this.lblSprayDrift.TabIndex = 6;
            this.lblSprayDrift.Text = "3) Apply spray drift mitigation";
            this.lblSprayDrift.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFinished
            // 
            this.lblFinished.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFinished.AutoSize = true;
            this.lblFinished.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(44)))), ((int)(((byte)(77)))));
            this.lblFinished.Location = new System.Drawing.Point(342, 48);
            this.lblFinished.Name = "lblFinished";
            this.lblFinished.Size = new System.Drawing.Size(259, 13);
            this.lblFinished.TabIndex = 9;
            this.lblFinished.Text = "6) Finished";
            this.lblFinished.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDAV
            // 
            this.lblDAV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDAV.AutoSize = true;
            this.lblDAV.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(44)))), ((int)(((byte)(77)))));
            this.lblDAV.Location = new System.Drawing.Point(342, 4);
            this.lblDAV.Name = "lblDAV";
            this.lblDAV.Size = new System.Drawing.Size(259, 13);
            this.lblDAV.TabIndex = 5;
            this.lblDAV.Text = "4) Apply dry deposition mitigation";
            this.lblDAV.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSaveChanges
            // 
            this.lblSaveChanges.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSaveChanges.AutoSize = true;
            this.lblSaveChanges.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(44)))), ((int)(((byte)(77)))));
            this.lblSaveChanges.Location = new System.Drawing.Point(342, 26);
            this.lblSaveChanges.Name = "lblSaveChanges";
            this.lblSaveChanges.Size = new System.Drawing.Size(259, 13);
            this.lblSaveChanges.TabIndex = 7;
            this.lblSaveChanges.Text = "5) Save changes and create batch file";
            this.lblSaveChanges.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmdGo
            // 
            this.cmdGo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdGo.Location = new System.Drawing.Point(267, 115);
            this.cmdGo.Name = "cmdGo";
            this.cmdGo.Size = new System.Drawing.Size(69, 24);
            this.cmdGo.TabIndex = 1;
            this.cmdGo.Text = "<........>";
            this.cmdGo.Click += new System.EventHandler(this.CmdGo_Click);
            // 
            // checkBoxVfsModDetailedProgress
            // 
            this.checkBoxVfsModDetailedProgress.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBoxVfsModDetailedProgress.AutoSize = true;
            this.checkBoxVfsModDetailedProgress.Location = new System.Drawing.Point(342, 118);
            this.checkBoxVfsModDetailedProgress.Name = "checkBoxVfsModDetailedProgress";
            this.checkBoxVfsModDetailedProgress.Size = new System.Drawing.Size(197, 17);
            this.checkBoxVfsModDetailedProgress.TabIndex = 10;
            this.checkBoxVfsModDetailedProgress.Text = "Show Detailed VFSMOD Progress";
            this.checkBoxVfsModDetailedProgress.UseVisualStyleBackColor = true;
            this.checkBoxVfsModDetailedProgress.Visible = false;
            this.checkBoxVfsModDetailedProgress.CheckedChanged += new System.EventHandler(this.CheckBoxVfsModDetailedProgress_CheckedChanged);
            // 
            // tableLayoutPanelOuter
            // 
            this.tableLayoutPanelOuter.ColumnCount = 1;
            this.tableLayoutPanelOuter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelOuter.Controls.Add(this.panelTop);
            this.tableLayoutPanelOuter.Controls.Add(this.controlGroup);
            this.tableLayoutPanelOuter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelOuter.Location = new System.Drawing.Point(5, 5);
            this.tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
            this.tableLayoutPanelOuter.RowCount = 2;
            this.tableLayoutPanelOuter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelOuter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelOuter.Size = new System.Drawing.Size(616, 338);
            this.tableLayoutPanelOuter.TabIndex = 12;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.singleOrMultipleProjectPanel);
            this.panelTop.Controls.Add(this.vfsModDetailedProgress);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Margin = new System.Windows.Forms.Padding(0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(616, 169);
            this.panelTop.TabIndex = 0;
            // 
            // singleOrMultipleProjectPanel
            // 
            this.singleOrMultipleProjectPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.singleOrMultipleProjectPanel.Location = new System.Drawing.Point(0, 0);
            this.singleOrMultipleProjectPanel.Name = "singleOrMultipleProjectPanel";
            this.singleOrMultipleProjectPanel.Size = new System.Drawing.Size(616, 169);
            this.singleOrMultipleProjectPanel.TabIndex = 1;
            // 
            // vfsModDetailedProgress
            // 
            this.vfsModDetailedProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vfsModDetailedProgress.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.vfsModDetailedProgress.Location = new System.Drawing.Point(0, 0);
            this.vfsModDetailedProgress.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.vfsModDetailedProgress.Name = "vfsModDetailedProgress";
            this.vfsModDetailedProgress.Size = new System.Drawing.Size(616, 169);
            this.vfsModDetailedProgress.TabIndex = 0;
            // 
            // WizardPageCreateStepFourFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.tableLayoutPanelOuter);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.Name = "WizardPageCreateStepFourFiles";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(626, 348);
            this.controlGroup.ResumeLayout(false);
            this.tableLayoutPanelProgress.ResumeLayout(false);
            this.tableLayoutPanelProgress.PerformLayout();
            this.tableLayoutPanelOuter.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox controlGroup;
        private System.Windows.Forms.Button cmdGo;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblDAV;
        private System.Windows.Forms.Label lblSaveChanges;
        private System.Windows.Forms.Label lblFinished;
        private System.Windows.Forms.Label lblSprayDrift;
        private System.Windows.Forms.Label lblRunoff;
        private System.Windows.Forms.Label lblLoadFiles;
        private System.Windows.Forms.Panel singleOrMultipleProjectPanel;
        private Controls.VfsModDetailedProgress vfsModDetailedProgress;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.CheckBox checkBoxVfsModDetailedProgress;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelProgress;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOuter;
    }
}
