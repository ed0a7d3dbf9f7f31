namespace SWAN.UI.GUITool.Controls;

public partial class CreateStepFourMultipleProjects
{
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer? components = null;

    /// <summary>
    /// Gets or sets the GroupBox that displays the batch status.
    /// </summary>
    /// <value>
    /// The GroupBox that displays the batch status.
    /// </value>
    private System.Windows.Forms.GroupBox batchStatusGrpBox;

    /// <summary>
    /// Gets or sets the data grid view that displays the status of each step.
    /// </summary>
    /// <value>
    /// The data grid view that displays the status of each step.
    /// </value>
    internal System.Windows.Forms.DataGridView projectStatusDataGrid;

    /// <summary>
    /// Gets or sets the project index for user column.
    /// </summary>
    /// <value>
    /// The project index for user column.
    /// </value>
    private System.Windows.Forms.DataGridViewTextBoxColumn projectIndexForUser;

    /// <summary>
    /// Gets or sets the project status column.
    /// </summary>
    /// <value>
    /// The project status column.
    /// </value>
    private System.Windows.Forms.DataGridViewTextBoxColumn projectStatus;

    /// <summary>
    /// Gets or sets the TOXSWA status and it's data grid view column.
    /// </summary>
    /// <value>
    /// The TOXSWA status and it's data grid view column.
    /// </value>
    private System.Windows.Forms.DataGridViewTextBoxColumn toxswaStatus;

    /// <summary>
    /// Gets or sets the project index and its respective data grid view column.
    /// </summary>
    /// <remarks>
    /// This column is used for sorting the project status data grid view
    /// without frequent changes to the project index displayed for the user.
    /// </remarks>
    /// <value>
    /// The project index and its respective data grid view column.
    /// </value>
    private System.Windows.Forms.DataGridViewTextBoxColumn projectIndex;

    /// <summary>
    /// Gets or sets the TOXSWA path and its respective data grid view column.
    /// </summary>
    /// <value>
    /// The TOXSWA path and its respective data grid view column.
    /// </value>
    private System.Windows.Forms.DataGridViewTextBoxColumn toxswaPath;

    /// <summary>
    /// Gets or sets the parameters file path and its respective data grid view column.
    /// </summary>
    /// <value>
    /// The parameters file path and its respective data grid view column.
    /// </value>
    private System.Windows.Forms.DataGridViewTextBoxColumn paramsFilePath;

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
        batchStatusGrpBox = new System.Windows.Forms.GroupBox();
        projectStatusDataGrid = new System.Windows.Forms.DataGridView();
        projectIndexForUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
        projectStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
        toxswaStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
        projectIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
        toxswaPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
        paramsFilePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
        batchStatusGrpBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(projectStatusDataGrid)).BeginInit();
        SuspendLayout();
        // 
        // batchStatusGrpBox
        // 
        batchStatusGrpBox.Controls.Add(projectStatusDataGrid);
        batchStatusGrpBox.Dock = System.Windows.Forms.DockStyle.Fill;
        batchStatusGrpBox.Location = new System.Drawing.Point(0, 0);
        batchStatusGrpBox.Name = "batchStatusGrpBox";
        batchStatusGrpBox.Padding = new System.Windows.Forms.Padding(5);
        batchStatusGrpBox.Size = new System.Drawing.Size(620, 132);
        batchStatusGrpBox.TabIndex = 10;
        batchStatusGrpBox.TabStop = false;
        batchStatusGrpBox.Text = "Batch status";
        // 
        // projectStatusDataGrid
        // 
        projectStatusDataGrid.AllowUserToAddRows = false;
        projectStatusDataGrid.AllowUserToDeleteRows = false;
        projectStatusDataGrid.AllowUserToResizeColumns = false;
        projectStatusDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        projectStatusDataGrid.Columns.AddRange([projectIndexForUser, projectStatus, toxswaStatus, projectIndex, toxswaPath, paramsFilePath]);
        projectStatusDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        projectStatusDataGrid.Location = new System.Drawing.Point(5, 20);
        projectStatusDataGrid.Name = "projectStatusDataGrid";
        projectStatusDataGrid.ReadOnly = true;
        projectStatusDataGrid.RowHeadersVisible = false;
        projectStatusDataGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
        projectStatusDataGrid.ShowEditingIcon = false;
        projectStatusDataGrid.ShowRowErrors = false;
        projectStatusDataGrid.Size = new System.Drawing.Size(610, 107);
        projectStatusDataGrid.TabIndex = 2;
        // 
        // projectIndexForUser
        // 
        projectIndexForUser.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        projectIndexForUser.HeaderText = "No.";
        projectIndexForUser.Name = "projectIndexForUser";
        projectIndexForUser.ReadOnly = true;
        projectIndexForUser.Resizable = System.Windows.Forms.DataGridViewTriState.False;
        projectIndexForUser.ToolTipText = "Project identifier";
        projectIndexForUser.Width = 50;
        // 
        // projectStatus
        // 
        projectStatus.HeaderText = "Step four status";
        projectStatus.Name = "projectStatus";
        projectStatus.ReadOnly = true;
        projectStatus.Resizable = System.Windows.Forms.DataGridViewTriState.False;
        projectStatus.ToolTipText = "Step four file creation status";
        projectStatus.Width = 115;
        // 
        // toxswaStatus
        // 
        toxswaStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        toxswaStatus.HeaderText = "TOXSWA info";
        toxswaStatus.Name = "toxswaStatus";
        toxswaStatus.ReadOnly = true;
        // 
        // projectIndex
        // 
        projectIndex.HeaderText = "Project Index";
        projectIndex.Name = "projectIndex";
        projectIndex.ReadOnly = true;
        projectIndex.Resizable = System.Windows.Forms.DataGridViewTriState.False;
        projectIndex.Visible = false;
        // 
        // toxswaPath
        // 
        toxswaPath.HeaderText = "TOXSWA path";
        toxswaPath.Name = "toxswaPath";
        toxswaPath.ReadOnly = true;
        toxswaPath.Resizable = System.Windows.Forms.DataGridViewTriState.False;
        toxswaPath.Visible = false;
        // 
        // paramsFilePath
        // 
        paramsFilePath.HeaderText = "Params file path";
        paramsFilePath.Name = "paramsFilePath";
        paramsFilePath.ReadOnly = true;
        paramsFilePath.Resizable = System.Windows.Forms.DataGridViewTriState.False;
        paramsFilePath.Visible = false;
        // 
        // CreateStepFourMultipleProjects
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(batchStatusGrpBox);
        Font = new System.Drawing.Font("Segoe UI", 8.25F);
        Name = "CreateStepFourMultipleProjects";
        Size = new System.Drawing.Size(620, 132);
        batchStatusGrpBox.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(projectStatusDataGrid)).EndInit();
        ResumeLayout(false);
    }
}
