using SWAN.FOCUSData.Data;
using Swan.ProcessingEngine.DAVModification;
using Swan.ProcessingEngine.RunOffModification;
using Swan.ProcessingEngine.SprayDriftModification;
namespace Swan.ProcessingEngine.Parameters;

/// <summary>
/// Represents the main data of a Project
/// </summary>
public class ProjectData
{
    /// <summary>
    /// Backing field for NumberOfApplications; Reset writes it directly so the DAVData copy is left
    /// to DAVData.Reset.
    /// </summary>
    private int numberOfApplications;

    /// <summary>
    /// Gets or sets SprayDriftData.
    /// </summary>
    public SDModification SprayDriftData { get; set; } = new SDModification();

    /// <summary>
    /// Gets or sets Runoff Modification Data.
    /// </summary>
    public ROModification RunoffData { get; set; } = new ROModification();

    /// <summary>
    /// Gets or sets Dry Deposition Modification Data.
    /// </summary>
    public DAVModification.DAVModification DAVData { get; set; } = new DAVModification.DAVModification();

    /// <summary>
    /// Starts from Reset so every string is empty and PlannedModifications is an empty list rather
    /// than null.
    /// </summary>
    public ProjectData()
    {
        Reset();
    }

    /// <summary>
    /// Copy constructor: planned modifications and the three modification objects get new
    /// instances, so editing the copy leaves the source project untouched.
    /// </summary>
    public ProjectData(ProjectData projectData)
    {
        StepFourParameterFilenameToLoad = projectData.StepFourParameterFilenameToLoad;
        StepFourParameterFilenameToSave = projectData.StepFourParameterFilenameToSave;
        SWASHProjectPath = projectData.SWASHProjectPath;
        OutputProjectPath = projectData.OutputProjectPath;
        // A new list of copied entries; sharing the source list would let changes to one project
        // show up in the other.
        var plannedModifications = new List<PlannedModifications>();
        plannedModifications.AddRange(
            projectData.PlannedModifications.Select(x=> new PlannedModifications(x)));
        PlannedModifications = plannedModifications;
        SourceProjectName = projectData.SourceProjectName;
        Substance = projectData.Substance;
        Crop = projectData.Crop;
        // Assigned through the property so the copied DAVData also receives the application count.
        NumberOfApplications = projectData.NumberOfApplications;
        SprayDriftData = new SDModification(projectData.SprayDriftData);
        RunoffData = new ROModification(projectData.RunoffData);
        DAVData = new DAVModification.DAVModification(projectData.DAVData);
        TOXSWALocation = projectData.TOXSWALocation;
        AutoRunTOXSWA = projectData.AutoRunTOXSWA;
        HasMultipleMetabolites = projectData.HasMultipleMetabolites;
    }
    #region define_project_file_properties

    public string StepFourParameterFilenameToLoad { get; set; }

    public string StepFourParameterFilenameToSave { get; set; }

    public string SWASHProjectPath { get; set; }

    public string OutputProjectPath { get; set; }

    /// <summary>
    /// Null until Reset or the copy constructor runs; the Apply* properties and Is*Required methods
    /// enumerate it without a null check.
    /// </summary>
    public IList<PlannedModifications> PlannedModifications { get; set; }

    public string SourceProjectName { get; set; }

    public string Substance { get; set; }

    public string Crop { get; set; }

    public int NumberOfApplications
    {
        get
        {
            return numberOfApplications;
        }
        // Every assignment is mirrored into DAVData, so the two counts stay equal as long as
        // DAVData is not replaced afterwards.
        set
        {
            numberOfApplications = value;
            this.DAVData.NumberOfApplications = value;
        }
    }

    public bool HasMultipleMetabolites { get; set; }

    public string TOXSWALocation { get; set; }

    public bool AutoRunTOXSWA { get; set; }

    #endregion

    #region Properties driven by user decisions

    /// <summary>
    /// Gets a value indicating whether Runoff modification should be applied.
    /// </summary>
    public bool ApplyRunoffModification => PlannedModifications.Any(x => x.RunoffMitigationPlanned);

    /// <summary>
    /// Gets a value indicating whether spray drift modification should be applied.
    /// </summary>
    public bool ApplySprayDriftModification => PlannedModifications.Any(x => x.SprayDriftMitigationPlanned);

    /// <summary>
    /// Gets a value indicating whether DAV modification should be applied.
    /// </summary>
    public bool ApplyDAVModification => PlannedModifications.Any(x => x.DAVMitigationPlanned);

    #endregion

    /// <summary>
    /// Determines if the spay drift mitigation is required by the project based on the
    /// Scenario and waterBodyName.
    /// </summary>
    public bool IsSprayDriftRequired(string scenarioName, string waterBodyName)
    {
        // Names are resolved through DataLookUp on both sides, so two spellings that resolve to
        // the same scenario or water body still match.
        var scenario = DataLookUp.GetScenario(scenarioName);
        var waterBody = DataLookUp.GetWaterBody(waterBodyName);
        var result = false;
        // Only the first entry matching both scenario and water body decides; later duplicates are
        // ignored, and no match gives false.
        for (var i = 0; i < PlannedModifications.Count; i++)
        {
            if (DataLookUp.GetScenario(PlannedModifications[i].ScenarioName) == scenario &&
                DataLookUp.GetWaterBody(PlannedModifications[i].WaterbodyName) == waterBody)
            {
                result = PlannedModifications[i]
                    .SprayDriftMitigationPlanned;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Determines if the runoff mitigation is required by the project based on the
    /// Scenario and waterBodyName.
    /// </summary>
    public bool IsRunoffRequired(string scenarioName, string waterBodyName)
    {
        // Same first-match rule as IsSprayDriftRequired, reading the run-off flag instead.
        var scenario = DataLookUp.GetScenario(scenarioName);
        var waterBody = DataLookUp.GetWaterBody(waterBodyName);
        var result = false;
        for (var i = 0; i < PlannedModifications.Count; i++)
        {
            if (DataLookUp.GetScenario(PlannedModifications[i].ScenarioName) == scenario &&
                DataLookUp.GetWaterBody(PlannedModifications[i].WaterbodyName) == waterBody)
            {
                result = PlannedModifications[i].RunoffMitigationPlanned;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Determines if the DAV mitigation is required by the project based on the
    /// Scenario and waterBodyName.
    /// </summary>
    public bool IsDAVRequired(string scenarioName, string waterBodyName)
    {
        // Same first-match rule as IsSprayDriftRequired, reading the dry-deposition flag instead.
        var scenario = DataLookUp.GetScenario(scenarioName);
        var waterBody = DataLookUp.GetWaterBody(waterBodyName);
        var result = false;
        for (var i = 0; i < PlannedModifications.Count; i++)
        {
            if (DataLookUp.GetScenario(PlannedModifications[i].ScenarioName) == scenario &&
                DataLookUp.GetWaterBody(PlannedModifications[i].WaterbodyName) == waterBody)
            {
                result = PlannedModifications[i].DAVMitigationPlanned;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Restores the state of a new project; HasMultipleMetabolites is not touched here.
    /// </summary>
    internal void Reset()
    {
        StepFourParameterFilenameToLoad = string.Empty;
        StepFourParameterFilenameToSave = string.Empty;
        SWASHProjectPath = string.Empty;
        OutputProjectPath = string.Empty;
        PlannedModifications = new List<PlannedModifications>();
        SourceProjectName
            = string.Empty;
        Substance = string.Empty;
        Crop = string.Empty;
        // Writes the field rather than the property, leaving the DAVData count to DAVData.Reset
        // below.
        numberOfApplications = 0;
        SprayDriftData.Reset();
        RunoffData.Reset();
        DAVData.Reset();
        TOXSWALocation = string.Empty;
        AutoRunTOXSWA = false;
    }

    /// <summary>
    /// Resets project mitigation parameters to prepare the project for loading parameterization
    /// step files.
    /// </summary>
    internal void ResetMitigationParameters()
    {
        // Keeps the file names, paths, substance, crop and application count, clearing only what a
        // parameterization step file supplies.
        PlannedModifications = new List<PlannedModifications>();
        this.SprayDriftData.Reset();
        this.RunoffData.Reset();
        this.DAVData.Reset();
    }
}
