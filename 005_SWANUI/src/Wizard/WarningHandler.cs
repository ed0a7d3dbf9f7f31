using System.Windows.Forms;

using SWAN.Infrastructure.Errors;

namespace SWAN.UI.Wizard
{
    /// <summary>
    /// Turns a StepFourWarning into a modal task dialog on the owner form and maps the chosen
    /// button to Continue or Cancel.
    /// </summary>
    public class WarningHandler : IStepFourWarningHandler
    {
        private readonly Form owner;

        public WarningHandler(Form owner)
        {
            this.owner = owner;
        }

        public WarningResult PresentWarning(StepFourWarning warning, bool allowCancel)
        {
            string message = "Warning: " + warning.Message;
            if (allowCancel)
            {
                message += Environment.NewLine + Environment.NewLine + "Continue anyway?";
            }

            TaskDialogButtonCollection buttons;
            if (!allowCancel)
            {
                buttons = new TaskDialogButtonCollection { TaskDialogButton.OK };
            }
            else
            {
                buttons = new TaskDialogButtonCollection { TaskDialogButton.Yes, TaskDialogButton.No };
            }

            // Dialogs must be shown on the owner's UI thread, so calls from a worker thread are
            // marshalled through Invoke. A null owner counts as no marshalling.
            if (owner?.InvokeRequired ?? false)
            {
                return (WarningResult)owner.Invoke(new Func<string, TaskDialogButtonCollection, WarningResult>(PresentWarning), message, buttons);
            }
            else
            {
                return PresentWarning(message, buttons);
            }
        }

        private WarningResult PresentWarning(string message, TaskDialogButtonCollection buttons)
        {
            TaskDialogButton response = UIHelper.ShowWarningMessage(owner, message, buttons);
            // OK is the only button when cancel is not allowed, so that path always continues;
            // closing the dialog any other way yields Cancel.
            return (response == TaskDialogButton.Yes || response == TaskDialogButton.OK) ? WarningResult.Continue : WarningResult.Cancel;
        }
    }
}
