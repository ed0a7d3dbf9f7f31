namespace SWAN.ProcessingEngine;

/// <summary>
/// Used by ProcessingEngine during processing, to indicate what it is currently doing.
/// Checked periodically by clients that are showing a progress dialog.
/// </summary>
public enum ProcessingStatus
{
    /// <summary>
    /// First time in the process, before processing begins.
    /// </summary>
    Undefined = 0,

    /// <summary>
    /// Indicates that processing is beginning. This is sent to queue.
    /// </summary>
    Starting = 1,

    /// <summary>
    /// Loading the other parameters like mitigation, config,  batchfile option etc.
    /// </summary>
    LoadingParameters = 2,

    /// <summary>
    /// Loading the FOCUS data from the data folder.
    /// </summary>
    LoadingFOCUSData = 3,

    /// <summary>
    /// Validating the loaded FOCUS data.
    /// </summary>
    Validating = 4,

    /// <summary>
    /// Processing Runoff mitigation mode.
    /// </summary>
    ProcessingRunoff = 5,

    /// <summary>
    /// Processing SprayDrift  mitigation mode.
    /// </summary>
    ProcessingSprayDrift = 6,

    /// <summary>
    /// Processing DavModification  mitigation mode.
    /// </summary>
    ProcessingDAV = 7,

    /// <summary>
    /// Saving the processed FOCUS data into working file.
    /// </summary>
    Saving = 8,

    /// <summary>
    /// Copying MET Files from the data folder to the working folder.
    /// </summary>
    CopyingMETFiles = 9,

    /// <summary>
    /// Generating batch file for tox and met files.
    /// </summary>
    GeneratingBatchFile = 10,

    /// <summary>
    /// Indicates that processing is complete. This is sent to queue as well as the return value of this method.
    /// </summary>
    Finished = 11,

    /// <summary>
    /// Indicates that there was a progress update report during the process.
    /// </summary>
    ProgressUpdate = 12,
}
