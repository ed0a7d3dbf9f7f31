/*
 * Holds the sediment settings COARSE, SG and AreaCorrFac, printed by ToString under a heading with
 * a trailing blank line.
 */
namespace SWAN.Mitigations.RunOff.VfsMod.Configuration;
public class SedimentParametersConfig
{
    public double COARSE { get; set;  }

    public double SG { get; set;  }

    public double AreaCorrFac { get; set; }

    public override string ToString()
    {
        return
$"""
Sediment Parameters:
--------------------
COARSE: {COARSE}
SG: {SG}
AreaCorrFac: {AreaCorrFac}

""";
    }
}
