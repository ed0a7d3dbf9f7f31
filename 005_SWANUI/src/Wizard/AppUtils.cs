using System.Reflection;

namespace SWAN.UI.Wizard;

/// <summary>
/// Facts about how the code is being run.
/// </summary>
public static class AppUtils
{
    /// <summary>
    /// True unless the window program itself was started: the console program and test runners
    /// start from another entry assembly (or, for some test hosts, none), and must not stop to ask
    /// the user.
    /// </summary>
    public static bool IsRunningCLIOrTest() => Assembly.GetEntryAssembly() != typeof(AppUtils).Assembly;
}
