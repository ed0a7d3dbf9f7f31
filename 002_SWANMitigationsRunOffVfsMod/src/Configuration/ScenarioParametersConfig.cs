/*
 * Collects the scenario-dependent parameters, each a ScenarioParameterConfigurationValue that
 * resolves its own value per scenario; ToString prints each one in that type's single-line R1 to
 * R4 form under a heading.
 */
namespace SWAN.Mitigations.RunOff.VfsMod.Configuration;
public class ScenarioParametersConfig
{
    /// <summary>
    /// Stays null when the XML element is missing, which ToString shows as an empty value.
    /// </summary>
    public ScenarioParameterConfigurationValue SOA { get; set;  }

    public ScenarioParameterConfigurationValue VKS { get; set;  }

    public ScenarioParameterConfigurationValue SAV { get; set;  }

    public ScenarioParameterConfigurationValue ThetaS { get; set;  }

    public ScenarioParameterConfigurationValue OCP { get; set;  }

    public ScenarioParameterConfigurationValue CCP { get; set;  }

    public ScenarioParameterConfigurationValue SILT_FRAC { get; set;  }

    public ScenarioParameterConfigurationValue RHO { get; set;  }

    public ScenarioParameterConfigurationValue FC { get; set;  }

    public override string ToString()
    {
        return
$"""
Scenario Dependent Parameters:
------------------------------
SOA: {SOA}
VKS: {VKS}
SAV: {SAV}
ThetaS: {ThetaS}
OCP: {OCP}
CCP: {CCP}
SILT_FRAC: {SILT_FRAC}
RHO: {RHO}
FC: {FC}

""";
    }
}
