/*
 * Holds simulation flags, IELOUT and ICO as strings and KPG as an integer, printed under a
 * heading.
 */
namespace SWAN.Mitigations.RunOff.VfsMod.Configuration;
public class SimulationFlagsConfig
{
    public string IELOUT { get; set;  }

    public int KPG { get; set;  }

    public string ICO { get; set;  }

    public override string ToString()
    {
        return
$"""
Simulation Flags:
-----------------
IELOUT: {IELOUT}
KPG: {KPG}
ICO: {ICO}

""";
    }
}
