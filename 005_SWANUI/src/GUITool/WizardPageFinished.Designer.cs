namespace SWAN.UI.GUITool
{
    partial class WizardPageFinished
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
            controlGroup = new System.Windows.Forms.GroupBox();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            lblFinished = new System.Windows.Forms.Label();
            lblInstructions = new System.Windows.Forms.Label();
            controlGroup.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // controlGroup
            // 
            controlGroup.Controls.Add(tableLayoutPanel1);
            controlGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            controlGroup.Location = new System.Drawing.Point(5, 5);
            controlGroup.Name = "controlGroup";
            controlGroup.Size = new System.Drawing.Size(616, 286);
            controlGroup.TabIndex = 0;
            controlGroup.TabStop = false;
            controlGroup.Text = "Finished";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel1.Controls.Add(lblFinished, 0, 0);
            tableLayoutPanel1.Controls.Add(lblInstructions, 0, 1);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(3, 18);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel1.Size = new System.Drawing.Size(610, 265);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // lblFinished
            // 
            lblFinished.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            lblFinished.AutoSize = true;
            lblFinished.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            lblFinished.ForeColor = System.Drawing.Color.FromArgb(0, 66, 99);
            lblFinished.Location = new System.Drawing.Point(3, 101);
            lblFinished.Name = "lblFinished";
            lblFinished.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            lblFinished.Size = new System.Drawing.Size(604, 31);
            lblFinished.TabIndex = 0;
            lblFinished.Text = "Finished";
            lblFinished.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblInstructions
            // 
            lblInstructions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            lblInstructions.AutoSize = true;
            lblInstructions.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Italic);
            lblInstructions.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
            lblInstructions.Location = new System.Drawing.Point(3, 132);
            lblInstructions.Name = "lblInstructions";
            lblInstructions.Size = new System.Drawing.Size(604, 13);
            lblInstructions.TabIndex = 1;
            lblInstructions.Text = "Press the \"Next\" button to process another run.";
            lblInstructions.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // WizardPageFinished
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Controls.Add(controlGroup);
            Font = new System.Drawing.Font("Segoe UI", 8.25F);
            Name = "WizardPageFinished";
            Padding = new System.Windows.Forms.Padding(5);
            Size = new System.Drawing.Size(626, 296);
            controlGroup.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox controlGroup;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblFinished;
        private System.Windows.Forms.Label lblInstructions;
    }
}
