/*
 * On moving forward, starts TOXSWA runs for the projects in WizardData flagged AutoRunTOXSWA, in
 * new run, new batch run and loaded Step 4 modes. The flagged projects go to ProcessingService,
 * which returns process/error pairs. Those pairs go to the TOXSWAProcessHandler passed in at
 * construction. If the start task has already faulted, the handler cancels its processes and the
 * user is warned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SWAN.FOCUSData.DataHandlers;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.ProcessManagement;
using SWAN.ProcessingEngine;
using Swan.ProcessingEngine.Parameters;

namespace SWAN.UI.Wizard
{
    public class CreateStepFourFilesPage : WizardPage
    {
        private TOXSWAProcessHandler toxswaProcessHandler;

        public CreateStepFourFilesPage(TOXSWAProcessHandler toxswaProcessHandler)
        {
            Title = "Create Step 4 Files";
            this.toxswaProcessHandler = toxswaProcessHandler;
        }

        public override bool IsPageRequired(WizardData wizardData)
        {
            return wizardData.ToolMode == ToolModes.GenerateNewRun
                   || wizardData.ToolMode == ToolModes.GenerateNewBatchRun
                   || wizardData.ToolMode == ToolModes.LoadStepFourFile;
        }

        protected override void PostProcess(WizardDirections direction, WizardData wizardData)
        {
            if (direction == WizardDirections.Next)
            {
                // Where is lazy, so this filter runs again each time the sequence is enumerated:
                // once by Any and again by CreateToxswaProcesses.
                IEnumerable<ProjectData> projectDataRequiringToxswaRuns = wizardData.ProjectDataList.Where(x => x.AutoRunTOXSWA);

                // With no flagged project the handler is never called.
                if (!projectDataRequiringToxswaRuns.Any())
                {
                    return;
                }

                IEnumerable<(ToxswaProcess Process, string Err)> processes =
                    ProcessingService.CreateToxswaProcesses(projectDataRequiringToxswaRuns);

                Task startProcessesTask = toxswaProcessHandler.StartProcesses(processes);

                // The task is checked straight away rather than awaited, so only a failure already
                // recorded at this point leads to cancellation.
                if (startProcessesTask.IsFaulted)
                {
                    toxswaProcessHandler.CancelProcesses();

                    WarnImmediately(new StepFourWarning(
                        $"TOXSWA processes could not be started:{Environment.NewLine}{Environment.NewLine}{startProcessesTask.Exception.InnerException.Message}" +
                        $"{Environment.NewLine}{Environment.NewLine}TOXSWA processing cancelled.",
                        null), "TOXSWA processing cancelled", false);
                }
            }
        }
    }
}
