/*
 * Run-off page, shown for new runs and loaded Step 4 files when the first project has
 * ApplyRunoffModification set; validation hands that project's RunoffData to ROValidator.
 */
using Swan.ProcessingEngine.Parameters;
using Swan.ProcessingEngine.RunOffModification;

namespace SWAN.UI.Wizard
{
    public class RunoffPage : WizardPage
    {
        public RunoffPage()
        {
            Title = "Run-off";
        }

        public override bool IsPageRequired(WizardData wizardData)
        {
            return (wizardData.ToolMode == ToolModes.GenerateNewRun || wizardData.ToolMode == ToolModes.LoadStepFourFile) &&
                wizardData.ProjectDataList[0].ApplyRunoffModification;
        }

        protected override void Validate(WizardData wizardData)
        {
            ValidateProjectData(wizardData, 0);
        }

        protected override void ValidateProjectData(WizardData wizardData, int projectDataIndex)
        {
            ROModification roModification = wizardData.ProjectDataList[projectDataIndex].RunoffData;

            ROValidator.Validate(roModification);
        }

    }
}
