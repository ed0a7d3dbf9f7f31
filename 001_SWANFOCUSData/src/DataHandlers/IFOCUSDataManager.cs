using SWAN.FOCUSData.Data;

namespace SWAN.FOCUSData.DataHandlers
{
    /// <summary>
    /// Loads a project folder of model files, exposes the values gathered from them, and saves the
    /// modified files.
    /// </summary>
    public interface IFOCUSDataManager
    {
        #region Public events

        /// <summary>
        /// Load progress changed.
        /// </summary>
        event FOCUSDataManager.ProgressChangedEventHandler LoadProgressChanged;

        /// <summary>
        /// Save progress changed.
        /// </summary>
        event FOCUSDataManager.ProgressChangedEventHandler SaveProgressChanged;

        #endregion Public events

        #region Public properties

        string ProjectFolder { get; }
        string Crop { get; }

        /// <summary>
        /// Vapour pressure for the active substance.
        /// </summary>
        double VapourPressure { get; }

        /// <summary>
        /// Non standard vapour temperature of the substanes in the system.
        /// </summary>
        IEnumerable<double> NonStandardVapourTemperatures { get; }
        string MitigatedProjectFolder { get; }
        /// <summary>
        /// True when any loaded file records a mitigation.
        /// </summary>
        bool HaveAnyMitigationsBeenAppliedToProject { get; }
        string[] CropList { get; }
        string[] SubstanceList { get; }
        string[] ScenarioList { get; }
        bool HasMultipleMetabolites { get; }

        /// <summary>
        /// Gets or sets the Toxswa data.
        /// </summary>
        TOXSWAData[] TOXSWADataArray { get; set; }

        /// <summary>
        /// Get all modifications that have been applied to the project.
        /// </summary>
        IEnumerable<AppliedModifications> ModificationsApplied { get; }

        /// <summary>
        /// Get the number of modifications that have been applied to the project.
        /// </summary>
        int ModificationsAppliedCount { get; }

        int NumberOfApplications { get; }

        /// <summary>
        /// The substance treated as parent among the compounds.
        /// </summary>
        string ParentSubstance { get; }

        /// <summary>
        /// Get the current project name from the filepath.
        /// </summary>
        string ProjectName { get; }

        #endregion Public properties

        #region Public methods

        /// <summary>
        /// Load all files within directory.
        /// </summary>
        /// <param name="projectFolder">Directory of files.</param>
        /// <param name="isUsingVFSmod">Whether run was VF or not.</param>
        /// <param name="loadSupportDataRows">Whether the Support Data Rows should be loaded. This will increase run time.</param>
        void Load(string projectFolder, bool isUsingVFSmod, bool loadSupportDataRows);

        /// <summary>
        /// Writes the loaded data out to the given folder.
        /// </summary>
        void Save(string projectFolder);

        /// <summary>
        /// Clears the loaded state.
        /// </summary>
        void Reset();

        #endregion Public methods
    }
}
