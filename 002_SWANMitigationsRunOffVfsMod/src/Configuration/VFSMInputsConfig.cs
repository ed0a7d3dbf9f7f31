/*
 * Root object that XmlSerializer builds from the configuration file, with one child element per
 * section; ToString stacks each section's own text under a boxed title.
 */
using System.Xml.Serialization;
namespace SWAN.Mitigations.RunOff.VfsMod.Configuration;
public class VFSMInputsConfig
{
    /// <summary>
    /// Element names must match the file exactly; a renamed element leaves its section null instead
    /// of failing.
    /// </summary>
    [XmlElement("ModelParameters")]
    public ModelParametersConfig ModelParameters { get; set; }

    [XmlElement("FilterParameters")]
    public FilterParametersConfig FilterParameters { get; set; }

    [XmlElement("SedimentParameters")]
    public SedimentParametersConfig SedimentParameters { get; set; }

    [XmlElement("SimulationFlags")]
    public SimulationFlagsConfig SimulationFlags { get; set; }

    [XmlElement("ScenarioParameters")]
    public ScenarioParametersConfig ScenarioParameters { get; set; }

    public override string ToString()
    {
        return
$"""
/-----------------------------\
| VFSMOD Inputs configuration |
\-----------------------------/

{ModelParameters}
{FilterParameters}
{SedimentParameters}
{SimulationFlags}
{ScenarioParameters}

""";
    }
}
