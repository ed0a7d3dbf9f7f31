/*
 * Mode selection page. Validate requires a mode other than Unknown and, in LoadStepFourFile mode,
 * an existing parameter file. Moving Next does nothing unless the mode or file changed; otherwise
 * all FOCUS data managers are reset and WizardData is either filled from the chosen parameter file
 * or reset. In both branches the chosen mode is written back afterwards, and when loading, the
 * file name is written back too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SWAN.FOCUSData.DataHandlers;
using SWAN.Infrastructure;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Infrastructure.Lookups;
using Swan.ProcessingEngine.Parameters;

namespace SWAN.UI.Wizard
{
    public class SelectModePage : WizardPage
    {
        private readonly List<IFOCUSDataManager> focusDataManagers;

        public SelectModePage(List<IFOCUSDataManager> focusDataManagers)
        {
            if (focusDataManagers == null)
            {
                throw new ArgumentNullException("Cannot construct SelectModePage with null IFocusDataManager");
            }

            this.focusDataManagers = focusDataManagers;
            Title = "Select Mode";
        }

        protected override void Validate(WizardData wizardData)
        {
            if (wizardData.ToolMode == ToolModes.Unknown)
            {
                throw new FOCUSException("Please select a mode of operation");
            }

            if (wizardData.ToolMode == ToolModes.LoadStepFourFile)
            {
                // Only the first project's load filename is checked, matching the loading code
                // below, which reads from project 0.
                if (!File.Exists(wizardData.ProjectDataList[0].StepFourParameterFilenameToLoad))
                {
                    throw new FOCUSException("The specified Step 4 parameter file does not exist.");
                }
            }
        }

        protected override void PostProcess(WizardDirections direction, WizardData wizardData)
        {
            if (direction != WizardDirections.Next)
            {
                return;
            }

            // Returning here keeps previously loaded data when the user goes back and forward
            // without changing the mode or file.
            if (!wizardData.ToolModeOrFileChanged)
            {
                return;
            }

            // Mode and filename are captured before ParameterFileHandler.Load fills WizardData and
            // are restored after it, so the values the user chose win over anything read from the
            // file.
            ToolModes requestedMode = wizardData.ToolMode;
            string requestedFileName = wizardData.ProjectDataList[0].StepFourParameterFilenameToLoad;

            FOCUSDataManager.ResetAll(focusDataManagers);

            // allow to load if mode is step 4
            if (wizardData.ToolMode == ToolModes.LoadStepFourFile)
            {
                StreamReader streamReader = null;

                try
                {
                    streamReader = new StreamReader(wizardData.ProjectDataList[0].StepFourParameterFilenameToLoad,
                                                    IOHelper.TextFileEncoding);

                    ParameterFileHandler.Load(wizardData, streamReader);

                    // Older formats trigger a warning only outside CLI and test runs; if the
                    // warning does not throw, FileFormat is raised to the current version.
                    if (wizardData.FileFormat < ApplicationWideConstants.FileFormatVersion && !AppUtils.IsRunningCLIOrTest())
                    {
                        WarnImmediately(new StepFourWarning(
                                            "The .tpf file being loaded is in an older format." +
                                            Environment.NewLine +
                                            "Continuing will upgrade the file and make it inaccessible to older SWAN versions.", null),
                                        "Parameter file not loaded.", true);

                        wizardData.FileFormat = ApplicationWideConstants.FileFormatVersion;
                    }

                    wizardData.ToolMode = requestedMode;
                    wizardData.ProjectDataList[0].StepFourParameterFilenameToLoad = requestedFileName;
                }
                catch(FOCUSException)
                {
                    // FOCUSException passes through unchanged; any other failure, such as a
                    // missing or unreadable file, is wrapped below with a load message.
                    throw;
                }
                catch (Exception e)
                {
                    throw new FOCUSException("Could not load parameter file." + Environment.NewLine + e.Message);
                }
                finally
                {
                    // streamReader is null if its constructor threw, so Close is only called on an
                    // opened reader.
                    if (streamReader != null)
                    {
                        streamReader.Close();
                    }
                }
            }
            else
            {
                // Outside LoadStepFourFile the whole WizardData is reset, and the captured mode is
                // assigned again afterwards so the new choice survives the reset.
                wizardData.Reset();
                wizardData.ToolMode = requestedMode;
            }

        }
    }
}
