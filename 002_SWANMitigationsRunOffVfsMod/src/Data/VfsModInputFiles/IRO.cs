/*
 * Builds the VFSmod incoming-runoff file (.iro) for one event: source-area width and length chosen
 * by water body, then a field inflow hydrograph that is either rectangular or triangular depending
 * on the configured HydrographShape. The constructor copies timing and peak rates from the
 * P2TEvent, while NBCROFF and BCROPEAK are read from configuration on every access, and both
 * branches of FileContents key off NBCROFF. Data rows come first, then a dashed separator and
 * explanatory lines that repeat the computed values.
 */
using static System.FormattableString;
using System.Collections.Generic;
using static SWAN.FOCUSData.Data.DataLookUp;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Mitigations.RunOff.VfsMod.Configuration;

namespace SWAN.Mitigations.RunOff.VfsMod.Data.VfsModInputFiles
{
    /// <summary>
    /// VFSmodel Input file "iro"
    /// </summary>
    public class IRO : ITextFile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IRO"/> class.
        /// </summary>
        /// <param name="scenarioParameters">The scenario parameters.</param>
        /// <param name="p2TEvent">The p2t event</param>

        public IRO(VfsModScenarioParameters scenarioParameters, P2TEvent p2TEvent)
        {
            this.EventDurationInHours = p2TEvent.EventDurationInHours;
            this.EventEndTime = p2TEvent.EventDurationInSeconds;
            this.TrianglePeakTime = p2TEvent.TrianglePeakTime;
            this.PeakRunoffRateRectangle = p2TEvent.PeakRunoffRateRectangle;
            // Both peaks are kept so BCROPEAK can pick either; a triangle over the same duration
            // with twice the height holds the same volume as the rectangle.
            this.PeakRunoffRateTriangle = p2TEvent.PeakRunoffRateTri;

            // Pond scenarios use the pond source-area length and width from configuration; every
            // other water body uses the default pair.
            this.SLENGTH = scenarioParameters.FOCUSWaterBody == WaterBody.Pond
                    ? VFSMInputsConfig.ModelParameters.SLENGTHPond
                    : VFSMInputsConfig.ModelParameters.SLENGTHDefault;
            this.SWIDTH = scenarioParameters.FOCUSWaterBody == WaterBody.Pond
                ? VFSMInputsConfig.ModelParameters.SWIDTHPond
                : VFSMInputsConfig.ModelParameters.SWIDTHDefault;
        }

        /// <summary>
        /// Gets the duration of the event in hours.
        /// </summary>
        public int EventDurationInHours { get; }

        public double EventEndTime { get; }

        public double TrianglePeakTime { get; }

        public double PeakRunoffRateRectangle { get; }

        public double PeakRunoffRateTriangle { get; }

        public double SWIDTH { get; }

        public double SLENGTH { get; }

        /// <summary>
        /// Any shape other than "rectangle", compared case-insensitively, is written as a
        /// three-point triangle.
        /// </summary>
        public int NBCROFF => VFSMInputsConfig.ModelParameters.HydrographShape.ToLowerInvariant() != "rectangle" ? 3 : 2;

        public double BCROPEAK => VFSMInputsConfig.ModelParameters.HydrographShape.ToLowerInvariant() != "rectangle"
                ? this.PeakRunoffRateTriangle
                : this.PeakRunoffRateRectangle;

        public IEnumerable<string> FileContents
        {
            get{
                // The first row right-aligns SWIDTH in six characters, pads to 40 columns, then
                // appends the label and the shape name; for example, a width of 100 and a length
                // of 20 give "    100 20" before padding.
                var contents = new List<string> { Invariant($" {SWIDTH,6} {SLENGTH}").PadRight(40) +
                                                  "SWIDTH(m), SLENGTH(m)".PadRight(40) + $"{VFSMInputsConfig.ModelParameters.HydrographShape} shape used" };
                if (NBCROFF == 2)
                {
                    // Rectangle: flow holds at BCROPEAK from time 0 to the event end, giving the
                    // rows (0, peak) and (end, peak).
                    contents.AddRange(new[]
                    {
                        Invariant($" {NBCROFF,6} {BCROPEAK:0.0000E+00}").PadRight(40) + "NBCROFF, BCROPEAK(m3/s)",
                        Invariant($"      0 {BCROPEAK:0.0000E+00}"),
                        Invariant($" {this.EventEndTime,6} {BCROPEAK:0.0000E+00}").PadRight(40) + Invariant($"({EventDurationInHours}h * 60(->min) * 60(->sec))").PadRight(40) + "End runoff time"
                    });
                }
                else
                {
                    // Triangle: flow rises from 0 at time 0 to BCROPEAK at TrianglePeakTime, then
                    // falls to 0 at the event end; for example, a 6 h event peaks at 8090 s and
                    // ends at 21600 s.
                    contents.AddRange(new[]
                    {
                        Invariant($" {NBCROFF,6} {BCROPEAK:0.0000E+00}").PadRight(40) + "NBCROFF, BCROPEAK(m3/s)".PadRight(40) + "Triangle shape = rectangle BCROPEAK(m³/s) * 2",
                        "      0 0".PadRight(80) + "Beginning of triangular runoff",
                        Invariant($" {TrianglePeakTime,6} {BCROPEAK:0.0000E+00}").PadRight(40) + Invariant($"({EventDurationInHours}h * 60(->min) * 60(->sec) / 2.67)").PadRight(40) + "Triangle max",
                        Invariant($" {EventEndTime,6} 0").PadRight(40) + Invariant($"({EventDurationInHours}h * 60(->min) * 60(->sec))").PadRight(40) + "End runoff time"
                    });
                }

                // Separator and variable glossary, common to both shapes.
                contents.AddRange(new[]
                {
                    "------------------------------------------------------------------",
        
                    " SWIDTH      Source area width (m)",
                    " SLENGTH     Source area flow path length (m)",

                    " NBCROFF     (integer) number of time steps of the incoming field hydrograph Default",
                    "                            2 = rectangle; 3 = triangle",

                    " BCROPEAK    peak flow of the incoming field hydrograph (m3/s)",
                    " BCROFF(I,J) incoming field hydrograph: flow rate, time (s) vs. qin(m3/s)."
                });
                // Repeats the derivation of the peak rate for whichever shape was written above,
                // printing the value in the same scientific format as the data rows.
                if(this.NBCROFF == 2)
                    contents.AddRange(new[]
                    {
                        " BCROPEAK (m3/s) = Rectangular Peak Runoff rate (m3/s) = [RunoffVolume (mm/h) * (1 m/1000mm) * (1h/3600 sec)] * [A(ha) * (10000 m2/ha)]  / event duration(h)",
                        " BCROPEAK (m3/s) = RunoffVolume(mm/h) * A(ha) / 360  / event duration(h)",
                        Invariant($"                 = {PeakRunoffRateRectangle:0.0000E+00} m3/s")
                    });
                else
                    contents.AddRange(new[]
                    {
                        " BCROPEAK (m3/s) = Triangular peak runoff rate (m3/s) = 2 * [RunoffVolume (mm/h) * (1 m/1000mm) * (1h/3600 sec)] * [A(ha) * (10000 m2/ha)]  / event duration(h)",
                        " BCROPEAK (m3/s) = RunoffVolume(mm/h) * A(ha) / 360  / event duration(h) * 2",
                        Invariant($"                 = {PeakRunoffRateTriangle:0.0000E+00} m3/s"),
                        " BCPEAKTIME      = Triangular peak runoff time (s) = DR2/2.67 (see below)\u00A0",
                        Invariant($"                 = {TrianglePeakTime} s")
                    });
                // The closing lines show how the end time follows from the duration in hours.
                contents.AddRange(new[]
                {

                    string.Empty,
                    " DR2 \u00A0 \u00A0 \u00A0 \u00A0 End time (s) = Duration (h) * 3600 s/h",
                    Invariant($"                          = {EventDurationInHours} * 3600 s/h"),
                    Invariant($"                          = {EventEndTime} s")
                });

                // A new list is built on each read of FileContents.
                return contents;
            }
        }

        public string FileExtension => ".iro";

        public string FileNameWithoutExtension => "VFSmod";

        /// <summary>
        /// Every configuration-backed value goes through this getter, so each access calls
        /// VFSMInputsConfigManager again.
        /// </summary>
        private static VFSMInputsConfig VFSMInputsConfig => VFSMInputsConfigManager.GetVFSMInputsConfig();
    }
}
