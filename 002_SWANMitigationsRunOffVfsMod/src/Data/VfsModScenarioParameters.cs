/*
 * Per-run scenario settings; IRO uses the water body to choose pond or default source dimensions,
 * and ISO uses the FOCUS scenario for its lookups.
 */
using static SWAN.FOCUSData.Data.DataLookUp;

namespace SWAN.Mitigations.RunOff.VfsMod.Data
{
    public class VfsModScenarioParameters
    {
        public double BufferStripLen { get; set; }

        public bool IsMetabolite { get; set; }
            
        public Scenario FOCUSScenario { get; set; }
            
        public WaterBody FOCUSWaterBody { get; set; }
    }
}
