namespace SWAN.Mitigations.SprayDrift.SprayDriftUI;

partial class WizardPageSprayDrift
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
        this.sprayDriftGroup = new System.Windows.Forms.GroupBox();
        this.tableLayoutPanelValues = new System.Windows.Forms.TableLayoutPanel();
        this.tableLayoutPanelNozzleReduction = new System.Windows.Forms.TableLayoutPanel();
        this.lblNozzleReduction = new System.Windows.Forms.Label();
        this.txtNozzleReduction = new System.Windows.Forms.TextBox();
        this.lblNozzleReductionUnit = new System.Windows.Forms.Label();
        this.tableLayoutPanelMassLoadings = new System.Windows.Forms.TableLayoutPanel();
        this.lblMassLoadingPond = new System.Windows.Forms.Label();
        this.txtMassLoadingPond = new System.Windows.Forms.TextBox();
        this.lblMassLoadingUnitPond = new System.Windows.Forms.Label();
        this.lblMassLoadingDitch = new System.Windows.Forms.Label();
        this.txtMassLoadingDitch = new System.Windows.Forms.TextBox();
        this.lblMassLoadingUnitDitch = new System.Windows.Forms.Label();
        this.lblMassLoadingStraem = new System.Windows.Forms.Label();
        this.txtMassLoadingStream = new System.Windows.Forms.TextBox();
        this.lblMassLoadingUnitStream = new System.Windows.Forms.Label();
        this.chkStreamUpstream = new System.Windows.Forms.CheckBox();
        this.optFocusStep3 = new System.Windows.Forms.RadioButton();
        this.optEnterDriftValues = new System.Windows.Forms.RadioButton();
        this.tableLayoutPanelBufferWidth = new System.Windows.Forms.TableLayoutPanel();
        this.lblBufferWidth = new System.Windows.Forms.Label();
        this.cboBufferWidth = new System.Windows.Forms.ComboBox();
        this.lblBufferWidthUnit = new System.Windows.Forms.Label();
        this.optBufferWidth = new System.Windows.Forms.RadioButton();
        this.commonInfoGroup = new System.Windows.Forms.GroupBox();
        this.tableLayoutPanelDetails = new System.Windows.Forms.TableLayoutPanel();
        this.lblSubstanceLabel = new System.Windows.Forms.Label();
        this.lblCropLabel = new System.Windows.Forms.Label();
        this.lblCropText = new System.Windows.Forms.Label();
        this.lblSubstanceText = new System.Windows.Forms.Label();
        this.tableLayoutPanelOuter = new System.Windows.Forms.TableLayoutPanel();
        this.sprayDriftGroup.SuspendLayout();
        this.tableLayoutPanelValues.SuspendLayout();
        this.tableLayoutPanelNozzleReduction.SuspendLayout();
        this.tableLayoutPanelMassLoadings.SuspendLayout();
        this.tableLayoutPanelBufferWidth.SuspendLayout();
        this.commonInfoGroup.SuspendLayout();
        this.tableLayoutPanelDetails.SuspendLayout();
        this.tableLayoutPanelOuter.SuspendLayout();
        this.SuspendLayout();
        // 
        // sprayDriftGroup
        // 
        this.sprayDriftGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.sprayDriftGroup.Controls.Add(this.tableLayoutPanelValues);
        this.sprayDriftGroup.Location = new System.Drawing.Point(3, 3);
        this.sprayDriftGroup.Name = "sprayDriftGroup";
        this.sprayDriftGroup.Size = new System.Drawing.Size(607, 255);
        this.sprayDriftGroup.TabIndex = 0;
        this.sprayDriftGroup.TabStop = false;
        this.sprayDriftGroup.Text = "Enter Spray Drift Mitigation Values";
        // 
        // tableLayoutPanelValues
        // 
        this.tableLayoutPanelValues.ColumnCount = 1;
        this.tableLayoutPanelValues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelValues.Controls.Add(this.tableLayoutPanelNozzleReduction, 0, 0);
        this.tableLayoutPanelValues.Controls.Add(this.tableLayoutPanelMassLoadings, 0, 5);
        this.tableLayoutPanelValues.Controls.Add(this.optFocusStep3, 0, 1);
        this.tableLayoutPanelValues.Controls.Add(this.optEnterDriftValues, 0, 4);
        this.tableLayoutPanelValues.Controls.Add(this.tableLayoutPanelBufferWidth, 0, 3);
        this.tableLayoutPanelValues.Controls.Add(this.optBufferWidth, 0, 2);
        this.tableLayoutPanelValues.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanelValues.Location = new System.Drawing.Point(3, 18);
        this.tableLayoutPanelValues.Name = "tableLayoutPanelValues";
        this.tableLayoutPanelValues.RowCount = 6;
        this.tableLayoutPanelValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
        this.tableLayoutPanelValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
        this.tableLayoutPanelValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
        this.tableLayoutPanelValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
        this.tableLayoutPanelValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
        this.tableLayoutPanelValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelValues.Size = new System.Drawing.Size(601, 234);
        this.tableLayoutPanelValues.TabIndex = 43;
        // 
        // tableLayoutPanelNozzleReduction
        // 
        this.tableLayoutPanelNozzleReduction.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.tableLayoutPanelNozzleReduction.ColumnCount = 3;
        this.tableLayoutPanelNozzleReduction.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
        this.tableLayoutPanelNozzleReduction.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelNozzleReduction.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
        this.tableLayoutPanelNozzleReduction.Controls.Add(this.lblNozzleReduction);
        this.tableLayoutPanelNozzleReduction.Controls.Add(this.txtNozzleReduction);
        this.tableLayoutPanelNozzleReduction.Controls.Add(this.lblNozzleReductionUnit);
        this.tableLayoutPanelNozzleReduction.Location = new System.Drawing.Point(0, 1);
        this.tableLayoutPanelNozzleReduction.Margin = new System.Windows.Forms.Padding(0);
        this.tableLayoutPanelNozzleReduction.Name = "tableLayoutPanelNozzleReduction";
        this.tableLayoutPanelNozzleReduction.RowCount = 1;
        this.tableLayoutPanelNozzleReduction.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelNozzleReduction.Size = new System.Drawing.Size(190, 31);
        this.tableLayoutPanelNozzleReduction.TabIndex = 40;
        // 
        // lblNozzleReduction
        // 
        this.lblNozzleReduction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblNozzleReduction.AutoSize = true;
        this.lblNozzleReduction.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.lblNozzleReduction.Location = new System.Drawing.Point(3, 9);
        this.lblNozzleReduction.Name = "lblNozzleReduction";
        this.lblNozzleReduction.Size = new System.Drawing.Size(99, 13);
        this.lblNozzleReduction.TabIndex = 38;
        this.lblNozzleReduction.Text = "Nozzle reduction:";
        // 
        // txtNozzleReduction
        // 
        this.txtNozzleReduction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.txtNozzleReduction.Location = new System.Drawing.Point(108, 4);
        this.txtNozzleReduction.Name = "txtNozzleReduction";
        this.txtNozzleReduction.Size = new System.Drawing.Size(54, 22);
        this.txtNozzleReduction.TabIndex = 1;
        // 
        // lblNozzleReductionUnit
        // 
        this.lblNozzleReductionUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblNozzleReductionUnit.AutoSize = true;
        this.lblNozzleReductionUnit.Location = new System.Drawing.Point(168, 9);
        this.lblNozzleReductionUnit.Name = "lblNozzleReductionUnit";
        this.lblNozzleReductionUnit.Size = new System.Drawing.Size(19, 13);
        this.lblNozzleReductionUnit.TabIndex = 39;
        this.lblNozzleReductionUnit.Text = "%";
        // 
        // tableLayoutPanelMassLoadings
        // 
        this.tableLayoutPanelMassLoadings.ColumnCount = 4;
        this.tableLayoutPanelMassLoadings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
        this.tableLayoutPanelMassLoadings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelMassLoadings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
        this.tableLayoutPanelMassLoadings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 185F));
        this.tableLayoutPanelMassLoadings.Controls.Add(this.lblMassLoadingPond, 0, 0);
        this.tableLayoutPanelMassLoadings.Controls.Add(this.txtMassLoadingPond, 1, 0);
        this.tableLayoutPanelMassLoadings.Controls.Add(this.lblMassLoadingUnitPond, 2, 0);
        this.tableLayoutPanelMassLoadings.Controls.Add(this.lblMassLoadingDitch, 0, 1);
        this.tableLayoutPanelMassLoadings.Controls.Add(this.txtMassLoadingDitch, 1, 1);
        this.tableLayoutPanelMassLoadings.Controls.Add(this.lblMassLoadingUnitDitch, 2, 1);
        this.tableLayoutPanelMassLoadings.Controls.Add(this.lblMassLoadingStraem, 0, 2);
        this.tableLayoutPanelMassLoadings.Controls.Add(this.txtMassLoadingStream, 1, 2);
        this.tableLayoutPanelMassLoadings.Controls.Add(this.lblMassLoadingUnitStream, 2, 2);
        this.tableLayoutPanelMassLoadings.Controls.Add(this.chkStreamUpstream, 3, 2);
        this.tableLayoutPanelMassLoadings.Location = new System.Drawing.Point(20, 149);
        this.tableLayoutPanelMassLoadings.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
        this.tableLayoutPanelMassLoadings.Name = "tableLayoutPanelMassLoadings";
        this.tableLayoutPanelMassLoadings.RowCount = 3;
        this.tableLayoutPanelMassLoadings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
        this.tableLayoutPanelMassLoadings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
        this.tableLayoutPanelMassLoadings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 34F));
        this.tableLayoutPanelMassLoadings.Size = new System.Drawing.Size(445, 73);
        this.tableLayoutPanelMassLoadings.TabIndex = 42;
        // 
        // lblMassLoadingPond
        // 
        this.lblMassLoadingPond.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblMassLoadingPond.AutoSize = true;
        this.lblMassLoadingPond.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.lblMassLoadingPond.Location = new System.Drawing.Point(3, 5);
        this.lblMassLoadingPond.Name = "lblMassLoadingPond";
        this.lblMassLoadingPond.Size = new System.Drawing.Size(119, 13);
        this.lblMassLoadingPond.TabIndex = 23;
        this.lblMassLoadingPond.Text = "Pond mass loading:";
        // 
        // txtMassLoadingPond
        // 
        this.txtMassLoadingPond.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.txtMassLoadingPond.Location = new System.Drawing.Point(128, 3);
        this.txtMassLoadingPond.Name = "txtMassLoadingPond";
        this.txtMassLoadingPond.Size = new System.Drawing.Size(69, 22);
        this.txtMassLoadingPond.TabIndex = 6;
        // 
        // lblMassLoadingUnitPond
        // 
        this.lblMassLoadingUnitPond.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblMassLoadingUnitPond.AutoSize = true;
        this.lblMassLoadingUnitPond.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.lblMassLoadingUnitPond.Location = new System.Drawing.Point(203, 5);
        this.lblMassLoadingUnitPond.Name = "lblMassLoadingUnitPond";
        this.lblMassLoadingUnitPond.Size = new System.Drawing.Size(54, 13);
        this.lblMassLoadingUnitPond.TabIndex = 28;
        this.lblMassLoadingUnitPond.Text = "mg/m²";
        // 
        // lblMassLoadingDitch
        // 
        this.lblMassLoadingDitch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblMassLoadingDitch.AutoSize = true;
        this.lblMassLoadingDitch.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.lblMassLoadingDitch.Location = new System.Drawing.Point(3, 29);
        this.lblMassLoadingDitch.Name = "lblMassLoadingDitch";
        this.lblMassLoadingDitch.Size = new System.Drawing.Size(119, 13);
        this.lblMassLoadingDitch.TabIndex = 30;
        this.lblMassLoadingDitch.Text = "Ditch mass loading:";
        // 
        // txtMassLoadingDitch
        // 
        this.txtMassLoadingDitch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.txtMassLoadingDitch.Location = new System.Drawing.Point(128, 27);
        this.txtMassLoadingDitch.Name = "txtMassLoadingDitch";
        this.txtMassLoadingDitch.Size = new System.Drawing.Size(69, 22);
        this.txtMassLoadingDitch.TabIndex = 7;
        // 
        // lblMassLoadingUnitDitch
        // 
        this.lblMassLoadingUnitDitch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblMassLoadingUnitDitch.AutoSize = true;
        this.lblMassLoadingUnitDitch.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.lblMassLoadingUnitDitch.Location = new System.Drawing.Point(203, 29);
        this.lblMassLoadingUnitDitch.Name = "lblMassLoadingUnitDitch";
        this.lblMassLoadingUnitDitch.Size = new System.Drawing.Size(54, 13);
        this.lblMassLoadingUnitDitch.TabIndex = 34;
        this.lblMassLoadingUnitDitch.Text = "mg/m²";
        // 
        // lblMassLoadingStraem
        // 
        this.lblMassLoadingStraem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblMassLoadingStraem.AutoSize = true;
        this.lblMassLoadingStraem.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.lblMassLoadingStraem.Location = new System.Drawing.Point(3, 54);
        this.lblMassLoadingStraem.Name = "lblMassLoadingStraem";
        this.lblMassLoadingStraem.Size = new System.Drawing.Size(119, 13);
        this.lblMassLoadingStraem.TabIndex = 31;
        this.lblMassLoadingStraem.Text = "Stream mass loading:";
        // 
        // txtMassLoadingStream
        // 
        this.txtMassLoadingStream.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.txtMassLoadingStream.Location = new System.Drawing.Point(128, 51);
        this.txtMassLoadingStream.Name = "txtMassLoadingStream";
        this.txtMassLoadingStream.Size = new System.Drawing.Size(69, 22);
        this.txtMassLoadingStream.TabIndex = 8;
        // 
        // lblMassLoadingUnitStream
        // 
        this.lblMassLoadingUnitStream.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblMassLoadingUnitStream.AutoSize = true;
        this.lblMassLoadingUnitStream.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.lblMassLoadingUnitStream.Location = new System.Drawing.Point(203, 54);
        this.lblMassLoadingUnitStream.Name = "lblMassLoadingUnitStream";
        this.lblMassLoadingUnitStream.Size = new System.Drawing.Size(54, 13);
        this.lblMassLoadingUnitStream.TabIndex = 35;
        this.lblMassLoadingUnitStream.Text = "mg/m²";
        // 
        // chkStreamUpstream
        // 
        this.chkStreamUpstream.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.chkStreamUpstream.AutoSize = true;
        this.chkStreamUpstream.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.chkStreamUpstream.Location = new System.Drawing.Point(263, 52);
        this.chkStreamUpstream.Name = "chkStreamUpstream";
        this.chkStreamUpstream.Size = new System.Drawing.Size(179, 17);
        this.chkStreamUpstream.TabIndex = 9;
        this.chkStreamUpstream.Text = "Includes upstream catchment";
        // 
        // optFocusStep3
        // 
        this.optFocusStep3.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.optFocusStep3.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
        this.optFocusStep3.ForeColor = System.Drawing.Color.FromArgb(0, 66, 99);
        this.optFocusStep3.Location = new System.Drawing.Point(3, 36);
        this.optFocusStep3.Name = "optFocusStep3";
        this.optFocusStep3.Size = new System.Drawing.Size(465, 23);
        this.optFocusStep3.TabIndex = 2;
        this.optFocusStep3.Text = "Use FOCUS (Step 3) mass loadings";
        // 
        // optEnterDriftValues
        // 
        this.optEnterDriftValues.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.optEnterDriftValues.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
        this.optEnterDriftValues.ForeColor = System.Drawing.Color.FromArgb(0, 66, 99);
        this.optEnterDriftValues.Location = new System.Drawing.Point(3, 123);
        this.optEnterDriftValues.Name = "optEnterDriftValues";
        this.optEnterDriftValues.Size = new System.Drawing.Size(468, 23);
        this.optEnterDriftValues.TabIndex = 5;
        this.optEnterDriftValues.Text = "Enter mass loadings directly (for first application)";
        this.optEnterDriftValues.CheckedChanged += new System.EventHandler(this.OptEnterDriftValues_CheckedChanged);
        // 
        // tableLayoutPanelBufferWidth
        // 
        this.tableLayoutPanelBufferWidth.ColumnCount = 3;
        this.tableLayoutPanelBufferWidth.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
        this.tableLayoutPanelBufferWidth.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelBufferWidth.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.tableLayoutPanelBufferWidth.Controls.Add(this.lblBufferWidth);
        this.tableLayoutPanelBufferWidth.Controls.Add(this.cboBufferWidth);
        this.tableLayoutPanelBufferWidth.Controls.Add(this.lblBufferWidthUnit);
        this.tableLayoutPanelBufferWidth.Location = new System.Drawing.Point(20, 91);
        this.tableLayoutPanelBufferWidth.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
        this.tableLayoutPanelBufferWidth.Name = "tableLayoutPanelBufferWidth";
        this.tableLayoutPanelBufferWidth.RowCount = 1;
        this.tableLayoutPanelBufferWidth.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelBufferWidth.Size = new System.Drawing.Size(160, 24);
        this.tableLayoutPanelBufferWidth.TabIndex = 41;
        // 
        // lblBufferWidth
        // 
        this.lblBufferWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblBufferWidth.AutoSize = true;
        this.lblBufferWidth.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.lblBufferWidth.Location = new System.Drawing.Point(3, 5);
        this.lblBufferWidth.Name = "lblBufferWidth";
        this.lblBufferWidth.Size = new System.Drawing.Size(79, 13);
        this.lblBufferWidth.TabIndex = 18;
        this.lblBufferWidth.Text = "Buffer width:";
        // 
        // cboBufferWidth
        // 
        this.cboBufferWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.cboBufferWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cboBufferWidth.Location = new System.Drawing.Point(88, 3);
        this.cboBufferWidth.MaxDropDownItems = 13;
        this.cboBufferWidth.Name = "cboBufferWidth";
        this.cboBufferWidth.Size = new System.Drawing.Size(49, 21);
        this.cboBufferWidth.TabIndex = 4;
        this.cboBufferWidth.SelectedIndexChanged += new System.EventHandler(this.CboBufferWidth_SelectedIndexChanged);
        // 
        // lblBufferWidthUnit
        // 
        this.lblBufferWidthUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblBufferWidthUnit.AutoSize = true;
        this.lblBufferWidthUnit.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.lblBufferWidthUnit.Location = new System.Drawing.Point(143, 5);
        this.lblBufferWidthUnit.Name = "lblBufferWidthUnit";
        this.lblBufferWidthUnit.Size = new System.Drawing.Size(14, 13);
        this.lblBufferWidthUnit.TabIndex = 25;
        this.lblBufferWidthUnit.Text = "m";
        // 
        // optBufferWidth
        // 
        this.optBufferWidth.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.optBufferWidth.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
        this.optBufferWidth.ForeColor = System.Drawing.Color.FromArgb(0, 66, 99);
        this.optBufferWidth.Location = new System.Drawing.Point(3, 65);
        this.optBufferWidth.Name = "optBufferWidth";
        this.optBufferWidth.Size = new System.Drawing.Size(468, 23);
        this.optBufferWidth.TabIndex = 3;
        this.optBufferWidth.Text = "Select buffer width (mass loadings will be calculated)";
        // 
        // commonInfoGroup
        // 
        this.commonInfoGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.commonInfoGroup.Controls.Add(this.tableLayoutPanelDetails);
        this.commonInfoGroup.Location = new System.Drawing.Point(3, 264);
        this.commonInfoGroup.Name = "commonInfoGroup";
        this.commonInfoGroup.Size = new System.Drawing.Size(607, 64);
        this.commonInfoGroup.TabIndex = 10;
        this.commonInfoGroup.TabStop = false;
        this.commonInfoGroup.Text = "<SET BY CODE>";
        // 
        // tableLayoutPanelDetails
        // 
        this.tableLayoutPanelDetails.ColumnCount = 2;
        this.tableLayoutPanelDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
        this.tableLayoutPanelDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelDetails.Controls.Add(this.lblSubstanceLabel, 0, 0);
        this.tableLayoutPanelDetails.Controls.Add(this.lblCropLabel, 0, 1);
        this.tableLayoutPanelDetails.Controls.Add(this.lblCropText, 1, 1);
        this.tableLayoutPanelDetails.Controls.Add(this.lblSubstanceText, 1, 0);
        this.tableLayoutPanelDetails.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanelDetails.Location = new System.Drawing.Point(3, 18);
        this.tableLayoutPanelDetails.Name = "tableLayoutPanelDetails";
        this.tableLayoutPanelDetails.RowCount = 2;
        this.tableLayoutPanelDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
        this.tableLayoutPanelDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
        this.tableLayoutPanelDetails.Size = new System.Drawing.Size(601, 43);
        this.tableLayoutPanelDetails.TabIndex = 4;
        // 
        // lblSubstanceLabel
        // 
        this.lblSubstanceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblSubstanceLabel.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.lblSubstanceLabel.Location = new System.Drawing.Point(3, 0);
        this.lblSubstanceLabel.Name = "lblSubstanceLabel";
        this.lblSubstanceLabel.Size = new System.Drawing.Size(69, 20);
        this.lblSubstanceLabel.TabIndex = 0;
        this.lblSubstanceLabel.Text = "Substance:";
        this.lblSubstanceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // lblCropLabel
        // 
        this.lblCropLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblCropLabel.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.lblCropLabel.Location = new System.Drawing.Point(3, 22);
        this.lblCropLabel.Name = "lblCropLabel";
        this.lblCropLabel.Size = new System.Drawing.Size(69, 20);
        this.lblCropLabel.TabIndex = 1;
        this.lblCropLabel.Text = "Crop:";
        this.lblCropLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // lblCropText
        // 
        this.lblCropText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblCropText.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.lblCropText.Location = new System.Drawing.Point(78, 22);
        this.lblCropText.Name = "lblCropText";
        this.lblCropText.Size = new System.Drawing.Size(520, 20);
        this.lblCropText.TabIndex = 3;
        this.lblCropText.Text = "<SET BY CODE>";
        this.lblCropText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // lblSubstanceText
        // 
        this.lblSubstanceText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblSubstanceText.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.lblSubstanceText.Location = new System.Drawing.Point(78, 0);
        this.lblSubstanceText.Name = "lblSubstanceText";
        this.lblSubstanceText.Size = new System.Drawing.Size(520, 20);
        this.lblSubstanceText.TabIndex = 2;
        this.lblSubstanceText.Text = "<SET BY CODE>";
        this.lblSubstanceText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // tableLayoutPanelOuter
        // 
        this.tableLayoutPanelOuter.ColumnCount = 1;
        this.tableLayoutPanelOuter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelOuter.Controls.Add(this.sprayDriftGroup);
        this.tableLayoutPanelOuter.Controls.Add(this.commonInfoGroup);
        this.tableLayoutPanelOuter.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanelOuter.Location = new System.Drawing.Point(5, 5);
        this.tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
        this.tableLayoutPanelOuter.RowCount = 2;
        this.tableLayoutPanelOuter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelOuter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
        this.tableLayoutPanelOuter.Size = new System.Drawing.Size(613, 331);
        this.tableLayoutPanelOuter.TabIndex = 11;
        // 
        // WizardPageSprayDrift
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.Controls.Add(this.tableLayoutPanelOuter);
        this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
        this.Name = "WizardPageSprayDrift";
        this.Padding = new System.Windows.Forms.Padding(5);
        this.Size = new System.Drawing.Size(623, 341);
        this.sprayDriftGroup.ResumeLayout(false);
        this.tableLayoutPanelValues.ResumeLayout(false);
        this.tableLayoutPanelNozzleReduction.ResumeLayout(false);
        this.tableLayoutPanelNozzleReduction.PerformLayout();
        this.tableLayoutPanelMassLoadings.ResumeLayout(false);
        this.tableLayoutPanelMassLoadings.PerformLayout();
        this.tableLayoutPanelBufferWidth.ResumeLayout(false);
        this.tableLayoutPanelBufferWidth.PerformLayout();
        this.commonInfoGroup.ResumeLayout(false);
        this.tableLayoutPanelDetails.ResumeLayout(false);
        this.tableLayoutPanelOuter.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Label lblBufferWidth;
    private System.Windows.Forms.Label lblBufferWidthUnit;
    private System.Windows.Forms.RadioButton optFocusStep3;
    private System.Windows.Forms.RadioButton optEnterDriftValues;
    private System.Windows.Forms.RadioButton optBufferWidth;
    private System.Windows.Forms.GroupBox sprayDriftGroup;
    private System.Windows.Forms.ComboBox cboBufferWidth;
    private System.Windows.Forms.Label lblMassLoadingUnitPond;
    private System.Windows.Forms.Label lblMassLoadingPond;
    private System.Windows.Forms.TextBox txtMassLoadingPond;
    private System.Windows.Forms.Label lblMassLoadingDitch;
    private System.Windows.Forms.Label lblMassLoadingStraem;
    private System.Windows.Forms.TextBox txtMassLoadingDitch;
    private System.Windows.Forms.TextBox txtMassLoadingStream;
    private System.Windows.Forms.Label lblMassLoadingUnitDitch;
    private System.Windows.Forms.Label lblMassLoadingUnitStream;
    private System.Windows.Forms.CheckBox chkStreamUpstream;
    private System.Windows.Forms.Label lblNozzleReductionUnit;
    private System.Windows.Forms.Label lblNozzleReduction;
    private System.Windows.Forms.TextBox txtNozzleReduction;
    private System.Windows.Forms.GroupBox commonInfoGroup;
    private System.Windows.Forms.Label lblCropText;
    private System.Windows.Forms.Label lblSubstanceText;
    private System.Windows.Forms.Label lblCropLabel;
    private System.Windows.Forms.Label lblSubstanceLabel;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelNozzleReduction;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelBufferWidth;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMassLoadings;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOuter;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelValues;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDetails;
}
