namespace SWAN.UI.Wizard;

/// <summary>
/// These are the enumerations values for the wizard pages.
/// </summary>
public enum WizardPages
{
    /// <summary>
    /// The select mode
    /// </summary>
    SelectMode = 0,
    /// <summary>
    /// The select project
    /// </summary>
    SelectProject = 1,
    /// <summary>
    /// The select mitigations
    /// </summary>
    SelectMitigations = 2,
    /// <summary>
    /// The spraydrift
    /// </summary>
    SprayDrift = 3,
    /// <summary>
    /// The runoff
    /// </summary>
    Runoff = 4,
    /// <summary>
    /// The dav
    /// </summary>
    DAV = 5, // Step 3

    /// <summary>
    /// The index of the review parameter file.
    /// </summary>
    ReviewParameterFile = 6,

    /// <summary>
    /// The create step four files
    /// </summary>
    CreateStepFourFiles = 7,
    /// <summary>
    /// The view summary
    /// </summary>
    ViewSummary = 8,
    /// <summary>
    /// The view report
    /// </summary>
    ViewReport = 9,
    /// <summary>
    /// The finished
    /// </summary>
    Finished = 10,
    /// <summary>
    /// Generate a new batch run file based on an existing set. 
    /// </summary>
    GenerateNewBatchRun = 11,
}
