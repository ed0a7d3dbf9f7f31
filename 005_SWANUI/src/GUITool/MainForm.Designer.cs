using System.ComponentModel;

namespace SWAN.UI.GUITool;

public partial class MainForm
{
    private IContainer components;
    private Button cmdNext;
    private Button cmdBack;
    private Button cmdHelp;
    private Panel displayPanel;
    private Panel navigationPanel;
    private PageNavigator pageNavigator;
    private Button cmdAbout;
    private Button cmdExit;
    private PictureBox swanLogo;
    private Label labelParallelismSelected;
    private TrackBar trackBarParallelismSelector;
    private ToolTip toolTipParallelism;
    private Label labelParallelismExplanation;
    private TableLayoutPanel tableLayoutPanelOuter;
    private TableLayoutPanel tableLayoutPanelMiddle;
    private TableLayoutPanel tableLayoutPanelButtons;

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
        this.swanLogo = new PictureBox();
        this.tableLayoutPanelButtons = new TableLayoutPanel();
        this.cmdHelp = new Button();
        this.cmdNext = new Button();
        this.cmdBack = new Button();
        this.cmdExit = new Button();
        this.trackBarParallelismSelector = new TrackBar();
        this.labelParallelismExplanation = new Label();
        this.cmdAbout = new Button();
        this.labelParallelismSelected = new Label();
        this.displayPanel = new Panel();
        this.tableLayoutPanelMiddle = new TableLayoutPanel();
        this.navigationPanel = new Panel();
        this.pageNavigator = new PageNavigator();
        this.toolTipParallelism = new ToolTip(this.components);
        this.tableLayoutPanelOuter = new TableLayoutPanel();
        ((ISupportInitialize)this.swanLogo).BeginInit();
        this.tableLayoutPanelButtons.SuspendLayout();
        ((ISupportInitialize)this.trackBarParallelismSelector).BeginInit();
        this.tableLayoutPanelMiddle.SuspendLayout();
        this.navigationPanel.SuspendLayout();
        this.tableLayoutPanelOuter.SuspendLayout();
        this.SuspendLayout();
        //
        // swanLogo
        //
        this.swanLogo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.swanLogo.BackColor = Color.Transparent;
        this.swanLogo.Image = (Image)resources.GetObject("swanLogo.Image");
        this.swanLogo.Location = new Point(3, 12);
        this.swanLogo.MaximumSize = new Size(256, TopBarContentHeight);
        this.swanLogo.Name = "swanLogo";
        this.swanLogo.Padding = new Padding(6, 0, 0, 0);
        this.swanLogo.Size = new Size(250, 72);
        this.swanLogo.SizeMode = PictureBoxSizeMode.AutoSize;
        this.swanLogo.TabIndex = 0;
        this.swanLogo.TabStop = false;
        //
        // tableLayoutPanelButtons
        //
        this.tableLayoutPanelButtons.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.tableLayoutPanelButtons.ColumnCount = 8;
        this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75F));
        this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75F));
        this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 35F));
        this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
        this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75F));
        this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75F));
        this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75F));
        this.tableLayoutPanelButtons.Controls.Add(this.cmdHelp, 0, 0);
        this.tableLayoutPanelButtons.Controls.Add(this.cmdNext, 7, 0);
        this.tableLayoutPanelButtons.Controls.Add(this.cmdBack, 6, 0);
        this.tableLayoutPanelButtons.Controls.Add(this.cmdExit, 5, 0);
        this.tableLayoutPanelButtons.Controls.Add(this.trackBarParallelismSelector, 3, 0);
        this.tableLayoutPanelButtons.Controls.Add(this.labelParallelismExplanation, 2, 0);
        this.tableLayoutPanelButtons.Controls.Add(this.cmdAbout, 1, 0);
        this.tableLayoutPanelButtons.Controls.Add(this.labelParallelismSelected, 4, 0);
        this.tableLayoutPanelButtons.Location = new Point(3, 436);
        this.tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
        this.tableLayoutPanelButtons.RowCount = 1;
        this.tableLayoutPanelButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        this.tableLayoutPanelButtons.Size = new Size(808, 41);
        this.tableLayoutPanelButtons.TabIndex = 8;
        //
        // cmdHelp
        //
        this.cmdHelp.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.cmdHelp.Location = new Point(3, 6);
        this.cmdHelp.Margin = new Padding(3, 4, 3, 4);
        this.cmdHelp.Name = "cmdHelp";
        this.cmdHelp.Size = new Size(69, 28);
        this.cmdHelp.TabIndex = 2;
        this.cmdHelp.Text = "Help...";
        this.cmdHelp.Click += this.CmdHelp_Click;
        //
        // cmdNext
        //
        this.cmdNext.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.cmdNext.Location = new Point(736, 6);
        this.cmdNext.Margin = new Padding(3, 4, 3, 4);
        this.cmdNext.Name = "cmdNext";
        this.cmdNext.Size = new Size(69, 28);
        this.cmdNext.TabIndex = 0;
        this.cmdNext.Text = "Next >";
        this.cmdNext.Click += this.CmdNext_Click;
        //
        // cmdBack
        //
        this.cmdBack.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.cmdBack.Location = new Point(661, 6);
        this.cmdBack.Margin = new Padding(3, 4, 3, 4);
        this.cmdBack.Name = "cmdBack";
        this.cmdBack.Size = new Size(69, 28);
        this.cmdBack.TabIndex = 1;
        this.cmdBack.Text = "< Back";
        this.cmdBack.Click += this.CmdBack_Click;
        //
        // cmdExit
        //
        this.cmdExit.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.cmdExit.Location = new Point(586, 6);
        this.cmdExit.Margin = new Padding(3, 4, 3, 4);
        this.cmdExit.Name = "cmdExit";
        this.cmdExit.Size = new Size(69, 28);
        this.cmdExit.TabIndex = 4;
        this.cmdExit.Text = "Exit";
        this.cmdExit.Click += this.CmdExit_Click;
        //
        // trackBarParallelismSelector
        //
        this.trackBarParallelismSelector.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.trackBarParallelismSelector.AutoSize = false;
        this.trackBarParallelismSelector.LargeChange = 1;
        this.trackBarParallelismSelector.Location = new Point(188, 6);
        this.trackBarParallelismSelector.Margin = new Padding(3, 3, 0, 3);
        this.trackBarParallelismSelector.Maximum = 2;
        this.trackBarParallelismSelector.Name = "trackBarParallelismSelector";
        this.trackBarParallelismSelector.Size = new Size(107, 28);
        this.trackBarParallelismSelector.TabIndex = 5;
        this.trackBarParallelismSelector.Value = 2;
        this.trackBarParallelismSelector.Scroll += this.UpdateDegreeOfParallelism;
        //
        // labelParallelismExplanation
        //
        this.labelParallelismExplanation.Anchor = AnchorStyles.Right;
        this.labelParallelismExplanation.AutoSize = true;
        this.labelParallelismExplanation.BackColor = SystemColors.Info;
        this.labelParallelismExplanation.BorderStyle = BorderStyle.FixedSingle;
        this.labelParallelismExplanation.ForeColor = SystemColors.ControlText;
        this.labelParallelismExplanation.Location = new Point(170, 10);
        this.labelParallelismExplanation.Margin = new Padding(3, 0, 0, 6);
        this.labelParallelismExplanation.MaximumSize = new Size(15, 15);
        this.labelParallelismExplanation.MinimumSize = new Size(15, 15);
        this.labelParallelismExplanation.Name = "labelParallelismExplanation";
        this.labelParallelismExplanation.Size = new Size(15, 15);
        this.labelParallelismExplanation.TabIndex = 7;
        this.labelParallelismExplanation.Text = "?";
        this.labelParallelismExplanation.TextAlign = ContentAlignment.MiddleCenter;
        this.toolTipParallelism.SetToolTip(this.labelParallelismExplanation, "Some processing steps can be run in parallel.\r\nSet the degree of parallelism to use during\r\nparallelisable processing steps.\r\n\r\nSee help for more information.");
        //
        // cmdAbout
        //
        this.cmdAbout.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.cmdAbout.Location = new Point(78, 6);
        this.cmdAbout.Margin = new Padding(3, 4, 3, 4);
        this.cmdAbout.Name = "cmdAbout";
        this.cmdAbout.Size = new Size(69, 28);
        this.cmdAbout.TabIndex = 3;
        this.cmdAbout.Text = "About...";
        this.cmdAbout.Click += this.CmdAbout_Click;
        //
        // labelParallelismSelected
        //
        this.labelParallelismSelected.Anchor = AnchorStyles.Left;
        this.labelParallelismSelected.AutoSize = true;
        this.labelParallelismSelected.Location = new Point(295, 11);
        this.labelParallelismSelected.Margin = new Padding(0, 0, 3, 6);
        this.labelParallelismSelected.Name = "labelParallelismSelected";
        this.labelParallelismSelected.Size = new Size(195, 13);
        this.labelParallelismSelected.TabIndex = 6;
        this.labelParallelismSelected.Text = "Degree of Parallelism: <set by code>";
        //
        // displayPanel
        //
        this.displayPanel.BackColor = Color.White;
        this.displayPanel.Dock = DockStyle.Fill;
        this.displayPanel.Location = new Point(183, 3);
        this.displayPanel.Name = "displayPanel";
        this.displayPanel.Padding = new Padding(5);
        this.displayPanel.Size = new Size(617, 334);
        this.displayPanel.TabIndex = 3;
        //
        // tableLayoutPanelMiddle
        //
        this.tableLayoutPanelMiddle.ColumnCount = 3;
        this.tableLayoutPanelMiddle.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
        this.tableLayoutPanelMiddle.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.tableLayoutPanelMiddle.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
        this.tableLayoutPanelMiddle.Controls.Add(this.navigationPanel);
        this.tableLayoutPanelMiddle.Controls.Add(this.displayPanel);
        this.tableLayoutPanelMiddle.Dock = DockStyle.Fill;
        this.tableLayoutPanelMiddle.Location = new Point(3, 90);
        this.tableLayoutPanelMiddle.Name = "tableLayoutPanelMiddle";
        this.tableLayoutPanelMiddle.RowCount = 1;
        this.tableLayoutPanelMiddle.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        this.tableLayoutPanelMiddle.Size = new Size(808, 340);
        this.tableLayoutPanelMiddle.TabIndex = 0;
        //
        // navigationPanel
        //
        this.navigationPanel.BackColor = Color.White;
        this.navigationPanel.Controls.Add(this.pageNavigator);
        this.navigationPanel.Dock = DockStyle.Left;
        this.navigationPanel.Location = new Point(3, 3);
        this.navigationPanel.Name = "navigationPanel";
        this.navigationPanel.Padding = new Padding(5, 5, 5, 6);
        this.navigationPanel.Size = new Size(174, 334);
        this.navigationPanel.TabIndex = 4;
        //
        // pageNavigator
        //
        this.pageNavigator.AutoSize = true;
        this.pageNavigator.BackColor = Color.White;
        this.pageNavigator.Dock = DockStyle.Fill;
        this.pageNavigator.Font = new Font("Segoe UI", 8.25F);
        this.pageNavigator.Location = new Point(5, 5);
        this.pageNavigator.Margin = new Padding(3, 4, 3, 4);
        this.pageNavigator.Name = "pageNavigator";
        this.pageNavigator.Size = new Size(164, 323);
        this.pageNavigator.TabIndex = 0;
        //
        // tableLayoutPanelOuter
        //
        this.tableLayoutPanelOuter.BackColor = Color.White;
        this.tableLayoutPanelOuter.ColumnCount = 1;
        this.tableLayoutPanelOuter.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.tableLayoutPanelOuter.Controls.Add(this.swanLogo);
        this.tableLayoutPanelOuter.Controls.Add(this.tableLayoutPanelMiddle);
        this.tableLayoutPanelOuter.Controls.Add(this.tableLayoutPanelButtons);
        this.tableLayoutPanelOuter.Dock = DockStyle.Fill;
        this.tableLayoutPanelOuter.Location = new Point(0, 0);
        this.tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
        this.tableLayoutPanelOuter.RowCount = 1;
        this.tableLayoutPanelOuter.RowStyles.Add(new RowStyle(SizeType.Absolute, 87F));
        this.tableLayoutPanelOuter.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        this.tableLayoutPanelOuter.RowStyles.Add(new RowStyle(SizeType.Absolute, 47F));
        this.tableLayoutPanelOuter.Size = new Size(814, 480);
        this.tableLayoutPanelOuter.TabIndex = 0;
        //
        // MainForm
        //
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(814, 480);
        this.Controls.Add(this.tableLayoutPanelOuter);
        this.Font = new Font("Segoe UI", 8.25F);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.Icon = (Icon)resources.GetObject("$this.Icon");
        this.Margin = new Padding(3, 4, 3, 4);
        this.MaximizeBox = false;
        this.Name = "MainForm";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Title - will be replaced by code";
        this.Closing += this.MainForm_Closing;
        this.HelpRequested += this.MainForm_HelpRequested;
        ((ISupportInitialize)this.swanLogo).EndInit();
        this.tableLayoutPanelButtons.ResumeLayout(false);
        this.tableLayoutPanelButtons.PerformLayout();
        ((ISupportInitialize)this.trackBarParallelismSelector).EndInit();
        this.tableLayoutPanelMiddle.ResumeLayout(false);
        this.navigationPanel.ResumeLayout(false);
        this.navigationPanel.PerformLayout();
        this.tableLayoutPanelOuter.ResumeLayout(false);
        this.tableLayoutPanelOuter.PerformLayout();
        this.ResumeLayout(false);
    }
}
