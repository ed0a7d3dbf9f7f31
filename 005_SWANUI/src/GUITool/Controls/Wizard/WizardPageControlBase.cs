/*
 * Base class for wizard pages that copy values between their controls and a WizardData, either
 * shared data or the project at projectDataIndex. Each public method checks InvokeRequired; from
 * another thread it runs the matching protected UIThread method synchronously on the UI thread,
 * otherwise it calls it directly. Subclasses override those UIThread methods, whose defaults do
 * nothing. Exceptions from an override reach the caller with their own type.
 */
using Swan.ProcessingEngine.Parameters;
using SWAN.UI.Wizard;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace SWAN.UI.GUITool.Controls.Wizard;
public class WizardPageControlBase : UserControl, UI.Wizard.IWizardPageControl
{
    /// <summary>
    /// Typed delegates give Invoke a target for the one-argument and two-argument update methods.
    /// </summary>
    private delegate void UpdateDelegate(WizardData wizardData);

    private delegate void UpdateProjectDelegate(WizardData wizardData, int projectDataIndex);

    public void SetFontScaling()
    {
        // This fixes a UI bug for different display scales
        AutoScaleMode = AutoScaleMode.Font;
        // 6 by 13 is the base font size that Font scaling measures against.
        AutoScaleDimensions = new(6, 13);
    }

    public void UpdateDataFromControl(WizardData wizardData)
    {
        if (InvokeRequired)
        {
            // Invoke blocks, so wizardData has been written by the time this returns.
            InvokeUnwrapped(new UpdateDelegate(UIThreadUpdateDataFromControl), wizardData);
        }
        else
        {
            UIThreadUpdateDataFromControl(wizardData);
        }
    }

    public void UpdateProjectDataFromControl(WizardData wizardData, int projectDataIndex)
    {
        if (InvokeRequired)
        {
            InvokeUnwrapped(new UpdateProjectDelegate(UIThreadUpdateProjectDataFromControl), wizardData, projectDataIndex);
        }
        else
        {
            UIThreadUpdateProjectDataFromControl(wizardData, projectDataIndex);
        }
    }

    public void UpdateControlFromData(WizardData wizardData)
    {
        if (InvokeRequired)
        {
            InvokeUnwrapped(new UpdateDelegate(UIThreadUpdateControlFromData), wizardData);
        }
        else
        {
            UIThreadUpdateControlFromData(wizardData);
        }
    }

    public void UpdateControlFromProjectData(WizardData wizardData, int projectDataIndex)
    {
        if (InvokeRequired)
        {
            InvokeUnwrapped(new UpdateProjectDelegate(UIThreadUpdateControlFromProjectData), wizardData, projectDataIndex);
        }
        else
        {
            UIThreadUpdateControlFromProjectData(wizardData, projectDataIndex);
        }
    }

    /// <summary>
    /// Runs the method on the UI thread and lets its exception (a FOCUSException from the input
    /// checks) out as thrown, as .NET Framework's Invoke does; Mono's wraps it in a
    /// TargetInvocationException.
    /// </summary>
    private void InvokeUnwrapped(Delegate method, params object[] args)
    {
        try
        {
            // Arguments are passed in order and must match the delegate's parameters.
            Invoke(method, args);
        }
        catch (TargetInvocationException ex) when (ex.InnerException is not null)
        {
            // Rethrows the inner exception with its original stack trace; a
            // TargetInvocationException without an inner exception passes up unchanged.
            ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
        }
    }

    /// <summary>
    /// Empty by default; only pages that react to the degree of parallelism override it.
    /// </summary>
    public virtual void OnDegreeOfParallelismChanged(Swan.ProcessingEngine.DegreeOfParallelism degreeOfParallelism)
    {
    }

    /// <summary>
    /// Runs on every added child and assigns the same values each time, so repeating it changes
    /// nothing.
    /// </summary>
    protected override void OnControlAdded(ControlEventArgs e)
    {
        SetFontScaling();
        base.OnControlAdded(e);
    }

    /// <summary>
    /// This and the three methods below are empty defaults, reached only on the UI thread through
    /// the public methods above.
    /// </summary>
    protected virtual void UIThreadUpdateDataFromControl(WizardData wizardData)
    {
    }

    protected virtual void UIThreadUpdateProjectDataFromControl(WizardData wizardData, int projectDataIndex)
    {
    }

    protected virtual void UIThreadUpdateControlFromData(WizardData wizardData)
    {
    }

    protected virtual void UIThreadUpdateControlFromProjectData(WizardData wizardData, int projectDataIndex)
    {
    }
}
