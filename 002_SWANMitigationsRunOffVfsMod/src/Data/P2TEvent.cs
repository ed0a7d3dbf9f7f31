/*
 * Describes one rainfall-runoff event and derives from it the rates, times and concentrations used
 * by the IRN, IRO, ISD and ISO input files; the scenario passed to the constructor is used only
 * for the soil-moisture lookup.
 */
using System;
using static SWAN.FOCUSData.Data.DataLookUp;
using SWAN.Mitigations.RunOff.VfsMod.Configuration;
using SWAN.Mitigations.RunOff.VfsMod.Data.ReferenceData;

namespace SWAN.Mitigations.RunOff.VfsMod.Data
{
    public class P2TEvent
    {
        private readonly Scenario focusScenario;
        private const double FieldArea = 1;
        private const double TrianglePeakTimingFactor = 2.67;
    
        public P2TEvent(Scenario focusScenario)
        {
            this.focusScenario = focusScenario;
        }

        public DateTime EventDate { get; init; }

        public int EventDurationInHours { get; init; }

        public double EventDurationInSeconds => EventDurationInHours * 3600.0;

        /// <summary>
        /// A 6 h event lasts 21600 s, so the peak sits at 21600 / 2.67, rounded to 8090 s.
        /// </summary>
        public double TrianglePeakTime => Math.Round(EventDurationInSeconds / TrianglePeakTimingFactor, 0);

        public int NumberOfDaysToNextEvent { get; set; }

        public int P2TRow { get; init; }

        /// <summary>
        /// Millimetres become metres, then per second: 20 mm over 2 h gives 0.02 / 7200, about
        /// 2.78E-06 m/s.
        /// </summary>
        public double RainfallRate => Precipitation / 1000 / (EventDurationInHours * 3600);

        public double PeakRunoffRateRectangle => RunOffVolume * FieldArea / 360;

        public double PeakRunoffRateTri => 2 * PeakRunoffRateRectangle;

        public double SedimentConcentration =>
            VFSMInputsConfigManager.GetVFSMInputsConfig().SedimentParameters.AreaCorrFac * ErosionMass /
            (RunOffVolume * FieldArea * 10000);

        /// <summary>
        /// Looks up the initial soil moisture for the day before the event, not the event day
        /// itself.
        /// </summary>
        public double ThetaI => DataTables.GetThetaI(EventDate - new TimeSpan(1, 0, 0, 0), this.focusScenario);

        public double RunOffVolume { get; init; }

        public double RunOffFlux { get; init; }

        public double ErosionMass { get; init; }

        public double ErosionFlux { get; init; }

        public double Precipitation { get; init; }
    }
}
