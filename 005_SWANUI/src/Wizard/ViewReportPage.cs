using Swan.ProcessingEngine.Parameters;

namespace SWAN.UI.Wizard
{
    /// <summary>
    /// Shown in every mode except the batch run.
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
