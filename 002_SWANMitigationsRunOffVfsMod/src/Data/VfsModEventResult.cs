/*
 * Plain mutable record of one event's VFSmod outcome, pairing the event date with sediment, runoff
 * and pesticide reductions, inflows, residual mass and phase distribution.
 */
using System;

namespace SWAN.Mitigations.RunOff.VfsMod.Data
{
    public class VfsModEventResult
    {
        public DateTime EventDate { get; set; }

        public double SedimentReduction { get; set; }

        public double RunoffInflowReduction { get; set; }

        public double PesticideReduction { get; set; }

        public double ResidualMass { get; set; }

        public double RunoffInflow { get; set; }
            
        public double SedimentInflow { get; set; }

        public double PhaseDistribution { get; set; }
    }
}
