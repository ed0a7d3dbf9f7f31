namespace Swan.ProcessingEngine.RunOffModification;

/// <summary>
/// The runoff mitigation modes.
/// </summary>
public enum RunOffMode
{
    /// <summary>
    /// The manual reduction mode.
    /// </summary>
    ManualReduction,

    /// <summary>
    /// The VFSMOD mode.
    /// </summary>
    VfsMod,

    /// <summary>
    /// The None mode.
    /// </summary>
    None,
}
