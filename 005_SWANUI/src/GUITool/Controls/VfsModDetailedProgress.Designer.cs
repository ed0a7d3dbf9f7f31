namespace SWAN.UI.GUITool.Controls;

partial class VfsModDetailedProgress
{
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.GroupBox groupBoxVfsModDetailedProgress;
    private System.Windows.Forms.DataGridView dataGridView1;
    private System.Windows.Forms.DataGridViewTextBoxColumn vfsmodProgressIdColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn vfsModProgressScenarioColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn vfsModProgressWaterBodyColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn vfsModProgressParentOrMetaboliteColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn vfsModProgressPrzmFileColumn;
    private DataGridViewProgressColumn vfsModProgressEventProcessedColumn;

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
            this.groupBoxVfsModDetailedProgress = new System.Windows.Forms.GroupBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.vfsmodProgressIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vfsModProgressScenarioColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vfsModProgressWaterBodyColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vfsModProgressParentOrMetaboliteColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vfsModProgressPrzmFileColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vfsModProgressEventProcessedColumn = new DataGridViewProgressColumn();
            this.groupBoxVfsModDetailedProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxVfsModDetailedProgress
            // 
            this.groupBoxVfsModDetailedProgress.Controls.Add(this.dataGridView1);
            this.groupBoxVfsModDetailedProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxVfsModDetailedProgress.Location = new System.Drawing.Point(0, 0);
            this.groupBoxVfsModDetailedProgress.Name = "groupBoxVfsModDetailedProgress";
            this.groupBoxVfsModDetailedProgress.Size = new System.Drawing.Size(620, 150);
            this.groupBoxVfsModDetailedProgress.TabIndex = 0;
            this.groupBoxVfsModDetailedProgress.TabStop = false;
            this.groupBoxVfsModDetailedProgress.Text = "VFSMOD Detailed Progress";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.vfsmodProgressIdColumn,
            this.vfsModProgressScenarioColumn,
            this.vfsModProgressWaterBodyColumn,
            this.vfsModProgressParentOrMetaboliteColumn,
            this.vfsModProgressPrzmFileColumn,
            this.vfsModProgressEventProcessedColumn});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(3, 18);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.ShowCellToolTips = false;
            this.dataGridView1.Size = new System.Drawing.Size(614, 129);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.DataError += this.DataGridView1_DataError;
            // 
            // vfsmodProgressIdColumn
            // 
            this.vfsmodProgressIdColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.vfsmodProgressIdColumn.HeaderText = "ID";
            this.vfsmodProgressIdColumn.Name = "vfsmodProgressIdColumn";
            this.vfsmodProgressIdColumn.ReadOnly = true;
            this.vfsmodProgressIdColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.vfsmodProgressIdColumn.Width = 43;
            // 
            // vfsModProgressScenarioColumn
            // 
            this.vfsModProgressScenarioColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.vfsModProgressScenarioColumn.HeaderText = "Scenario";
            this.vfsModProgressScenarioColumn.Name = "vfsModProgressScenarioColumn";
            this.vfsModProgressScenarioColumn.ReadOnly = true;
            this.vfsModProgressScenarioColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.vfsModProgressScenarioColumn.Width = 76;
            // 
            // vfsModProgressWaterBodyColumn
            // 
            this.vfsModProgressWaterBodyColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.vfsModProgressWaterBodyColumn.HeaderText = "Water Body";
            this.vfsModProgressWaterBodyColumn.Name = "vfsModProgressWaterBodyColumn";
            this.vfsModProgressWaterBodyColumn.ReadOnly = true;
            this.vfsModProgressWaterBodyColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.vfsModProgressWaterBodyColumn.Width = 91;
            // 
            // vfsModProgressParentOrMetaboliteColumn
            // 
            this.vfsModProgressParentOrMetaboliteColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.vfsModProgressParentOrMetaboliteColumn.HeaderText = "Substance";
            this.vfsModProgressParentOrMetaboliteColumn.Name = "vfsModProgressParentOrMetaboliteColumn";
            this.vfsModProgressParentOrMetaboliteColumn.ReadOnly = true;
            this.vfsModProgressParentOrMetaboliteColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.vfsModProgressParentOrMetaboliteColumn.Width = 85;
            // 
            // vfsModProgressPrzmFileColumn
            // 
            this.vfsModProgressPrzmFileColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.vfsModProgressPrzmFileColumn.HeaderText = "PRZM File";
            this.vfsModProgressPrzmFileColumn.Name = "vfsModProgressPrzmFileColumn";
            this.vfsModProgressPrzmFileColumn.ReadOnly = true;
            this.vfsModProgressPrzmFileColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.vfsModProgressPrzmFileColumn.Width = 82;
            // 
            // vfsModProgressEventProcessedColumn
            // 
            this.vfsModProgressEventProcessedColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.vfsModProgressEventProcessedColumn.HeaderText = "Events Processed";
            this.vfsModProgressEventProcessedColumn.MinimumWidth = 100;
            this.vfsModProgressEventProcessedColumn.Name = "vfsModProgressEventProcessedColumn";
            this.vfsModProgressEventProcessedColumn.ReadOnly = true;
            // 
            // VfsModDetailedProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxVfsModDetailedProgress);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.Name = "VfsModDetailedProgress";
            this.Size = new System.Drawing.Size(620, 150);
            this.groupBoxVfsModDetailedProgress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

    }

    #endregion
}
