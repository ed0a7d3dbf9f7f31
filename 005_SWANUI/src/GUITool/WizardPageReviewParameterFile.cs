/*
 * Previews the first project's parameter file and collects the filename it will be saved under.
 * Filling the page copies the saved filename into the text box and renders the preview, and
 * leaving the page writes the edited filename back. Only ProjectDataList[0] is read or written, so
 * that list must hold at least one entry.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Swan.ProcessingEngine.Parameters;
using SWAN.Infrastructure.Errors;
using SWAN.UI.GUITool.Controls.Wizard;

namespace SWAN.UI.GUITool
{
    public partial class WizardPageReviewParameterFile : WizardPageControlBase
    {
        public WizardPageReviewParameterFile()
        {
            InitializeComponent();
        }

        protected override void UIThreadUpdateDataFromControl(WizardData wizardData)
        {
            wizardData.ProjectDataList[0].StepFourParameterFilenameToSave = txtFilename.Text;
        }

        protected override void UIThreadUpdateControlFromData(WizardData wizardData)
        {
            txtFilename.Text = wizardData.ProjectDataList[0].StepFourParameterFilenameToSave;
            // preview the parameter file
            try
            {
                StringWriter output = new StringWriter();
                // Saving into an in-memory writer builds the preview text without creating any
                // file.
                ParameterFileHandler.Save(wizardData.ProjectDataList[0], output);
                txtReviewParameterFile.Text = output.GetStringBuilder().ToString();
            }
            catch(FOCUSException ex)
            {
                txtReviewParameterFile.Text = "Could not prepare parameter file preview." + Environment.NewLine
                    + ex.UserPresentableMessage;
            }
            catch
            {
                // Any other exception still leaves a readable message in the preview box.
                txtReviewParameterFile.Text = "Could not prepare parameter file preview.";
            }
        }

        private void CmdBrowse_Click(object sender, EventArgs e)
        {
            // The dialog starts at the typed path only when that file already exists, and starts
            // empty otherwise.
            saveFileDialog.FileName = File.Exists(txtFilename.Text) ? txtFilename.Text : string.Empty;
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                txtFilename.Text = saveFileDialog.FileName;
            }
        }
    }
}
