/*
 * Checks and saves the first project's Step 4 parameter file. Validation only tests that
 * StepFourParameterFilenameToSave can be built into a FileInfo. Moving Next warns if that file
 * already exists, then writes the project with ParameterFileHandler.Save through a StreamWriter in
 * IOHelper's text encoding. The public per-index methods take any project index, while the
 * overrides always use index 0.
 */
using System;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using Swan.ProcessingEngine.Parameters;
using System.IO;

namespace SWAN.UI.Wizard
{
    public class ReviewParameterFilePage : WizardPage
    {

        public ReviewParameterFilePage()
        {
            Title = "Review/Save Parameters";
        }

        public static void PublicValidateProjectData(WizardData wizardData, int projectDataIndex)
        {
            ProjectData projectData = wizardData.ProjectDataList[projectDataIndex];

            try
            {
                // FileInfo's constructor throws for a null, empty or malformed path, and that is
                // the whole check; the object itself is not used.
                FileInfo fileInfo = new FileInfo(projectData.StepFourParameterFilenameToSave);
            }
            catch (Exception ex)
            {
                throw new FOCUSException("Invalid filename." + Environment.NewLine + ex.Message, ex);
            }
        }

        public override bool IsPageRequired(WizardData wizardData)
        {
            return wizardData.ToolMode == ToolModes.GenerateNewRun ||
                   wizardData.ToolMode == ToolModes.LoadStepFourFile;
        }

        public void PostProcessProjectData(WizardData wizardData, int projectDataIndex)
        {
            ProjectData projectData = wizardData.ProjectDataList[projectDataIndex];

            // The warning comes before the writer is opened, so if WarnImmediately throws, the
            // existing file is left as it was.
            if (File.Exists(projectData.StepFourParameterFilenameToSave))
            {
                WarnImmediately(new StepFourWarning(
                    $"File: {projectData.StepFourParameterFilenameToSave}, already exists and will be overwritten.", null), "Save cancelled");
            }

            StreamWriter streamWriter = null;

            try
            {
                // append is false, so an existing file is overwritten from the start.
                streamWriter = new StreamWriter(projectData.StepFourParameterFilenameToSave, false, IOHelper.TextFileEncoding);

                ParameterFileHandler.Save(projectData, streamWriter);

            }
            catch (FOCUSException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Other errors are wrapped with a 1-based project number, so index 0 is reported
                // as project no: 1.
                throw new FOCUSException("Could not save parameter file for project no: " + (projectDataIndex + 1) +
                                         Environment.NewLine + e.Message);
            }
            finally
            {
                // streamWriter stays null when its constructor failed, so there is then nothing to
                // flush or close.
                if (streamWriter != null)
                {
                    streamWriter.Flush();
                    streamWriter.Close();
                }
            }
        }

        #region Override WizardPage implementation

        protected override void Validate(WizardData wizardData)
        {
            PublicValidateProjectData(wizardData, 0);
        }

        protected override void PostProcess(WizardDirections direction, WizardData wizardData)
        {
            if (direction != WizardDirections.Next)
            {
                return;
            }

            PostProcessProjectData(wizardData, 0);
        }
        #endregion
    }
}
