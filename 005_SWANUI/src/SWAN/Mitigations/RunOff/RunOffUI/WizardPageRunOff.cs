using System.Globalization;

using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Infrastructure.Lookups;
using SWAN.UI.GUITool.Controls.Wizard;

using Swan.ProcessingEngine.Parameters;
using Swan.ProcessingEngine.RunOffModification;

namespace SWAN.Mitigations.RunOff.RunOffUI;

/// <summary>
/// Run-off mitigation page: manual fractional reductions, or VFSMOD with a filter strip width.
/// </summary>
public partial class WizardPageRunOff : WizardPageControlBase
{
    /// <summary>
    /// Create a new instance of the run-off user interface page
    /// </summary>
    public WizardPageRunOff()
    {
        InitializeComponent();

        // The widths offered are the valid buffer widths, the ones ROValidator accepts for VFSMOD.
        foreach (float width in BufferWidths.ValidBufferWidths)
        {
            cboStripWidth.Items.Add(width);
        }
    }

    /// <summary>
    /// Method that updates the run-off modification of the first project from the page
    /// </summary>
    /// <param name="wizardData">Configuration of the entire modelling wizard</param>
    protected override void UIThreadUpdateDataFromControl(WizardData wizardData)
    {
        UIThreadUpdateProjectDataFromControl(wizardData, 0);
    }

    /// <summary>
    /// Method that updates the run-off modification of a project from the page
    /// </summary>
    /// <param name="wizardData">Configuration of the entire modelling wizard</param>
    /// <param name="projectDataIndex">Index of the project data in the list for which the view is called for</param>
    protected override void UIThreadUpdateProjectDataFromControl(WizardData wizardData, int projectDataIndex)
    {
        // Bad input throws FOCUSException before anything is changed, so the stored data stays
        // as it was.
        ValidateInputs(wizardData.ProjectDataList[projectDataIndex].HasMultipleMetabolites);

        ROModification runoffData = wizardData.ProjectDataList[projectDataIndex].RunoffData;
        // As on the spray drift page, the values of the mode not chosen go back to their defaults.
        runoffData.Reset();

        if (optVfsMod.Checked)
        {
            runoffData.ReductionMode = RunOffMode.VfsMod;
            runoffData.StripBufferWidth = (float)cboStripWidth.SelectedItem;
        }
        else
        {
            runoffData.ReductionMode = RunOffMode.ManualReduction;
            runoffData.RunoffVolumeFR = float.Parse(txtRunoffVolume.Text, NumberStyles.Float);
            runoffData.RunoffFluxFR = float.Parse(txtRunoffFlux.Text, NumberStyles.Float);
            runoffData.ErosionMassFR = float.Parse(txtErosionMass.Text, NumberStyles.Float);
            runoffData.ErosionFluxFR = float.Parse(txtErosionFlux.Text, NumberStyles.Float);
        }
    }

    /// <summary>
    /// Method that updates the page from the run-off modification of the first project
    /// </summary>
    /// <param name="wizardData">Configuration of the entire modelling wizard</param>
    protected override void UIThreadUpdateControlFromData(WizardData wizardData)
    {
        UIThreadUpdateControlFromProjectData(wizardData, 0);
    }

    /// <summary>
    /// Method that updates the page from the run-off modification of a project
    /// </summary>
    /// <param name="wizardData">Configuration of the entire modelling wizard</param>
    /// <param name="projectDataIndex">Index of the project data in the list for which the view is called for</param>
    protected override void UIThreadUpdateControlFromProjectData(WizardData wizardData, int projectDataIndex)
    {
        ProjectData projectData = wizardData.ProjectDataList[projectDataIndex];
        ROModification runoffData = projectData.RunoffData;

        txtRunoffVolume.Text = runoffData.RunoffVolumeFR.ToString();
        txtRunoffFlux.Text = runoffData.RunoffFluxFR.ToString();
        txtErosionMass.Text = runoffData.ErosionMassFR.ToString();
        txtErosionFlux.Text = runoffData.ErosionFluxFR.ToString();
        // The boxed float matches a listed width by value; a width not listed leaves no selection.
        cboStripWidth.SelectedItem = runoffData.StripBufferWidth;

        // VFSMOD cannot run on projects with several metabolites, so it is not offered for them.
        // A stored VFSMOD choice still shows, and ValidateInputs rejects it until it is changed.
        optVfsMod.Enabled = !projectData.HasMultipleMetabolites;
        lblVfsModUnavailable.Visible = projectData.HasMultipleMetabolites;
        optVfsMod.Checked = runoffData.ReductionMode == RunOffMode.VfsMod;
        optManualReduction.Checked = !optVfsMod.Checked;

        commonInfoGroup.Text = "Data for project: " + projectData.SourceProjectName;
        lblSubstanceText.Text = projectData.Substance;
        lblCropText.Text = projectData.Crop;
    }

    /// <summary>
    /// Only the inputs of the chosen mode can be edited
    /// </summary>
    /// <param name="sender">The object that calls that method, not used</param>
    /// <param name="e">The arguments, not used</param>
    private void OptMode_CheckedChanged(object sender, EventArgs e)
    {
        tableLayoutPanelReductions.Enabled = optManualReduction.Checked;
        tableLayoutPanelStripWidth.Enabled = optVfsMod.Checked;
    }

    /// <summary>
    /// Method that validates the input in the page fields before continuing (ie. clicking on NEXT button).
    /// The 0 to 1 range of the reductions is checked by ROValidator.
    /// </summary>
    private void ValidateInputs(bool hasMultipleMetabolites)
    {
        if (optManualReduction.Checked)
        {
            ParseHelper.TestForSingle(txtRunoffVolume.Text, "Fractional reduction in run-off volume", CultureInfo.CurrentCulture);
            ParseHelper.TestForSingle(txtRunoffFlux.Text, "Fractional reduction in run-off flux", CultureInfo.CurrentCulture);
            ParseHelper.TestForSingle(txtErosionMass.Text, "Fractional reduction in erosion mass", CultureInfo.CurrentCulture);
            ParseHelper.TestForSingle(txtErosionFlux.Text, "Fractional reduction in erosion flux", CultureInfo.CurrentCulture);
        }
        else if (optVfsMod.Checked)
        {
            if (hasMultipleMetabolites)
            {
                throw new FOCUSException("VFSMOD cannot be used on projects with multiple metabolites.");
            }

            if (cboStripWidth.SelectedItem == null)
            {
                throw new FOCUSException("A valid filter strip width must be selected.");
            }
        }
        else
        {
            throw new FOCUSException("Please select an option");
        }
    }
}
