/*
 * Builds the VFSmod soil file (.iso) for one event. Saturated conductivity, wet-front suction and
 * saturated water content come from per-scenario configuration, initial water content comes from
 * the event, and surface storage and the ponding-check position come from filter configuration.
 */
using static System.FormattableString;
using System.Collections.Generic;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Mitigations.RunOff.VfsMod.Configuration;

namespace SWAN.Mitigations.RunOff.VfsMod.Data.VfsModInputFiles
{
    /// <summary>
    /// VFSmodel Input file "iso".
    /// </summary>
    public class ISO : ITextFile
    {
        public ISO(VfsModScenarioParameters scenarioParameters, P2TEvent p2TEvent)
        {
            SAV = VFSMInputsConfig.ScenarioParameters.SAV.GetScenarioValue(scenarioParameters.FOCUSScenario);
            VKS = VFSMInputsConfig.ScenarioParameters.VKS.GetScenarioValue(scenarioParameters.FOCUSScenario);
            ThetaS = VFSMInputsConfig.ScenarioParameters.ThetaS.GetScenarioValue(scenarioParameters.FOCUSScenario);
            // ThetaI varies per event, since P2TEvent looks it up for the day before the event
            // date; the three values above depend only on the FOCUS scenario.
            ThetaI = p2TEvent.ThetaI;
        }

        public double SAV { get; }

        public double VKS { get; }

        public double ThetaS { get; }

        public double ThetaI { get; }

        /// <summary>
        /// SM and SCHK are read from configuration at each access, not stored.
        /// </summary>
        public double SM => VFSMInputsConfig.FilterParameters.SM;

        public double SCHK => VFSMInputsConfig.FilterParameters.SCHK;

        /// <summary>
        /// The single data row right-aligns the six values in widths 8, 8, 8, 7, 5 and 4 so they
        /// sit under the header labels; the next row marks which values came from scenario tables.
        /// </summary>
        public IEnumerable<string> FileContents => new[]
        {
            Invariant($" {VKS,8} {SAV,8} {ThetaS,8} {ThetaI,7} {SM,5} {SCHK,4}"),
            "------------------------------------------------------------------",
            " VKS(m/s)   Sav(m)  Theta-s Theta-i SM(m) SCHK",
            Invariant($" Scenario Scenario Scenario  Matrix {SM,5} {SCHK,4}"),
            string.Empty,
            " VKS      saturated hydraulic conductivity (m/s, Scenario)",
            " SAV     (Green - Ampt) 's average suction at wet front (m, Scenario)",
            " Theta-s saturated soil-water content,  (m3/m3, Scenario)",
            " Theta-i initial soil-water content (m3/m3, from datamatrix)",
            " SM      maximum surface storage (m, std. 0m)",
            " SCHK    relative distance from de upper filter edge where",
            "         the check for ponding conditions is made ",
            "         (i.e. 1= end filter, 0.5= mid point, 0= beginning)",
            "         std. = 0.5 (mid point)"
        };

        public string FileExtension => ".iso";

        public string FileNameWithoutExtension => "VFSmod";

        private static VFSMInputsConfig VFSMInputsConfig => VFSMInputsConfigManager.GetVFSMInputsConfig();
    }
}
