using System.ComponentModel;

namespace SWAN.UI.GUITool.Controls;

/// <summary>
/// User control for handling the batch execution of TOXSWA
/// </summary>
[DesignerCategory("Windows Form")]
public partial class CreateStepFourMultipleProjects : UserControl
{
    /// <summary>
    /// Initialises a new instance of the <see cref="CreateStepFourMultipleProjects"/> class.
    /// </summary>
    public CreateStepFourMultipleProjects()
    {
        // The column index properties below read the designer-built columns and are only valid
        // after this call.
        InitializeComponent();
    }
    
    /// <summary>
    /// Gets the index of the project index for user column.
    /// </summary>
    /// <value>
    /// The index of the project index for user column.
    /// </value>
    public int ProjectIndexForUserIndex => projectIndexForUser.Index;

    /// <summary>
    /// Gets the index of the project status column.
    /// </summary>
    /// <value>
    /// The index of the project status column.
    /// </value>
    public int ProjectStatusIndex => projectStatus.Index;

    /// <summary>
    /// Gets the index of the TOXSWA status column.
    /// </summary>
    /// <value>
    /// The index of the TOXSWA status column.
    /// </value>
    public int ToxswaStatusIndex => toxswaStatus.Index;

    /// <summary>
    /// Gets the index of the project index column.
    /// </summary>
    /// <value>
    /// The index of the project index column.
    /// </value>
    public int ProjectIndexIndex => projectIndex.Index;

    /// <summary>
    /// Gets the index of the TOXSWA path column.
    /// </summary>
    /// <value>
    /// The index of the TOXSWA path column.
    /// </value>
    public int ToxswaPathIndex => toxswaPath.Index;

    /// <summary>
    /// Gets the index of the parameters file path column.
    /// </summary>
    /// <value>
    /// The index of the parameters file path column.
    /// </value>
    public int ParamsFilePathIndex => paramsFilePath.Index;
}
