/*
 * Draws the wizard's page list as a column of labels inside a shaded group box, with the current
 * page in bold and pages that are not required greyed out. SetWizardController binds the
 * controller, subscribes to its PageChanged event and draws once. Later redraws come from page
 * changes and from resizes. DrawControl moves onto the UI thread with Invoke when it is called
 * from another thread, since the labels may only be touched there.
 */
using System;
using SWAN.UI.GUITool.Controls;
using SWAN.UI.Wizard;

namespace SWAN.UI.GUITool
{
    public class PageNavigator : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Layout is in pixels: labels start 24 below the group box top and stack 20 high each. The
        /// first label spans 24 to 44, the second 44 to 64 and the third 64 to 84.
        /// </summary>
        private const int MarginTop = 24;
        private const int MarginLeft = 8;
        private const int MarginRight = 8;
        private const int LabelWidth = 146;
        private const int LabelHeight = 20;
        private const int IntendedControlHeight = 296;
        private WizardController? wizardController;
        /// <summary>
        /// Bottom edge of the last placed label, which becomes the top of the next label during a
        /// redraw.
        /// </summary>
        private int lastBottom;

        public PageNavigator()
        {
            InitializeComponent();
            controlGroup.Location = new System.Drawing.Point(0, 0);
            controlGroup.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// 162 pixels: one label width plus both side margins.
        /// </summary>
        public int IntendedWidth { get => LabelWidth + MarginLeft + MarginRight; }

        public int IntendedHeight { get => IntendedControlHeight; }

        public void SetWizardController(WizardController wizardController)
        {
            ArgumentNullException.ThrowIfNull(wizardController, nameof(wizardController));
            this.wizardController = wizardController;
            this.wizardController.PageChanged += WizardController_PageChanged;
            DrawControl();
        }

        private delegate void DrawControlDelegate();

        private void DrawControl()
        {
            // Events may arrive on a worker thread. Invoke blocks until the redraw has finished on
            // the UI thread.
            if (InvokeRequired)
            {
                Invoke(new DrawControlDelegate(UIThreadDrawControl));
                return;
            }
            UIThreadDrawControl();
        }

        private void UIThreadDrawControl()
        {
            // Nothing is drawn before a controller is set, so a resize before SetWizardController
            // leaves the box empty.
            if (wizardController != null)
            {
                SuspendLayout();
                // Labels are rebuilt from scratch on each redraw; the removed labels and the fonts
                // made for them are disposed first.
                controlGroup.Controls.ForEach(x => { x.Font.Dispose(); x.Dispose(); });
                controlGroup.Controls.Clear();
                lastBottom = MarginTop;
                // Each label gets its own Font built from the control's font, differing only in
                // style. These are the fonts disposed on the next redraw.
                var font = Font;
                foreach (WizardPages page in wizardController.GetPages())
                {
                    var label = new System.Windows.Forms.Label();
                    label.Text = wizardController.GetPage(page).Title;
                    // A page that is not required is still listed, but shown disabled.
                    label.Enabled = wizardController.IsPageRequired(page);
                    var fontStyle = wizardController.CurrentPage == page ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular;
                    label.Font = new System.Drawing.Font(font.FontFamily, font.Size, fontStyle, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
                    controlGroup.Controls.Add(label);
                    label.Location = new System.Drawing.Point(MarginLeft, lastBottom);
                    label.Size = new System.Drawing.Size(LabelWidth, LabelHeight);
                    label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                    lastBottom = label.Bottom;
                }
                controlGroup.Invalidate();
                ResumeLayout();
            }
        }

        private void WizardController_PageChanged(object? sender, WizardController.PageChangedEventArgs e)
        {
            DrawControl();
        }

        private void PageNavigator_Resize(object sender, EventArgs e)
        {
            DrawControl();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            controlGroup = new ShadedGroupBox();
            SuspendLayout();
            // 
            // controlGroup
            // 
            controlGroup.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            controlGroup.Location = new System.Drawing.Point(0, 0);
            controlGroup.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            controlGroup.Name = "controlGroup";
            controlGroup.Size = new System.Drawing.Size(200, 123);
            controlGroup.TabIndex = 0;
            controlGroup.TabStop = false;
            controlGroup.Text = "Tasks";
            // 
            // PageNavigator
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            AutoSize = true;
            BackColor = System.Drawing.Color.White;
            Controls.Add(controlGroup);
            Font = new System.Drawing.Font("Segoe UI", 8.25F);
            Margin = new System.Windows.Forms.Padding(10);
            Name = "PageNavigator";
            Size = new System.Drawing.Size(208, 185);
            Resize += PageNavigator_Resize;
            ResumeLayout(false);
        }

        private System.ComponentModel.IContainer? components = null;
        private ShadedGroupBox controlGroup;
    }
}
