namespace SWAN.UI.GUITool
{
    partial class EditBatchRunProjectDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupBoxMitigations;
        private System.Windows.Forms.GroupBox groupBoxProjectPaths;
        private System.Windows.Forms.Label labelParameterFilePath;
        private System.Windows.Forms.Label labelToxswaPath;
        private System.Windows.Forms.Label labelOutputProjectPath;
        private System.Windows.Forms.Label labelSourceSwashProject;
        private System.Windows.Forms.Button buttonEditRunOff;
        private System.Windows.Forms.Label labelDryDepositionDescription;
        private System.Windows.Forms.Label labelDriftDescription;
        private System.Windows.Forms.Label labelRunOffDescription;
        private System.Windows.Forms.Button buttonSelectMitigations;
        private System.Windows.Forms.Label labelDryDeposition;
        private System.Windows.Forms.Label labelDrift;
        private System.Windows.Forms.Label labelRunOff;
        private System.Windows.Forms.Button buttonEditParameterFilePath;
        private System.Windows.Forms.Button buttonEditToxswaPath;
        private System.Windows.Forms.Button buttonEditoutputProjectPath;
        private System.Windows.Forms.Button buttonEditSourceSwashProject;
        private System.Windows.Forms.TextBox textBoxParameterFilePath;
        private System.Windows.Forms.TextBox textBoxToxswaPath;
        private System.Windows.Forms.TextBox textBoxOutputProjectPath;
        private System.Windows.Forms.TextBox textBoxSourceSwashProject;
        private System.Windows.Forms.Button buttonEditDryDeposition;
        private System.Windows.Forms.Button buttonEditDrift;
        private System.Windows.Forms.Button buttonOkay;
        private System.Windows.Forms.CheckBox checkBoxRunImmediately;
        private System.Windows.Forms.SaveFileDialog saveParamFileDialog;
        private System.Windows.Forms.FolderBrowserDialog outputFolderBrowserDialog;
        private System.Windows.Forms.FolderBrowserDialog sourceFolderBrowserDialog;
        private System.Windows.Forms.OpenFileDialog openTOXSWAExeDialog;
        private System.Windows.Forms.ToolTip toolTipmodificationDescription;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOuter;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPaths;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelBottom;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMitigations;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMitigationsDetails;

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
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditBatchRunProjectDialog));
            groupBoxMitigations = new System.Windows.Forms.GroupBox();
            tableLayoutPanelMitigations = new System.Windows.Forms.TableLayoutPanel();
            buttonSelectMitigations = new System.Windows.Forms.Button();
            tableLayoutPanelMitigationsDetails = new System.Windows.Forms.TableLayoutPanel();
            labelRunOff = new System.Windows.Forms.Label();
            buttonEditDryDeposition = new System.Windows.Forms.Button();
            labelDrift = new System.Windows.Forms.Label();
            buttonEditDrift = new System.Windows.Forms.Button();
            labelDryDeposition = new System.Windows.Forms.Label();
            buttonEditRunOff = new System.Windows.Forms.Button();
            labelRunOffDescription = new System.Windows.Forms.Label();
            labelDryDepositionDescription = new System.Windows.Forms.Label();
            labelDriftDescription = new System.Windows.Forms.Label();
            buttonOkay = new System.Windows.Forms.Button();
            checkBoxRunImmediately = new System.Windows.Forms.CheckBox();
            groupBoxProjectPaths = new System.Windows.Forms.GroupBox();
            tableLayoutPanelPaths = new System.Windows.Forms.TableLayoutPanel();
            labelSourceSwashProject = new System.Windows.Forms.Label();
            buttonEditParameterFilePath = new System.Windows.Forms.Button();
            textBoxSourceSwashProject = new System.Windows.Forms.TextBox();
            textBoxParameterFilePath = new System.Windows.Forms.TextBox();
            buttonEditToxswaPath = new System.Windows.Forms.Button();
            labelParameterFilePath = new System.Windows.Forms.Label();
            buttonEditSourceSwashProject = new System.Windows.Forms.Button();
            buttonEditoutputProjectPath = new System.Windows.Forms.Button();
            textBoxToxswaPath = new System.Windows.Forms.TextBox();
            labelOutputProjectPath = new System.Windows.Forms.Label();
            textBoxOutputProjectPath = new System.Windows.Forms.TextBox();
            labelToxswaPath = new System.Windows.Forms.Label();
            saveParamFileDialog = new System.Windows.Forms.SaveFileDialog();
            outputFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            sourceFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            openTOXSWAExeDialog = new System.Windows.Forms.OpenFileDialog();
            toolTipmodificationDescription = new System.Windows.Forms.ToolTip(components);
            tableLayoutPanelOuter = new System.Windows.Forms.TableLayoutPanel();
            tableLayoutPanelBottom = new System.Windows.Forms.TableLayoutPanel();
            groupBoxMitigations.SuspendLayout();
            tableLayoutPanelMitigations.SuspendLayout();
            tableLayoutPanelMitigationsDetails.SuspendLayout();
            groupBoxProjectPaths.SuspendLayout();
            tableLayoutPanelPaths.SuspendLayout();
            tableLayoutPanelOuter.SuspendLayout();
            tableLayoutPanelBottom.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxMitigations
            // 
            groupBoxMitigations.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            groupBoxMitigations.Controls.Add(tableLayoutPanelMitigations);
            groupBoxMitigations.Location = new System.Drawing.Point(3, 143);
            groupBoxMitigations.Name = "groupBoxMitigations";
            groupBoxMitigations.Size = new System.Drawing.Size(478, 149);
            groupBoxMitigations.TabIndex = 0;
            groupBoxMitigations.TabStop = false;
            groupBoxMitigations.Text = "Mitigations";
            // 
            // tableLayoutPanelMitigations
            // 
            tableLayoutPanelMitigations.ColumnCount = 2;
            tableLayoutPanelMitigations.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            tableLayoutPanelMitigations.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanelMitigations.Controls.Add(buttonSelectMitigations, 0, 0);
            tableLayoutPanelMitigations.Controls.Add(tableLayoutPanelMitigationsDetails, 1, 0);
            tableLayoutPanelMitigations.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanelMitigations.Location = new System.Drawing.Point(3, 18);
            tableLayoutPanelMitigations.Name = "tableLayoutPanelMitigations";
            tableLayoutPanelMitigations.RowCount = 1;
            tableLayoutPanelMitigations.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanelMitigations.Size = new System.Drawing.Size(472, 128);
            tableLayoutPanelMitigations.TabIndex = 15;
            // 
            // buttonSelectMitigations
            // 
            buttonSelectMitigations.Anchor = System.Windows.Forms.AnchorStyles.None;
            buttonSelectMitigations.Location = new System.Drawing.Point(13, 40);
            buttonSelectMitigations.Name = "buttonSelectMitigations";
            buttonSelectMitigations.Size = new System.Drawing.Size(74, 47);
            buttonSelectMitigations.TabIndex = 0;
            buttonSelectMitigations.Text = "Select &Mitigations";
            buttonSelectMitigations.UseVisualStyleBackColor = true;
            buttonSelectMitigations.Click += ButtonSelectMitigations_Click;
            // 
            // tableLayoutPanelMitigationsDetails
            // 
            tableLayoutPanelMitigationsDetails.ColumnCount = 3;
            tableLayoutPanelMitigationsDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            tableLayoutPanelMitigationsDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanelMitigationsDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            tableLayoutPanelMitigationsDetails.Controls.Add(labelRunOff, 0, 0);
            tableLayoutPanelMitigationsDetails.Controls.Add(buttonEditDryDeposition, 2, 2);
            tableLayoutPanelMitigationsDetails.Controls.Add(labelDrift, 0, 1);
            tableLayoutPanelMitigationsDetails.Controls.Add(buttonEditDrift, 2, 1);
            tableLayoutPanelMitigationsDetails.Controls.Add(labelDryDeposition, 0, 2);
            tableLayoutPanelMitigationsDetails.Controls.Add(buttonEditRunOff, 2, 0);
            tableLayoutPanelMitigationsDetails.Controls.Add(labelRunOffDescription, 1, 0);
            tableLayoutPanelMitigationsDetails.Controls.Add(labelDryDepositionDescription, 1, 2);
            tableLayoutPanelMitigationsDetails.Controls.Add(labelDriftDescription, 1, 1);
            tableLayoutPanelMitigationsDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanelMitigationsDetails.Location = new System.Drawing.Point(100, 0);
            tableLayoutPanelMitigationsDetails.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanelMitigationsDetails.Name = "tableLayoutPanelMitigationsDetails";
            tableLayoutPanelMitigationsDetails.RowCount = 3;
            tableLayoutPanelMitigationsDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
            tableLayoutPanelMitigationsDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
            tableLayoutPanelMitigationsDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.34F));
            tableLayoutPanelMitigationsDetails.Size = new System.Drawing.Size(372, 128);
            tableLayoutPanelMitigationsDetails.TabIndex = 1;
            // 
            // labelRunOff
            // 
            labelRunOff.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelRunOff.AutoSize = true;
            labelRunOff.Location = new System.Drawing.Point(3, 14);
            labelRunOff.Name = "labelRunOff";
            labelRunOff.Size = new System.Drawing.Size(94, 13);
            labelRunOff.TabIndex = 1;
            labelRunOff.Text = "Run-Off:";
            // 
            // buttonEditDryDeposition
            // 
            buttonEditDryDeposition.Anchor = System.Windows.Forms.AnchorStyles.Left;
            buttonEditDryDeposition.AutoSize = true;
            buttonEditDryDeposition.Location = new System.Drawing.Point(340, 93);
            buttonEditDryDeposition.Name = "buttonEditDryDeposition";
            buttonEditDryDeposition.Size = new System.Drawing.Size(26, 25);
            buttonEditDryDeposition.TabIndex = 14;
            buttonEditDryDeposition.Text = "...";
            buttonEditDryDeposition.UseVisualStyleBackColor = true;
            buttonEditDryDeposition.Click += ButtonEditDryDeposition_Click;
            // 
            // labelDrift
            // 
            labelDrift.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelDrift.AutoSize = true;
            labelDrift.Location = new System.Drawing.Point(3, 56);
            labelDrift.Name = "labelDrift";
            labelDrift.Size = new System.Drawing.Size(94, 13);
            labelDrift.TabIndex = 2;
            labelDrift.Text = "Drift:";
            // 
            // buttonEditDrift
            // 
            buttonEditDrift.Anchor = System.Windows.Forms.AnchorStyles.Left;
            buttonEditDrift.AutoSize = true;
            buttonEditDrift.Location = new System.Drawing.Point(340, 50);
            buttonEditDrift.Name = "buttonEditDrift";
            buttonEditDrift.Size = new System.Drawing.Size(26, 25);
            buttonEditDrift.TabIndex = 13;
            buttonEditDrift.Text = "...";
            buttonEditDrift.UseVisualStyleBackColor = true;
            buttonEditDrift.Click += ButtonEditDrift_Click;
            // 
            // labelDryDeposition
            // 
            labelDryDeposition.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelDryDeposition.AutoSize = true;
            labelDryDeposition.Location = new System.Drawing.Point(3, 99);
            labelDryDeposition.Name = "labelDryDeposition";
            labelDryDeposition.Size = new System.Drawing.Size(94, 13);
            labelDryDeposition.TabIndex = 3;
            labelDryDeposition.Text = "Dry Deposition:";
            // 
            // buttonEditRunOff
            // 
            buttonEditRunOff.Anchor = System.Windows.Forms.AnchorStyles.Left;
            buttonEditRunOff.AutoSize = true;
            buttonEditRunOff.Location = new System.Drawing.Point(340, 8);
            buttonEditRunOff.Name = "buttonEditRunOff";
            buttonEditRunOff.Size = new System.Drawing.Size(26, 25);
            buttonEditRunOff.TabIndex = 12;
            buttonEditRunOff.Text = "...";
            buttonEditRunOff.UseVisualStyleBackColor = true;
            buttonEditRunOff.Click += ButtonEditRunOff_Click;
            // 
            // labelRunOffDescription
            // 
            labelRunOffDescription.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelRunOffDescription.AutoEllipsis = true;
            labelRunOffDescription.Location = new System.Drawing.Point(103, 14);
            labelRunOffDescription.Name = "labelRunOffDescription";
            labelRunOffDescription.Size = new System.Drawing.Size(231, 13);
            labelRunOffDescription.TabIndex = 4;
            labelRunOffDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDryDepositionDescription
            // 
            labelDryDepositionDescription.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelDryDepositionDescription.AutoEllipsis = true;
            labelDryDepositionDescription.Location = new System.Drawing.Point(103, 99);
            labelDryDepositionDescription.Name = "labelDryDepositionDescription";
            labelDryDepositionDescription.Size = new System.Drawing.Size(231, 13);
            labelDryDepositionDescription.TabIndex = 6;
            labelDryDepositionDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDriftDescription
            // 
            labelDriftDescription.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelDriftDescription.AutoEllipsis = true;
            labelDriftDescription.Location = new System.Drawing.Point(103, 56);
            labelDriftDescription.Name = "labelDriftDescription";
            labelDriftDescription.Size = new System.Drawing.Size(231, 13);
            labelDriftDescription.TabIndex = 5;
            labelDriftDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonOkay
            // 
            buttonOkay.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            buttonOkay.Location = new System.Drawing.Point(395, 3);
            buttonOkay.Margin = new System.Windows.Forms.Padding(3, 3, 8, 3);
            buttonOkay.Name = "buttonOkay";
            buttonOkay.Size = new System.Drawing.Size(75, 23);
            buttonOkay.TabIndex = 2;
            buttonOkay.Text = "&OK";
            buttonOkay.UseVisualStyleBackColor = true;
            buttonOkay.Click += ButtonOkay_Click;
            // 
            // checkBoxRunImmediately
            // 
            checkBoxRunImmediately.Anchor = System.Windows.Forms.AnchorStyles.Left;
            checkBoxRunImmediately.Location = new System.Drawing.Point(8, 6);
            checkBoxRunImmediately.Margin = new System.Windows.Forms.Padding(8, 3, 3, 3);
            checkBoxRunImmediately.Name = "checkBoxRunImmediately";
            checkBoxRunImmediately.Size = new System.Drawing.Size(150, 17);
            checkBoxRunImmediately.TabIndex = 0;
            checkBoxRunImmediately.Text = "Run Immediately?";
            checkBoxRunImmediately.UseVisualStyleBackColor = true;
            checkBoxRunImmediately.CheckedChanged += CheckBoxRunImmediately_CheckedChanged;
            // 
            // groupBoxProjectPaths
            // 
            groupBoxProjectPaths.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            groupBoxProjectPaths.Controls.Add(tableLayoutPanelPaths);
            groupBoxProjectPaths.Location = new System.Drawing.Point(3, 3);
            groupBoxProjectPaths.Name = "groupBoxProjectPaths";
            groupBoxProjectPaths.Size = new System.Drawing.Size(478, 134);
            groupBoxProjectPaths.TabIndex = 0;
            groupBoxProjectPaths.TabStop = false;
            groupBoxProjectPaths.Text = "Project Paths";
            // 
            // tableLayoutPanelPaths
            // 
            tableLayoutPanelPaths.ColumnCount = 3;
            tableLayoutPanelPaths.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            tableLayoutPanelPaths.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanelPaths.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            tableLayoutPanelPaths.Controls.Add(labelSourceSwashProject, 0, 0);
            tableLayoutPanelPaths.Controls.Add(buttonEditParameterFilePath, 2, 3);
            tableLayoutPanelPaths.Controls.Add(textBoxSourceSwashProject, 1, 0);
            tableLayoutPanelPaths.Controls.Add(textBoxParameterFilePath, 1, 3);
            tableLayoutPanelPaths.Controls.Add(buttonEditToxswaPath, 2, 2);
            tableLayoutPanelPaths.Controls.Add(labelParameterFilePath, 0, 3);
            tableLayoutPanelPaths.Controls.Add(buttonEditSourceSwashProject, 2, 0);
            tableLayoutPanelPaths.Controls.Add(buttonEditoutputProjectPath, 2, 1);
            tableLayoutPanelPaths.Controls.Add(textBoxToxswaPath, 1, 2);
            tableLayoutPanelPaths.Controls.Add(labelOutputProjectPath, 0, 1);
            tableLayoutPanelPaths.Controls.Add(textBoxOutputProjectPath, 1, 1);
            tableLayoutPanelPaths.Controls.Add(labelToxswaPath, 0, 2);
            tableLayoutPanelPaths.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanelPaths.Location = new System.Drawing.Point(3, 18);
            tableLayoutPanelPaths.Name = "tableLayoutPanelPaths";
            tableLayoutPanelPaths.RowCount = 4;
            tableLayoutPanelPaths.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tableLayoutPanelPaths.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tableLayoutPanelPaths.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tableLayoutPanelPaths.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tableLayoutPanelPaths.Size = new System.Drawing.Size(472, 113);
            tableLayoutPanelPaths.TabIndex = 12;
            // 
            // labelSourceSwashProject
            // 
            labelSourceSwashProject.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelSourceSwashProject.AutoSize = true;
            labelSourceSwashProject.Location = new System.Drawing.Point(3, 7);
            labelSourceSwashProject.Name = "labelSourceSwashProject";
            labelSourceSwashProject.Size = new System.Drawing.Size(144, 13);
            labelSourceSwashProject.TabIndex = 0;
            labelSourceSwashProject.Text = "Source SWASH Project:";
            labelSourceSwashProject.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonEditParameterFilePath
            // 
            buttonEditParameterFilePath.Anchor = System.Windows.Forms.AnchorStyles.Left;
            buttonEditParameterFilePath.AutoSize = true;
            buttonEditParameterFilePath.Location = new System.Drawing.Point(440, 87);
            buttonEditParameterFilePath.Name = "buttonEditParameterFilePath";
            buttonEditParameterFilePath.Size = new System.Drawing.Size(26, 23);
            buttonEditParameterFilePath.TabIndex = 11;
            buttonEditParameterFilePath.Text = "...";
            buttonEditParameterFilePath.UseVisualStyleBackColor = true;
            buttonEditParameterFilePath.Click += ButtonEditParameterFilePath_Click;
            // 
            // textBoxSourceSwashProject
            // 
            textBoxSourceSwashProject.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            textBoxSourceSwashProject.Location = new System.Drawing.Point(153, 3);
            textBoxSourceSwashProject.Name = "textBoxSourceSwashProject";
            textBoxSourceSwashProject.ReadOnly = true;
            textBoxSourceSwashProject.Size = new System.Drawing.Size(281, 22);
            textBoxSourceSwashProject.TabIndex = 4;
            textBoxSourceSwashProject.TabStop = false;
            // 
            // textBoxParameterFilePath
            // 
            textBoxParameterFilePath.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            textBoxParameterFilePath.Location = new System.Drawing.Point(153, 87);
            textBoxParameterFilePath.Name = "textBoxParameterFilePath";
            textBoxParameterFilePath.ReadOnly = true;
            textBoxParameterFilePath.Size = new System.Drawing.Size(281, 22);
            textBoxParameterFilePath.TabIndex = 7;
            textBoxParameterFilePath.TabStop = false;
            // 
            // buttonEditToxswaPath
            // 
            buttonEditToxswaPath.Anchor = System.Windows.Forms.AnchorStyles.Left;
            buttonEditToxswaPath.AutoSize = true;
            buttonEditToxswaPath.Location = new System.Drawing.Point(440, 59);
            buttonEditToxswaPath.Name = "buttonEditToxswaPath";
            buttonEditToxswaPath.Size = new System.Drawing.Size(26, 22);
            buttonEditToxswaPath.TabIndex = 10;
            buttonEditToxswaPath.Text = "...";
            buttonEditToxswaPath.UseVisualStyleBackColor = true;
            buttonEditToxswaPath.Click += ButtonEditToxswaPath_Click;
            // 
            // labelParameterFilePath
            // 
            labelParameterFilePath.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelParameterFilePath.AutoSize = true;
            labelParameterFilePath.Location = new System.Drawing.Point(3, 92);
            labelParameterFilePath.Name = "labelParameterFilePath";
            labelParameterFilePath.Size = new System.Drawing.Size(144, 13);
            labelParameterFilePath.TabIndex = 3;
            labelParameterFilePath.Text = "Parameter File Path:";
            labelParameterFilePath.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonEditSourceSwashProject
            // 
            buttonEditSourceSwashProject.Anchor = System.Windows.Forms.AnchorStyles.Left;
            buttonEditSourceSwashProject.AutoSize = true;
            buttonEditSourceSwashProject.Location = new System.Drawing.Point(440, 3);
            buttonEditSourceSwashProject.Name = "buttonEditSourceSwashProject";
            buttonEditSourceSwashProject.Size = new System.Drawing.Size(26, 22);
            buttonEditSourceSwashProject.TabIndex = 8;
            buttonEditSourceSwashProject.Text = "...";
            buttonEditSourceSwashProject.UseVisualStyleBackColor = true;
            buttonEditSourceSwashProject.Click += ButtonEditSourceSwashProject_Click;
            // 
            // buttonEditoutputProjectPath
            // 
            buttonEditoutputProjectPath.Anchor = System.Windows.Forms.AnchorStyles.Left;
            buttonEditoutputProjectPath.AutoSize = true;
            buttonEditoutputProjectPath.Location = new System.Drawing.Point(440, 31);
            buttonEditoutputProjectPath.Name = "buttonEditoutputProjectPath";
            buttonEditoutputProjectPath.Size = new System.Drawing.Size(26, 22);
            buttonEditoutputProjectPath.TabIndex = 9;
            buttonEditoutputProjectPath.Text = "...";
            buttonEditoutputProjectPath.UseVisualStyleBackColor = true;
            buttonEditoutputProjectPath.Click += ButtonEditoutputProjectPath_Click;
            // 
            // textBoxToxswaPath
            // 
            textBoxToxswaPath.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            textBoxToxswaPath.Location = new System.Drawing.Point(153, 59);
            textBoxToxswaPath.Name = "textBoxToxswaPath";
            textBoxToxswaPath.ReadOnly = true;
            textBoxToxswaPath.Size = new System.Drawing.Size(281, 22);
            textBoxToxswaPath.TabIndex = 6;
            textBoxToxswaPath.TabStop = false;
            // 
            // labelOutputProjectPath
            // 
            labelOutputProjectPath.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelOutputProjectPath.AutoSize = true;
            labelOutputProjectPath.Location = new System.Drawing.Point(3, 35);
            labelOutputProjectPath.Name = "labelOutputProjectPath";
            labelOutputProjectPath.Size = new System.Drawing.Size(144, 13);
            labelOutputProjectPath.TabIndex = 1;
            labelOutputProjectPath.Text = "Output Project Path:";
            labelOutputProjectPath.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutputProjectPath
            // 
            textBoxOutputProjectPath.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            textBoxOutputProjectPath.Location = new System.Drawing.Point(153, 31);
            textBoxOutputProjectPath.Name = "textBoxOutputProjectPath";
            textBoxOutputProjectPath.ReadOnly = true;
            textBoxOutputProjectPath.Size = new System.Drawing.Size(281, 22);
            textBoxOutputProjectPath.TabIndex = 5;
            textBoxOutputProjectPath.TabStop = false;
            // 
            // labelToxswaPath
            // 
            labelToxswaPath.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelToxswaPath.AutoSize = true;
            labelToxswaPath.Location = new System.Drawing.Point(3, 63);
            labelToxswaPath.Name = "labelToxswaPath";
            labelToxswaPath.Size = new System.Drawing.Size(144, 13);
            labelToxswaPath.TabIndex = 2;
            labelToxswaPath.Text = "TOXSWA Path:";
            labelToxswaPath.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // saveParamFileDialog
            // 
            saveParamFileDialog.DefaultExt = "tpf";
            saveParamFileDialog.Filter = "Step 4 Parameter Files (*.tpf)|*.tpf";
            saveParamFileDialog.OverwritePrompt = false;
            saveParamFileDialog.RestoreDirectory = true;
            saveParamFileDialog.Title = "Save Step 4 Parameter File As";
            // 
            // sourceFolderBrowserDialog
            // 
            sourceFolderBrowserDialog.ShowNewFolderButton = false;
            // 
            // openTOXSWAExeDialog
            // 
            openTOXSWAExeDialog.Filter = "Executable Files (*.exe)|*.exe";
            openTOXSWAExeDialog.RestoreDirectory = true;
            openTOXSWAExeDialog.Title = "Select TOXSWA Executable";
            // 
            // toolTipmodificationDescription
            // 
            toolTipmodificationDescription.AutoPopDelay = 10000;
            toolTipmodificationDescription.InitialDelay = 500;
            toolTipmodificationDescription.OwnerDraw = true;
            toolTipmodificationDescription.ReshowDelay = 100;
            toolTipmodificationDescription.ShowAlways = true;
            toolTipmodificationDescription.Draw += ToolTipmodificationDescription_Draw;
            toolTipmodificationDescription.Popup += ToolTipmodificationDescription_Popup;
            // 
            // tableLayoutPanelOuter
            // 
            tableLayoutPanelOuter.ColumnCount = 1;
            tableLayoutPanelOuter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanelOuter.Controls.Add(groupBoxProjectPaths);
            tableLayoutPanelOuter.Controls.Add(groupBoxMitigations);
            tableLayoutPanelOuter.Controls.Add(tableLayoutPanelBottom);
            tableLayoutPanelOuter.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanelOuter.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
            tableLayoutPanelOuter.RowCount = 3;
            tableLayoutPanelOuter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            tableLayoutPanelOuter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanelOuter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            tableLayoutPanelOuter.Size = new System.Drawing.Size(484, 330);
            tableLayoutPanelOuter.TabIndex = 3;
            // 
            // tableLayoutPanelBottom
            // 
            tableLayoutPanelBottom.ColumnCount = 2;
            tableLayoutPanelBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanelBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanelBottom.Controls.Add(checkBoxRunImmediately, 0, 0);
            tableLayoutPanelBottom.Controls.Add(buttonOkay, 1, 0);
            tableLayoutPanelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanelBottom.Location = new System.Drawing.Point(3, 298);
            tableLayoutPanelBottom.Name = "tableLayoutPanelBottom";
            tableLayoutPanelBottom.RowCount = 1;
            tableLayoutPanelBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanelBottom.Size = new System.Drawing.Size(478, 29);
            tableLayoutPanelBottom.TabIndex = 3;
            // 
            // EditBatchRunProjectDialog
            // 
            AcceptButton = buttonOkay;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(484, 330);
            ControlBox = false;
            Controls.Add(tableLayoutPanelOuter);
            Font = new System.Drawing.Font("Segoe UI", 8.25F);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "EditBatchRunProjectDialog";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Edit Project (Project Number Inserted By Code)";
            groupBoxMitigations.ResumeLayout(false);
            tableLayoutPanelMitigations.ResumeLayout(false);
            tableLayoutPanelMitigationsDetails.ResumeLayout(false);
            tableLayoutPanelMitigationsDetails.PerformLayout();
            groupBoxProjectPaths.ResumeLayout(false);
            tableLayoutPanelPaths.ResumeLayout(false);
            tableLayoutPanelPaths.PerformLayout();
            tableLayoutPanelOuter.ResumeLayout(false);
            tableLayoutPanelBottom.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
