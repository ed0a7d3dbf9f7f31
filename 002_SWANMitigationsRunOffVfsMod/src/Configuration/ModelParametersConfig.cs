/*
 * Groups the model settings, including default and pond variants of SLENGTH and SWIDTH, as
 * settable properties; ToString prints each of the twelve on its own labelled line under a
 * heading.
 */
namespace SWAN.Mitigations.RunOff.VfsMod.Configuration;
public class ModelParametersConfig
{
    public double THETAW { get; set;  }

    public double CR { get; set;  }

    public int MAXITER { get; set;  }

    public int NPOL { get; set;  }

    public int N { get; set;  }

    /// <summary>
    /// Stays null unless set; ToString then prints nothing after its label.
    /// </summary>
    public string HydrographShape { get; set;  }

    public double SLENGTHDefault { get; set;  }

    public double SWIDTHDefault { get; set;  }

    public double SLENGTHPond { get; set;  }

    public double SWIDTHPond { get; set;  }

    public double DGLD { get; set;  }
    
    public double TailOutFactor { get; set;  }

    public override string ToString()
    {
        return
$"""
Model Parameters:
-----------------
THETAW: {THETAW}
CR: {CR}
MAXITER: {MAXITER}
NPOL: {NPOL}
N: {N}
HydrographShape: {HydrographShape}
SLENGTHDefault: {SLENGTHDefault}
SWIDTHDefault: {SWIDTHDefault}
SLENGTHPond: {SLENGTHPond}
SWIDTHPond: {SWIDTHPond}
DGLD: {DGLD}
TailOutFactor: {TailOutFactor}

""";
    }
}
