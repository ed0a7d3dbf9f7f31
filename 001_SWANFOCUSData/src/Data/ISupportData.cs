/*
 * Declares what a support data file must offer: its application dates and amounts, the folders and
 * file name it comes from, the new name and path it is saved under, and which mitigations apply.
 * The generic form adds typed rows and, being covariant, lets a version with a derived row type
 * stand in for one with a base row type.
 */
using static SWAN.FOCUSData.Data.DataLookUp;

namespace SWAN.FOCUSData.Data
{
    public interface ISupportData
    {
        #region Public properties

        IEnumerable<DateTime> ApplicationDates { get; }

        IEnumerable<float> Applications { get; }

        string CropDirectory { get; }

        string Directory { get; }

        bool FixedNewFilePath { get; set; }

        bool IsReferencedBySingleTOXSWAFile { get; set; }
        string NewFileName { get; }
        /// <summary>
        /// The TOXSWA writer puts this path into the support files table, so it has to be set
        /// before a save.
        /// </summary>
        string NewFilePath { get; set; }

        int NumberOfApplications { get; set; }

        string Scenario { get; set; }
        string MitigatedProjectFolder { get; set; }
        string FileName { get; }
        #endregion Public properties

        #region Public methods

        void AddApplication(DateTime dateAndTime, float application);

        void CheckRowData();
        void CreateNewFileName(WaterBody waterBody);
        void CreateNewFilePath();
        void SetCropDirectory();

        void SetMitigationApplied(Mitigation mitigation, bool applied);

        void SetFileInfo(FileInfo fileInfo, string sourceDir = null);
        #endregion Public methods
    }

    public interface ISupportData<out TRow> : ISupportData
    {
        #region Public properties

        IEnumerable<TRow> Rows { get; }

        #endregion Public properties
    }
}
