using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SWAN.UI.GUITool.Controls;

/// <summary>
/// Group box with a shaded header.
/// </summary>
public class ShadedGroupBox : ContainerControl 
{
    /// <summary>
    /// Header height in pixels at 96 DPI; it is scaled by the device DPI when drawn.
    /// </summary>
    private const int ShadeHeight = 20;

    /// <summary>
    /// Holds every child control, labels included; only non-labels become real child controls and
    /// labels are painted by Render.
    /// </summary>
    private List<Control> internalControls;
    private System.ComponentModel.IContainer? components = null;

    /// <summary>
    /// Initializes a new instance of the <see cref="ShadedGroupBox"/> class.
    /// </summary>
    public ShadedGroupBox()
    {
        InitializeComponent();
        // UserPaint together with AllPaintingInWmPaint hands all drawing to OnPaint, and double
        // buffering avoids flicker from the full clear on every paint.
        SetStyle(ControlStyles.ContainerControl | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        DoubleBuffered = true;
        this.internalControls = new List<Control>();
    }

    /// <summary>
    /// Gets or sets the controls.
    /// </summary>
    /// <value>
    /// The controls.
    /// </value>
    public new List<Control> Controls
    {
        // Hides the base Controls collection, so children added through this property are not
        // tracked by the base control.
        get => this.internalControls;
        set
        {
            this.internalControls = value;
            base.Controls.Clear();
            // Labels are left out of the real child controls so they cannot paint over the header;
            // Render draws them itself.
            base.Controls.AddRange(value.Where(s => s is not Label).ToArray());
        }
    }

    /// <summary>
    /// Gets or sets the flat style.
    /// </summary>
    /// <value>
    /// The flat style.
    /// </value>
    public FlatStyle FlatStyle { get; set; }

    /// <summary>
    /// Raises the <see cref="E:System.Windows.Forms.Control.Paint" /> event.
    /// </summary>
    /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs" /> that contains the event data.</param>
    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
        base.OnPaint(e);
        Render(e.Graphics);
    }

    /// <summary>
    /// Renders the control using the given graphics drawing specification.
    /// </summary>
    /// <param name="g">The graphics specification.</param>
    private void Render(Graphics g)
    {
        //fill background
        g.Clear(this.BackColor);

        //scaling factor, treat 96 dpi as scaling of 1
        float scaling = g.DpiX / 96;
        // At 144 DPI the scaling is 1.5, giving a header height of 30 pixels.
        int shadeHeight = (int)(ShadeHeight * scaling);

        Rectangle shadeRect = new Rectangle(0, 0, this.Width, shadeHeight);

        // Color definitions
        Color lightHeaderColor = Color.FromArgb(0, 66, 99);
        Color darkHeaderColor = Color.FromArgb(0, 44, 77);
        // These colours have an alpha of 250, so they are nearly opaque highlight shades for the
        // selected label.
        Color lightHighlightColor = Color.FromArgb(250, 106, 0, 0);
        Color darkHighlightColor = Color.FromArgb(250, 51, 0, 0);

        using LinearGradientBrush shadeBrush = new LinearGradientBrush(shadeRect, lightHeaderColor, darkHeaderColor,
            LinearGradientMode.Horizontal);
        using LinearGradientBrush highlightBrush = new LinearGradientBrush(shadeRect, lightHighlightColor,
            darkHighlightColor, LinearGradientMode.Horizontal);

        g.FillRectangle(shadeBrush, shadeRect); // Set the background

        using (Font textFont = new Font(this.Font.FontFamily, this.Font.Size, this.Font.Style, this.Font.Unit))
        {
            g.DrawString(this.Text, textFont, Brushes.WhiteSmoke, 0, this.AlignHeight(g, this.Text, textFont, 0, shadeHeight));
        }

        // Draw all the label sub controls.
        foreach (Control control in this.Controls)
        {
            if (control is Label)
            {
                Label label = (Label)control;
                // Lays out the label before its size is read, because labels here are never real
                // children and get no layout pass from this control.
                label.PerformLayout();

                using Brush foreBrush = new SolidBrush(label.ForeColor);
                Brush brush = foreBrush; // Default brushes
                string lText = label.Text;

                // Label is scaled depending on the screen DPI
                int px = (int)(label.Location.X * scaling);
                int py = (int)(label.Location.Y * scaling);
                int width = (int)(label.Size.Width * scaling);
                // The 5-pixel reduction keeps the highlight bar from touching the next label. For
                // example, a 20-pixel label at 1.5 scaling is drawn 25 pixels high.
                int height = (int)(label.Size.Height * scaling) - 5;

                // A bold label marks the selected page; it gets an arrow prefix, white text and
                // the highlight bar.
                if (label.Font.Bold)
                {
                    // Indicates the selected page
                    lText = ("→ " + lText);
                    brush = Brushes.White;
                    g.FillRectangle(highlightBrush, new Rectangle(px, py, width, height));
                }

                // A disabled label is greyed out, overriding the bold white text.
                if (!label.Enabled)
                {
                    brush = SystemBrushes.ControlDark;
                }

                // Makes sure the font is always normal or the text will not align properly
                using (Font labelText = new Font(label.Font.FontFamily, label.Font.Size, FontStyle.Regular, label.Font.Unit))
                {
                    // Vertical alignment is measured on the text without the arrow, so the prefix
                    // does not move the line.
                    g.DrawString(lText, labelText, brush, px, this.AlignHeight(g, label.Text, labelText, py, height));
                }
            }
        }

        g.DrawRectangle(Pens.Black, 0, 0, this.Width - 1, this.Height - 1);
    }

    /// <summary>
    /// Aligns the height of the text to be rendered in the middle of the graphic inside the control.
    /// </summary>
    /// <param name="g">The graphics</param>
    /// <param name="str">The string to be rendered.</param>
    /// <param name="ft">The type of font.</param>
    /// <param name="y">The Y position to be set initially (otherwise 0).</param>
    /// <param name="height">The height of the control.</param>
    /// <returns>Returns a float for the Y position.</returns>
    private float AlignHeight(Graphics g, string str, Font ft, int y, int height)
    {
        float strHeight = g.MeasureString(str, ft).Height;
        // The string is centred in the band. For example, height 30 with a 14-pixel string gives y
        // + 8.
        return y + ((height - strHeight) / 2);
    }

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
        this.AutoScaleMode = AutoScaleMode.Inherit;
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.components = new System.ComponentModel.Container();
    }
    #endregion

}
