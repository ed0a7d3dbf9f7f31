namespace SWAN.Mitigations.RunOff.RunOffUI;

partial class WizardPageRunOff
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
        this.runOffGroup = new System.Windows.Forms.GroupBox();
        this.tableLayoutPanelValues = new System.Windows.Forms.TableLayoutPanel();
        this.optManualReduction = new System.Windows.Forms.RadioButton();
        this.tableLayoutPanelReductions = new System.Windows.Forms.TableLayoutPanel();
        this.lblRunoffVolume = new System.Windows.Forms.Label();
        this.txtRunoffVolume = new System.Windows.Forms.TextBox();
        this.lblRunoffFlux = new System.Windows.Forms.Label();
        this.txtRunoffFlux = new System.Windows.Forms.TextBox();
        this.lblErosionMass = new System.Windows.Forms.Label();
        this.txtErosionMass = new System.Windows.Forms.TextBox();
        this.lblErosionFlux = new System.Windows.Forms.Label();
        this.txtErosionFlux = new System.Windows.Forms.TextBox();
        this.optVfsMod = new System.Windows.Forms.RadioButton();
        this.tableLayoutPanelStripWidth = new System.Windows.Forms.TableLayoutPanel();
        this.lblStripWidth = new System.Windows.Forms.Label();
        this.cboStripWidth = new System.Windows.Forms.ComboBox();
        this.lblStripWidthUnit = new System.Windows.Forms.Label();
        this.lblVfsModUnavailable = new System.Windows.Forms.Label();
        this.commonInfoGroup = new System.Windows.Forms.GroupBox();
        this.tableLayoutPanelDetails = new System.Windows.Forms.TableLayoutPanel();
        this.lblSubstanceLabel = new System.Windows.Forms.Label();
        this.lblCropLabel = new System.Windows.Forms.Label();
        this.lblCropText = new System.Windows.Forms.Label();
        this.lblSubstanceText = new System.Windows.Forms.Label();
        this.tableLayoutPanelOuter = new System.Windows.Forms.TableLayoutPanel();
        this.runOffGroup.SuspendLayout();
        this.tableLayoutPanelValues.SuspendLayout();
        this.tableLayoutPanelReductions.SuspendLayout();
        this.tableLayoutPanelStripWidth.SuspendLayout();
        this.commonInfoGroup.SuspendLayout();
        this.tableLayoutPanelDetails.SuspendLayout();
        this.tableLayoutPanelOuter.SuspendLayout();
        this.SuspendLayout();
        // 
        // runOffGroup
        // 
        this.runOffGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.runOffGroup.Controls.Add(this.tableLayoutPanelValues);
        this.runOffGroup.Location = new System.Drawing.Point(3, 3);
        this.runOffGroup.Name = "runOffGroup";
        this.runOffGroup.Size = new System.Drawing.Size(607, 255);
        this.runOffGroup.TabIndex = 0;
        this.runOffGroup.TabStop = false;
        this.runOffGroup.Text = "Enter Run-off Mitigation Values";
        // 
        // tableLayoutPanelValues
        // 
        this.tableLayoutPanelValues.ColumnCount = 1;
        this.tableLayoutPanelValues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelValues.Controls.Add(this.optManualReduction, 0, 0);
        this.tableLayoutPanelValues.Controls.Add(this.tableLayoutPanelReductions, 0, 1);
        this.tableLayoutPanelValues.Controls.Add(this.optVfsMod, 0, 2);
        this.tableLayoutPanelValues.Controls.Add(this.tableLayoutPanelStripWidth, 0, 3);
        this.tableLayoutPanelValues.Controls.Add(this.lblVfsModUnavailable, 0, 4);
        this.tableLayoutPanelValues.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanelValues.Location = new System.Drawing.Point(3, 18);
        this.tableLayoutPanelValues.Name = "tableLayoutPanelValues";
        this.tableLayoutPanelValues.RowCount = 5;
        this.tableLayoutPanelValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
        this.tableLayoutPanelValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 104F));
        this.tableLayoutPanelValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
        this.tableLayoutPanelValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
        this.tableLayoutPanelValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelValues.Size = new System.Drawing.Size(601, 234);
        this.tableLayoutPanelValues.TabIndex = 1;
        // 
        // optManualReduction
        // 
        this.optManualReduction.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.optManualReduction.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
        this.optManualReduction.ForeColor = System.Drawing.Color.FromArgb(0, 66, 99);
        this.optManualReduction.Location = new System.Drawing.Point(3, 3);
        this.optManualReduction.Name = "optManualReduction";
        this.optManualReduction.Size = new System.Drawing.Size(468, 23);
        this.optManualReduction.TabIndex = 2;
        this.optManualReduction.Text = "Enter fractional reductions (manual reduction)";
        this.optManualReduction.CheckedChanged += new System.EventHandler(this.OptMode_CheckedChanged);
        // 
        // tableLayoutPanelReductions
        // 
        this.tableLayoutPanelReductions.ColumnCount = 2;
        this.tableLayoutPanelReductions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 240F));
        this.tableLayoutPanelReductions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelReductions.Controls.Add(this.lblRunoffVolume, 0, 0);
        this.tableLayoutPanelReductions.Controls.Add(this.txtRunoffVolume, 1, 0);
        this.tableLayoutPanelReductions.Controls.Add(this.lblRunoffFlux, 0, 1);
        this.tableLayoutPanelReductions.Controls.Add(this.txtRunoffFlux, 1, 1);
        this.tableLayoutPanelReductions.Controls.Add(this.lblErosionMass, 0, 2);
        this.tableLayoutPanelReductions.Controls.Add(this.txtErosionMass, 1, 2);
        this.tableLayoutPanelReductions.Controls.Add(this.lblErosionFlux, 0, 3);
        this.tableLayoutPanelReductions.Controls.Add(this.txtErosionFlux, 1, 3);
        this.tableLayoutPanelReductions.Location = new System.Drawing.Point(20, 29);
        this.tableLayoutPanelReductions.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
        this.tableLayoutPanelReductions.Name = "tableLayoutPanelReductions";
        this.tableLayoutPanelReductions.RowCount = 4;
        this.tableLayoutPanelReductions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
        this.tableLayoutPanelReductions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
        this.tableLayoutPanelReductions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
        this.tableLayoutPanelReductions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
        this.tableLayoutPanelReductions.Size = new System.Drawing.Size(315, 104);
        this.tableLayoutPanelReductions.TabIndex = 3;
        // 
        // lblRunoffVolume
        // 
        this.lblRunoffVolume.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblRunoffVolume.AutoSize = true;
        this.lblRunoffVolume.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.lblRunoffVolume.Location = new System.Drawing.Point(3, 6);
        this.lblRunoffVolume.Name = "lblRunoffVolume";
        this.lblRunoffVolume.Size = new System.Drawing.Size(234, 13);
        this.lblRunoffVolume.TabIndex = 10;
        this.lblRunoffVolume.Text = "Fractional reduction in run-off volume:";
        // 
        // txtRunoffVolume
        // 
        this.txtRunoffVolume.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.txtRunoffVolume.Location = new System.Drawing.Point(243, 2);
        this.txtRunoffVolume.Name = "txtRunoffVolume";
        this.txtRunoffVolume.Size = new System.Drawing.Size(69, 22);
        this.txtRunoffVolume.TabIndex = 11;
        // 
        // lblRunoffFlux
        // 
        this.lblRunoffFlux.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblRunoffFlux.AutoSize = true;
        this.lblRunoffFlux.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.lblRunoffFlux.Location = new System.Drawing.Point(3, 32);
        this.lblRunoffFlux.Name = "lblRunoffFlux";
        this.lblRunoffFlux.Size = new System.Drawing.Size(234, 13);
        this.lblRunoffFlux.TabIndex = 12;
        this.lblRunoffFlux.Text = "Fractional reduction in run-off flux:";
        // 
        // txtRunoffFlux
        // 
        this.txtRunoffFlux.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.txtRunoffFlux.Location = new System.Drawing.Point(243, 28);
        this.txtRunoffFlux.Name = "txtRunoffFlux";
        this.txtRunoffFlux.Size = new System.Drawing.Size(69, 22);
        this.txtRunoffFlux.TabIndex = 13;
        // 
        // lblErosionMass
        // 
        this.lblErosionMass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblErosionMass.AutoSize = true;
        this.lblErosionMass.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.lblErosionMass.Location = new System.Drawing.Point(3, 58);
        this.lblErosionMass.Name = "lblErosionMass";
        this.lblErosionMass.Size = new System.Drawing.Size(234, 13);
        this.lblErosionMass.TabIndex = 14;
        this.lblErosionMass.Text = "Fractional reduction in erosion mass:";
        // 
        // txtErosionMass
        // 
        this.txtErosionMass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.txtErosionMass.Location = new System.Drawing.Point(243, 54);
        this.txtErosionMass.Name = "txtErosionMass";
        this.txtErosionMass.Size = new System.Drawing.Size(69, 22);
        this.txtErosionMass.TabIndex = 15;
        // 
        // lblErosionFlux
        // 
        this.lblErosionFlux.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblErosionFlux.AutoSize = true;
        this.lblErosionFlux.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.lblErosionFlux.Location = new System.Drawing.Point(3, 84);
        this.lblErosionFlux.Name = "lblErosionFlux";
        this.lblErosionFlux.Size = new System.Drawing.Size(234, 13);
        this.lblErosionFlux.TabIndex = 16;
        this.lblErosionFlux.Text = "Fractional reduction in erosion flux:";
        // 
        // txtErosionFlux
        // 
        this.txtErosionFlux.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.txtErosionFlux.Location = new System.Drawing.Point(243, 80);
        this.txtErosionFlux.Name = "txtErosionFlux";
        this.txtErosionFlux.Size = new System.Drawing.Size(69, 22);
        this.txtErosionFlux.TabIndex = 17;
        // 
        // optVfsMod
        // 
        this.optVfsMod.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.optVfsMod.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
        this.optVfsMod.ForeColor = System.Drawing.Color.FromArgb(0, 66, 99);
        this.optVfsMod.Location = new System.Drawing.Point(3, 136);
        this.optVfsMod.Name = "optVfsMod";
        this.optVfsMod.Size = new System.Drawing.Size(468, 23);
        this.optVfsMod.TabIndex = 4;
        this.optVfsMod.Text = "Use VFSMOD with a vegetative filter strip";
        this.optVfsMod.CheckedChanged += new System.EventHandler(this.OptMode_CheckedChanged);
        // 
        // tableLayoutPanelStripWidth
        // 
        this.tableLayoutPanelStripWidth.ColumnCount = 3;
        this.tableLayoutPanelStripWidth.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
        this.tableLayoutPanelStripWidth.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelStripWidth.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.tableLayoutPanelStripWidth.Controls.Add(this.lblStripWidth);
        this.tableLayoutPanelStripWidth.Controls.Add(this.cboStripWidth);
        this.tableLayoutPanelStripWidth.Controls.Add(this.lblStripWidthUnit);
        this.tableLayoutPanelStripWidth.Location = new System.Drawing.Point(20, 162);
        this.tableLayoutPanelStripWidth.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
        this.tableLayoutPanelStripWidth.Name = "tableLayoutPanelStripWidth";
        this.tableLayoutPanelStripWidth.RowCount = 1;
        this.tableLayoutPanelStripWidth.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelStripWidth.Size = new System.Drawing.Size(190, 24);
        this.tableLayoutPanelStripWidth.TabIndex = 5;
        // 
        // lblStripWidth
        // 
        this.lblStripWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblStripWidth.AutoSize = true;
        this.lblStripWidth.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.lblStripWidth.Location = new System.Drawing.Point(3, 5);
        this.lblStripWidth.Name = "lblStripWidth";
        this.lblStripWidth.Size = new System.Drawing.Size(99, 13);
        this.lblStripWidth.TabIndex = 18;
        this.lblStripWidth.Text = "Filter strip width:";
        // 
        // cboStripWidth
        // 
        this.cboStripWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.cboStripWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cboStripWidth.Location = new System.Drawing.Point(108, 3);
        this.cboStripWidth.MaxDropDownItems = 13;
        this.cboStripWidth.Name = "cboStripWidth";
        this.cboStripWidth.Size = new System.Drawing.Size(59, 21);
        this.cboStripWidth.TabIndex = 19;
        // 
        // lblStripWidthUnit
        // 
        this.lblStripWidthUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblStripWidthUnit.AutoSize = true;
        this.lblStripWidthUnit.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.lblStripWidthUnit.Location = new System.Drawing.Point(173, 5);
        this.lblStripWidthUnit.Name = "lblStripWidthUnit";
        this.lblStripWidthUnit.Size = new System.Drawing.Size(14, 13);
        this.lblStripWidthUnit.TabIndex = 20;
        this.lblStripWidthUnit.Text = "m";
        // 
        // lblVfsModUnavailable
        // 
        this.lblVfsModUnavailable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
        this.lblVfsModUnavailable.AutoSize = true;
        this.lblVfsModUnavailable.ForeColor = System.Drawing.Color.FromArgb(0, 44, 77);
        this.lblVfsModUnavailable.Location = new System.Drawing.Point(3, 191);
        this.lblVfsModUnavailable.Name = "lblVfsModUnavailable";
        this.lblVfsModUnavailable.Size = new System.Drawing.Size(340, 13);
        this.lblVfsModUnavailable.TabIndex = 6;
        this.lblVfsModUnavailable.Text = "VFSMOD cannot be used on projects with multiple metabolites.";
        this.lblVfsModUnavailable.Visible = false;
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
        this.commonInfoGroup.TabIndex = 7;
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
        this.tableLayoutPanelDetails.TabIndex = 8;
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
        this.tableLayoutPanelOuter.Controls.Add(this.runOffGroup);
        this.tableLayoutPanelOuter.Controls.Add(this.commonInfoGroup);
        this.tableLayoutPanelOuter.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanelOuter.Location = new System.Drawing.Point(5, 5);
        this.tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
        this.tableLayoutPanelOuter.RowCount = 2;
        this.tableLayoutPanelOuter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelOuter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
        this.tableLayoutPanelOuter.Size = new System.Drawing.Size(613, 331);
        this.tableLayoutPanelOuter.TabIndex = 9;
        // 
        // WizardPageRunOff
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.Controls.Add(this.tableLayoutPanelOuter);
        this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
        this.Name = "WizardPageRunOff";
        this.Padding = new System.Windows.Forms.Padding(5);
        this.Size = new System.Drawing.Size(623, 341);
        this.runOffGroup.ResumeLayout(false);
        this.tableLayoutPanelValues.ResumeLayout(false);
        this.tableLayoutPanelValues.PerformLayout();
        this.tableLayoutPanelReductions.ResumeLayout(false);
        this.tableLayoutPanelReductions.PerformLayout();
        this.tableLayoutPanelStripWidth.ResumeLayout(false);
        this.tableLayoutPanelStripWidth.PerformLayout();
        this.commonInfoGroup.ResumeLayout(false);
        this.tableLayoutPanelDetails.ResumeLayout(false);
        this.tableLayoutPanelOuter.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.GroupBox runOffGroup;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelValues;
    private System.Windows.Forms.RadioButton optManualReduction;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelReductions;
    private System.Windows.Forms.Label lblRunoffVolume;
    private System.Windows.Forms.TextBox txtRunoffVolume;
    private System.Windows.Forms.Label lblRunoffFlux;
    private System.Windows.Forms.TextBox txtRunoffFlux;
    private System.Windows.Forms.Label lblErosionMass;
    private System.Windows.Forms.TextBox txtErosionMass;
    private System.Windows.Forms.Label lblErosionFlux;
    private System.Windows.Forms.TextBox txtErosionFlux;
    private System.Windows.Forms.RadioButton optVfsMod;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelStripWidth;
    private System.Windows.Forms.Label lblStripWidth;
    private System.Windows.Forms.ComboBox cboStripWidth;
    private System.Windows.Forms.Label lblStripWidthUnit;
    private System.Windows.Forms.Label lblVfsModUnavailable;
    private System.Windows.Forms.GroupBox commonInfoGroup;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDetails;
    private System.Windows.Forms.Label lblSubstanceLabel;
    private System.Windows.Forms.Label lblCropLabel;
    private System.Windows.Forms.Label lblCropText;
    private System.Windows.Forms.Label lblSubstanceText;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOuter;
}
