using System;
using System.ComponentModel;
using System.IO;

namespace SWAN.UI.GUITool.Controls
{
    /// <summary>
    /// Implements information related to the creation of output files for TOXSWA.
    /// </summary>
    [DesignerCategory("Windows Form")]
    public partial class CreateStepFourSingleProject : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="CreateStepFourSingleProject"/> class.
        /// </summary>
        public CreateStepFourSingleProject()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Opens the executable picker, starting in the folder from the TOXSWAContainingFolder app
        /// setting when one is set.
        /// </summary>
        private void CmdBrowse_Click(object sender, EventArgs e)
        {
            string toxswaContainingFolder = System.Configuration.ConfigurationManager.AppSettings["TOXSWAContainingFolder"];

            if (!string.IsNullOrEmpty(toxswaContainingFolder))
            {
                openFileDialog.InitialDirectory = toxswaContainingFolder;
            }

            // The current text is reused as the preselected file only if it names an existing
            // file, so a stale or partial path is never handed to the dialog.
            openFileDialog.FileName = File.Exists(txtTOXSWALocation.Text) ? txtTOXSWALocation.Text : string.Empty;

            if (openFileDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                // On cancel the textbox keeps its previous value.
                txtTOXSWALocation.Text = openFileDialog.FileName;
            }
        }
    }
}
