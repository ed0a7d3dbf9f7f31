/*
 * Compound sorption and degradation values; DT50 is ln2 / RateConstant to three decimals, or 0
 * when Kd is 0.
 */
using System;

namespace SWAN.Mitigations.RunOff.VfsMod.Data
{
    public class CompoundProperties
    {
        public double Kd { get; init; }

        public double RateConstant { get; init; }

        public double DT50 => Kd != 0 ? Math.Round(Math.Log(2) / RateConstant, 3) : 0;
    }
}
