/*
 * Holds the filter settings as plain settable values; ToString prints each under a heading, ending
 * with a blank line.
 */
namespace SWAN.Mitigations.RunOff.VfsMod.Configuration;
public class FilterParametersConfig
{
    public int DefaultFWIDTH { get; set;  }

    public int PondFWIDTH { get; set;  }

    public double RNA { get; set;  }

    public double SM { get; set;  }

    public double SCHK { get; set;  }

    public double SS { get; set;  }

    public double VN { get; set;  }

    public double H { get; set;  }

    public double VN2 { get; set;  }

    public double DGML { get; set;  }

    public override string ToString()
    {
        // The doubles are formatted with the current culture, because the interpolation is given
        // no explicit culture.
        return 
$"""
Filter Parameters:
------------------
DefaultFWIDTH: {DefaultFWIDTH}
PondFWIDTH: {PondFWIDTH}
RNA: {RNA}
SM: {SM}
SCHK: {SCHK}
SS: {SS}
VN: {VN}
H: {H}
VN2: {VN2}
DGML: {DGML}

""";
    }
}
