/*
 * Dry deposition (DAV) page, shown for new runs and loaded Step 4 files when the first project has
 * ApplyDAVModification set. Validation checks that project's DAVData with DAVValidator against
 * each TOXSWA data entry of the FOCUS data manager at the same index. Scenario/water body pairs
 * for which WizardData says DAV is not required are skipped.
 */
using System.Collections.Generic;
using SWAN.FOCUSData.DataHandlers;
using SWAN.Infrastructure.Errors;
using Swan.ProcessingEngine.DAVModification;
using Swan.ProcessingEngine.Parameters;

namespace SWAN.UI.Wizard
{
    public class DAVPage : WizardPage
    {
        private readonly List<IFOCUSDataManager> focusDataManagers;

        public DAVPage(List<IFOCUSDataManager> focusDataManagers)
        {
            Title = "Dry Deposition";
            this.focusDataManagers = focusDataManagers;
        }


        public override bool IsPageRequired(WizardData wizardData)
        {
            return (wizardData.ToolMode == ToolModes.GenerateNewRun || wizardData.ToolMode == ToolModes.LoadStepFourFile) &&
                   wizardData.ProjectDataList[0].ApplyDAVModification;
        }

        protected override void Validate(WizardData wizardData)
        {
            ValidateProjectData(wizardData, 0);
        }

        protected override void ValidateProjectData(WizardData wizardData, int projectDataIndex)
        {
            // The managers list is indexed in step with ProjectDataList, so projectDataIndex must
            // be valid for both.
            IFOCUSDataManager dataManager = focusDataManagers[projectDataIndex];
            DAVModification davModification = wizardData.ProjectDataList[projectDataIndex].DAVData;

            foreach (var focusData in dataManager.TOXSWADataArray)
            {
                if (wizardData.IsDAVRequired(focusData.Scenario, focusData.WaterBody,projectDataIndex))
                {
                    DAVValidator.Validate(davModification, focusData);
                }
            }
        }
    }
}
