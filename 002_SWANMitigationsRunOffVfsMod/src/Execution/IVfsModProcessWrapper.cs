/*
 * Declares one call that runs VfsMod in a given working directory.
 */
namespace SWAN.Mitigations.RunOff.VfsMod.Execution;
internal interface IVfsModProcessWrapper
{
    void RunVfsMod(string workingDirectory);
}
