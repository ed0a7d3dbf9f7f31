using System.Windows.Forms;

namespace SWAN.UI.GUITool.Controls;

/// <summary>
/// A column that displays its cells as progress bars.
/// </summary>
internal class DataGridViewProgressColumn : DataGridViewColumn
{
    /// <summary>
    /// Every new row in this column clones this template, so each of its cells paints as a progress
    /// bar.
    /// </summary>
    public DataGridViewProgressColumn()
    {
        CellTemplate = new DataGridViewProgressCell();
    }
}
