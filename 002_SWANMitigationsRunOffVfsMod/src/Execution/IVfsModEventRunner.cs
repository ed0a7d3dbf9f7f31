/*
 * Declares processing a single P2TEvent with an input file set and a working directory.
 */
using SWAN.Mitigations.RunOff.VfsMod.Data;

namespace SWAN.Mitigations.RunOff.VfsMod.Execution;
internal interface IVfsModEventRunner
{
    VfsModEventResult ProcessEvent(P2TEvent p2tEvent, Data.VfsModInputFiles.VFSmodInputFileSet inputFileSet, string workingDirectory);
}
