namespace SWAN.UI.GUITool
{
    partial class WizardPageReviewParameterFile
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
            summaryGroup = new System.Windows.Forms.GroupBox();
            txtReviewParameterFile = new System.Windows.Forms.TextBox();
            groupSaveParameterFile = new System.Windows.Forms.GroupBox();
            tableLayoutPanelParameterFile = new System.Windows.Forms.TableLayoutPanel();
            lblFilename = new System.Windows.Forms.Label();
            txtFilename = new System.Windows.Forms.TextBox();
            cmdBrowse = new System.Windows.Forms.Button();
            saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            summaryGroup.SuspendLayout();
            groupSaveParameterFile.SuspendLayout();
            tableLayoutPanelParameterFile.SuspendLayout();
            SuspendLayout();
            // 
            // summaryGroup
            // 
            summaryGroup.Controls.Add(txtReviewParameterFile);
            summaryGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            summaryGroup.Location = new System.Drawing.Point(5, 5);
            summaryGroup.Name = "summaryGroup";
            summaryGroup.Padding = new System.Windows.Forms.Padding(5);
            summaryGroup.Size = new System.Drawing.Size(620, 230);
            summaryGroup.TabIndex = 0;
            summaryGroup.TabStop = false;
            summaryGroup.Text = "Review Parameter File";
            // 
            // txtReviewParameterFile
            // 
            txtReviewParameterFile.Dock = System.Windows.Forms.DockStyle.Fill;
            txtReviewParameterFile.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            txtReviewParameterFile.Location = new System.Drawing.Point(5, 20);
            txtReviewParameterFile.MaxLength = 0;
            txtReviewParameterFile.Multiline = true;
            txtReviewParameterFile.Name = "txtReviewParameterFile";
            txtReviewParameterFile.ReadOnly = true;
            txtReviewParameterFile.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            txtReviewParameterFile.Size = new System.Drawing.Size(610, 205);
            txtReviewParameterFile.TabIndex = 2;
            txtReviewParameterFile.Text = "Set by code";
            txtReviewParameterFile.WordWrap = false;
            // 
            // groupSaveParameterFile
            // 
            groupSaveParameterFile.Controls.Add(tableLayoutPanelParameterFile);
            groupSaveParameterFile.Dock = System.Windows.Forms.DockStyle.Bottom;
            groupSaveParameterFile.Location = new System.Drawing.Point(5, 235);
            groupSaveParameterFile.Name = "groupSaveParameterFile";
            groupSaveParameterFile.Size = new System.Drawing.Size(620, 56);
            groupSaveParameterFile.TabIndex = 1;
            groupSaveParameterFile.TabStop = false;
            groupSaveParameterFile.Text = "Save Parameter File";
            // 
            // tableLayoutPanelParameterFile
            // 
            tableLayoutPanelParameterFile.ColumnCount = 3;
            tableLayoutPanelParameterFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 62F));
            tableLayoutPanelParameterFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanelParameterFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanelParameterFile.Controls.Add(lblFilename);
            tableLayoutPanelParameterFile.Controls.Add(txtFilename);
            tableLayoutPanelParameterFile.Controls.Add(cmdBrowse);
            tableLayoutPanelParameterFile.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanelParameterFile.Location = new System.Drawing.Point(3, 18);
            tableLayoutPanelParameterFile.Name = "tableLayoutPanelParameterFile";
            tableLayoutPanelParameterFile.RowCount = 1;
            tableLayoutPanelParameterFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanelParameterFile.Size = new System.Drawing.Size(614, 35);
            tableLayoutPanelParameterFile.TabIndex = 2;
            // 
            // lblFilename
            // 
            lblFilename.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            lblFilename.AutoSize = true;
            lblFilename.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
            lblFilename.Location = new System.Drawing.Point(3, 11);
            lblFilename.Name = "lblFilename";
            lblFilename.Size = new System.Drawing.Size(56, 13);
            lblFilename.TabIndex = 0;
            lblFilename.Text = "Filename:";
            // 
            // txtFilename
            // 
            txtFilename.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtFilename.Location = new System.Drawing.Point(65, 6);
            txtFilename.Name = "txtFilename";
            txtFilename.Size = new System.Drawing.Size(516, 22);
            txtFilename.TabIndex = 0;
            // 
            // cmdBrowse
            // 
            cmdBrowse.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            cmdBrowse.Location = new System.Drawing.Point(587, 8);
            cmdBrowse.Name = "cmdBrowse";
            cmdBrowse.Size = new System.Drawing.Size(24, 19);
            cmdBrowse.TabIndex = 1;
            cmdBrowse.Text = "...";
            cmdBrowse.Click += CmdBrowse_Click;
            // 
            // saveFileDialog
            // 
            saveFileDialog.DefaultExt = "tpf";
            saveFileDialog.Filter = "Step 4 Parameter Files (*.tpf)|*.tpf";
            saveFileDialog.OverwritePrompt = false;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.Title = "Save Step 4 Parameter File As";
            // 
            // WizardPageReviewParameterFile
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Controls.Add(summaryGroup);
            Controls.Add(groupSaveParameterFile);
            Font = new System.Drawing.Font("Segoe UI", 8.25F);
            Name = "WizardPageReviewParameterFile";
            Padding = new System.Windows.Forms.Padding(5);
            Size = new System.Drawing.Size(630, 296);
            summaryGroup.ResumeLayout(false);
            summaryGroup.PerformLayout();
            groupSaveParameterFile.ResumeLayout(false);
            tableLayoutPanelParameterFile.ResumeLayout(false);
            tableLayoutPanelParameterFile.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox summaryGroup;
        private System.Windows.Forms.TextBox txtReviewParameterFile;
        private System.Windows.Forms.GroupBox groupSaveParameterFile;
        private System.Windows.Forms.Label lblFilename;
        private System.Windows.Forms.Button cmdBrowse;
        private System.Windows.Forms.TextBox txtFilename;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelParameterFile;
    }
}
