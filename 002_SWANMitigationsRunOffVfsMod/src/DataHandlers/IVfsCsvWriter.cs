/*
 * Declares writing events and their matching results to one CSV file.
 */
using SWAN.Mitigations.RunOff.VfsMod.Data;
using System.Collections.Generic;
namespace SWAN.Mitigations.RunOff.VfsMod.DataHandlers;

internal interface IVfsCsvWriter
{
    void WriteCsv(IEnumerable<P2TEvent> events, IEnumerable<VfsModEventResult> eventResults, string csvPath);
}
