/*
 * Collects the eight input files VFSMOD needs for one event. All of them are built in the
 * constructor from the same event, scenario and compound data. AllFiles returns them in a fixed
 * order so a caller can write them all out.
 */
using SWAN.Infrastructure.IOHelpers;

namespace SWAN.Mitigations.RunOff.VfsMod.Data.VfsModInputFiles;

public class VFSmodInputFileSet
{
    public const string VfsModFileName = "VFSmod";

    public VFSmodInputFileSet(P2TEvent p2tEvent, VfsModScenarioParameters scenarioParameters, CompoundProperties compoundProperties)
    {
        IKW = new IKW(scenarioParameters, p2tEvent);
        ISO = new ISO(scenarioParameters, p2tEvent);
        IGR= new IGR();
        ISD = new ISD(scenarioParameters, p2tEvent);
        IRN = new IRN(p2tEvent);
        IRO = new IRO(scenarioParameters, p2tEvent);
        // Only the water-quality file uses the compound properties. IGR and the project file take
        // no inputs at all.
        IWQ = new IWQ(scenarioParameters, compoundProperties, p2tEvent);
        PRJ = new VfsModPrjFile();
    }

    public IKW IKW { get; }
    public ISO ISO { get; }
    public IGR IGR { get; }
    public ISD ISD { get; }
    public IRN IRN { get; }
    public IRO IRO { get; }
    public IWQ IWQ { get; }
    public VfsModPrjFile PRJ { get; }

    public IEnumerable<ITextFile> AllFiles => [IKW, ISO, IGR, ISD, IRN, IRO, IWQ, PRJ];
}
