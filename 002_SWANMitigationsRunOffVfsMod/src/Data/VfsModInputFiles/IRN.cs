/*
 * Builds the VFSmod rainfall input (.irn) for one event: a constant rate RPEAK from time 0 until
 * the event end, then zero rain until a tail-out time that extends the simulation past the rain.
 * Values are copied from the P2TEvent once in the constructor, while the tail-out factor printed
 * in the text is read from VFSMInputsConfig on each use.
 */
using System.Globalization;
using static System.FormattableString;
using System.Collections.Generic;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Mitigations.RunOff.VfsMod.Configuration;

namespace SWAN.Mitigations.RunOff.VfsMod.Data.VfsModInputFiles
{
    /// <summary>
    /// VFSmodel Input file "irn"
    /// </summary>
    public class IRN : ITextFile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IRN"/> class.
        /// </summary>
        /// <param name="p2TEvent">The p2t event</param>
        public IRN(P2TEvent p2TEvent)
        {
            // RPEAK is the event's average rainfall rate in m/s; the file uses it both as the peak
            // and as the rate for the whole rain period.
            this.RPEAK = p2TEvent.RainfallRate;
            this.EventEndTime = p2TEvent.EventDurationInSeconds;
            this.EventDurationInHours = p2TEvent.EventDurationInHours;
            // Scales the event end by the configured factor; for example, a 2 h event (7200 s)
            // with a factor of 1.25 ends the simulation at 9000 s.
            this.TailOutTime = this.EventEndTime * VFSMInputsConfig.ModelParameters.TailOutFactor;
        }

        /// <summary>
        /// Gets the rpeak.
        /// </summary>
        /// <value>
        /// The rpeak.
        /// </value>
        public double RPEAK { get; }

        /// <summary>
        /// Gets the duration of the event in hours.
        /// </summary>
        public int EventDurationInHours { get; }

        public double EventEndTime { get; }

        public double TailOutTime { get; }

        /// <summary>
        /// Four data rows: count 3 with RPEAK, then time and rate pairs (0, RPEAK), (end, 0) and
        /// (tail, 0). The "3" and "0" are left-padded to the width of the end time so the columns
        /// line up, and each row is padded to 30 characters before its label. Lines after the
        /// dashes restate the inputs and derived values.
        /// </summary>
        public IEnumerable<string> FileContents => new[]
        {
            Invariant($" {"3".PadLeft(this.EventEndTime.ToString(CultureInfo.InvariantCulture).Length)} {RPEAK:0.0000E+00}").PadRight(30) + " Nrain, Rpeak (m/s)",
            Invariant($" {"0".PadLeft(this.EventEndTime.ToString(CultureInfo.InvariantCulture).Length)} {RPEAK:0.0000E+00}").PadRight(30) + " start, Rpeak (m/s)",
            Invariant($" {this.EventEndTime} 0").PadRight(30) + Invariant($" Rain duration in sec, {this.EventDurationInHours}h * 60(->min) * 60(->sec)"),
            Invariant($" {this.TailOutTime} 0").PadRight(30) + Invariant($" End of simulation, runoff tailing, {this.EventEndTime} * {VFSMInputsConfig.ModelParameters.TailOutFactor}"),
            "------------------------------------------------------------------",
            " NRAIN      (integer) number of rainfall periods including period to end simulation Default 3",
            " RPEAK      maximum rainfall intensity for the storm (m/s)",
            " RAIN(I,J)  time (s) and rainfall rate o intensity (m/s) ",
            "            over the VFS for each period. The last time step corresponds with the desired simulation",
            "            time chosen by the user (typically coupled with a rainfall intensity of 0)",
            " Tailing    Extra time to finish the pulse correctly, std. = 25% of event time",
            " Te           = Event Duration(h) * 60(->min) * 60(->sec)",
            Invariant($" Te           =                 {EventDurationInHours} * 60(->min) * 60(->sec)"),
            Invariant($"              = {EventEndTime} s"),
            Invariant($"Tail          = End time * {VFSMInputsConfig.ModelParameters.TailOutFactor}"),
            Invariant($"Tail out time = {TailOutTime} s"),
            " Rpeak (m/s) = Rainfall rate = PRCP (mm) / 1000 / Event end time"
        };

        public string FileExtension => ".irn";

        public string FileNameWithoutExtension => "VFSmod";

        private static VFSMInputsConfig VFSMInputsConfig => VFSMInputsConfigManager.GetVFSMInputsConfig();
    }
}
