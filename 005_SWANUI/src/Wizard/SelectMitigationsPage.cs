/*
 * Mitigation selection page for new runs and loaded Step 4 files. Validation asks each of the
 * first project's PlannedModifications to validate itself. Moving Next builds one warning text
 * from those modifications and the DAV vapour pressure threshold, and raises it immediately when
 * it is not empty.
 */
using SWAN.Infrastructure.Errors;
using Swan.ProcessingEngine.Parameters;

namespace SWAN.UI.Wizard
{
    public class SelectMitigationsPage : WizardPage
    {
        public SelectMitigationsPage()
        {
            Title = "Select Mitigation Options";
        }

        public override bool IsPageRequired(WizardData wizardData)
        {
            return wizardData.ToolMode == ToolModes.GenerateNewRun ||
                   wizardData.ToolMode == ToolModes.LoadStepFourFile;
        }

        protected override void Validate(WizardData wizardData)
        {
            ValidateProjectData(wizardData, 0);
        }

        protected override void ValidateProjectData(WizardData wizardData, int projectDataIndex)
        {
            ProjectData projectData = wizardData.ProjectDataList[projectDataIndex];

            // An empty list passes validation without any check.
            foreach (PlannedModifications modification in projectData.PlannedModifications)
            {
                modification.Validate();
            }
        }

        protected override void PostProcess(WizardDirections direction, WizardData wizardData)
        {
            if (direction == WizardDirections.Next)
            {
                PostProcessProjectData(wizardData, 0);
            }
        }

        protected override void PostProcessProjectData(WizardData wizardData, int projectDataIndex)
        {
            ProjectData projectData = wizardData.ProjectDataList[projectDataIndex];

            string warningText = PlannedModifications.BuildWarningText(projectData.PlannedModifications,
                                                                       projectData.DAVData.DAVConfig.VapourPressureThreshold,false);

            // An empty string from BuildWarningText means there is nothing to warn about, so no
            // warning is raised.
            if (warningText != string.Empty)
            {
                WarnImmediately(new StepFourWarning(warningText, null), "Operation cancelled.");
            }
        }
    }
}
