namespace SWAN.UI.GUITool;

/// <summary>
/// Chooses how the GUI starts, from the kind of file or argument it is given.
/// </summary>
public enum OperationMode
{
    /// <summary>
    /// Open the SWAN GUI using a .swn file to preload the Project list.
    /// </summary>
    Open,

    /// <summary>
    /// Executes the SWAN GUI using a .swn file without showing too much GUI.
    /// </summary>
    Execute,

    /// <summary>
    /// Executes the SWAN GUI using a .xtx file for the TOXSWA step four executable
    /// </summary>
    TOXSWA,

    /// <summary>
    /// Execute the SWAN GUI using the TOXSWA step four ZIP file as an argument
    /// </summary>
    Normal
};
