/*
 * Adds progress reset and untyped progress updates to a wizard page.
 */
namespace SWAN.UI.Wizard;

public interface IWizardPageControlWithProgress : IWizardPageControl
{
    void ResetProgress();

    void UpdateProgress(object progress);
}
