/*
 * Shows a modal warning TaskDialog centred on its owner, with the application name as caption; the
 * shorter overload supplies a single OK button. Both overloads hold a lock on the UIHelper type
 * while the dialog is open and return the button that closed it.
 */
using System.Windows.Forms;
using SWAN.Infrastructure.Lookups;

namespace SWAN.UI.Wizard
{
    public class UIHelper
    {

        #region Constructor

        /// <summary>
        /// The private constructor leaves only the static members usable.
        /// </summary>
        private UIHelper() { }

        #endregion

        #region Public methods

        public static TaskDialogButton ShowWarningMessage(IWin32Window owner, string messageText)
        {
            lock (typeof(UIHelper))
            {
                // C# locks are re-entrant, so taking the same lock again in the called overload
                // does not deadlock on this thread.
                return ShowWarningMessage(owner, messageText, new TaskDialogButtonCollection() { TaskDialogButton.OK });
            }
        }

        public static TaskDialogButton ShowWarningMessage(IWin32Window owner, string messageText, TaskDialogButtonCollection buttons)
        {
            lock (typeof(UIHelper))
            {
                return TaskDialog.ShowDialog(owner,
                    new TaskDialogPage()
                        {
                            Text = messageText,
                            Caption = ApplicationWideConstants.ApplicationName,
                            Buttons = buttons,
                            Icon = TaskDialogIcon.Warning,
                            SizeToContent = true
                        }, TaskDialogStartupLocation.CenterOwner);
            }
        }

        #endregion

    }
}
