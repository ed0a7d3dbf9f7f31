using static System.FormattableString;
using System;
using System.Collections.Generic;
using static SWAN.FOCUSData.Data.DataLookUp;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Mitigations.RunOff.VfsMod.Configuration;

namespace SWAN.Mitigations.RunOff.VfsMod.Data.VfsModInputFiles
{
    /// <summary>
    /// VFSmodel Input file "ikw"
    /// </summary>
    public class IKW : ITextFile
    {
        /// <summary>
        /// The strip length and slope come from the scenario, the width from the water body, all
        /// taken at construction.
        /// </summary>
        public IKW(VfsModScenarioParameters scenarioParameters, P2TEvent p2TEvent)
        {
            this.EventDate = p2TEvent.EventDate;
            // Two events can start on the same day, so the p2t row keeps the label unique.
            this.LABEL = $"VFSmod_{p2TEvent.EventDate:yyyyMMdd}_{p2TEvent.P2TRow}";
            this.VL = scenarioParameters.BufferStripLen;
            // Pond uses its own filter width; every other water body uses the default.
            this.FWIDTH = scenarioParameters.FOCUSWaterBody == WaterBody.Pond
                ? VFSMInputsConfig.FilterParameters.PondFWIDTH
                : VFSMInputsConfig.FilterParameters.DefaultFWIDTH;
            this.SOA = VFSMInputsConfig.ScenarioParameters.SOA.GetScenarioValue(scenarioParameters.FOCUSScenario);
        }

        public DateTime EventDate { get; }

        /// <summary>
        /// Names the event's zip archive.
        /// </summary>
        public string LABEL { get; }

        /// <summary>
        /// Gets the buffer strip length (m).
        /// </summary>
        public double VL { get; }

        public int FWIDTH { get; }

        public double SOA { get; }

        public double RNA => VFSMInputsConfig.FilterParameters.RNA;

        public double THETAW => VFSMInputsConfig.ModelParameters.THETAW;

        public double CR => VFSMInputsConfig.ModelParameters.CR;

        public int MAXITER => VFSMInputsConfig.ModelParameters.MAXITER;

        public int NPOL => VFSMInputsConfig.ModelParameters.NPOL;

        public int N => VFSMInputsConfig.ModelParameters.N;

        public int IELOUT => VFSMInputsConfig.SimulationFlags.IELOUT.ToLowerInvariant() == "yes" ? 1 : 0;

        public int KPG => VFSMInputsConfig.SimulationFlags.KPG;

        /// <summary>
        /// The first five lines are data: the label, the width, the node and solver settings, the
        /// number of segments (one) and that segment's length, roughness and slope.
        /// </summary>
        public IEnumerable<string> FileContents => new[]
        {
            $" {LABEL}",
            Invariant($" {FWIDTH}").PadRight(40) + " FWIDTH(m)",
            Invariant($" {VL} {N} {THETAW} {CR} {MAXITER} {NPOL} {IELOUT} {KPG}").PadRight(40) + " VL(m) N THETAW CR MAXITER NPOL IELOUT KPG",
            " 1".PadRight(40) + " NPROP",
            Invariant($" {VL} {RNA} {SOA}").PadRight(40) + " SX(m) RNA(s/m^1/3) SOA(m/m)",
            "------------------------------------------------------------------",
            " LABEL   event label, also the name of the event's zip archive",
            " FWIDTH  filter width (m), pond or default",
            " VL      buffer strip length in the flow direction (m)",
            " N       number of nodes in the domain",
            " THETAW  time-weighting parameter of the solution (0.5 = Crank-Nicholson)",
            " CR      Courant number for the calculation of the time step",
            " MAXITER maximum number of iterations",
            " NPOL    number of nodal points on each element",
            " IELOUT  flag to write the element output (0 = no, 1 = yes)",
            " KPG     flag for the Petrov-Galerkin solution (0 = regular, 1 = Petrov-Galerkin)",
            " NPROP   number of segments with different surface properties",
            " SX      distance from the upper filter edge to the end of the segment (m)",
            " RNA     Manning's n of the segment (s*m-1/3)",
            " SOA     slope of the segment (m/m, Scenario)"
        };

        public string FileExtension => ".ikw";

        public string FileNameWithoutExtension => "VFSmod";

        private static VFSMInputsConfig VFSMInputsConfig => VFSMInputsConfigManager.GetVFSMInputsConfig();
    }
}
