using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using SWAN.FOCUSData.DataHandlers;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Infrastructure.Lookups;
using SWAN.UI.GUITool.Controls.Wizard;

using Swan.ProcessingEngine.Parameters;
using Swan.ProcessingEngine.RunOffModification;
using Swan.ProcessingEngine.SprayDriftModification;

namespace SWAN.Mitigations.SprayDrift.SprayDriftUI;

/// <summary>
/// Implementation of the class controling spray drift mitigation user interface views
/// </summary>
public partial class WizardPageSprayDrift : WizardPageControlBase
{
    /// <summary>
    /// List of FOCUS data manager currently accessed by the application
    /// </summary>
    readonly List<IFOCUSDataManager> focusDataManagers;

    /// <summary>
    /// HashTable for looking up the combo box index by the buffer width
    /// </summary>
    Hashtable comboIndexByWidthHT = new Hashtable();

    /// <summary>
    /// Dictionary of first time indicators for each project
    /// </summary>
    IDictionary<ProjectData, bool> firstTime;

    /// <summary>
    /// Flag definind if this is the first time that the window is shown to the user
    /// </summary>
    bool firstTimeShown;

    /// <summary>
    /// Vegetative Vertical Strip Width modification width, to display a message if it is different from the input given by the user
    /// </summary>
    float? vfsModWidth;

    /// <summary>
    /// Valid modifcations for the Vegetative Vertical Strip
    /// </summary>
    RunOffMode reductionMode;

    /// <summary>
    /// Identity of the project data for guarded notifications
    /// </summary>
    Identity identity;

    /// <summary>
    /// Create a new instance of the spray drift user interface window
    /// </summary>
    /// <param name="focusDataManagers">List of FOCUS data manager currently accessed by the application</param>
    public WizardPageSprayDrift(List<IFOCUSDataManager> focusDataManagers)
    {
        InitializeComponent();
        this.focusDataManagers = focusDataManagers;
        ConfigureBufferWidths();
        
        firstTime = new Dictionary<ProjectData, bool>();

        // SelectionChangeCommitted is raised only by user selection, not by setting SelectedIndex
        // in code. Loading data therefore does not switch the radio option through this handler.
        cboBufferWidth.SelectionChangeCommitted += new EventHandler(SelectBufferWidthOption);
        // Typing in any mass loading field selects the direct entry option. Programmatic text
        // changes also raise TextChanged, so the switch below sets the option explicitly after the
        // fields are reset.
        txtMassLoadingPond.TextChanged += new EventHandler(SelectEnterDriftValuesOption);
        txtMassLoadingDitch.TextChanged += new EventHandler(SelectEnterDriftValuesOption);
        txtMassLoadingStream.TextChanged += new EventHandler(SelectEnterDriftValuesOption);
    }

    /// <summary>
    /// Method that updates the parameters of the spray drift modification from the user interface view of the current status configuration
    /// </summary>
    /// <param name="wizardData">Configuration of the entire modelling wizard</param>
    protected override void UIThreadUpdateDataFromControl(WizardData wizardData)
    {
        UIThreadUpdateProjectDataFromControl(wizardData, 0);
    }

    /// <summary>
    /// Method that updates the parameters of the spray drift modification from the user interface view of the current status configuration
    /// </summary>
    /// <param name="wizardData">Configuration of the entire modelling wizard</param>
    /// <param name="projectDataIndex">Index of the project data in the list for which the view is called for</param>
    protected override void UIThreadUpdateProjectDataFromControl(WizardData wizardData, int projectDataIndex)
    {
        var projectData = wizardData.ProjectDataList[projectDataIndex];
        vfsModWidth = projectData.RunoffData.StripBufferWidth;
        reductionMode = projectData.RunoffData.ReductionMode;
        // The warning may always be asked again (alwaysAsk), as in every tool mode.
        identity = new Identity(projectData, true);
        // firstTimeShown is always false by now, because the control update clears it at its end.
        // Storing it marks this project as already shown, so later visits keep the user's choice
        // instead of forcing the buffer width option again.
        firstTime[projectData] = firstTimeShown;
        // Validation throws FOCUSException on bad or missing input before anything is reset. On
        // failure the project's stored spray drift data stays as it was.
        ValidateInputs();

        // The data is reset before the chosen mode's fields are written, so values from a
        // previously chosen mode never carry over.
        projectData.SprayDriftData.Reset();

        if (optFocusStep3.Checked)
        {
            projectData.SprayDriftData.SprayDriftMode = SprayDriftModes.UseFOCUSValues;
            // float.Parse without a culture uses the current culture, the same culture
            // ValidateInputs checks against. This parse therefore only sees text that has already
            // passed validation.
            projectData.SprayDriftData.NozzleReduction = float.Parse(txtNozzleReduction.Text, NumberStyles.Float);
        }
        else if (optBufferWidth.Checked)
        {
            projectData.SprayDriftData.SprayDriftMode = SprayDriftModes.EnterBufferWidth;
            // The unboxing cast needs the selected value to be a boxed float. ValidateInputs has
            // already ruled out null here.
            projectData.SprayDriftData.BufferWidth = (float)cboBufferWidth.SelectedValue!;
            projectData.SprayDriftData.NozzleReduction = float.Parse(txtNozzleReduction.Text, NumberStyles.Float);

        }
        else if (optEnterDriftValues.Checked)
        {
            projectData.SprayDriftData.SprayDriftMode = SprayDriftModes.EnterDriftValues;
            projectData.SprayDriftData.MassLoadingPond = float.Parse(txtMassLoadingPond.Text, NumberStyles.Float);
            projectData.SprayDriftData.MassLoadingDitch = float.Parse(txtMassLoadingDitch.Text, NumberStyles.Float);
            projectData.SprayDriftData.MassLoadingStream = float.Parse(txtMassLoadingStream.Text, NumberStyles.Float);
            projectData.SprayDriftData.IncludesUpstreamCatchement = chkStreamUpstream.Checked;
        }
        else
        {
            projectData.SprayDriftData.SprayDriftMode = SprayDriftModes.Unknown;
        }
    }

    /// <summary>
    /// Method that updates the user interface view from the current status configuration
    /// </summary>
    /// <param name="wizardData">Configuration of the entire modelling wizard</param>
    protected override void UIThreadUpdateControlFromData(WizardData wizardData)
    {
        UIThreadUpdateControlFromProjectData(wizardData, 0);
    }

    /// <summary>
    /// Method that updates the user interface view from the current status configuration
    /// </summary>
    /// <param name="wizardData">Configuration of the entire modelling wizard</param>
    /// <param name="projectDataIndex">Index of the project data in the list for which the view is called for</param>
    protected override void UIThreadUpdateControlFromProjectData(WizardData wizardData, int projectDataIndex)
    {
        var projectData = wizardData.ProjectDataList[projectDataIndex];
        ResetControls();

        chkStreamUpstream.Checked = projectData.SprayDriftData.IncludesUpstreamCatchement;

        // Get the first time indicator
        if(!firstTime.TryGetValue(projectData, out firstTimeShown))
        {
            // Check if this is not a loaded parameter file (if it is we want firstime to be false)
            if(wizardData.ToolMode != ToolModes.LoadStepFourFile)
            {
                // A loaded project keeps its stored mode rather than the forced first-time buffer
                // width default.
                firstTimeShown = true;
            }

            // Each project gets its indicator only once. Later calls read the stored value through
            // TryGetValue.
            firstTime.Add(projectData, firstTimeShown);
        }

        // The strip width and reduction mode only count when run-off modification is applied.
        // Otherwise the width warning is suppressed through a null width and RunOffMode.None.
        if(projectData.ApplyRunoffModification)
        {
            vfsModWidth = projectData.RunoffData.StripBufferWidth;
            reductionMode = projectData.RunoffData.ReductionMode;
        }
        else
        {
            vfsModWidth = null;
            reductionMode = RunOffMode.None;
        }

        identity = new Identity(projectData, true);

        // Select the buffer width option if the first time the window is shown
        Action<bool> selectFirstTimeOption = (hasRunOff) => {
            optBufferWidth.Checked = true;
            optFocusStep3.Checked = false;
            optEnterDriftValues.Checked = false;

            if (hasRunOff)
            {
                // This width is later looked up in comboIndexByWidthHT; a filter strip width is one
                // of the valid buffer widths, the only ones the run-off page offers.
                projectData.SprayDriftData.BufferWidth = projectData.RunoffData.StripBufferWidth;
            }
            else
            {
                // Without run-off reduction, the first-time default is the smallest width offered
                // in the list.
                projectData.SprayDriftData.BufferWidth = comboIndexByWidthHT.Keys.OfType<float>().Min();
            }

            projectData.SprayDriftData.SprayDriftMode = SprayDriftModes.EnterBufferWidth;
        };

        if (firstTimeShown)
        {
            // Only the vegetative filter strip mode has a strip width, which then becomes the
            // default buffer width.
            selectFirstTimeOption(reductionMode == RunOffMode.VfsMod);
        }

        switch (projectData.SprayDriftData.SprayDriftMode)
        {
            case (SprayDriftModes.UseFOCUSValues):
                optFocusStep3.Checked = true;
                txtNozzleReduction.Text = projectData.SprayDriftData.NozzleReduction.ToString();
                break;
            case (SprayDriftModes.EnterBufferWidth):
                // Clearing the selection first means the next index assignment always changes the
                // index. SelectedIndexChanged is then raised, and the strip width warning check
                // runs even when the index matches the old one.
                cboBufferWidth.SelectedItem = null;
                // The Hashtable lookup compares boxed floats by value, so the width must equal a
                // listed width exactly.
                cboBufferWidth.SelectedIndex = (int)comboIndexByWidthHT[projectData.SprayDriftData.BufferWidth];
                optBufferWidth.Checked = true;
                txtNozzleReduction.Text = projectData.SprayDriftData.NozzleReduction.ToString();
                break;
            case (SprayDriftModes.EnterDriftValues):
                optEnterDriftValues.Checked = true;
                txtMassLoadingPond.Text = projectData.SprayDriftData.MassLoadingPond.ToString();
                txtMassLoadingDitch.Text = projectData.SprayDriftData.MassLoadingDitch.ToString();
                txtMassLoadingStream.Text = projectData.SprayDriftData.MassLoadingStream.ToString();
                break;
            default:
                break;
        }

        commonInfoGroup.Text = "Data for project: " + projectData.SourceProjectName;
        // focusDataManagers is indexed in the same order as ProjectDataList, so it needs an entry
        // for every project index.
        lblSubstanceText.Text = projectData.Substance + " (" + projectData.NumberOfApplications + " application" + (projectData.NumberOfApplications != 1 ? "s" : string.Empty) + ", vapour pressure = " + focusDataManagers[projectDataIndex].VapourPressure + " Pa)";
        lblCropText.Text = projectData.Crop;
        // Clearing the flag here is what the data update later stores per project.
        firstTimeShown = false;
    }

    /// <summary>
    /// Reset the configuration of the controlps in the user interface
    /// </summary>
    private void ResetControls()
    {
        // The mass loadings are reset before the options, as a change of their text selects the
        // direct entry option.
        txtMassLoadingPond.Text = "0";
        txtMassLoadingDitch.Text = "0";
        txtMassLoadingStream.Text = "0";

        optFocusStep3.Checked = false;
        optBufferWidth.Checked = false;
        optEnterDriftValues.Checked = false;

        // Index 0 requires the list to be bound, which the constructor does before any reset.
        cboBufferWidth.SelectedIndex = 0;

        txtNozzleReduction.Text = "0";

        chkStreamUpstream.Checked = false;

        vfsModWidth = null;

        identity = null;
    }

    /// <summary>
    /// Method that detects that the user has change the selection value of the buffer width drop down list
    /// </summary>
    /// <param name="sender">The object that calls that method, not used</param>
    /// <param name="e">The arguments, not used</param>
    private void SelectBufferWidthOption(object? sender, EventArgs e)
    {
        optBufferWidth.Checked = true;
    }

    /// <summary>
    /// Method that detects that the user has typed some values in any of the mass loading fields
    /// </summary>
    /// <param name="sender">The object that calls that method, not used</param>
    /// <param name="e">The arguments, not used</param>
    private void SelectEnterDriftValuesOption(object? sender, EventArgs e)
    {
        optEnterDriftValues.Checked = true;
    }

    /// <summary>
    /// Method that detects that the user has selected the enter data option
    /// </summary>
    /// <param name="sender">The object that calls that method, not used</param>
    /// <param name="e">The arguments, not used</param>
    private void OptEnterDriftValues_CheckedChanged(object sender, EventArgs e)
    {
        var isEnabled = !optEnterDriftValues.Checked;

        lblNozzleReduction.Enabled = isEnabled;
        lblNozzleReductionUnit.Enabled = isEnabled;
        txtNozzleReduction.Enabled = isEnabled;

        if (!isEnabled)
        {
            // Direct mass loadings take no nozzle reduction. The field is disabled and set to
            // zero, so a stale value is not kept.
            txtNozzleReduction.Text = "0";
        }
    }

    /// <summary>
    /// Method that validates the input in the window fields before continuing (ie. clicking on NEXT button)
    /// </summary>
    private void ValidateInputs()
    {
        if (optFocusStep3.Checked)
        {
            ParseHelper.TestForSingle(txtNozzleReduction.Text, "Nozzle reduction", CultureInfo.CurrentCulture);
        }
        else if (optBufferWidth.Checked)
        {
            if (cboBufferWidth.SelectedValue == null)
            {
                throw new FOCUSException("A valid buffer width value must be selected.");
            }

            ParseHelper.TestForSingle(txtNozzleReduction.Text, "Nozzle reduction", CultureInfo.CurrentCulture);
        }
        else if (optEnterDriftValues.Checked)
        {
            ParseHelper.TestForSingle(txtMassLoadingPond.Text, "Pond mass loading", CultureInfo.CurrentCulture);
            ParseHelper.TestForSingle(txtMassLoadingDitch.Text, "Ditch mass loading", CultureInfo.CurrentCulture);
            ParseHelper.TestForSingle(txtMassLoadingStream.Text, "Stream mass loading", CultureInfo.CurrentCulture);

            if (!chkStreamUpstream.Checked)
            {
                // Direct stream loading is accepted only when the user confirms it includes the
                // upstream catchment.
                throw new FOCUSException("Please confirm that the stream mass loading includes the contribution from the upstream catchment");
            }
        }
        else
        {
            // Leaving every option unchecked is rejected, so Unknown is not written through the
            // normal path.
            throw new FOCUSException("Please select an option");
        }
    }

    /// <summary>
    /// Method that configures the valid values for buffer widths in their units from the list of valid values in the code
    /// </summary>
    private void ConfigureBufferWidths()
    {
        var items = new ArrayList();
        comboIndexByWidthHT.Clear();
        for (int i = 0; i < BufferWidths.ValidBufferWidths.Length; i++)
        {
            var bw = new BufferWidth(BufferWidths.ValidBufferWidths[i].ToString(), BufferWidths.ValidBufferWidths[i]);

            items.Add(bw);

            // Hashtable.Add throws ArgumentException on a duplicate key, so ValidBufferWidths must
            // not contain the same width twice.
            comboIndexByWidthHT.Add(bw.WidthValue, i);
        }

        // Items cannot be modified once a DataSource is bound, so the list is cleared before
        // binding.
        cboBufferWidth.Items.Clear();
        cboBufferWidth.DataSource = items;
        cboBufferWidth.DisplayMember = "WidthText";
        cboBufferWidth.ValueMember = "widthValue";
    }

    /// <summary>
    /// Method that detects that the user has selecte a different buffer width than the run-off modifcation width
    /// </summary>
    /// <param name="sender">The object that calls that method, not used</param>
    /// <param name="e">The arguments, not used</param>
    private void CboBufferWidth_SelectedIndexChanged(object? sender, EventArgs e)
    {
        // The warning applies only while the buffer width option is chosen and run-off uses the
        // vegetative filter strip width.
        if (optBufferWidth.Checked && reductionMode == RunOffMode.VfsMod && cboBufferWidth.SelectedValue != null)
        {
            var selectedBufferWidth = (float)cboBufferWidth.SelectedValue;

            // GuardedNotificationMessage decides whether this identity and width may still be
            // warned about, so the same warning is not repeated endlessly.
            if (GuardedNotificationMessage.CanAskMessage(identity, selectedBufferWidth) &&
                vfsModWidth.HasValue && selectedBufferWidth != vfsModWidth)
            {
                var td = new TaskDialogPage()
                {
                    Text = $"Warning: The value for the buffer width ({selectedBufferWidth}m) does not match the run-off strip buffer width ({vfsModWidth}m).",
                    Caption = ApplicationWideConstants.ApplicationName,
                    Buttons = { TaskDialogButton.OK },
                    Icon = TaskDialogIcon.Warning,
                    SizeToContent = true
                };

                TaskDialog.ShowDialog(this, td, TaskDialogStartupLocation.CenterOwner);
            }
        }
    }
}
