namespace Swan.ProcessingEngine;

/// <summary>
/// Used by ProcessingEngine during processing, to indicate what it is degree of parallelism for the native FOCUS model applications.
/// </summary>
public enum DegreeOfParallelism
{
    /// <summary>
    /// Running non-parallel.
    /// </summary>
    None = 0,

    /// <summary>
    /// Running with medium number of simultaneous runs (0.75 * N, where N = processors).
    /// </summary>
    Medium = 1,

    /// <summary>
    /// Running with high number of simultaneous runs (1.5 * N, where N = processors).
    /// </summary>
    High = 2,
}
