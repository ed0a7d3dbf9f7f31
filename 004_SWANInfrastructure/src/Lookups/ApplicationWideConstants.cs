namespace SWAN.Infrastructure.Lookups
{
    /// <summary>
    /// Names, version and parameter file conventions shared by every part of the application.
    /// </summary>
    public static class ApplicationWideConstants
    {
        public const string ApplicationName = "SWAN";
        public const string ApplicationNameShort = "SWAN";
        public const string ApplicationVersion = "5.0.0";
        public const string ApplicationVersionShort = "5.0";
        public const string ApplicationVersionDate = "13 December 2026";

        /// <summary>
        /// Parameter files from 2.0 on carry the run-off mode line.
        /// </summary>
        public const double FileFormatVersion = 2.0;

        public const string ParameterCommentChar = "*";
        public const string ParameterSectionBreak = "*------------------------------------------------------------------------------";
    }
}
