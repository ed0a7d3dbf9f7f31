namespace Swan.ProcessingEngine;

/// <summary>
/// Event arguments for the event that is fired when the external VFSmod processes
/// are starting.
/// </summary>
public class VfsModProcessesStartingEventArgs
{
    /// <summary>
    /// Initializes a new instance of the <see cref="VfsModProcessesStartingEventArgs"/> class.
    /// </summary>
    /// <param name="id">The external VFSmod process ID.</param>
    /// <param name="scenario">The name of the FOCUS scenario used.</param>
    /// <param name="waterBody">The FOCUS water body used.</param>
    /// <param name="isMetabolite">Whether or not the FOCUS simulation is for a metabolite.</param>
    /// <param name="przmFile">The PRZMsim file used.</param>
    public VfsModProcessesStartingEventArgs(
        string id,
        string scenario,
        string waterBody,
        bool isMetabolite,
        string przmFile)
    {
        // Values are stored as given, with no null or empty checks, so consumers see exactly what
        // the VFSmod launcher passed.
        this.Id = id;
        this.Scenario = scenario;
        this.WaterBody = waterBody;
        this.IsMetabolite = isMetabolite;
        this.PrzmFile = przmFile;
    }

    /// <summary>
    /// Gets the external VFSmod process ID.
    /// </summary>
    public string Id { get; }

    /// <summary>
    /// Gets the name of the FOCUS scenario used.
    /// </summary>
    public string Scenario { get; }

    /// <summary>
    /// Gets the FOCUS water body used.
    /// </summary>
    public string WaterBody { get; }

    /// <summary>
    /// Gets a value indicating whether or not the FOCUS simulation is for a metabolite.
    /// </summary>
    public bool IsMetabolite { get; }

    /// <summary>
    /// Gets the PRZMsim file used.
    /// </summary>
    public string PrzmFile { get; }
}
