namespace Swan.ProcessingEngine.Parameters;

/// <summary>
/// Represents all the required data for the mitigation 
/// project scripting wizard.
/// </summary>
public class WizardData
{
    /// <summary>
    /// Never empty after construction or Reset, which both leave exactly one project in the list.
    /// </summary>
    public List<ProjectData> ProjectDataList { get; } = new();

    public WizardData()
    {
        Reset();
    }

    #region Define properties

    public ToolModes ToolMode { get; set; }

    public bool ToolModeOrFileChanged { get; set; }
    
    public string TOXSWALocation
    {
        get
        {
            // Single throws unless every project holds the same location, and also throws on an
            // empty list.
            return ProjectDataList.Select(x => x.TOXSWALocation).Distinct()
                .Single();
        }
        // Writes the same location into every project, which keeps the getter's Single call valid.
        set
        {
            ProjectDataList.ForEach(x => x.TOXSWALocation = value);
        }
    }

    public double FileFormat { get; set; }
    
    #endregion

    #region Public methods

    public void Reset()
    {
        ToolMode = ToolModes.Unknown;
        ToolModeOrFileChanged = false;
        ProjectDataList.Clear();
        // A default project is added so index 0 always exists after a reset.
        ProjectDataList.Add(new ProjectData());
    }

    /// <summary>
    /// Resets project mitigation parameters to prepare the project for the wizard.
    /// </summary>
    public void ResetMitigationParameters(int projectDataIndex)
    {
        ProjectDataList[projectDataIndex].ResetMitigationParameters();
    }

    /// <summary>
    /// Determines if a project require spray drift mitigation.
    /// </summary>
    public bool IsSprayDriftRequired(string scenarioName, string waterBodyName, int projectDataIndex)
    {
        return ProjectDataList[projectDataIndex].IsSprayDriftRequired(scenarioName,waterBodyName);
    }

    /// <summary>
    /// Determines if a project requires Run-off mitigation
    /// </summary>
    public bool IsRunoffRequired(string scenarioName, string waterBodyName, int projectDataIndex)
    {
        return ProjectDataList[projectDataIndex].IsRunoffRequired(scenarioName,waterBodyName);
    }

    /// <summary>
    /// Determines if a project requires Dry Deposition Mitigation 
    /// </summary>
    public bool IsDAVRequired(string scenarioName, string waterBodyName, int projectIndex)
    {
        return ProjectDataList[projectIndex].IsDAVRequired(scenarioName, waterBodyName);
    }

    ///<summary>Adds a new project, for the full list, and returns the index of the new project.</summary>
    public int AddNewProject()
    {
        // New projects turn on AutoRunTOXSWA, unlike the default project created by Reset.
        var project = new ProjectData {AutoRunTOXSWA = true};
        ProjectDataList.Add(project);
        return ProjectDataList.Count - 1;
    }

    ///<summary>Copies a project, and returns the index of the new project.</summary>
    public int CopyProject(int projectIndexToCopy)
    {
        // Deep-copies through the ProjectData copy constructor and appends the copy at the end,
        // returning its index.
        var project = new ProjectData(ProjectDataList[projectIndexToCopy]);
        ProjectDataList.Add(project);
        return ProjectDataList.Count - 1;
    }

    public void DeleteProject(int projectIndexToDelete)
    {
        // Only an index at or past the end is checked here; a negative index fails inside the list
        // access instead.
        if (ProjectDataList.Count <= projectIndexToDelete)
        {
            throw new ArgumentException("Failed to delete project with index: " + projectIndexToDelete);
        }
        
        // Later projects shift down by one, so indexes held by callers must be refreshed after a
        // delete.
        ProjectDataList.Remove(ProjectDataList[projectIndexToDelete]);
    }
    
    #endregion
}
