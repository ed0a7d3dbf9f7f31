namespace Swan.ProcessingEngine.RunOffModification
{
    /// <summary>
    /// Class holding the run-off mitigation parameters regarding VFSMOD
    /// </summary>
    public class ROConfig
    {
        #region Public Properties

        /// <summary>
        /// Area of the treated field
        /// </summary>
        public float AreaOfTreatedField { get; set; }

        /// <summary>
        /// Area of the catchment for the pond
        /// </summary>
        public float AreaOfUpGradientFieldsPond { get; set; }

        /// <summary>
        /// Area of the catchment for the stream
        /// </summary>
        public float AreaOfUpGradientFieldsStream { get; set; }

        /// <summary>
        /// Fraction of the pond catchment that is treated
        /// </summary>
        public float FractionOfCatchmentTreatedPond { get; set; }

        /// <summary>
        /// fraction of the stream catchment that is treated
        /// </summary>
        public float FractionOfCatchmentTreatedStream { get; set; }

        /// <summary>
        /// Whether the VFSMod data has changed
        /// </summary>
        public bool HasVFSModChanged { get; set; } = false;
        #endregion

        #region Constants

        /// <summary>
        /// Name template of the VFSmod scenario user input file
        /// </summary>
        public const string VFSmodScenarioTemplateName = "{0}ScenarioUserInput.xml";

        #endregion
    }
}
