/*
 * Shows the projects of a batch run as a grid, one row per entry in WizardData.ProjectDataList,
 * and routes row edits through one shared EditBatchRunProjectDialog.
 * UIThreadUpdateControlFromProjectData rebuilds every row from the wizard data.
 * UIThreadUpdateProjectDataFromControl copies one row back. Both match rows to projects through
 * the hidden zero-based projectIndex column. When the dialog reports a changed field,
 * UpdateTableField writes the cell and raises BatchRunProjectUpdated with a callback that puts the
 * value into the wizard data. For source and output paths, the grid is then rebuilt from the data
 * that callback received. Beyond revealing the first row, adding, copying and deleting are only
 * raised as events, so the row changes are left to their handlers.
 */
using Swan.ProcessingEngine.Parameters;
using SWAN.UI.Wizard;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SWAN.UI.GUITool;

/// <summary>
/// Full source and output paths are kept in hidden link columns, and the visible columns show them
/// shortened against each other.
/// </summary>
public class WizardPageBatchRunGrid : Controls.Wizard.WizardPageControlBase
  {
  private readonly ToolTip toolTip = new();
  /// <summary>
  /// Starts true and becomes false on the first Add click. While it is true, every rebuild hides
  /// row 0 and sets its run-immediately cell to "Yes".
  /// </summary>
  private bool noProjectAdded = true;
  /// <summary>
  /// A single dialog instance is reused for every project. Its ProjectIndex decides which project's
  /// mitigation controls are refreshed during a rebuild.
  /// </summary>
  private EditBatchRunProjectDialog editBatchRunProjectDialog = new();
  /// <summary>
  /// Shown in a mitigation column when that modification is not applied for the project.
  /// </summary>
  private const string MitOptionNaText = "n/a";
  /// <summary>
  /// Written to and compared against the run-immediately cells. Only an exact match counts as true
  /// when rows are read back.
  /// </summary>
  private const string RunImmediatelyTrueText = "Yes";
  private const string RunImmediatelyFalseText = "No";

  /// <summary>
  /// Handlers return a Task and are awaited. The page expects them to call the args' UpdateData
  /// callback with the current WizardData.
  /// </summary>
  public event BatchRunProjectUpdatedEventHandler BatchRunProjectUpdated;
  /// <summary>
  /// Raised with no index for a new project, or with a project index for a copy.
  /// </summary>
  public event BatchRunProjectAddedEventHandler BatchRunProjectAdded;
  public event BatchRunProjectDeletedEventHandler BatchRunProjectDeleted;

  public WizardPageBatchRunGrid()
    {
    this.InitializeComponent();
    // This subscription carries each field the dialog reports into UpdateTableField, which is the
    // only path by which dialog edits reach the grid and the wizard data.
    this.EditBatchRunProjectDialog.FieldUpdated += this.UpdateTableField;
    }

  public EditBatchRunProjectDialog EditBatchRunProjectDialog => this.editBatchRunProjectDialog;

  /// <summary>
  /// The full source and output paths are read from their hidden columns, in project order (the
  /// hidden project index), which is the row order of a rebuilt grid. RestorePathColumnsToGrid
  /// writes back to the same columns, so a saved list restores into the same cells. Zip pairs the
  /// two lists, which both have one entry per row.
  /// </summary>
  internal List<(string sourceProject, string outputProject)> GetPathColumnsFromGrid()
    {
    var rows = this.dataGridParamsForMultiProjects.Rows
      .Cast<DataGridViewRow>().OrderBy(x => (int)x.Cells[this.projectIndex.Index].Value).ToList();
    // Empty cells give null entries rather than empty strings.
    var sourceProjects = rows.Select(x => x.Cells[this.sourceSWASHProject.Index].Value?.ToString()).ToList();
    var outputProject = rows.Select(x => x.Cells[this.outputProjectName.Index].Value?.ToString()).ToList();

    return sourceProjects.Zip(outputProject, (source, output) => (source, output)).ToList();
    }

  /// <summary>
  /// Values are written by row position i, not through the hidden project index, so the list must
  /// not be longer than the row count. Only the hidden full-path cells change; the shortened
  /// display cells stay as they were until PopulatePathColumnsForUser or a rebuild runs.
  /// </summary>
  internal void RestorePathColumnsToGrid(List<(string sourceProject, string outputProject)> pathColumns)
    {
    foreach (var x in pathColumns
      .Select((pair, i) => (pair, i)))
      {
      var i = x.i;
      var sourceProject = x.pair.sourceProject;
      var outputProject = x.pair.outputProject;
      this.dataGridParamsForMultiProjects.Rows[i].Cells[this.outputProjectName.Index].Value = outputProject;
      this.dataGridParamsForMultiProjects.Rows[i].Cells[this.sourceSWASHProject.Index].Value  = sourceProject;
      }
    }

  protected override void OnLoad(System.EventArgs e)
    {
    // Only tooltips are set here. Column headers carry their own tooltip texts from
    // InitializeComponent.
    this.toolTip.SetToolTip(this.addProjectBtn, "Adds a new project row to the batch to process above");
    this.toolTip.SetToolTip(this.copySelectedProjectBtn, "Copies the row selected above");
    }

  protected override void OnResize(System.EventArgs e)
    {
    base.OnResize(e);
    }

  /// <summary>
  /// Copies one grid row back into the project at projectDataIndex. The row is found through the
  /// hidden project index, so it need not sit at that position.
  /// </summary>
  protected override void UIThreadUpdateProjectDataFromControl(WizardData wizardData, int projectDataIndex)
    {
    var data = wizardData.ProjectDataList.ElementAt(projectDataIndex);
    var row = this.dataGridParamsForMultiProjects.Rows[this.GetProjectRowFromProjectIndex(projectDataIndex)];
    // Null cells become empty strings, so the project data never receives null paths from here.
    data.SWASHProjectPath = row.Cells[this.sourceSWASHProject.Index].Value == null ? string.Empty : row.Cells[this.sourceSWASHProject.Index].Value.ToString();

    data.OutputProjectPath = row.Cells[this.outputProjectName.Index].Value == null ? string.Empty : row.Cells[this.outputProjectName.Index].Value.ToString();

    data.TOXSWALocation = row.Cells[this.toxswaPath.Index].Value == null ? string.Empty : row.Cells[this.toxswaPath.Index].Value.ToString();

    data.StepFourParameterFilenameToSave = row.Cells[this.paramsFilePath.Index].Value == null ? string.Empty : row.Cells[this.paramsFilePath.Index].Value.ToString();

    var runImmediatelyCell = row.Cells[this.runImmediately.Index] as DataGridViewLinkCell;
    // AutoRunTOXSWA is true only when the cell holds exactly "Yes", so "No" and any other text
    // read as false.
    data.AutoRunTOXSWA = runImmediatelyCell.Value.Equals(RunImmediatelyTrueText);
  }

  /// <summary>
  /// Clears and recreates all rows in data order, so afterwards row i holds project i. The scroll
  /// position and current column are saved first and restored at the end.
  /// </summary>
  protected override void UIThreadUpdateControlFromProjectData(WizardData wizardData, int currentProjectDataIndex)
    {
    // Remember current row so we can restore it after updating rows
    var currentFirstDisplayedRow = this.dataGridParamsForMultiProjects.FirstDisplayedScrollingRowIndex;
    // Falls back to column 0 when no cell is current, as after a rebuild of an empty grid.
    var currentCol = this.dataGridParamsForMultiProjects.CurrentCell?.ColumnIndex ?? 0;
    // Layout is suspended so that clearing and re-adding many rows does not lay out the grid after
    // each row.
    this.dataGridParamsForMultiProjects.SuspendLayout();

    this.dataGridParamsForMultiProjects.Rows.Clear();
    // The configured default is read once and used for every project that has no TOXSWA location
    // of its own.
    var defaultToxswaLocation = ConfigurationManager.AppSettings["TOXSWASwan5ExecutableFilename"];
    for (var projectInfoIndex = 0; projectInfoIndex < wizardData.ProjectDataList.Count; projectInfoIndex++)
      {
      var projectInfo = wizardData.ProjectDataList[projectInfoIndex];
      var row = new DataGridViewRow();
      row.CreateCells(this.dataGridParamsForMultiProjects);

      // The visible number is one-based and the hidden index zero-based. For example, the third
      // project shows 3 and stores 2.
      row.Cells[this.projectIndexForUser.Index].Value = projectInfoIndex + 1;
      row.Cells[this.sourceSWASHProject.Index].Value = projectInfo.SWASHProjectPath;
      row.Cells[this.outputProjectName.Index].Value = projectInfo.OutputProjectPath;

      // Each path is shown relative to the other. With C:\a\b\src.prj against C:\a\c\out.prj, the
      // source shows ...\b\src.prj.
      row.Cells[this.sourceSwashProjectForUser.Index].Value = string.IsNullOrWhiteSpace(projectInfo.SWASHProjectPath) ?
        "..." : RemoveCommonBeginning(projectInfo.SWASHProjectPath, projectInfo.OutputProjectPath);
      row.Cells[this.outputProjectPathForUser.Index].Value = string.IsNullOrWhiteSpace(projectInfo.OutputProjectPath) ? "..." : RemoveCommonBeginning(projectInfo.OutputProjectPath, projectInfo.SWASHProjectPath);

      // Perform tidy in case these entries are different in the datafile
      var toxswaExecutablePath = projectInfo.TOXSWALocation;
      // Order of choice: the project's own location, then the configured default, then an empty
      // string if the setting is absent.
      if (string.IsNullOrEmpty(toxswaExecutablePath))
        {
        toxswaExecutablePath = defaultToxswaLocation;
        if (toxswaExecutablePath == null)
          {
          toxswaExecutablePath = string.Empty;
          }
        }
      row.Cells[this.toxswaPath.Index].Value = toxswaExecutablePath;

      // Each of the three mitigation columns shows the modification's DescriptionTable when it is
      // applied, otherwise "n/a".
      if (projectInfo.ApplySprayDriftModification)
        {
        row.Cells[this.driftImplementation.Index].Value = projectInfo.SprayDriftData.DescriptionTable;
        }
      else
        {
        row.Cells[this.driftImplementation.Index].Value = MitOptionNaText;
        }

      if (projectInfo.ApplyRunoffModification)
        {
        row.Cells[this.runOffMitigation.Index].Value = projectInfo.RunoffData.DescriptionTable;
        }
      else
        {
        row.Cells[this.runOffMitigation.Index].Value = MitOptionNaText;
        }

      if (projectInfo.ApplyDAVModification)
        {
        row.Cells[this.dryDeposition.Index].Value = projectInfo.DAVData.DescriptionTable;
        }
      else
        {
        row.Cells[this.dryDeposition.Index].Value = MitOptionNaText;
        }

      row.Cells[this.paramsFilePath.Index].Value = projectInfo.StepFourParameterFilenameToSave;

      row.Cells[this.runImmediately.Index].Value = projectInfo.AutoRunTOXSWA ? RunImmediatelyTrueText : RunImmediatelyFalseText;

      // This hidden value is the only link from a row back to its project, used by every lookup
      // and click handler.
      row.Cells[this.projectIndex.Index].Value = projectInfoIndex;

      this.dataGridParamsForMultiProjects.Rows.Add(row);

      // Keeps the open dialog's mitigation controls in step with the data just loaded for the
      // project it is editing.
      if (projectInfoIndex == this.EditBatchRunProjectDialog.ProjectIndex)
        {
        this.EditBatchRunProjectDialog.UpdateMitigationsControlsFromProjectData(projectInfo);
        }
      }

    if (this.dataGridParamsForMultiProjects.Rows.Count > 0)
      {
      // currentProjectDataIndex is used directly as a row index, which holds because the rows were
      // just added in data order.
      this.dataGridParamsForMultiProjects.CurrentCell = this.dataGridParamsForMultiProjects[currentCol, currentProjectDataIndex];
      this.dataGridParamsForMultiProjects.FirstDisplayedScrollingRowIndex = currentFirstDisplayedRow >= 0 ? currentFirstDisplayedRow : 0;
      }

    // Until the first Add click, the single starting row stays hidden, and its run-immediately
    // cell is forced to "Yes" on every rebuild.
    if (this.noProjectAdded)
      {
      this.dataGridParamsForMultiProjects.Rows[0].Cells[this.runImmediately.Index].Value = RunImmediatelyTrueText;
      this.dataGridParamsForMultiProjects.Rows[0].Visible = false;
      }

    this.dataGridParamsForMultiProjects.ResumeLayout();
    }

  protected override void UIThreadUpdateControlFromData(WizardData wizardData)
    {
    // Always rebuilds with project 0 as the current row.
    this.UIThreadUpdateControlFromProjectData(wizardData, 0);
    }

  /// <summary>
  /// Splits both paths on the directory separator and drops the leading segments that match
  /// position by position. If anything was dropped, the rest is prefixed with "..." and a
  /// separator.
  /// </summary>
  private string RemoveCommonBeginning(string textToTrim, string textToCompareTo)
    {
    var directoriesToTrim = textToTrim.Split(Path.DirectorySeparatorChar);
    var directoriesToCompareTo = textToCompareTo.Split(Path.DirectorySeparatorChar);

    var comparedString = string.Join(Path.DirectorySeparatorChar.ToString(),
      directoriesToTrim.SkipWhile((x, i) => i < directoriesToCompareTo.Length && x.Equals(directoriesToCompareTo[i])));

    // Identical paths leave nothing after the skip, so the full text is returned rather than an
    // empty cell.
    if (comparedString.Equals(string.Empty))
      {
      return textToTrim;
      }

    // When even the first segment differs, nothing was skipped and the text is returned without
    // the "..." prefix.
    if (!comparedString.Equals(textToTrim))
      {
      comparedString = $"...{Path.DirectorySeparatorChar}{comparedString}";
      }

    return comparedString;
    }

  /// <summary>
  /// Scans rows linearly for the one whose hidden index equals projectDataIndex. It throws
  /// ArgumentException when no row has it, so callers need the grid built from the same data.
  /// </summary>
  private int GetProjectRowFromProjectIndex(int projectDataIndex)
    {
    int projectRow = -1;
    foreach (DataGridViewRow row in this.dataGridParamsForMultiProjects.Rows)
      {
      var thisProjectIndex = (int)(row.Cells[this.projectIndex.Index].Value);
      if (thisProjectIndex == projectDataIndex)
        {
        projectRow = row.Index;
        break;
        }
      }

    if (projectRow < 0)
      {
      throw new ArgumentException("projectDataIndex does not exist in grid.");
      }

    return projectRow;
    }

  /// <summary>
  /// The first click only reveals the hidden starting row and opens the dialog on project 0 at the
  /// source-project field. Later clicks raise BatchRunProjectAdded with no copy index.
  /// </summary>
  private void AddProjectBtn_Click(object sender, System.EventArgs e)
    {
    if (this.noProjectAdded)
      {
      this.dataGridParamsForMultiProjects.Rows[0].Visible = true;
      this.noProjectAdded = false;
      this.BeginEditProject(0);
      }
    else
      {
      this.BatchRunProjectAdded(this, new BatchRunProjectAddedEventArgs());
      }
    }

  /// <summary>
  /// Opens the dialog on the clicked row's project, with the field that matches the clicked column
  /// preselected.
  /// </summary>
  private void DataGridParamsForMultiProjects_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
    var columnClicked = e.ColumnIndex;
    var rowClicked = e.RowIndex;

    // Check we clicked within the datagrid
    if (rowClicked < 0 || columnClicked < 0)
      {
      return;
      }

    var projectDataIndex = (int)this.dataGridParamsForMultiProjects.Rows[rowClicked].Cells[this.projectIndex.Index].Value;
    EditBatchRunProjectDialog.EditProjectDialogField field;
    if (e.ColumnIndex == this.sourceSwashProjectForUser.Index)
      {
      field = EditBatchRunProjectDialog.EditProjectDialogField.SourceProject;
      }
    else if (e.ColumnIndex == this.outputProjectPathForUser.Index)
      {
      field = EditBatchRunProjectDialog.EditProjectDialogField.OutputProject;
      }
    else if (e.ColumnIndex == this.paramsFilePath.Index)
      {
      field = EditBatchRunProjectDialog.EditProjectDialogField.ParameterFileLocation;
      }
    else if (e.ColumnIndex == this.toxswaPath.Index)
      {
      field = EditBatchRunProjectDialog.EditProjectDialogField.TOXSWALocation;
      }
    else if (e.ColumnIndex == this.dryDeposition.Index)
      {
      field = EditBatchRunProjectDialog.EditProjectDialogField.DryDeposition;
      }
    else if (e.ColumnIndex == this.runOffMitigation.Index)
      {
      field = EditBatchRunProjectDialog.EditProjectDialogField.RunOff;
      }
    else if (e.ColumnIndex == this.driftImplementation.Index)
      {
      field = EditBatchRunProjectDialog.EditProjectDialogField.Drift;
      }
    else if (e.ColumnIndex == this.runImmediately.Index)
      {
      field = EditBatchRunProjectDialog.EditProjectDialogField.RunImmediately;
      }
    else
      {
      // Columns without a matching field, such as the row number, open the dialog with no field
      // chosen.
      field = EditBatchRunProjectDialog.EditProjectDialogField.None;
      }

    this.BeginEditProject(projectDataIndex, field);
    }

  /// <summary>
  /// Reads the source path back from the hidden cell that UpdateTableField has just written, then
  /// raises the update event with a callback that stores it in the project data.
  /// </summary>
  private async Task GridProjectDataSourceProjectUpdated(int rowIndex)
    {
    var sourceProjectCell = this.dataGridParamsForMultiProjects.Rows[rowIndex].Cells[this.sourceSWASHProject.Index];
    var projectDataIndex = (int)this.dataGridParamsForMultiProjects.Rows[rowIndex].Cells[this.projectIndex.Index].Value;
    var sourceProjectCellContent = sourceProjectCell.Value.ToString();

    WizardData saveData = null;
    void updateData(WizardData data)
      {
      data.ProjectDataList[projectDataIndex].SWASHProjectPath = sourceProjectCellContent;
      saveData = data;
      }
    await this.BatchRunProjectUpdated(this, new BatchRunProjectUpdatedEventArgs(WizardPages.SelectProject, projectDataIndex, WizardPages.GenerateNewBatchRun, updateData));
    // The rebuild uses the WizardData the handler passed to the callback. The handler must
    // therefore have invoked UpdateData before its task completes, or saveData is still null here.
    this.UIThreadUpdateControlFromData(saveData);
    }

  /// <summary>
  /// Same flow as the source path, for the output project path, including the full rebuild that
  /// makes row 0 current.
  /// </summary>
  private async Task GridProjectDataOutputProjectUpdated(int rowIndex)
    {
    var outputProjectCell = this.dataGridParamsForMultiProjects.Rows[rowIndex].Cells[this.outputProjectName.Index];
    var projectDataIndex = (int)this.dataGridParamsForMultiProjects.Rows[rowIndex].Cells[this.projectIndex.Index].Value;
    var outputProjectCellContent = outputProjectCell.Value.ToString();

    WizardData saveData = null;
    void updateData(WizardData data)
      {
      data.ProjectDataList[projectDataIndex].OutputProjectPath = outputProjectCellContent;
      saveData = data;
      }
    await this.BatchRunProjectUpdated(this, new BatchRunProjectUpdatedEventArgs(WizardPages.SelectProject, projectDataIndex, WizardPages.GenerateNewBatchRun, updateData));
    this.UIThreadUpdateControlFromData(saveData);
    }

  private async Task GridProjectDataParameterFileLocationUpdated(int rowIndex)
    {
    var paramsPathCell = this.dataGridParamsForMultiProjects.Rows[rowIndex].Cells[this.paramsFilePath.Index];
    var projectDataIndex = (int)this.dataGridParamsForMultiProjects.Rows[rowIndex].Cells[this.projectIndex.Index].Value;
    var paramsPathCellContent = paramsPathCell.Value.ToString();
    WizardData saveData = null;
    void updateData(WizardData data)
      {
      // The chosen file is used both as the file to save and the file to load for this project.
      data.ProjectDataList[projectDataIndex].StepFourParameterFilenameToSave = paramsPathCellContent;
      data.ProjectDataList[projectDataIndex].StepFourParameterFilenameToLoad = paramsPathCellContent;
      saveData = data;
      }
    await this.BatchRunProjectUpdated(this, new BatchRunProjectUpdatedEventArgs(WizardPages.SelectProject, projectDataIndex, WizardPages.GenerateNewBatchRun, updateData));
    }

  /// <summary>
  /// Only the project data is updated. No rebuild follows, since the grid cell already holds the
  /// new value.
  /// </summary>
  private async Task GridProjectDataToxswaLocationUpdated(int rowIndex)
    {
    var toxswaCell = this.dataGridParamsForMultiProjects.Rows[rowIndex].Cells[this.toxswaPath.Index];
    var projectDataIndex = (int)this.dataGridParamsForMultiProjects.Rows[rowIndex].Cells[this.projectIndex.Index].Value;
    var toxswaCellContent = toxswaCell.Value.ToString();
    WizardData saveData = null;
    void updateData(WizardData data)
      {
      data.ProjectDataList[projectDataIndex].TOXSWALocation = toxswaCellContent;
      saveData = data;
      }
    await this.BatchRunProjectUpdated(this, new BatchRunProjectUpdatedEventArgs(WizardPages.SelectProject, projectDataIndex, WizardPages.GenerateNewBatchRun, updateData));
    }

  private async Task GridProjectDataRunImmediateUpdated(int rowIndex)
    {
    var runImmediateCell = this.dataGridParamsForMultiProjects.Rows[rowIndex].Cells[this.runImmediately.Index];
    var projectDataIndex = (int)this.dataGridParamsForMultiProjects.Rows[rowIndex].Cells[this.projectIndex.Index].Value;
    // A null cell reads as false, and only the exact text "Yes" reads as true.
    var runImmediateCellContent = runImmediateCell.Value?.ToString().Equals(RunImmediatelyTrueText) ?? false;
    WizardData saveData = null;
    void updateData(WizardData data)
      {
      data.ProjectDataList[projectDataIndex].AutoRunTOXSWA = runImmediateCellContent;
      saveData = data;
      }
    await this.BatchRunProjectUpdated(this, new BatchRunProjectUpdatedEventArgs(WizardPages.SelectProject, projectDataIndex, WizardPages.GenerateNewBatchRun, updateData));
    }

  /// <summary>
  /// Fetches the current wizard data without changing it and re-renders the grid, whose rows are
  /// then in data order, with the current cell on the project's row.
  /// </summary>
  private async Task RefreshProjectEditDialogFromData(int rowIndex)
    {
    var projectDataIndex = (int)this.dataGridParamsForMultiProjects.Rows[rowIndex].Cells[this.projectIndex.Index].Value;
    WizardData saveData = null;
    void updateData(WizardData data)
      {
      saveData = data;
      }
    await this.BatchRunProjectUpdated(this, new BatchRunProjectUpdatedEventArgs(WizardPages.SelectProject, projectDataIndex, WizardPages.GenerateNewBatchRun, updateData));
    this.UIThreadUpdateControlFromProjectData(saveData, projectDataIndex);
    }

  /// <summary>
  /// Needs exactly one selected row. With MultiSelect off, a count other than one means a single
  /// cell is selected rather than a row.
  /// </summary>
  private void CopySelectedProjectBtn_Click(object sender, EventArgs e)
    {
    // Fix issue where cell is selected instead of row
    if (this.dataGridParamsForMultiProjects.SelectedRows.Count != 1)
      {
      UIHelper.ShowWarningMessage(this, "Please select one row");
      return;
      }

    // The hidden project index is sent, not the row position, so the handler receives the data
    // index of the row.
    var projectIndexToCopy = (int) this.dataGridParamsForMultiProjects.SelectedRows[0].Cells[this.projectIndex.Index].Value;

    this.BatchRunProjectAdded(this, new BatchRunProjectAddedEventArgs(projectIndexToCopy));
    }

  /// <summary>
  /// Opening without a field preselects the source project.
  /// </summary>
  private void BeginEditProject(int projectIndex)
    {
    this.BeginEditProject(projectIndex, EditBatchRunProjectDialog.EditProjectDialogField.SourceProject);
    }

  private void BeginEditProject(int projectIndex, EditBatchRunProjectDialog.EditProjectDialogField selectedField)
    {
    // The row is found through the hidden project index, as the grid may be sorted.
    var row = this.dataGridParamsForMultiProjects.Rows[this.GetProjectRowFromProjectIndex(projectIndex)];

    // The dialog receives the raw hidden cell values, so empty cells arrive as null.
    // Run-immediately is true only when the cell reads "Yes".
    this.EditBatchRunProjectDialog.ShowDialog(projectIndex,
      row.Cells[this.sourceSWASHProject.Index].Value?.ToString(),
      row.Cells[this.outputProjectName.Index].Value?.ToString(),
      row.Cells[this.toxswaPath.Index].Value?.ToString(),
      row.Cells[this.paramsFilePath.Index].Value?.ToString(),
      (row.Cells[this.runImmediately.Index].Value?.ToString().Equals(RunImmediatelyTrueText)).Value,
      selectedField);
    }

  /// <summary>
  /// Same single-row rule as the copy and delete buttons.
  /// </summary>
  private void ButtonEditProject_Click(object sender, EventArgs e)
    {
    // Fix issue where cell is selected instead of row
    if (this.dataGridParamsForMultiProjects.SelectedRows.Count != 1)
      {
      UIHelper.ShowWarningMessage(this, "Please select one row");
      return;
      }

    var projectIndex = (int)this.dataGridParamsForMultiProjects.SelectedRows[0].Cells[this.projectIndex.Index].Value;
    this.BeginEditProject(projectIndex);
    }

  /// <summary>
  /// Handler for the dialog's FieldUpdated event. The cell is written first because each
  /// GridProjectData method reads the new value back from the cell rather than from the event args.
  /// </summary>
  private async Task UpdateTableField(object sender, EditBatchRunProjectDialog.FieldUpdatedEventArgs e)
    {
    var row = this.dataGridParamsForMultiProjects.Rows[this.GetProjectRowFromProjectIndex(e.ProjectIndex)];
    switch (e.UpdatedField)
      {
      case EditBatchRunProjectDialog.EditProjectDialogField.SourceProject:
        row.Cells[this.sourceSWASHProject.Index].Value = (string)(e.NewValue);
        // Both display cells are recomputed, because each path is shortened against the other and
        // changing one can change both.
        this.PopulatePathColumnsForUser(row);
        await this.GridProjectDataSourceProjectUpdated(row.Index);
        break;
      case EditBatchRunProjectDialog.EditProjectDialogField.OutputProject:
        row.Cells[this.outputProjectName.Index].Value = (string)(e.NewValue);
        this.PopulatePathColumnsForUser(row);
        await this.GridProjectDataOutputProjectUpdated(row.Index);
        break;
      case EditBatchRunProjectDialog.EditProjectDialogField.TOXSWALocation:
        row.Cells[this.toxswaPath.Index].Value = (string)(e.NewValue);
        await this.GridProjectDataToxswaLocationUpdated(row.Index);
        break;
      case EditBatchRunProjectDialog.EditProjectDialogField.ParameterFileLocation:
        row.Cells[this.paramsFilePath.Index].Value = (string)(e.NewValue);
        await this.GridProjectDataParameterFileLocationUpdated(row.Index);
        break;
      case EditBatchRunProjectDialog.EditProjectDialogField.RunImmediately:
        // For this field, NewValue carries a bool, which is stored as "Yes" or "No" text.
        row.Cells[this.runImmediately.Index].Value = (bool)e.NewValue ? RunImmediatelyTrueText : RunImmediatelyFalseText;
        await this.GridProjectDataRunImmediateUpdated(row.Index);
        break;
      // No value changed, so the row and the dialog are refreshed from the current wizard data.
      // Fields without a case here, such as Drift, leave the grid unchanged.
      case EditBatchRunProjectDialog.EditProjectDialogField.None:
        await this.RefreshProjectEditDialogFromData(row.Index);
        break;
      }
    }

  /// <summary>
  /// Rewrites both shortened display cells from the hidden full paths of the same row.
  /// </summary>
  private void PopulatePathColumnsForUser(DataGridViewRow row)
    {
    row.Cells[this.sourceSwashProjectForUser.Index].Value = RemoveCommonBeginning(row.Cells[this.sourceSWASHProject.Index].Value?.ToString(), row.Cells[this.outputProjectName.Index].Value?.ToString());
    row.Cells[this.outputProjectPathForUser.Index].Value = RemoveCommonBeginning(row.Cells[this.outputProjectName.Index].Value?.ToString(), row.Cells[this.sourceSWASHProject.Index].Value?.ToString());
    }

  private void DataGridParamsForMultiProjects_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
    // Don't blow up if it's not a string that's entered
    var row = this.dataGridParamsForMultiProjects.Rows[e.RowIndex];
    var cell = row.Cells[e.ColumnIndex];

    // The shortened display cell gets the full path from its hidden column as its tooltip, so
    // hovering shows what the "..." hides.
    if (e.ColumnIndex == this.sourceSwashProjectForUser.Index)
      {
      cell.ToolTipText = row.Cells[this.sourceSWASHProject.Index].Value?.ToString();
      }

    if (e.ColumnIndex == this.outputProjectPathForUser.Index)
      {
      cell.ToolTipText = row.Cells[this.outputProjectName.Index].Value?.ToString();
      }
    }

  /// <summary>
  /// Paints the two shortened path columns as underlined text that is cut from the left, so the end
  /// of the path stays visible. All other cells and the header row keep default painting.
  /// </summary>
  private void DataGridParamsForMultiProjects_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
    if (e.RowIndex == -1)
      {
      return;
      }

    if (e.ColumnIndex != this.sourceSwashProjectForUser.Index && e.ColumnIndex != this.outputProjectPathForUser.Index)
      {
      return;
      }

    var rect = e.CellBounds;
    // Shrinks the text area by one pixel on each side so the text does not touch the cell border.
    rect.Inflate(-1, 0);

    // Background, border and selection are drawn normally; only the content is left out, to be
    // drawn below.
    e.Paint(e.CellBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);

    var textCellContent = e.FormattedValue?.ToString();
    if (textCellContent.Equals(string.Empty))
      {
      textCellContent = "...";
      }

    var measure = TextRenderer.MeasureText(textCellContent, e.CellStyle.Font);
    // When the text is too wide, leading characters are dropped one at a time until "..." plus the
    // rest is narrower than the cell. For example, if the text needs 80 pixels and the cell 60,
    // characters come off the front until the prefixed text fits.
    if (measure.Width > rect.Width)
      {
      var measureEllipsis = TextRenderer.MeasureText("..." + textCellContent, e.CellStyle.Font);
      while (measureEllipsis.Width >= rect.Width)
        {
        textCellContent = textCellContent[1..];
        measureEllipsis = TextRenderer.MeasureText("..." + textCellContent, e.CellStyle.Font);
        }

      textCellContent = "..." + textCellContent;
      }

    // Selected cells use the highlight text colour so the link stays readable on the selection
    // background; otherwise blue, like the link columns' colours.
    var foreColor = (e.State.HasFlag(DataGridViewElementStates.Selected)) ? SystemColors.HighlightText : Color.Blue;
    using var underlinedFont = new Font(e.CellStyle.Font, FontStyle.Underline);
    TextRenderer.DrawText(e.Graphics, textCellContent, underlinedFont,
      rect, foreColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);

    // Marks the cell as painted so the grid does not draw its default content over this text.
    e.Handled = true;
    }

  /// <summary>
  /// Raises the delete event for the single selected row's project, then raises an add event if
  /// that left the grid empty.
  /// </summary>
  private void ButtonDelete_Click(object sender, EventArgs e)
    {
    // Fix issue where cell is selected instead of row
    if (this.dataGridParamsForMultiProjects.SelectedRows.Count != 1)
      {
      UIHelper.ShowWarningMessage(this, "Please select one row");
      return;
      }

    var projectIndex = (int)this.dataGridParamsForMultiProjects.SelectedRows[0].Cells[this.projectIndex.Index].Value;

    // RowCount is read right after the event returns, so only rows the handler removed before
    // returning are seen.
    this.BatchRunProjectDeleted(this, new BatchRunProjectDeletedEventArgs(projectIndex));

    // Make sure there is always at least one project
    if (this.dataGridParamsForMultiProjects.RowCount == 0)
      {
      this.BatchRunProjectAdded(this, new BatchRunProjectAddedEventArgs());
      }
    }

  /// <summary>
  /// Besides the designer container, the page owns the tooltip and the edit dialog and disposes
  /// both.
  /// </summary>
  protected override void Dispose(bool disposing)
    {
    if (disposing)
      {
      if (this.components != null)
        {
        this.components.Dispose();
        }

      this.toolTip.Dispose();
      this.editBatchRunProjectDialog.Dispose();
      }
    base.Dispose(disposing);
    }


  #region Component Designer generated code

  private System.Windows.Forms.Button copySelectedProjectBtn;
  private System.Windows.Forms.Button buttonEditProject;
  /// <summary>
  /// Labelled "Delete Project" and wired to ButtonDelete_Click in InitializeComponent.
  /// </summary>
  private System.Windows.Forms.Button button1;
  private System.Windows.Forms.GroupBox grpBoxParamsForMultiProjects;
  private System.Windows.Forms.DataGridView dataGridParamsForMultiProjects;
  private System.Windows.Forms.Button addProjectBtn;
  private Panel panel1;
  private System.ComponentModel.Container components;

  /// <summary>
  /// Builds a grid of twelve columns. Five are hidden: the TOXSWA path, the parameter file path,
  /// both full paths and the project index. Users cannot add, delete or resize rows directly and
  /// can select only one row at a time, although they may reorder columns.
  /// </summary>
  private void InitializeComponent()
    {
    System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
    System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
    System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
    System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
    this.grpBoxParamsForMultiProjects = new System.Windows.Forms.GroupBox();
    this.dataGridParamsForMultiProjects = new System.Windows.Forms.DataGridView();
    this.panel1 = new System.Windows.Forms.Panel();
    this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
    this.addProjectBtn = new System.Windows.Forms.Button();
    this.buttonEditProject = new System.Windows.Forms.Button();
    this.copySelectedProjectBtn = new System.Windows.Forms.Button();
    this.button1 = new System.Windows.Forms.Button();
    this.projectIndexForUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
    this.sourceSwashProjectForUser = new System.Windows.Forms.DataGridViewLinkColumn();
    this.outputProjectPathForUser = new System.Windows.Forms.DataGridViewLinkColumn();
    this.toxswaPath = new System.Windows.Forms.DataGridViewLinkColumn();
    this.runOffMitigation = new System.Windows.Forms.DataGridViewLinkColumn();
    this.driftImplementation = new System.Windows.Forms.DataGridViewLinkColumn();
    this.dryDeposition = new System.Windows.Forms.DataGridViewLinkColumn();
    this.paramsFilePath = new System.Windows.Forms.DataGridViewLinkColumn();
    this.runImmediately = new System.Windows.Forms.DataGridViewLinkColumn();
    this.sourceSWASHProject = new System.Windows.Forms.DataGridViewLinkColumn();
    this.outputProjectName = new System.Windows.Forms.DataGridViewLinkColumn();
    this.projectIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
    this.grpBoxParamsForMultiProjects.SuspendLayout();
    ((System.ComponentModel.ISupportInitialize)(this.dataGridParamsForMultiProjects)).BeginInit();
    this.panel1.SuspendLayout();
    this.flowLayoutPanel1.SuspendLayout();
    this.SuspendLayout();
    // 
    // grpBoxParamsForMultiProjects
    // 
    this.grpBoxParamsForMultiProjects.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
    this.grpBoxParamsForMultiProjects.Controls.Add(this.dataGridParamsForMultiProjects);
    this.grpBoxParamsForMultiProjects.Controls.Add(this.panel1);
    this.grpBoxParamsForMultiProjects.Dock = System.Windows.Forms.DockStyle.Fill;
    this.grpBoxParamsForMultiProjects.Location = new System.Drawing.Point(5, 5);
    this.grpBoxParamsForMultiProjects.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
    this.grpBoxParamsForMultiProjects.Name = "grpBoxParamsForMultiProjects";
    this.grpBoxParamsForMultiProjects.Padding = new System.Windows.Forms.Padding(5);
    this.grpBoxParamsForMultiProjects.Size = new System.Drawing.Size(625, 298);
    this.grpBoxParamsForMultiProjects.TabIndex = 1;
    this.grpBoxParamsForMultiProjects.TabStop = false;
    this.grpBoxParamsForMultiProjects.Text = "Parameters for multiple projects";
    // 
    // dataGridParamsForMultiProjects
    // 
    this.dataGridParamsForMultiProjects.AllowUserToAddRows = false;
    this.dataGridParamsForMultiProjects.AllowUserToDeleteRows = false;
    this.dataGridParamsForMultiProjects.AllowUserToOrderColumns = true;
    this.dataGridParamsForMultiProjects.AllowUserToResizeRows = false;
    this.dataGridParamsForMultiProjects.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
    dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
    dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
    dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
    dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
    dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
    dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
    this.dataGridParamsForMultiProjects.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
    this.dataGridParamsForMultiProjects.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
    this.dataGridParamsForMultiProjects.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.projectIndexForUser,
            this.sourceSwashProjectForUser,
            this.outputProjectPathForUser,
            this.toxswaPath,
            this.runOffMitigation,
            this.driftImplementation,
            this.dryDeposition,
            this.paramsFilePath,
            this.runImmediately,
            this.sourceSWASHProject,
            this.outputProjectName,
            this.projectIndex});
    dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
    dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
    dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
    dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
    dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
    dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
    this.dataGridParamsForMultiProjects.DefaultCellStyle = dataGridViewCellStyle2;
    this.dataGridParamsForMultiProjects.Dock = System.Windows.Forms.DockStyle.Fill;
    this.dataGridParamsForMultiProjects.Location = new System.Drawing.Point(5, 20);
    this.dataGridParamsForMultiProjects.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
    this.dataGridParamsForMultiProjects.MultiSelect = false;
    this.dataGridParamsForMultiProjects.Name = "dataGridParamsForMultiProjects";
    this.dataGridParamsForMultiProjects.RowHeadersWidth = 25;
    this.dataGridParamsForMultiProjects.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
    this.dataGridParamsForMultiProjects.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
    this.dataGridParamsForMultiProjects.Size = new System.Drawing.Size(615, 236);
    this.dataGridParamsForMultiProjects.TabIndex = 0;
    this.dataGridParamsForMultiProjects.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridParamsForMultiProjects_CellContentClick);
    this.dataGridParamsForMultiProjects.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DataGridParamsForMultiProjects_CellFormatting);
    this.dataGridParamsForMultiProjects.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.DataGridParamsForMultiProjects_CellPainting);
    // 
    // panel1
    // 
    this.panel1.Controls.Add(this.flowLayoutPanel1);
    this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
    this.panel1.Location = new System.Drawing.Point(5, 256);
    this.panel1.Name = "panel1";
    this.panel1.Size = new System.Drawing.Size(615, 37);
    this.panel1.TabIndex = 2;
    // 
    // flowLayoutPanel1
    // 
    this.flowLayoutPanel1.Controls.Add(this.addProjectBtn);
    this.flowLayoutPanel1.Controls.Add(this.buttonEditProject);
    this.flowLayoutPanel1.Controls.Add(this.copySelectedProjectBtn);
    this.flowLayoutPanel1.Controls.Add(this.button1);
    this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
    this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
    this.flowLayoutPanel1.Name = "flowLayoutPanel1";
    this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 2, 2, 2);
    this.flowLayoutPanel1.Size = new System.Drawing.Size(615, 37);
    this.flowLayoutPanel1.TabIndex = 5;
    // 
    // addProjectBtn
    // 
    this.addProjectBtn.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.addProjectBtn.Location = new System.Drawing.Point(3, 7);
    this.addProjectBtn.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
    this.addProjectBtn.Name = "addProjectBtn";
    this.addProjectBtn.Size = new System.Drawing.Size(95, 23);
    this.addProjectBtn.TabIndex = 1;
    this.addProjectBtn.Text = "&Add Project";
    this.addProjectBtn.UseVisualStyleBackColor = true;
    this.addProjectBtn.Click += new System.EventHandler(this.AddProjectBtn_Click);
    // 
    // buttonEditProject
    // 
    this.buttonEditProject.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.buttonEditProject.Location = new System.Drawing.Point(104, 7);
    this.buttonEditProject.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
    this.buttonEditProject.Name = "buttonEditProject";
    this.buttonEditProject.Size = new System.Drawing.Size(95, 23);
    this.buttonEditProject.TabIndex = 3;
    this.buttonEditProject.Text = "&Edit Project";
    this.buttonEditProject.UseVisualStyleBackColor = true;
    this.buttonEditProject.Click += new System.EventHandler(this.ButtonEditProject_Click);
    // 
    // copySelectedProjectBtn
    // 
    this.copySelectedProjectBtn.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.copySelectedProjectBtn.Location = new System.Drawing.Point(205, 7);
    this.copySelectedProjectBtn.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
    this.copySelectedProjectBtn.Name = "copySelectedProjectBtn";
    this.copySelectedProjectBtn.Size = new System.Drawing.Size(95, 23);
    this.copySelectedProjectBtn.TabIndex = 2;
    this.copySelectedProjectBtn.Text = "&Copy Project";
    this.copySelectedProjectBtn.UseVisualStyleBackColor = true;
    this.copySelectedProjectBtn.Click += new System.EventHandler(this.CopySelectedProjectBtn_Click);
    // 
    // button1
    // 
    this.button1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.button1.Location = new System.Drawing.Point(306, 7);
    this.button1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
    this.button1.Name = "button1";
    this.button1.Size = new System.Drawing.Size(95, 23);
    this.button1.TabIndex = 4;
    this.button1.Text = "&Delete Project";
    this.button1.UseVisualStyleBackColor = true;
    this.button1.Click += new System.EventHandler(this.ButtonDelete_Click);
    // 
    // projectIndexForUser
    // 
    this.projectIndexForUser.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
    this.projectIndexForUser.Frozen = true;
    this.projectIndexForUser.HeaderText = "No";
    this.projectIndexForUser.MinimumWidth = 20;
    this.projectIndexForUser.Name = "projectIndexForUser";
    this.projectIndexForUser.ReadOnly = true;
    this.projectIndexForUser.ToolTipText = "Project identifier";
    this.projectIndexForUser.Width = 30;
    // 
    // sourceSwashProjectForUser
    // 
    this.sourceSwashProjectForUser.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
    this.sourceSwashProjectForUser.HeaderText = "Source SWASH Project";
    this.sourceSwashProjectForUser.MinimumWidth = 60;
    this.sourceSwashProjectForUser.Name = "sourceSwashProjectForUser";
    this.sourceSwashProjectForUser.ReadOnly = true;
    this.sourceSwashProjectForUser.VisitedLinkColor = System.Drawing.Color.Blue;
    // 
    // outputProjectPathForUser
    // 
    this.outputProjectPathForUser.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
    this.outputProjectPathForUser.HeaderText = "Output Project Path";
    this.outputProjectPathForUser.MinimumWidth = 60;
    this.outputProjectPathForUser.Name = "outputProjectPathForUser";
    this.outputProjectPathForUser.ReadOnly = true;
    this.outputProjectPathForUser.VisitedLinkColor = System.Drawing.Color.Blue;
    // 
    // toxswaPath
    // 
    this.toxswaPath.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
    this.toxswaPath.HeaderText = "TOXSWA path";
    this.toxswaPath.LinkColor = System.Drawing.Color.Blue;
    this.toxswaPath.Name = "toxswaPath";
    this.toxswaPath.ReadOnly = true;
    this.toxswaPath.Resizable = System.Windows.Forms.DataGridViewTriState.True;
    this.toxswaPath.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
    this.toxswaPath.ToolTipText = "Click Link to Edit";
    this.toxswaPath.Visible = false;
    this.toxswaPath.VisitedLinkColor = System.Drawing.Color.Blue;
    this.toxswaPath.Width = 102;
    // 
    // runOffMitigation
    // 
    this.runOffMitigation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
    this.runOffMitigation.HeaderText = "Run-off";
    this.runOffMitigation.Name = "runOffMitigation";
    this.runOffMitigation.ReadOnly = true;
    this.runOffMitigation.Resizable = System.Windows.Forms.DataGridViewTriState.True;
    this.runOffMitigation.ToolTipText = "Click Link to Edit";
    this.runOffMitigation.VisitedLinkColor = System.Drawing.Color.Blue;
    this.runOffMitigation.Width = 53;
    // 
    // driftImplementation
    // 
    this.driftImplementation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
    this.driftImplementation.HeaderText = "Drift";
    this.driftImplementation.Name = "driftImplementation";
    this.driftImplementation.ReadOnly = true;
    this.driftImplementation.Resizable = System.Windows.Forms.DataGridViewTriState.True;
    this.driftImplementation.ToolTipText = "Click Link to Edit";
    this.driftImplementation.VisitedLinkColor = System.Drawing.Color.Blue;
    this.driftImplementation.Width = 36;
    // 
    // dryDeposition
    // 
    this.dryDeposition.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
    this.dryDeposition.HeaderText = "Dry Deposition";
    this.dryDeposition.Name = "dryDeposition";
    this.dryDeposition.ReadOnly = true;
    this.dryDeposition.Resizable = System.Windows.Forms.DataGridViewTriState.True;
    this.dryDeposition.ToolTipText = "Click Link to Edit";
    this.dryDeposition.VisitedLinkColor = System.Drawing.Color.Blue;
    this.dryDeposition.Width = 81;
    // 
    // paramsFilePath
    // 
    this.paramsFilePath.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
    this.paramsFilePath.HeaderText = "Parameter File Path";
    this.paramsFilePath.Name = "paramsFilePath";
    this.paramsFilePath.ReadOnly = true;
    this.paramsFilePath.Resizable = System.Windows.Forms.DataGridViewTriState.True;
    this.paramsFilePath.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
    this.paramsFilePath.ToolTipText = "Click Link to Edit";
    this.paramsFilePath.Visible = false;
    this.paramsFilePath.VisitedLinkColor = System.Drawing.Color.Blue;
    this.paramsFilePath.Width = 98;
    // 
    // runImmediately
    // 
    this.runImmediately.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
    this.runImmediately.HeaderText = "Run Immediately?";
    this.runImmediately.Name = "runImmediately";
    this.runImmediately.Resizable = System.Windows.Forms.DataGridViewTriState.True;
    this.runImmediately.ToolTipText = "Choose whether to run this straight after completion of wizard";
    this.runImmediately.VisitedLinkColor = System.Drawing.Color.Blue;
    this.runImmediately.Width = 93;
    // 
    // sourceSWASHProject
    // 
    this.sourceSWASHProject.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
    dataGridViewCellStyle3.NullValue = "...";
    this.sourceSWASHProject.DefaultCellStyle = dataGridViewCellStyle3;
    this.sourceSWASHProject.HeaderText = "";
    this.sourceSWASHProject.LinkColor = System.Drawing.Color.Blue;
    this.sourceSWASHProject.MinimumWidth = 100;
    this.sourceSWASHProject.Name = "sourceSWASHProject";
    this.sourceSWASHProject.ReadOnly = true;
    this.sourceSWASHProject.Resizable = System.Windows.Forms.DataGridViewTriState.True;
    this.sourceSWASHProject.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
    this.sourceSWASHProject.ToolTipText = "Click Link to Edit";
    this.sourceSWASHProject.Visible = false;
    this.sourceSWASHProject.VisitedLinkColor = System.Drawing.Color.Blue;
    // 
    // outputProjectName
    // 
    this.outputProjectName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
    dataGridViewCellStyle4.NullValue = "...";
    this.outputProjectName.DefaultCellStyle = dataGridViewCellStyle4;
    this.outputProjectName.HeaderText = "";
    this.outputProjectName.LinkColor = System.Drawing.Color.Blue;
    this.outputProjectName.MinimumWidth = 100;
    this.outputProjectName.Name = "outputProjectName";
    this.outputProjectName.ReadOnly = true;
    this.outputProjectName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
    this.outputProjectName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
    this.outputProjectName.ToolTipText = "Click Link to Edit";
    this.outputProjectName.Visible = false;
    this.outputProjectName.VisitedLinkColor = System.Drawing.Color.Blue;
    // 
    // projectIndex
    // 
    this.projectIndex.HeaderText = "";
    this.projectIndex.Name = "projectIndex";
    this.projectIndex.ReadOnly = true;
    this.projectIndex.Visible = false;
    this.projectIndex.Width = 19;
    // 
    // WizardPageBatchRunGrid
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    this.AutoSize = true;
    this.Controls.Add(this.grpBoxParamsForMultiProjects);
    this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
    this.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
    this.Name = "WizardPageBatchRunGrid";
    this.Padding = new System.Windows.Forms.Padding(5);
    this.Size = new System.Drawing.Size(635, 308);
    this.grpBoxParamsForMultiProjects.ResumeLayout(false);
    ((System.ComponentModel.ISupportInitialize)(this.dataGridParamsForMultiProjects)).EndInit();
    this.panel1.ResumeLayout(false);
    this.flowLayoutPanel1.ResumeLayout(false);
    this.ResumeLayout(false);

    }
    #endregion

  private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
  private DataGridViewTextBoxColumn projectIndexForUser;
  private DataGridViewLinkColumn sourceSwashProjectForUser;
  private DataGridViewLinkColumn outputProjectPathForUser;
  private DataGridViewLinkColumn toxswaPath;
  private DataGridViewLinkColumn runOffMitigation;
  private DataGridViewLinkColumn driftImplementation;
  private DataGridViewLinkColumn dryDeposition;
  private DataGridViewLinkColumn paramsFilePath;
  private DataGridViewLinkColumn runImmediately;
  private DataGridViewLinkColumn sourceSWASHProject;
  private DataGridViewLinkColumn outputProjectName;
  /// <summary>
  /// Zero-based position of the project in ProjectDataList. It is hidden and read by every handler
  /// that maps a row to a project.
  /// </summary>
  private DataGridViewTextBoxColumn projectIndex;
  public delegate void InvokeDelegate(int rowIndex);

  // These following are definitions for the events
  public class BatchRunProjectUpdatedEventArgs
    {
    private readonly WizardPages batchRunGridWizardStep;
    private readonly int projectDataIndex;
    private readonly WizardPages nextWizardStep;
    /// <summary>
    /// Without a callback, HasWizardUpdateFunPtr is false and UpdateData stays null.
    /// </summary>
    public BatchRunProjectUpdatedEventArgs(WizardPages batchRunGridWizardStep, int projectDataIndex, WizardPages nextWizardStep)
      {
      this.batchRunGridWizardStep = batchRunGridWizardStep;
      this.projectDataIndex = projectDataIndex;
      this.nextWizardStep = nextWizardStep;
      this.HasWizardUpdateFunPtr = false;
      }

    /// <summary>
    /// Stores the callback through which the handler writes into the WizardData, and marks its
    /// presence.
    /// </summary>
    public BatchRunProjectUpdatedEventArgs(WizardPages batchRunGridWizardStep, int projectDataIndex, WizardPages nextWizardStep, Action<WizardData> updateData) : this(batchRunGridWizardStep, projectDataIndex, nextWizardStep)
      {
      this.UpdateData = updateData;
      this.HasWizardUpdateFunPtr = true;
      }

    /// <summary>
    /// Adds the flag for showing the page. With the other constructors,
    /// PageShouldBeDisplayedWhenUpdateFunctionProvided stays false.
    /// </summary>
    public BatchRunProjectUpdatedEventArgs(WizardPages batchRunGridWizardStep, int projectDataIndex, WizardPages nextWizardStep, Action<WizardData> updateData, bool showPage) : this(batchRunGridWizardStep, projectDataIndex, nextWizardStep, updateData)
      {
      this.PageShouldBeDisplayedWhenUpdateFunctionProvided = showPage;
      }

    public Action<WizardData> UpdateData { get; private set; }
    public bool HasWizardUpdateFunPtr { get; private set; }
    public bool PageShouldBeDisplayedWhenUpdateFunctionProvided { get; private set; }
    public WizardPages NextWizardStep => this.nextWizardStep;
    public int ProjectDataIndex => this.projectDataIndex;
    public WizardPages BatchRunGridWizardStep => this.batchRunGridWizardStep;
    }

  /// <summary>
  /// Returns a Task so the page can await the handler before rebuilding the grid.
  /// </summary>
  public delegate Task BatchRunProjectUpdatedEventHandler(object sender, BatchRunProjectUpdatedEventArgs e);

  /// <summary>
  /// This page uses the parameterless form from Add and from the refill after a delete, leaving
  /// ProjectIndexToCopy null. The copy button passes the selected row's project index.
  /// </summary>
  public class BatchRunProjectAddedEventArgs
    {
    private readonly int? projectIndexToCopy;

    public BatchRunProjectAddedEventArgs(int projectIndexToCopy)
      {
      this.projectIndexToCopy = projectIndexToCopy;
      }

    public BatchRunProjectAddedEventArgs()
      {
      }

    public int? ProjectIndexToCopy => this.projectIndexToCopy;
    }

  public delegate void BatchRunProjectAddedEventHandler(object sender, BatchRunProjectAddedEventArgs e);

  /// <summary>
  /// Carries the zero-based project data index read from the row's hidden projectIndex cell, not
  /// the row position.
  /// </summary>
  public class BatchRunProjectDeletedEventArgs
    {
    private readonly int projectIndexToDelete;

    public BatchRunProjectDeletedEventArgs(int projectIndexToDelete)
      {
      this.projectIndexToDelete = projectIndexToDelete;
      }

    public int ProjectIndexToDelete => this.projectIndexToDelete;
    }

  public delegate void BatchRunProjectDeletedEventHandler(object sender, BatchRunProjectDeletedEventArgs e);
  }
