namespace Swan.ProcessingEngine.SprayDriftModification
{
    using System;
    using System.Text;
    using SWAN.Infrastructure.Errors;

    /// <summary>
    /// Defines spray drift modifications.
    /// </summary>
    public class SDModification
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SDModification"/> class.
        /// </summary>
        public SDModification()
        {
            // A new instance starts in buffer width mode at 0.75 m, not Unknown.
            this.Reset();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SDModification"/> class.
        /// </summary>
        /// <param name="sdModification">Spray drift modification.</param>
        public SDModification(SDModification sdModification)
        {
            // A field-by-field copy; every new property must also be added here, or copies will
            // silently drop it.
            this.SprayDriftMode = sdModification.SprayDriftMode;
            this.BufferWidth = sdModification.BufferWidth;
            this.NozzleReduction = sdModification.NozzleReduction;
            this.MassLoadingPond = sdModification.MassLoadingPond;
            this.MassLoadingStream = sdModification.MassLoadingStream;
            this.MassLoadingDitch = sdModification.MassLoadingDitch;
            this.IncludesUpstreamCatchement = sdModification.IncludesUpstreamCatchement;
        }

        /// <summary>
        /// Gets or sets spray drift reduction mode.
        /// </summary>
        public SprayDriftModes SprayDriftMode { get; set; }

        /// <summary>
        /// Gets or sets buffer width (in metres).
        /// </summary>
        public float BufferWidth { get; set; }

        /// <summary>
        /// Gets or sets drift value reduction (in percentage).
        /// </summary>
        public float NozzleReduction { get; set; }

        /// <summary>
        /// Gets or sets mass loading on pond (in mg/m^2) for custom drift reduction.
        /// </summary>
        public float MassLoadingPond { get; set; }

        /// <summary>
        /// Gets or sets mass loading on stream (in mg/m^2) for custom drift reduction.
        /// </summary>
        public float MassLoadingStream { get; set; }

        /// <summary>
        /// Gets or sets mass loading on ditch (in mg/m^2) for custom drift reduction.
        /// </summary>
        public float MassLoadingDitch { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the area upstream of the FOCUS water body should be included.
        /// </summary>
        public bool IncludesUpstreamCatchement { get; set; }

        /// <summary>
        /// Gets the drift modification information in the form of a table.
        /// </summary>
        /// <value>
        /// Drift modification information in the form of a table.
        /// </value>
        public string DescriptionTable
        {
            get
            {
                StringBuilder result = new StringBuilder();
                switch (this.SprayDriftMode)
                {
                    // The three description properties switch over the same modes; a new mode must
                    // be added to each, or they throw.
                    case SprayDriftModes.Unknown:
                        result.Append("Not Set");
                        break;
                    case SprayDriftModes.UseFOCUSValues:
                        result.Append("Step 3 Loadings");
                        break;
                    case SprayDriftModes.EnterDriftValues:
                        result.Append("Manual");
                        break;
                    case SprayDriftModes.EnterBufferWidth:
                        // The width uses current-culture formatting, unlike the invariant format
                        // of the saved file.
                        result.Append($"Use Buffer ({BufferWidth}m)");
                        break;
                    default:
                        throw new FOCUSException("Unknown Spray Drift reduction mode.");
                }

                return result.ToString();
            }
        }

        /// <summary>
        /// Gets the drift modification information in a short text form.
        /// </summary>
        /// <value>
        /// The drift modification information in a short text form.
        /// </value>
        public string DescriptionShort
        {
            get
            {
                StringBuilder result = new StringBuilder();
                switch (this.SprayDriftMode)
                {
                    case SprayDriftModes.Unknown:
                        result.Append("Not Set");
                        break;
                    case SprayDriftModes.UseFOCUSValues:
                        result.Append("Use FOCUS (Step 3) mass loadings");
                        break;
                    case SprayDriftModes.EnterDriftValues:
                        result.Append("Mass loadings entered manually...");
                        break;
                    case SprayDriftModes.EnterBufferWidth:
                        result.Append($"Using buffer width ({BufferWidth}m)");
                        break;
                    default:
                        throw new FOCUSException("Unknown Spray Drift reduction mode.");
                }

                // A zero or negative reduction adds nothing to the text.
                if (this.NozzleReduction > 0)
                {
                    result.Append($" with {NozzleReduction}% nozzle reduction.");
                }

                return result.ToString();
            }
        }

        /// <summary>
        /// Gets the drift modification information in a long text form.
        /// </summary>
        /// <value>The type of the spray drift modification.</value>
        public string DescriptionLong
        {
            get
            {
                StringBuilder result = new StringBuilder();
                switch (this.SprayDriftMode)
                {
                    case SprayDriftModes.Unknown:
                        result.AppendLine("Not Set");
                        break;
                    case SprayDriftModes.UseFOCUSValues:
                        result.AppendLine("Use FOCUS (Step 3) mass loadings");
                        break;
                    case SprayDriftModes.EnterDriftValues:
                        result.AppendLine("Mass loadings entered manually:");
                        result.AppendLine($"  Pond mass loading:   {MassLoadingPond} mg/m²");
                        result.AppendLine($"  Ditch mass loading:  {MassLoadingDitch} mg/m²");
                        result.AppendLine($"  Stream mass loading: {MassLoadingStream} mg/m²");
                        break;
                    case SprayDriftModes.EnterBufferWidth:
                        result.AppendLine($"Using buffer width ({BufferWidth}m)");
                        break;
                    default:
                        throw new FOCUSException("Unknown Spray Drift reduction mode.");
                }

                if (this.NozzleReduction > 0)
                {
                    // AppendLine already ended the previous line, so this leaves a blank line
                    // before the reduction text.
                    result.AppendLine($"{Environment.NewLine}with {NozzleReduction}% nozzle reduction.");
                }

                return result.ToString();
            }
        }

        /// <summary>
        /// Resets this instance of the Spray Drift Modification with default settings.
        /// </summary>
        public void Reset()
        {
            // Reset sets every field SDFileHandler saves, so a reset instance always saves as a
            // loadable file.
            this.SprayDriftMode = SprayDriftModes.EnterBufferWidth;
            this.BufferWidth = 0.75f;
            this.NozzleReduction = 0.0f;
            this.MassLoadingPond = 0.0f;
            this.MassLoadingDitch = 0.0f;
            this.MassLoadingStream = 0.0f;
            this.IncludesUpstreamCatchement = false;
        }
    }
}
