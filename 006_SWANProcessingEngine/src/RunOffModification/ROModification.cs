using SWAN.Infrastructure.Errors;
using System.Text;

namespace Swan.ProcessingEngine.RunOffModification
{
    /// <summary>
    /// Class for run-off mitigation measures
    /// </summary>
    public class ROModification
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ROModification"/> class
        /// </summary>
        public ROModification() => Reset();

        /// <summary>
        /// Copy constructor for ROModification object.
        /// </summary>
        /// <param name="roModification"></param>
        public ROModification(ROModification roModification)
        {
            // Copies every property field by field. A new property must be added here and to
            // Reset, or copies will lose it.
            RunoffVolumeFR = roModification.RunoffVolumeFR;
            RunoffFluxFR = roModification.RunoffFluxFR;
            ErosionMassFR = roModification.ErosionMassFR;
            ErosionFluxFR = roModification.ErosionFluxFR;
            ReductionMode = roModification.ReductionMode;
            StripBufferWidth = roModification.StripBufferWidth;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Fractional reduction in run-off volume.
        /// </summary>
        public float RunoffVolumeFR { get; set; }

        /// <summary>
        /// Fractional reduction in run-off flux
        /// </summary>
        public float RunoffFluxFR { get; set; }

        /// <summary>
        /// Fractional reduction in erosion mass
        /// </summary>
        public float ErosionMassFR { get; set; }

        /// <summary>
        /// Fractional reduction in erosion flux
        /// </summary>
        public float ErosionFluxFR { get; set; }

        /// <summary>
        /// Type of Run off reduction mode.
        /// </summary>
        public RunOffMode ReductionMode { get; set; }

        /// <summary>
        /// width of vegetative strip in m.
        /// </summary>
        public float StripBufferWidth { get; set; }

        /// <summary>
        /// Gets the description of the type of run-off modification used in the Run-off file to be tabled. Displayed before the illustration of the parameters used
        /// </summary>
        public string DescriptionTable
        {
            get
            {
                // None is accepted by the three descriptions but rejected by Load and Save, so it
                // can be displayed but not persisted.
                switch (this.ReductionMode)
                {
                    case RunOffMode.ManualReduction:
                        return "Manual";
                    case RunOffMode.VfsMod:
                        return "VFSMod";
                    case RunOffMode.None:
                        return "N/A";
                    default:
                        throw new FOCUSException("Unknown Run-Off reduction mode.");
                }
            }
        }

        /// <summary>
        /// Gets the short description of the modification. Illustrates what values was used for the modification
        /// </summary>
        public string DescriptionShort
        {
            get
            {
                switch (this.ReductionMode)
                {
                    case RunOffMode.ManualReduction:
                        return "Manual Reduction";
                    case RunOffMode.VfsMod:
                        // The width is formatted with the current culture here, unlike the
                        // invariant format used when saving.
                        return $"VFSMod ({this.StripBufferWidth}m Buffer)";
                    case RunOffMode.None:
                        return "N/A";
                    default:
                        throw new FOCUSException("Unknown Run-Off reduction mode.");
                }
            }
        }

        /// <summary>
        /// Gets the detailed description of the modification. Describes the settings used.
        /// </summary>
        public string DescriptionLong
        {
            get
            {
                StringBuilder stringBuilder = new();
                switch (this.ReductionMode)
                {
                    case RunOffMode.ManualReduction:
                        stringBuilder.AppendLine("Manual Reduction:");
                        stringBuilder.AppendLine($"  Fractional reduction in run-off volume: {this.RunoffVolumeFR}");
                        stringBuilder.AppendLine($"  Fractional reduction in run-off flux:   {this.RunoffFluxFR}");
                        stringBuilder.AppendLine($"  Fractional reduction in erosion mass:   {this.ErosionMassFR}");
                        stringBuilder.AppendLine($"  Fractional reduction in erosion flux:   {this.ErosionFluxFR}");
                        break;
                    case RunOffMode.VfsMod:
                        stringBuilder.AppendLine($"VFSMod ({this.StripBufferWidth}m Buffer)");
                        break;
                    case RunOffMode.None:
                        stringBuilder.AppendLine("N/A");
                        break;
                    default:
                        throw new FOCUSException("Unknown Run-Off reduction mode.");
                }

                return stringBuilder.ToString();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Resets this instance to its default values
        /// </summary>
        public void Reset()
        {
            // Defaults are no reduction in manual mode. The 0.75 strip width takes effect only if
            // the mode is switched to VFSMod.
            this.RunoffVolumeFR = 0.0f;
            this.RunoffFluxFR = 0.0f;
            this.ErosionMassFR = 0.0f;
            this.ErosionFluxFR = 0.0f;
            this.ReductionMode = RunOffMode.ManualReduction;
            this.StripBufferWidth = 0.75f;
        }

        #endregion
    }
}
