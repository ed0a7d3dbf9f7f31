using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using SWAN.FOCUSData.DataHandlers;
using SWAN.Infrastructure.Errors;
using Swan.ProcessingEngine.Parameters;

namespace SWAN.UI.Wizard;

/// <summary>
/// Represents a wizard page that facilitates the creation of batch runs for SWASH projects
/// </summary>
public class BatchRunGridPage : WizardPage
{
    #region Fields

    private readonly List<IFOCUSDataManager> focusDataManagers;

    private readonly SelectProjectPage selectProjectPage;
    private readonly ReviewParameterFilePage reviewParameterFilePage;

    #endregion

    #region Constructors

    public BatchRunGridPage(List<IFOCUSDataManager> focusDataManagers)
    {
        this.focusDataManagers = focusDataManagers;
        Title = "Input batch parameters";

        selectProjectPage = new SelectProjectPage(this.focusDataManagers);
        reviewParameterFilePage = new ReviewParameterFilePage();
    }

    #endregion

    #region Public Methods

    public override bool IsPageRequired(WizardData wizardData)
    {
        // This page is shown only in SWASH batch mode.
        return wizardData.ToolMode == ToolModes.GenerateNewBatchRun;
    }

    #endregion

    #region Protected methods

    protected override void Validate(WizardData wizardData)
    {
        // An empty project list is rejected before the per-project checks. Their messages would
        // otherwise list no project numbers.
        if (wizardData.ProjectDataList.Count < 1)
        {
            throw new FOCUSException("You must add at least one project.");
        }

        // The checks run in this order and the first failure throws, so only one kind of error is
        // reported at a time.
        CheckThatPathsAreConfiguredCorrectly(wizardData);
        CheckThatAllMitigationsAreSetCorrectly(wizardData);
        CheckThatVfsModSelectionsAreCompatible(wizardData);
        CheckForUniqueOutputProjectPaths(wizardData);
    }

    protected override void PostProcess(WizardDirections direction, WizardData wizardData)
    {
        if (direction == WizardDirections.Back)
        {
            return;
        }

        // Each project is post-processed through the review page when moving forward, but not when
        // going back.
        for (int i = 0; i < wizardData.ProjectDataList.Count; i++)
        {
            reviewParameterFilePage.PostProcessProjectData(wizardData, i);
        }
    }

    /// <summary>
    /// Validate the project data and check that the TOXSWA location exists
    /// </summary>
    /// <param name="wizardData">The wizard data object</param>
    /// <param name="projectDataIndex">Indexs must start from 0</param>
    protected override void ValidateProjectData(WizardData wizardData, int projectDataIndex)
    {
        selectProjectPage.PublicValidateProjectData(wizardData, projectDataIndex);

        // The TOXSWA location must be an existing file. An existing directory path still fails
        // this check.
        if (!File.Exists(wizardData.ProjectDataList[projectDataIndex].TOXSWALocation))
        {
            throw new FOCUSException("Please specify a valid TOXSWA location\n" +
                "The specified file does not exist");
        }
    }

    /// <summary>
    /// Update the project data from the controls on the page
    /// </summary>
    /// <param name="wizardData">The wizard data object</param>
    /// <param name="projectDataIndex">Indexs must start from 0</param>
    protected override void PostProcessProjectData(WizardData wizardData, int projectDataIndex)
    {
        List<StepFourWarning> warnings = selectProjectPage.PostProcessProjectData(wizardData, projectDataIndex).ToList();
        // Warnings from every project collect on this page, not on the select-project page.
        warnings.ForEach(x => Warnings.Add(x));

        ReviewParameterFilePage.PublicValidateProjectData(wizardData, projectDataIndex);
    }

    #endregion

    #region Private Methods

    /// <exception cref="FOCUSException"></exception>
    private static void CheckThatPathsAreConfiguredCorrectly(WizardData wizardData)
    {
        IEnumerable<int> projectsWithPathsNotSet =
            wizardData.ProjectDataList.
            Select((x, i) => new { ProjectData = x, IndexForUser = i + 1 }).
            Where(x => string.IsNullOrWhiteSpace(x.ProjectData.SourceProjectName) ||
                       string.IsNullOrWhiteSpace(x.ProjectData.OutputProjectPath) ||
                       string.IsNullOrWhiteSpace(x.ProjectData.StepFourParameterFilenameToSave)).
            Select(x => x.IndexForUser);
        // A path counts as unset when it is null, empty or whitespace only.
        if (projectsWithPathsNotSet.Any())
        {
            throw new FOCUSException("Project paths must be configured for every projects. The following projects have paths that have not been set: " + string.Join(", ", projectsWithPathsNotSet));
        }
    }

    /// <summary>
    /// Validate the mitigations have been correctly selected.
    /// Every runoff or spray drift modification that is applied must have its mode set.
    /// </summary>
    /// <param name="wizardData">The wizard data object</param>
    /// <exception cref="FOCUSException">Thrown if an exception occurs validating the
    /// wizard page.</exception>
    private static void CheckThatAllMitigationsAreSetCorrectly(WizardData wizardData)
    {
        bool ProjectMitigationsNotSetCorrectlyPredicate(ProjectData x)
        {
            // && binds tighter than ||, so each modification is checked only when it is applied.
            return
                x.ApplyRunoffModification &&
                x.RunoffData.ReductionMode == Swan.ProcessingEngine.RunOffModification.RunOffMode.None
                ||
                x.ApplySprayDriftModification &&
                x.SprayDriftData.SprayDriftMode == Swan.ProcessingEngine.SprayDriftModification.SprayDriftModes.Unknown;
        }

        IEnumerable<int> projectsWithMitigationsNotSet =
            wizardData.ProjectDataList.
            Select((x, i) => new { ProjectData = x, IndexForUser = i + 1 }).
            Where(x => ProjectMitigationsNotSetCorrectlyPredicate(x.ProjectData)).
            Select(x => x.IndexForUser);
        if (projectsWithMitigationsNotSet.Any())
        {
            throw new FOCUSException("Mitigations must be configured for every project. The following projects have mitigations which have not been set: " + string.Join(", ", projectsWithMitigationsNotSet));
        }
    }

    /// <summary>
    /// Validate the VFSMOD selections are compatible.
    /// VFSMOD cannot be used on projects with multiple metabolites
    /// </summary>
    /// <param name="wizardData">The wizard data object</param>
    /// <exception cref="FOCUSException">Thrown if an exception occurs validating the
    /// wizard page.</exception>
    private static void CheckThatVfsModSelectionsAreCompatible(WizardData wizardData)
    {
        IEnumerable<int> projectsWithIncompatibleVfsmodSettings =
            wizardData.ProjectDataList.
            Select((x, i) => new { ProjectData = x, IndexForUser = i + 1 }).
            Where(x => x.ProjectData.ApplyRunoffModification &&
                       x.ProjectData.RunoffData.ReductionMode == Swan.ProcessingEngine.RunOffModification.RunOffMode.VfsMod &&
                       x.ProjectData.HasMultipleMetabolites).
            Select(x => x.IndexForUser);
        if (projectsWithIncompatibleVfsmodSettings.Any())
        {
            throw new FOCUSException("VFSMOD cannot be enabled on projects with multiple metabolites, but this is configured on these projects: " + string.Join(", ", projectsWithIncompatibleVfsmodSettings));
        }
    }

    /// <summary>
    /// Validate the output project paths - no duplicates.
    /// </summary>
    /// <param name="wizardData">The wizard data object</param>
    /// <exception cref="FOCUSException">Thrown if an exception occurs validating the
    /// wizard page.</exception>
    private static void CheckForUniqueOutputProjectPaths(WizardData wizardData)
    {
        // Keys are compared with ordinal, case-sensitive string equality. Paths that differ only
        // in case or form are not grouped together.
        Dictionary<string, List<string>> projects = new();
        for (int i = 0; i < wizardData.ProjectDataList.Count; i++)
        {
            ProjectData projectData = wizardData.ProjectDataList[i];
            int indexForUser = i + 1;
            string path = projectData.OutputProjectPath;
            // A null OutputProjectPath would throw here, which the earlier path check prevents by
            // running first.
            if (projects.ContainsKey(path))
            {
                projects[path].Add(indexForUser.ToString());
            }
            else
            {
                projects.Add(path, new List<string> { indexForUser.ToString() });
            }
        }

        StringBuilder errors = new();
        foreach (KeyValuePair<string, List<string>> kvp in projects)
        {
            List<string> projectNumbers = kvp.Value;
            if (projectNumbers.Count > 1)
            {
                // Each entry is appended with no separator. For example, projects 1 and 3 sharing
                // path P give "Project nos.: 1, 3: P".
                errors.Append("Project nos.: " + string.Join(", ", projectNumbers.ToArray()) + ": " + kvp.Key);
            }
        }

        if (errors.Length > 0)
        {
            throw new FOCUSException("Output project paths must be unique.\nThe following projects have the same output project paths:\n" + errors);
        }
    }

    #endregion
}
