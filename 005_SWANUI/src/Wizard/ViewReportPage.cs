using Swan.ProcessingEngine.Parameters;

namespace SWAN.UI.Wizard
{
    /// <summary>
    /// Shown in every mode except verbose Step 3+4.
    /// </summary>
    public class ViewReportPage : WizardPage
    {
        public ViewReportPage()
        {
            Title = "View Report";
        }

        public override bool IsPageRequired(WizardData wizardData)
        {
            return wizardData.ToolMode != ToolModes.GenerateNewBatchRun;
        }
    }
}
