/*
 * Declares loading P2TEvent records from p2t and zts paths for a scenario, and CompoundProperties
 * from an inp path.
 */
using static SWAN.FOCUSData.Data.DataLookUp;
using SWAN.Mitigations.RunOff.VfsMod.Data;
using System.Collections.Generic;
namespace SWAN.Mitigations.RunOff.VfsMod.DataHandlers;

internal interface IPrzmDataLoader
{
    IEnumerable<P2TEvent> LoadP2TEvents(string p2tPath, string ztsPath, Scenario scenario);

    CompoundProperties LoadCompoundProperties(string inpPath, bool isMetabolite);
}
