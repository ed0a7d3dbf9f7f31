namespace Swan.ProcessingEngine.Parameters;

/// <summary>
/// The modes of operation for the tool. Will generally be inhereited from the instance
/// that the tool was launched from.
/// </summary>
public enum ToolModes
{
    /// <summary>
    /// Unknown mode.
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// 1 - TOXSWACL to create new run via ProcessingEngine and TOXSWACL after mitigation.
    /// </summary>
    GenerateNewRun = 1,

    /// <summary>
    /// 2 - FocusGAP to load step 4 and do post-processing.
    /// </summary>
    LoadStepFourFile = 2,

    /// <summary>
    /// 3 - FocusTox to view reports and process data files.
    /// </summary>
    ViewReports = 3,

    /// <summary>
    /// 4 - BatchFile to create new batch run via TOXSWACL and specifically ProcessBatchFile (also calls ProcessingEngine).
    /// </summary>
    GenerateNewBatchRun = 4,
}
