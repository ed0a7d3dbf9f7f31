/*
 * Builds a fixed, top-most, centred window from the application constants. A WinForms timer,
 * started when the form is shown, closes it after three seconds unless AutoClose is false. The
 * Close button, also bound to Enter and Escape, closes it at any time.
 */
using SWAN.Infrastructure.Lookups;

namespace SWAN.UI.GUITool
{
    /// <summary>
    /// Shows the application's name and version. With AutoClose it closes itself a few seconds
    /// after it is shown, since the start shows it modally before the main window can be used.
    /// </summary>
    public class SplashScreen : Form
    {
        private const int AutoCloseMilliseconds = 3000;

        /// <summary>
        /// A WinForms timer ticks on the UI thread, so Close can be called from its Tick handler.
        /// </summary>
        private readonly System.Windows.Forms.Timer closeTimer = new() { Interval = AutoCloseMilliseconds };
        private Label lblName;
        private Label lblVersion;
        private Button cmdClose;

        public SplashScreen()
        {
            InitializeComponent();
            lblName.Text = ApplicationWideConstants.ApplicationName;
            lblVersion.Text = $"Version {ApplicationWideConstants.ApplicationVersion} ({ApplicationWideConstants.ApplicationVersionDate})";
            closeTimer.Tick += (_, _) => Close();
        }

        /// <summary>
        /// Gets or sets whether the splash closes by itself; otherwise it stays until the user
        /// closes it.
        /// </summary>
        public bool AutoClose { get; set; } = true;

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Enabled here rather than in the constructor, so the delay counts from display and an
            // AutoClose set after construction still applies.
            closeTimer.Enabled = AutoClose;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is not in a components container, so it is disposed here.
                closeTimer.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.lblVersion = new Label();
            this.cmdClose = new Button();
            this.SuspendLayout();
            this.lblName.Font = new Font("Segoe UI", 24F, FontStyle.Bold);
            this.lblName.ForeColor = Color.FromArgb(0, 66, 99);
            this.lblName.Location = new Point(12, 30);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(376, 50);
            this.lblName.TextAlign = ContentAlignment.MiddleCenter;
            this.lblVersion.ForeColor = Color.FromArgb(0, 44, 77);
            this.lblVersion.Location = new Point(12, 90);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(376, 20);
            this.lblVersion.TextAlign = ContentAlignment.MiddleCenter;
            this.cmdClose.Location = new Point(162, 140);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new Size(75, 26);
            this.cmdClose.Text = "Close";
            this.cmdClose.Click += (_, _) => this.Close();
            this.AcceptButton = this.cmdClose;
            this.CancelButton = this.cmdClose;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(400, 180);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.cmdClose);
            this.Font = new Font("Segoe UI", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.ControlBox = false;
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
