namespace SWAN.UI.GUITool
{
    partial class BatchRunPopupStep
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchRunPopupStep));
            mainPanel = new Panel();
            _saveBtn = new Button();
            tableLayoutPanelOuter = new TableLayoutPanel();
            tableLayoutPanelOuter.SuspendLayout();
            SuspendLayout();
            // 
            // mainPanel
            // 
            mainPanel.Dock = DockStyle.Fill;
            mainPanel.Location = new System.Drawing.Point(3, 3);
            mainPanel.Name = "mainPanel";
            mainPanel.Padding = new Padding(5);
            mainPanel.Size = new System.Drawing.Size(626, 390);
            mainPanel.TabIndex = 0;
            // 
            // _saveBtn
            // 
            _saveBtn.Anchor = AnchorStyles.Right;
            _saveBtn.Location = new System.Drawing.Point(554, 401);
            _saveBtn.Name = "_saveBtn";
            _saveBtn.Size = new System.Drawing.Size(75, 23);
            _saveBtn.TabIndex = 2;
            _saveBtn.Text = "Save";
            _saveBtn.UseVisualStyleBackColor = true;
            _saveBtn.Click += SaveBtn_Click;
            // 
            // tableLayoutPanelOuter
            // 
            tableLayoutPanelOuter.ColumnCount = 1;
            tableLayoutPanelOuter.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanelOuter.Controls.Add(mainPanel);
            tableLayoutPanelOuter.Controls.Add(_saveBtn);
            tableLayoutPanelOuter.Dock = DockStyle.Fill;
            tableLayoutPanelOuter.Location = new System.Drawing.Point(5, 5);
            tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
            tableLayoutPanelOuter.RowCount = 2;
            tableLayoutPanelOuter.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanelOuter.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
            tableLayoutPanelOuter.Size = new System.Drawing.Size(632, 429);
            tableLayoutPanelOuter.TabIndex = 0;
            // 
            // BatchRunPopupStep
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(642, 439);
            ControlBox = false;
            Controls.Add(tableLayoutPanelOuter);
            Font = new System.Drawing.Font("Segoe UI", 8.25F);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "BatchRunPopupStep";
            Padding = new Padding(5);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Batch Run Step";
            FormClosing += BatchRunPopupStep_FormClosing;
            tableLayoutPanelOuter.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private Panel mainPanel;
        private Button _saveBtn;
        private TableLayoutPanel tableLayoutPanelOuter;
    }
}
