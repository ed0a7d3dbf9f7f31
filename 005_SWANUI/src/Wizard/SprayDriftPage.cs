/*
 * Spray drift page, shown for new runs and loaded Step 4 files when the first project has
 * ApplySprayDriftModification set. Validation runs SDValidator on that project's SprayDriftData
 * for each TOXSWA data entry whose scenario and water body need spray drift. It queues every
 * warning SDValidator returns, dropping duplicates.
 */
using System;
using System.Collections.Generic;
using SWAN.FOCUSData.DataHandlers;
using SWAN.Infrastructure.Errors;
using Swan.ProcessingEngine.Parameters;
using Swan.ProcessingEngine.SprayDriftModification;

namespace SWAN.UI.Wizard
{
    public class SprayDriftPage : WizardPage
    {
        private readonly List<IFOCUSDataManager> focusDataManagers;

        public SprayDriftPage(List<IFOCUSDataManager> focusDataManagers)
        {
            Title = "Spray Drift";
            this.focusDataManagers = focusDataManagers;
        }

        public override bool IsPageRequired(WizardData wizardData)
        {
            return (wizardData.ToolMode == ToolModes.GenerateNewRun || wizardData.ToolMode == ToolModes.LoadStepFourFile) &&
                   wizardData.ProjectDataList[0].ApplySprayDriftModification;
        }

        protected override void Validate(WizardData wizardData)
        {
            ValidateProjectData(wizardData, 0);
        }
        protected override void ValidateProjectData(WizardData wizardData, int projectDataIndex)
        {
            IFOCUSDataManager dataManager = focusDataManagers[projectDataIndex];
            SDModification sprayDriftModification = wizardData.ProjectDataList[projectDataIndex].SprayDriftData;
            // One fresh GUID string per validation pass is given to every SDValidator call in that
            // pass.
            var directory = Guid.NewGuid().ToString();
            foreach (var focusData in dataManager.TOXSWADataArray)
            {
                if (wizardData.IsSprayDriftRequired(focusData.Scenario, focusData.WaterBody, projectDataIndex))
                {
                    var warnings = SDValidator.Validate(sprayDriftModification, focusData, directory);
                    foreach (var warning in warnings)
                    {
                        WarnLaterWithNoDuplicates(warning);
                    }
                }
            }
        }
    }
}
