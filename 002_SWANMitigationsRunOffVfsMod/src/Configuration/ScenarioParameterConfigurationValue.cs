/*
 * Stores one numeric parameter with a separate value for each scenario R1 to R4, and returns the
 * value that matches a given Scenario.
 */
using static SWAN.FOCUSData.Data.DataLookUp;
using SWAN.Infrastructure.Errors;
namespace SWAN.Mitigations.RunOff.VfsMod.Configuration;

// As a scenario dependent parameter, they need different values for each scenario
public class ScenarioParameterConfigurationValue
{
    public double R1 { get; set;  }

    public double R2 { get; set;  }

    public double R3 { get; set;  }

    public double R4 { get; set;  }

    public double GetScenarioValue(Scenario scenario)
    {
        // Example: with R3 = 0.25, GetScenarioValue(Scenario.R3) returns 0.25; any enum member
        // other than R1 to R4 reaches default and throws FOCUSException.
        switch (scenario)
        {
            case Scenario.R1:
                return R1;
            case Scenario.R2:
                return R2;
            case Scenario.R3:
                return R3;
            case Scenario.R4:
                return R4;
            default:
                throw new FOCUSException($"FOCUSScenario '{scenario}' is not a valid scenario for VFSMOD.");
        }
    }

    public override string ToString()
    {
        return $"R1: {R1}, R2: {R2}, R3: {R3}, R4: {R4}";
    }
}
