namespace SWAN.UI.GUITool;

/// <summary>
/// Options.
/// </summary>
public sealed class Options
{
    /// <summary>
    /// Basic CLI handler with mode.
    /// </summary>
    /// <param name="args">the CLI args.</param>
    public Options(string[] args)
    {
        // With no recognised switch the mode stays Normal, so an empty argument list starts in
        // Normal mode with no project file.
        Mode = OperationMode.Normal;
        // When several switches are given the last one wins; any other argument becomes the
        // project file, so only the last such argument is kept.
        foreach (string arg in args)
        {
            // Switches are matched case-insensitively, so "-T" behaves the same as "-t".
            switch (arg.ToLower()) 
            {
                case "-t":
                    Mode = OperationMode.TOXSWA;
                    break;
                case "-e":
                    Mode = OperationMode.Execute;
                    break;
                case "-o":
                    Mode = OperationMode.Open;
                    break;
                default:
                    ProjectFile = arg;
                    break;
            }
        }
    }

    /// <summary>
    /// Gets or sets the mode.
    /// </summary>
    /// <value>
    /// The mode.
    /// </value>
    public OperationMode Mode { get; set; }

    /// <summary>
    /// Gets or sets the project file.
    /// </summary>
    /// <value>
    /// The project file.
    /// </value>
    public string? ProjectFile { get; set; }
}
