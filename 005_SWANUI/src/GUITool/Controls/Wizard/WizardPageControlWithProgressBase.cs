/*
 * Adds progress reset and update to wizard pages. Unlike the base's data methods, these use
 * BeginInvoke, so a worker thread posts the call and carries on without waiting. Exceptions from
 * an override then do not reach that caller.
 */
namespace SWAN.UI.GUITool.Controls.Wizard;
public class WizardPageControlWithProgressBase : WizardPageControlBase, UI.Wizard.IWizardPageControlWithProgress
{
    private delegate void ResetProgressDelegate();

    private delegate void UpdateProgressDelegate(object progress);

    public void ResetProgress()
    {
        if (InvokeRequired)
        {
            BeginInvoke(new ResetProgressDelegate(UIThreadResetProgress));
        }
        else
        {
            UIThreadResetProgress();
        }
    }

    public void UpdateProgress(object progress)
    {
        if (InvokeRequired)
        {
            // The progress object is passed on as is; overrides cast it to the type they expect.
            BeginInvoke(new UpdateProgressDelegate(UIThreadUpdateProgress), progress);
        }
        else
        {
            UIThreadUpdateProgress(progress);
        }
    }

    protected virtual void UIThreadResetProgress()
    {
    }

    protected virtual void UIThreadUpdateProgress(object progress)
    {
    }
}
