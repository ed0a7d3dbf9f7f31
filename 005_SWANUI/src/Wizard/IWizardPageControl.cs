/*
 * Contract for pages that copy values between their controls and a WizardData, either shared data
 * or one project by index.
 */
using Swan.ProcessingEngine.Parameters;

namespace SWAN.UI.Wizard;

public interface IWizardPageControl
{
    void UpdateDataFromControl(WizardData wizardData);

    void UpdateProjectDataFromControl(WizardData wizardData, int projectDataIndex);

    void UpdateControlFromData(WizardData wizardData);

    void UpdateControlFromProjectData(WizardData wizardData, int projectDataIndex);
}
