/*
 * Shows one grid row per VFSMOD process and refreshes each row's progress cell as work advances.
 * The constructor builds a DataColumn for each grid column under the same name and sets each grid
 * column's DataPropertyName to that name, so binding matches columns by name.
 * PopulateDataTableWithVfsModProcessInformation must run first: it rebuilds the rows from the
 * process list and binds the grid. UpdateDataTableFromVfsModProgress then pairs row i with
 * progress index i and writes only the changed values.
 */
using SWAN.Infrastructure.ProcessManagement;
using Swan.ProcessingEngine;
using SWAN.Mitigations.RunOff.VfsMod;
using System.Data;

namespace SWAN.UI.GUITool.Controls;
public partial class VfsModDetailedProgress : UserControl
{
    /// <summary>
    /// Table schema, filled in the constructor; InitializeDataTable adds these columns, so the
    /// array must exist before it runs.
    /// </summary>
    private DataColumn[] vfsModProgressDataColumns = null!;

    public VfsModDetailedProgress()
    {
        InitializeComponent();
        // The last column holds ProcessProgress values rather than strings; the others are text.
        vfsModProgressDataColumns =
        [
            new (vfsmodProgressIdColumn.Name, typeof(string)),
            new (vfsModProgressScenarioColumn.Name, typeof(string)),
            new (vfsModProgressWaterBodyColumn.Name, typeof(string)),
            new (vfsModProgressParentOrMetaboliteColumn.Name, typeof(string)),
            new (vfsModProgressPrzmFileColumn.Name, typeof(string)),
            new (vfsModProgressEventProcessedColumn.Name, typeof(ProcessProgress))
        ];

        vfsmodProgressIdColumn.DataPropertyName = vfsmodProgressIdColumn.Name;
        vfsModProgressScenarioColumn.DataPropertyName = vfsModProgressScenarioColumn.Name;
        vfsModProgressWaterBodyColumn.DataPropertyName = vfsModProgressWaterBodyColumn.Name;
        vfsModProgressParentOrMetaboliteColumn.DataPropertyName = vfsModProgressParentOrMetaboliteColumn.Name;
        vfsModProgressPrzmFileColumn.DataPropertyName = vfsModProgressPrzmFileColumn.Name;
        vfsModProgressEventProcessedColumn.DataPropertyName = vfsModProgressEventProcessedColumn.Name;

        // Runs last because it reads the column array built above.
        InitializeDataTable();
    }

    public DataTable VfsModProgressDataTable { get; private set; } = null!;

    public void PopulateDataTableWithVfsModProcessInformation(IEnumerable<VfsModProcessesStartingEventArgs> processInfo)
    {
        // Clear keeps the columns, so repeated calls reuse the schema; empty input leaves an empty
        // table that is still bound.
        VfsModProgressDataTable.Rows.Clear();
        foreach (var vfsModEvent in processInfo)
        {
            var row = VfsModProgressDataTable.NewRow();
            row.BeginEdit();
            row[vfsmodProgressIdColumn.Name] = vfsModEvent.Id;
            row[vfsModProgressScenarioColumn.Name] = vfsModEvent.Scenario;
            row[vfsModProgressWaterBodyColumn.Name] = vfsModEvent.WaterBody;
            // IsMetabolite true gives "Metabolite", false gives "Parent".
            row[vfsModProgressParentOrMetaboliteColumn.Name] = vfsModEvent.IsMetabolite ? "Metabolite" : "Parent";
            row[vfsModProgressPrzmFileColumn.Name] = vfsModEvent.PrzmFile;
            // Every row starts at ProcessProgress(0), so the cast in the update method finds a
            // ProcessProgress in rows added here.
            row[vfsModProgressEventProcessedColumn.Name] = new ProcessProgress(0);
            row.EndEdit();
            VfsModProgressDataTable.Rows.Add(row);
        }

        // Each call binds the grid to the same table through a new BindingSource.
        var bindingSource = new BindingSource
        {
            DataSource = VfsModProgressDataTable
        };
        dataGridView1.DataSource = bindingSource;
    }

    public void UpdateDataTableFromVfsModProgress(VfsModProgress vfsModProgress)
    {
        // Pairs each row with its zero-based position: row 0 reads GetProgress(0), row 1 reads
        // GetProgress(1), and so on.
        foreach (var (row, i) in VfsModProgressDataTable.Rows.Cast<DataRow>().Select((row, i) => (row, i)))
        {
            var updatedProgress = vfsModProgress.GetProgress(i);
            var oldProgress = (ProcessProgress)row[vfsModProgressEventProcessedColumn.Name];
            // If both counts match, for example 5 of 20 before and after, the cell is not written,
            // which avoids the change events a write raises.
            if (updatedProgress.Completed == oldProgress.Completed && updatedProgress.Total == oldProgress.Total)
            {
                continue;
            }
            row[vfsModProgressEventProcessedColumn.Name] = updatedProgress;
        }
    }

    private void InitializeDataTable()
    {
        VfsModProgressDataTable = new();
        VfsModProgressDataTable.Columns.AddRange(vfsModProgressDataColumns);
    }

    /// <summary>
    /// Cancelling applies to every data error in every column, not only the progress column.
    /// </summary>
    private void DataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
        // Needed to prevent exception when there are no progress yet
        e.Cancel = true;
    }
}
