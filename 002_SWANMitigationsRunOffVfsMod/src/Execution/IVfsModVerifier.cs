using SWAN.Infrastructure;
namespace SWAN.Mitigations.RunOff.VfsMod.Execution;

/// <summary>
/// Checks that the external model command can be run before any work is started.
/// </summary>
public interface IVfsModVerifier
{
    /// <param name="vfsmCmdPath">file path to the vfsm command prompt file, including file extension</param>
    /// <returns>returns whether or not the executable works</returns>
    bool VerifyValidVfsMod(string vfsmCmdPath, ILogger log = null);
}
