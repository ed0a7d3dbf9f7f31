// Stands in for the TaskDialog family of the .NET (Core) Windows Forms, which net48 and Mono's
// Windows Forms lack: ShowDialog shows the page's caption, icon and text in a small modal form with
// one button per page button and returns the button the user pressed (Cancel when the form is
// closed without one).
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms;

public enum TaskDialogStartupLocation
{
    CenterScreen,
    CenterOwner,
}

public sealed class TaskDialogIcon
{
    private TaskDialogIcon(Icon icon) => Icon = icon;

    public static TaskDialogIcon Warning { get; } = new(SystemIcons.Warning);

    public static TaskDialogIcon Error { get; } = new(SystemIcons.Error);

    internal Icon Icon { get; }
}

public sealed class TaskDialogButton
{
    private TaskDialogButton(string text) => Text = text;

    /// <summary>
    /// These captions are fixed English text, whereas the .NET dialog shows its standard buttons
    /// with the captions Windows supplies.
    /// </summary>
    public static TaskDialogButton OK { get; } = new("OK");

    public static TaskDialogButton Cancel { get; } = new("Cancel");

    public static TaskDialogButton Yes { get; } = new("Yes");

    public static TaskDialogButton No { get; } = new("No");

    public string Text { get; }
}

public class TaskDialogButtonCollection : Collection<TaskDialogButton>
{
}

public class TaskDialogPage
{
    public string Text { get; set; } = string.Empty;

    public string Caption { get; set; } = string.Empty;

    public TaskDialogButtonCollection Buttons { get; set; } = new();

    public TaskDialogButton? DefaultButton { get; set; }

    public TaskDialogIcon? Icon { get; set; }

    public bool SizeToContent { get; set; }
}

public static class TaskDialog
{
    private const int Gap = 12;
    private const int MaxTextWidth = 480;

    /// <summary>
    /// Control.FromHandle gives a handle only its WinForms control, so the owner of a window not
    /// made by WinForms is dropped here and the form centres on the screen. The .NET dialog accepts
    /// any window handle as its owner.
    /// </summary>
    public static TaskDialogButton ShowDialog(IntPtr hwndOwner, TaskDialogPage page, TaskDialogStartupLocation startupLocation = TaskDialogStartupLocation.CenterOwner) =>
        ShowDialog(Control.FromHandle(hwndOwner), page, startupLocation);

    public static TaskDialogButton ShowDialog(IWin32Window? owner, TaskDialogPage page, TaskDialogStartupLocation startupLocation = TaskDialogStartupLocation.CenterOwner)
    {
        TaskDialogButton result = TaskDialogButton.Cancel;
        Form? ownerForm = (owner as Control)?.FindForm();
        using var form = new Form
        {
            Text = page.Caption,
            FormBorderStyle = FormBorderStyle.FixedDialog,
            MinimizeBox = false,
            MaximizeBox = false,
            ShowInTaskbar = ownerForm is null,
            StartPosition = ownerForm is not null && startupLocation == TaskDialogStartupLocation.CenterOwner
                ? FormStartPosition.CenterParent
                : FormStartPosition.CenterScreen,
        };

        // The text starts right of the icon; without SizeToContent it takes the full width.
        int textLeft = page.Icon is null ? Gap : 2 * Gap + 32;
        if (page.Icon is not null)
        {
            form.Controls.Add(new PictureBox { Image = page.Icon.Icon.ToBitmap(), Location = new Point(Gap, Gap), Size = new Size(32, 32) });
        }

        Size textSize = TextRenderer.MeasureText(page.Text, form.Font, new Size(MaxTextWidth, int.MaxValue), TextFormatFlags.WordBreak);
        if (!page.SizeToContent)
        {
            textSize.Width = MaxTextWidth;
        }

        form.Controls.Add(new Label { Text = page.Text, Location = new Point(textLeft, Gap), Size = textSize });

        // A page without buttons gets OK, as the .NET dialog does.
        IList<TaskDialogButton> buttons = page.Buttons.Count > 0 ? page.Buttons : [TaskDialogButton.OK];
        int buttonsTop = Math.Max(textSize.Height, page.Icon is null ? 0 : 32) + 2 * Gap;
        int width = Math.Max(textLeft + textSize.Width, buttons.Count * (75 + Gap)) + Gap;
        int left = width - buttons.Count * (75 + Gap);
        foreach (TaskDialogButton taskDialogButton in buttons)
        {
            var button = new Button { Text = taskDialogButton.Text, Location = new Point(left, buttonsTop), Size = new Size(75, 26) };
            button.Click += (_, _) =>
            {
                result = taskDialogButton;
                form.Close();
            };
            form.Controls.Add(button);
            if (taskDialogButton == (page.DefaultButton ?? buttons[0]))
            {
                form.AcceptButton = button;
                form.ActiveControl = button;
            }

            left += 75 + Gap;
        }

        form.ClientSize = new Size(width, buttonsTop + 26 + Gap);
        form.ShowDialog(ownerForm);
        return result;
    }
}
