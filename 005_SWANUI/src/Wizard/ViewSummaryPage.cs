using Swan.ProcessingEngine.Parameters;

namespace SWAN.UI.Wizard
{
    /// <summary>
    /// Shown only in Step 3+4 and Step 4 modes; the batch run skips it.
    /// </summary>
    public class ViewSummaryPage : WizardPage
    {
        public ViewSummaryPage()
        {
            Title = "View Summary";
        }

        public override bool IsPageRequired(WizardData wizardData)
        {
            return wizardData.ToolMode == ToolModes.GenerateNewRun ||
                   wizardData.ToolMode == ToolModes.LoadStepFourFile;
        }
    }
}
