/*
 * A wizard page that shows a fixed finished message and exchanges no wizard data.
 */
using SWAN.UI.GUITool.Controls.Wizard;

namespace SWAN.UI.GUITool
{
    public partial class WizardPageFinished : WizardPageControlBase
    {
        public WizardPageFinished()
        {
            InitializeComponent();
        }
    }
}
