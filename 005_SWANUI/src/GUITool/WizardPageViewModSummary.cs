/*
 * Shows the modification summary by loading the whole log file for the first project entry's
 * output path into a read-only, fixed-width, non-wrapping text box. The file is read again each
 * time the page is updated from the wizard data.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using SWAN.ProcessingEngine;
using Swan.ProcessingEngine.Parameters;
using SWAN.UI.GUITool.Controls.Wizard;

namespace SWAN.UI.GUITool
{
    /// <summary>
    /// Wizard page for viewing the modification summary.
    /// </summary>
    public class WizardPageViewModSummary : WizardPageControlBase
    {
        private IContainer components;
        private GroupBox controlGroup;
        private TextBox txtViewSummary;

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardPageViewModSummary"/> class.
        /// </summary>
        public WizardPageViewModSummary()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Updates control from data.
        /// </summary>
        /// <param name="wizardData">The wizard data.</param>
        protected override void UIThreadUpdateControlFromData(WizardData wizardData)
        {
            this.txtViewSummary.Clear();
            string filename = ProcessingService.GetLogFilename(wizardData.ProjectDataList[0].OutputProjectPath);
            StreamReader stream = null;
            try
            {
                // Any failure while opening or reading, including a missing file, is caught below
                // and replaced by a message that names the file.
                stream = new StreamReader(filename);
                this.txtViewSummary.Text = stream.ReadToEnd();
            }
            catch
            {
                this.txtViewSummary.Text = "Could not read summary data from file " + filename;
                this.txtViewSummary.Text += Environment.NewLine + "File is missing or corrupted";
            }
            finally
            {
                // Closes the reader whether or not reading succeeded; it stays null if the
                // constructor threw, which is why the null check is needed.
                stream?.Close();
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false to release only unmanaged resources.</c></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.controlGroup = new GroupBox();
            this.txtViewSummary = new TextBox();
            this.controlGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlGroup
            // 
            this.controlGroup.Controls.Add(this.txtViewSummary);
            this.controlGroup.Dock = DockStyle.Fill;
            this.controlGroup.Location = new System.Drawing.Point(6, 6);
            this.controlGroup.Margin = new Padding(4, 3, 4, 3);
            this.controlGroup.Name = "controlGroup";
            this.controlGroup.Padding = new Padding(6);
            this.controlGroup.Size = new System.Drawing.Size(608, 330);
            this.controlGroup.TabIndex = 0;
            this.controlGroup.TabStop = false;
            this.controlGroup.Text = "View Modification Summary";
            // 
            // txtViewSummary
            // 
            this.txtViewSummary.Dock = DockStyle.Fill;
            this.txtViewSummary.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtViewSummary.Location = new System.Drawing.Point(6, 21);
            this.txtViewSummary.Margin = new Padding(4, 3, 4, 3);
            this.txtViewSummary.MaxLength = 0;
            this.txtViewSummary.Multiline = true;
            this.txtViewSummary.Name = "txtViewSummary";
            this.txtViewSummary.ReadOnly = true;
            this.txtViewSummary.ScrollBars = ScrollBars.Both;
            this.txtViewSummary.Size = new System.Drawing.Size(596, 303);
            this.txtViewSummary.TabIndex = 3;
            this.txtViewSummary.WordWrap = false;
            // 
            // WizardPageViewModSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.controlGroup);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.Margin = new Padding(4, 3, 4, 3);
            this.Name = "WizardPageViewModSummary";
            this.Padding = new Padding(6);
            this.Size = new System.Drawing.Size(620, 342);
            this.controlGroup.ResumeLayout(false);
            this.controlGroup.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
