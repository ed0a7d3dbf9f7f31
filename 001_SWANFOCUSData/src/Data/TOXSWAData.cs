using System.Configuration;

namespace SWAN.FOCUSData.Data
{
    /// <summary>
    /// Represents the data contained in a TOXSWA file.
    /// </summary>
    public class TOXSWAData : FOCUSData
    {
        private double waterBodySideSlope;
        private double waterBodyBottomWidth;
        private double upstreamRatio;
        private PRZMData? przmData;
        private MACROData? macroData;

        /// <summary>
        /// Initializes a new instance of the <see cref="TOXSWAData"/> class.
        /// </summary>
        public TOXSWAData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TOXSWAData"/> class.
        /// </summary>
        /// <param name="toxswaData">The toxswa data.</param>
        /// <exception cref="System.IO.InvalidDataException">Unrecognised metabolite support data type.</exception>
        public TOXSWAData(TOXSWAData toxswaData) : base(toxswaData)
        {
            waterBodySideSlope = toxswaData.waterBodySideSlope;
            waterBodyBottomWidth = toxswaData.waterBodyBottomWidth;
            upstreamRatio = toxswaData.upstreamRatio;
            // The support files are deep-copied, so mitigating the copy leaves the source's
            // support files untouched.
            przmData = toxswaData.przmData != null ? new PRZMData(toxswaData.PrzmData!) : null;
            macroData = toxswaData.macroData != null ? new MACROData(toxswaData.MacroData!) : null;

            foreach (ISupportData metaboliteSupportData in toxswaData.MetaboliteSupportData)
            {
                // Only PRZM and MACRO support data can be copied; any other ISupportData
                // implementation makes the copy fail.
                ISupportData newData = metaboliteSupportData switch
                {
                    PRZMData prz => new PRZMData(prz),
                    MACROData mac => new MACROData(mac),
                    _ => throw new InvalidDataException("Unrecognised metabolite support data type.")
                };
                MetaboliteSupportData.Add(newData);
            }

            foreach (string file in toxswaData.MetaboliteSupportFilePaths)
            {
                MetaboliteSupportFilePaths.Add(file);
            }

            // These are set after the support data is copied, so no setter here sees half-built
            // support fields.
            SwanVersionNumberForTOXSWA = toxswaData.SwanVersionNumberForTOXSWA;
            VapourPressure = toxswaData.VapourPressure;
            Temperature = toxswaData.Temperature;
            CropDirectory = toxswaData.CropDirectory;
            RunID = toxswaData.RunID;
            Substance = toxswaData.Substance;
            CropEnum = toxswaData.CropEnum;
            WaterBodyEnum = toxswaData.WaterBodyEnum;
            ApplicationMethod = toxswaData.ApplicationMethod;
            UpstreamInflow = toxswaData.UpstreamInflow;
            SupportFilePath = toxswaData.SupportFilePath;
            MetFileName = toxswaData.MetFileName;

            foreach (float driftLoading in toxswaData.SprayDriftLoadings)
            {
                SprayDriftLoadings.Add(driftLoading);
            }

            UsingVFSmod = toxswaData.UsingVFSmod;

            foreach (string compound in toxswaData.CompoundsList)
            {
                CompoundsList.Add(compound);
            }
        }

        /// <summary>
        /// Gets the metabolite support data from PRZM.
        /// </summary>
        /// <value>
        /// The metabolite prz support data.
        /// </value>
        public IEnumerable<PRZMData>? MetabolitePrzmData
        {
            get
            {
                var supportDataMetabolite = MetaboliteSupportData;

                if (supportDataMetabolite == null)
                {
                    return null;
                }

                return supportDataMetabolite.OfType<PRZMData>();
            }
        }

        /// <summary>
        /// Gets the metabolite support data from MACRO
        /// </summary>
        /// <value>
        /// The metabolite mac support data.
        /// </value>
        public IEnumerable<MACROData>? MetaboliteMacroData
        {
            get
            {
                var supportDataMetabolite = MetaboliteSupportData;

                if (supportDataMetabolite == null)
                {
                    return null;
                }

                return supportDataMetabolite.OfType<MACROData>();
            }
        }

        /// <summary>
        /// Gets the metabolite support data.
        /// </summary>
        public IList<ISupportData> MetaboliteSupportData { get; } = new List<ISupportData>();
        /// <summary>
        /// Gets the metabolite support data file paths.
        /// </summary>
        public IList<string> MetaboliteSupportFilePaths { get; } = new List<string>();

        /// <summary>
        /// The name of the crop directory which any mitigated supporting data file should be located in, relative
        /// to the root directory cotnaining all mitigated supporting data files for this project.
        /// </summary>
        public string CropDirectory { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the run identifier (i.e. NAME_WATERBODY from the TOXSWA file).
        /// </summary>
        public string RunID { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the 'SWAN' version number.
        /// </summary>
        public DataHandlers.SwanToxswaVersion SwanVersionNumberForTOXSWA { get; set; }

        /// <summary>
        /// Gets or sets the substance.
        /// </summary>
        /// <value>
        /// The substance.
        /// </value>
        public string Substance { get; set; } = string.Empty;

        /// <summary>
        /// Gets the filepath for the executable of the relevant TOXSWA version specified in the app.config.
        /// </summary>
        public string ToxswaExeLocation
        {
            get
            {
                // An unlisted version gives an empty string; a missing app setting gives null.
                // Read from app.config corresponding TOXSWA version executable location specified by user in SWAN Project settings
                switch (SwanVersionNumberForTOXSWA)
                {
                    case DataHandlers.SwanToxswaVersion.Swan4:
                        return ConfigurationManager.AppSettings["TOXSWASwan4ExecutableFilename"];

                    case DataHandlers.SwanToxswaVersion.Swan5:
                        return ConfigurationManager.AppSettings["TOXSWASwan5ExecutableFilename"];
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the vapour pressure from the TOXSWA output file
        /// </summary>
        public double VapourPressure { get; set; }

        /// <summary>
        /// Gets or sets the Temperature from the TOXSWA output file
        /// </summary>
        public double Temperature { get; set; }

        /// <summary>
        /// Gets or sets the crop.
        /// </summary>
        /// <seealso cref="DataLookUp.Crop" />
        public string Crop
        {
            get
            {
                return DataLookUp.GetCropName(CropEnum);
            }

            set
            {
                CropEnum = DataLookUp.GetCrop(value);
            }
        }

        /// <summary>
        /// Gets the crop enum.
        /// </summary>
        public DataLookUp.Crop CropEnum { get; private set; }

        /// <summary>
        /// Gets or sets the water body.
        /// </summary>
        public string WaterBody
        {
            get
            {
                return DataLookUp.GetWaterBodyName(WaterBodyEnum);
            }

            set
            {
                WaterBodyEnum = DataLookUp.GetWaterBody(value);
            }
        }

        /// <summary>
        /// Gets or sets the water body enum.
        /// </summary>
        /// <seealso cref="DataLookUp.WaterBody" />
        public DataLookUp.WaterBody WaterBodyEnum { get; set; }

        /// <summary>
        /// Gets the user presentable value for <see cref="WaterBodyEnum" />.
        /// </summary>
        public string WaterBodyUserPresentable
        {
            get
            {
                return DataLookUp.GetWaterBodyUserPresentable(WaterBodyEnum);
            }
        }

        /// <summary>
        /// Gets or sets the application method.
        /// </summary>
        /// <seealso cref="DataLookUp.ApplicationMethod" />
        public DataLookUp.ApplicationMethod ApplicationMethod { get; set; }

        /// <summary>
        /// Gets or sets the water body side slope.
        /// </summary>
        /// <seealso cref="waterBodySideSlope" />
        public double WaterBodySideSlope
        {
            get
            {
                return waterBodySideSlope;
            }
            set
            {
                if (value < 0d)
                {
                    throw new Infrastructure.Errors.FOCUSException("Water body side slope cannot be less then zero.");
                }
                waterBodySideSlope = value;
            }
        }

        /// <summary>
        /// Gets or sets the water body bottom width.
        /// </summary>
        /// <seealso cref="waterBodyBottomWidth" />
        public double WaterBodyBottomWidth
        {
            get
            {
                return waterBodyBottomWidth;
            }
            set
            {
                if (value < 0d)
                {
                    throw new Infrastructure.Errors.FOCUSException("Water body bottom width cannot be less then zero.");
                }
                waterBodyBottomWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [upstream inflow].
        /// </summary>
        public bool UpstreamInflow { get; set; }

        /// <summary>
        /// Gets or sets the upstream ratio.
        /// </summary>
        public double UpstreamRatio
        {
            get
            {
                return upstreamRatio;
            }
            set
            {
                if (value < 0d)
                {
                    throw new Infrastructure.Errors.FOCUSException("Ratio of upstream area treated vs. total upstream area cannot be less then zero.");
                }
                upstreamRatio = value;
            }
        }

        /// <summary>
        /// Gets or sets the support file path.
        /// </summary>
        public string SupportFilePath { get; set; }
        /// <summary>
        /// Gets the name of the support file.
        /// </summary>
        public string SupportFileName => SupportData?.FileName ?? string.Empty;

        /// <summary>
        /// Gets the name of the summary file.
        /// </summary>
        public string SummaryFileName
        {
            get
            {
                // RunID is initialised to empty, so this normally returns ".sum" rather than
                // empty; SummaryFilePath checks for empty instead.
                if (RunID == null)
                {
                    return string.Empty;
                }

                return RunID + ".sum";
            }
        }

        /// <summary>
        /// Gets the summary file path.
        /// </summary>
        /// <returns>The Summary File path.</returns>
        public string SummaryFilePath
        {
            get
            {
                if (RunID == string.Empty)
                {
                    return RunID;
                }

                // Gives "<SourceDirectory>\<RunID>.sum"; a SourceDirectory that already ends in a
                // backslash yields a doubled separator.
                return $"{SourceDirectory}\\{RunID}.sum";
            }
        }

        /// <summary>
        /// Gets or sets the met file.
        /// </summary>
        public string MetFileName { get; set; }
        /// <summary>
        /// Gets the met file path.
        /// </summary>
        public string MetFilePath
        {
            get
            {
                if (MetFileName?.Length > 0)
                {
                    // Path.Combine ignores SourceDirectory if MetFileName is a rooted path.
                    return Path.Combine(SourceDirectory, MetFileName);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the number of spray drift loadings.
        /// </summary>
        public int NumberOfSprayDriftLoadings => SprayDriftLoadings.Count;

        /// <summary>
        /// Gets the spray drift loadings. This is a list of values, in ascending order of size, that represents the
        /// spray drift depositions at downwind distances. This property represents those values.
        /// </summary>
        public IList<float> SprayDriftLoadings { get; private set; } = [];

        /// <summary>
        /// Gets the scenario.
        /// </summary>
        public string Scenario => SupportData?.Scenario ?? DataLookUp.GetScenarioName(DataLookUp.Scenario.Undefined);

        /// <summary>
        /// Gets the source of the support data, either MACRO or PRZM.
        /// </summary>
        public ISupportData? SupportData
        {
            get
            {
                // At most one of PRZM and MACRO can be set, as the setters enforce, so PRZM wins
                // only when MACRO is null.
                return PrzmData != null ? PrzmData : MacroData;
            }
        }

        /// <summary>
        /// Gets or sets the PRZM data.
        /// </summary>
        /// <value>
        /// The przm data.
        /// </value>
        public PRZMData? PrzmData
        {
            get
            {
                return przmData;
            }

            set
            {
                // Setting either property to null is always allowed, so to switch from MACRO to
                // PRZM, clear MacroData first.
                if (MacroData != null && value != null)
                {
                    throw new InvalidOperationException("Attempted to set PRZM data on a TOXSWA file already supported by MACRO data.");
                }

                przmData = value;
            }
        }

        /// <summary>
        /// Gets or sets the macro data.
        /// </summary>
        /// <value>
        /// The macro data.
        /// </value>
        public MACROData? MacroData
        {
            get
            {
                return macroData;
            }

            set
            {
                if (PrzmData != null && value != null)
                {
                    throw new InvalidOperationException("Attempted to set MACRO data on a TOXSWA file already supported by PRZM data.");
                }

                macroData = value;
            }
        }

        /// <summary>
        /// Gets or sets a flag denoting if VFSmod is used.
        /// </summary>
        public bool UsingVFSmod { get; set; }

        /// <summary>
        /// Compounds in a mixture simulation to be consider is this list.
        /// </summary>
        public IList<string> CompoundsList { get; } = new List<string>();

        /// <summary>
        /// Sets the mitigation applied to the TOXSWA data. For certain <see cref="Mitigation"/>'s, e.g. Spray drift,
        /// this also sets it in the support data files if they are configured to use spray drift reductions too.
        /// </summary>
        /// <param name="mitigation">The mitigation to apply values to.</param>
        /// <param name="applied">If true, then applies mitigation; otherwise mitigation is removed.</param>
        /// <seealso cref="SWAN.FOCUSData.Data.Mitigation" />
        public override void SetMitigationApplied(Mitigation mitigation, bool applied)
        {
            SetSupportDataMitigation(mitigation, applied, this.SupportData);
        }

        /// <summary>
        /// Sets the mitigation applied to the TOXSWA data. For certain <see cref="Mitigation"/>'s, e.g. Spray drift,
        /// this also sets it in the support data files if they are configured to use spray drift reductions too.
        /// </summary>
        /// <param name="mitigation">The mitigation to apply values to.</param>
        /// <param name="applied">If true, then applies mitigation; otherwise mitigation is removed.</param>
        /// <param name="supportData">the supporting data file to (maybe) set the mitigation on too.</param>
        /// <seealso cref="SWAN.FOCUSData.Data.Mitigation" />
        public void SetSupportDataMitigation(Mitigation mitigation, bool applied, ISupportData? supportData)
        {
            if (supportData != null)
            {
                // Run-off mitigation reaches the support file only when this run uses PRZM; for
                // MACRO it is applied to the TOXSWA data alone.
                if (mitigation == Mitigation.RunOff &&
                    PrzmData != null)
                {
                    // Assume the support data will need mitigating if it's used in a*.p2t file.
                    supportData.SetMitigationApplied(mitigation, applied);
                }
                else if (mitigation == Mitigation.DepositionAfterVolatisation)
                {
                    // Assume the support data will need mitigating if it's used in a MACRO- or PRZM-using *.tox file.                    
                    supportData.SetMitigationApplied(mitigation, applied);
                }
            }

            // The TOXSWA data itself is always updated, even with no support data or when the
            // mitigation is not passed on.
            base.SetMitigationApplied(mitigation, applied);
        }
    }
}
