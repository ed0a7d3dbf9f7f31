// Stands in for members of the .NET (Core) libraries that net48 and Mono lack, as C# 14 extension
// members so the callers stay as written: HighDpiMode with Application.SetHighDpiMode,
// ArgumentNullException.ThrowIfNull and FolderBrowserDialog.InitialDirectory.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace System.Windows.Forms;

internal enum HighDpiMode
{
    DpiUnaware,
    SystemAware,
    PerMonitor,
    PerMonitorV2,
    DpiUnawareGdiScaled,
}

internal static class WinFormsCompat
{
    extension(Application)
    {
        /// <summary>
        /// Sets the process's DPI awareness on Windows (user32's DPI awareness contexts -1 to -5
        /// follow the order of HighDpiMode); elsewhere there is none to set and false is returned.
        /// </summary>
        public static bool SetHighDpiMode(HighDpiMode highDpiMode) =>
            Environment.OSVersion.Platform == PlatformID.Win32NT &&
            SetProcessDpiAwarenessContext(new IntPtr(-1 - (int)highDpiMode));
    }

    extension(ArgumentNullException)
    {
        public static void ThrowIfNull(object? argument, [CallerArgumentExpression(nameof(argument))] string? paramName = null)
        {
            if (argument is null)
            {
                throw new ArgumentNullException(paramName);
            }
        }
    }

    extension(FolderBrowserDialog dialog)
    {
        /// <summary>
        /// net48's dialog opens at its SelectedPath, so the initial folder is kept there.
        /// </summary>
        public string InitialDirectory
        {
            get => dialog.SelectedPath;
            set => dialog.SelectedPath = value;
        }
    }

    [DllImport("user32.dll")]
    private static extern bool SetProcessDpiAwarenessContext(IntPtr dpiAwarenessContext);
}
