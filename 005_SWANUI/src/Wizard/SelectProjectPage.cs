/*
 * Validates the chosen SWASH source and output folders, loads the SWASH project into the FOCUS
 * data manager at the project's index, and reconciles planned mitigations with what that manager
 * reports. Validation throws for missing folders and warns on long paths or on folders outside the
 * configured SWASH projects folder. Moving Next reloads only when the manager holds another
 * folder, then keeps or rebuilds mitigations, warns on substance or crop changes and copies
 * project details. Default save and TOXSWA paths are filled in, and StepFourWarnings are returned.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using SWAN.FOCUSData;
using SWAN.FOCUSData.Data;
using SWAN.FOCUSData.DataHandlers;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using Swan.ProcessingEngine.Parameters;
using Swan.ProcessingEngine.RunOffModification;

namespace SWAN.UI.Wizard
{
    public class SelectProjectPage : WizardPage
    {
        /// <summary>
        /// Read once from the SWASHProjectFolder app setting when the class is first used; if the
        /// setting is missing, DirectoryInfo throws during type initialisation.
        /// </summary>
        private static readonly DirectoryInfo SwashProjectFolder =
            new DirectoryInfo(ConfigurationManager.AppSettings["SWASHProjectFolder"]);

        /// <summary>
        /// This exact text is both the reason given for an empty plan list and the value compared
        /// against to suppress the reset warning in that case.
        /// </summary>
        private const string NoPlannedMitigationsWarningText = "there are no planned mitigations";
        private readonly List<IFOCUSDataManager> focusDataManagers;

        public SelectProjectPage(List<IFOCUSDataManager> focusDataManagers)
        {
            if (focusDataManagers == null)
            {
                throw new ArgumentNullException("Cannot construct SelectProjectPage with null IFocusDataManager");
            }

            this.focusDataManagers = focusDataManagers;
            Title = "Select SWASH Project";
        }

        /// <summary>
        /// Builds the default parameter file name from the output folder path (passed through
        /// EnsureDirectorySeparator), then the folder's own name plus .tpf. An output folder named
        /// Run1 therefore gives a path ending Run1.tpf.
        /// </summary>
        public static string CalculateParamsOutputPath(string outputProjectPath)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(outputProjectPath);
            return IOHelper.EnsureDirectorySeparator(outputProjectPath) + directoryInfo.Name + ".tpf";
        }

        public override bool IsPageRequired(WizardData wizardData)
        {
            // Shown for every chosen mode except batch runs.
            return wizardData.ToolMode != ToolModes.Unknown && wizardData.ToolMode != ToolModes.GenerateNewBatchRun;
        }

        /// <summary>
        /// Public so a caller can validate any project index; the Validate override only passes 0.
        /// </summary>
        public void PublicValidateProjectData(WizardData wizardData, int projectDataIndex)
        {
            ProjectData projectData = wizardData.ProjectDataList[projectDataIndex];

            // Check the SWASH project folder
            if (!Directory.Exists(projectData.SWASHProjectPath))
            {
                throw new FOCUSException("Source SWASH project does not exist");
            }

            // if not just view mode, check the output folder 
            if (wizardData.ToolMode == ToolModes.GenerateNewRun ||
                wizardData.ToolMode == ToolModes.GenerateNewBatchRun ||
                wizardData.ToolMode == ToolModes.LoadStepFourFile)
            {
                if (!Directory.Exists(projectData.OutputProjectPath))
                {
                    throw new FOCUSException("Output project folder does not exist");
                }

                // Further path rules live in ParameterValidator and run only once both folders are
                // known to exist.
                ParameterValidator.ValidateFolderPaths(projectData.SWASHProjectPath, projectData.OutputProjectPath);

                // The limit applies to each path string as entered: a 56-character source or
                // output path triggers the warning, while 55 does not.
                if (projectData.SWASHProjectPath.Length > 55 || projectData.OutputProjectPath.Length > 55)
                {
                    WarnImmediately(new StepFourWarning("TOXSWA may fail if directory lengths are greater than 55 chars.", null), "Project loading cancelled.");
                }

                // Only folders whose immediate parent is the configured SWASH projects folder
                // pass, compared by full name ignoring case; a project one level deeper still
                // warns.
                if (!new DirectoryInfo(projectData.SWASHProjectPath).Parent.FullName.Equals(SwashProjectFolder.FullName, StringComparison.InvariantCultureIgnoreCase) ||
                    !new DirectoryInfo(projectData.OutputProjectPath).Parent.FullName.Equals(SwashProjectFolder.FullName, StringComparison.InvariantCultureIgnoreCase))
                {
                    WarnImmediately(new StepFourWarning($"Folder selections are not both under the SWASH Projects folder ({SwashProjectFolder.FullName}).  Unpredictable behaviour in FOCUS/TOXSWA may occur.", null), "Project loading cancelled", true);
                }
            }
        }


        public IEnumerable<StepFourWarning> PostProcessProjectData(WizardData wizardData, int projectDataIndex)
        {
            ProjectData projectData = wizardData.ProjectDataList[projectDataIndex];

            IFOCUSDataManager focusDataManager = focusDataManagers[projectDataIndex];

            // The project is reloaded only when the manager is empty or holds a different folder.
            // Trailing separators are ignored, so C:\P\A\ and C:\P\A count as the same, but the
            // comparison is case-sensitive.
            if (string.IsNullOrEmpty(focusDataManager.ProjectFolder) || projectData.SWASHProjectPath.TrimEnd(Path.DirectorySeparatorChar) !=
                focusDataManager.ProjectFolder.TrimEnd(Path.DirectorySeparatorChar))
            {
                // VFSMOD handling is requested only when the run-off reduction mode is VfsMod.
                LoadSWASHProject(projectData.SWASHProjectPath, focusDataManager, projectData.RunoffData.ReductionMode == RunOffMode.VfsMod);

                // Compatible plans are kept, and only their vapour pressure is refreshed from the
                // newly loaded project.
                if (ArePlannedMitigationsCompatible(projectData, focusDataManager, out string reason))
                {
                    foreach (var modification in projectData.PlannedModifications)
                    {
                        modification.VapourPressure = focusDataManager.VapourPressure;
                    }
                }
                else
                {
                    // Only the generating and loading modes warn before the reset; in other modes
                    // the mitigations are reset silently.
                    if (wizardData.ToolMode == ToolModes.GenerateNewRun || wizardData.ToolMode == ToolModes.GenerateNewBatchRun ||
                        wizardData.ToolMode == ToolModes.LoadStepFourFile)
                    {
                        if (reason != NoPlannedMitigationsWarningText)
                        {
                            try
                            {
                                WarnImmediately(new StepFourWarning("All mitigations will be reset because " + reason, null), "Project loading cancelled.");
                            }
                            catch
                            {
                                // If WarnImmediately throws, the freshly loaded manager is reset
                                // before the exception propagates, so it does not keep the new
                                // project.
                                focusDataManager.Reset();
                                throw;
                            }
                        }
                    }

                    // Parameters are reset first, so the DAV vapour pressure threshold read below
                    // is the post-reset value. The plans are then rebuilt with one entry per
                    // modification the manager reports as applied, in the manager's order.
                    wizardData.ResetMitigationParameters(projectDataIndex);
                    projectData.PlannedModifications = new List<PlannedModifications>();

                    foreach (var appliedModification in focusDataManager.ModificationsApplied)
                    {
                        projectData.PlannedModifications.Add(new PlannedModifications(appliedModification,
                            focusDataManager.VapourPressure, projectData.DAVData.DAVConfig.VapourPressureThreshold));
                    }

                }

                if (wizardData.ToolMode == ToolModes.GenerateNewRun || wizardData.ToolMode == ToolModes.GenerateNewBatchRun ||
                    wizardData.ToolMode == ToolModes.LoadStepFourFile)
                {
                    string changesWarningText = string.Empty;

                    // An empty stored value means no earlier project, so no change is reported;
                    // for example, a stored Crop of X against a manager Crop of Y adds one line
                    // naming both.
                    if (projectData.Substance != string.Empty && projectData.Substance != focusDataManager.ParentSubstance)
                    {
                        changesWarningText += Environment.NewLine + "Substance has changed from '" + projectData.Substance + "' to '" + focusDataManager.ParentSubstance + "'.";
                    }

                    if (projectData.Crop != string.Empty && projectData.Crop != focusDataManager.Crop)
                    {
                        changesWarningText += Environment.NewLine + "Crop has changed from '" + projectData.Crop + "' to '" + focusDataManager.Crop + "'.";
                    }

                    // Substance and crop changes are shown together in one warning.
                    if (changesWarningText != string.Empty)
                    {
                        try
                        {
                            WarnImmediately(new StepFourWarning(changesWarningText, null), "Project loading cancelled.");
                        }
                        catch
                        {
                            focusDataManager.Reset();
                            throw;
                        }
                    }
                }

                // These are copied only after the warnings, so a warning that throws leaves the
                // previous substance, crop and counts in place.
                projectData.Substance = focusDataManager.ParentSubstance;
                projectData.Crop = focusDataManager.Crop;
                projectData.NumberOfApplications = focusDataManager.NumberOfApplications;
                projectData.SourceProjectName = focusDataManager.ProjectName;
            }

            // Set on every forward move, even when the project was not reloaded.
            projectData.HasMultipleMetabolites = focusDataManager.HasMultipleMetabolites;

            if (wizardData.ToolMode == ToolModes.GenerateNewRun || wizardData.ToolMode == ToolModes.GenerateNewBatchRun ||
                wizardData.ToolMode == ToolModes.LoadStepFourFile)
            {
                // if not loaded the output folder, set it now
                // this should happen when:
                //   new project loaded (defaultvalue = "")
                //   projects loaded and then output project folder changed
                //   reset back to step 1
                if (string.IsNullOrEmpty(projectData.StepFourParameterFilenameToSave) ||
                    !Path.GetDirectoryName(projectData.StepFourParameterFilenameToSave).Equals(projectData.OutputProjectPath))
                {
                    // GetDirectoryName is compared with exact string equality, so an output path
                    // with a trailing separator never matches and the default name is recomputed
                    // each time.
                    projectData.StepFourParameterFilenameToSave = CalculateParamsOutputPath(projectData.OutputProjectPath);
                }

                // if no TOXSWA path, set the default value
                if (string.IsNullOrEmpty(projectData.TOXSWALocation) || !File.Exists(projectData.TOXSWALocation))
                {
                    // The default comes from the first TOXSWA data entry of the loaded project,
                    // and it also replaces a stored location whose file no longer exists.
                    projectData.TOXSWALocation = focusDataManager.TOXSWADataArray[0].ToxswaExeLocation;
                }

                if (focusDataManager.HaveAnyMitigationsBeenAppliedToProject)
                {
                    // WarnLater queues the warning, tied to the first TOXSWA data entry, instead
                    // of raising it at once.
                    WarnLater(new StepFourWarning(
                        "Step 4 mitigations have already been applied to this project.",
                        focusDataManager.TOXSWADataArray.First()));
                }

                // Materialised once so it is not enumerated twice, by Any and by the join.
                var nonStandardTemperatures = focusDataManager.NonStandardVapourTemperatures.ToList();

                if (nonStandardTemperatures.Any())
                {
                    // For temperatures 10 and 30 the text reads 10C, 30C.
                    var temperatureString = string.Join(", ", nonStandardTemperatures.Select(x => $"{x}C"));
                    WarnLater(new StepFourWarning(
                        $"The vapour pressure temperature is non-standard ({temperatureString}). Please check requirements for dry deposition after volatilisation.",
                        focusDataManager.TOXSWADataArray.First()));
                }
            }

            // Returns the StepFourWarning items in the page's Warnings collection, or an empty
            // sequence when that collection is null.
            return Warnings?.OfType<StepFourWarning>() ?? Enumerable.Empty<StepFourWarning>();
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

        /// <summary>
        /// Plans are compatible only when there is at least one, their count equals the manager's
        /// applied count, the numbers of applications match, and each position has the same
        /// scenario and water body. The reason names the first check that fails. The pairwise check
        /// is order-sensitive, so the same pairs in another order are incompatible. For example,
        /// three plans against two applied modifications fail on count.
        /// </summary>
        private static bool ArePlannedMitigationsCompatible(ProjectData projectData, IFOCUSDataManager focusDataManager, out string reason)
        {
            reason = string.Empty;

            bool result = projectData.PlannedModifications.Count > 0;

            if (result)
            {
                result = projectData.PlannedModifications.Count == focusDataManager.ModificationsAppliedCount;
                if (result)
                {
                    result = projectData.NumberOfApplications == focusDataManager.NumberOfApplications;
                    if (result)
                    {
                        // Copied to a list for indexing; the equal counts checked above keep i
                        // within range.
                        var appliedModifications = focusDataManager.ModificationsApplied.ToList();

                        for (int i = 0; i < projectData.PlannedModifications.Count; i++)
                        {
                            AppliedModifications appliedModification = appliedModifications[i];

                            if ((projectData.PlannedModifications[i].ScenarioName != appliedModification.ScenarioName) ||
                                     (projectData.PlannedModifications[i].WaterbodyName != appliedModification.WaterbodyName))
                            {
                                result = false;
                                reason = "the list of distinct scenario / water body combinations is different.";
                                break;
                            }
                        }
                    }
                    else
                    {
                        reason = "the number of applications is different.";
                    }
                }
                else
                {
                    reason = "the number of distinct scenario / water body combinations is different.";
                }
            }
            else
            {
                reason = NoPlannedMitigationsWarningText;
            }

            return result;
        }

        /// <summary>
        /// The progress handler is attached only for the length of the load and is removed in
        /// finally even when Load throws, so repeated loads never add a second handler; the page's
        /// progress display is then cleared.
        /// </summary>
        private void LoadSWASHProject(string swashProjectPath, IFOCUSDataManager focusDataManager, bool isUsingVFSmod)
        {
            focusDataManager.LoadProgressChanged += FocusDataManager_LoadProgressChanged;

            // The cast yields null when the page control does not show progress, and the progress
            // calls are then skipped.
            IWizardPageControlWithProgress pageWithProgress = PageControl as IWizardPageControlWithProgress;

            try
            {
                focusDataManager.Load(swashProjectPath, isUsingVFSmod, false);
            }
            finally
            {
                focusDataManager.LoadProgressChanged -= FocusDataManager_LoadProgressChanged;

                if (pageWithProgress != null)
                {
                    pageWithProgress.ResetProgress();
                }
            }
        }

        private void FocusDataManager_LoadProgressChanged(object sender, ProgressEventArgs e)
        {
            IWizardPageControlWithProgress pageWithProgress = PageControl as IWizardPageControlWithProgress;

            if (pageWithProgress != null)
            {
                pageWithProgress.UpdateProgress(e);
            }
        }

    }
}
