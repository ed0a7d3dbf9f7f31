using static System.FormattableString;
using System.Collections.Generic;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Mitigations.RunOff.VfsMod.Configuration;

namespace SWAN.Mitigations.RunOff.VfsMod.Data.VfsModInputFiles
{
    /// <summary>
    /// VFSmodel Input file "isd"
    /// </summary>
    public class ISD : ITextFile
    {
        /// <summary>
        /// Number of fraction classes
        /// </summary>
        private const int NPART = 8;

        /// <summary>
        /// RHO, SILT_FRAC and CI are fixed at construction; COARSE and SG are read from the
        /// configuration on each access.
        /// </summary>
        public ISD(VfsModScenarioParameters scenarioParameters, P2TEvent p2TEvent)
        {
            RHO = VFSMInputsConfig.ScenarioParameters.RHO.GetScenarioValue(scenarioParameters.FOCUSScenario);
            SILT_FRAC = VFSMInputsConfig.ScenarioParameters.SILT_FRAC.GetScenarioValue(scenarioParameters.FOCUSScenario);
            CI = p2TEvent.SedimentConcentration;
        }

        /// <summary>
        /// Gets the coarse.
        /// </summary>
        /// <value>
        /// The coarse.
        /// </value>
        public double COARSE => VFSMInputsConfig.SedimentParameters.COARSE;

        /// <summary>
        /// Gets the bulk density of the field surface soil.
        /// </summary>
        /// <value>
        /// The rho.
        /// </value>
        public double RHO { get; }

        /// <summary>
        /// Gets the porosity.
        /// </summary>
        /// <value>
        /// The por.
        /// </value>
        public double POR => 1 - (RHO / SG);

        /// <summary>
        /// Gets the bulk specific gravity of the soil particles.
        /// </summary>
        /// <value>
        /// The sg.
        /// </value>
        public double SG => VFSMInputsConfig.SedimentParameters.SG;

        /// <summary>
        /// Gets the silt as a fraction.
        /// </summary>
        /// <value>
        /// The silt frac.
        /// </value>
        public double SILT_FRAC { get; }

        /// <summary>
        /// Gets the Concentration of sediment in the incoming flow.
        /// </summary>
        public double CI { get; }

        /// <summary>
        /// The first two lines are the data. ITILLAGE is always written as 0, which the file's own
        /// legend reads as conventional tillage. The values are repeated below beside their labels
        /// for the reader.
        /// </summary>
        public IEnumerable<string> FileContents => new[]
        {
            Invariant($" {NPART,10} {COARSE,10} {CI:0.0000E+00} {POR:0.0000E+00}"),
            Invariant($" {SILT_FRAC,10} {0,10}"),
            "------------------------------------------------------------------",
            Invariant($" {NPART,10} {COARSE,10} {CI,10:0.0000E+00} {POR,10:0.0000E+00}"),
            "      NPART,    COARSE,        CI,       POR ",
            "NPART   (integer) incoming sediment particle class according to the USDA (1975) particle classes:",
            "COARSE  % of particles from incoming sediment with diameter > 0.0037 cm std. = 0.5 '",
            "        (coarse fraction that will be routed through wedge) (unit fraction, i.e. 100% = 1.0).",
            "CI      Incoming flow sediment concentration (g/cm3)",
            "POR     Porosity of deposited sediment (unit fraction, i.e. 43.4% = 0.434)  1 - (BulkDensity/Sed.BulkDensity)",
            "        POR = 1 - ((bulk density of field topsoil) / (sediment particle density))",
            Invariant($" {POR,10:0.0000E+00} = 1 - ({RHO:0.000E+00} / {SG:0.000E+00})"),
            string.Empty,
            Invariant($" {SILT_FRAC,10} {0,10}"),
            "  SILT_FRAC   ITILLAGE",
            string.Empty,
            "SILT_FRAC    Silt in sediment as fraction",
            "ITILLAGE     Flag for tillage. 0 = conventional tillage, 1 = no tillage"
        };

        public string FileExtension => ".isd";

        public string FileNameWithoutExtension => "VFSmod";

        private static VFSMInputsConfig VFSMInputsConfig => VFSMInputsConfigManager.GetVFSMInputsConfig();
    }
}
