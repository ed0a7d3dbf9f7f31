namespace Swan.ProcessingEngine.SprayDriftModification
{
    using System;
    using System.Collections;
    using SWAN.FOCUSData.Data;
    using SWAN.Infrastructure.Errors;

    /// <summary>
    /// Provides drift distances and buffer dimension readings from spray drift data.
    /// </summary>
    public class SDLookUp
    {
        /// <summary>
        /// Maximum supported number of treated crops.
        /// </summary>
        public const int MaximumApplicationsCount = 8;

        /// <summary>
        /// Lines for this name are accepted but never mapped to a crop; the comparison follows the
        /// lower-casing below.
        /// </summary>
        private const string AerialApplication = "aerial application";
        private static readonly int ganzelmeierLimit;

        private int[] cropEnumToGanzelmeierNumber;
        private int[] gmCropNumberToGMArrayIndex;
        private float[,] regressionParametersA;
        private float[,] regressionParametersB;
        private float[,] regressionParametersC;
        private float[,] regressionParametersD;
        private float[,] hingePoints;
        private float[] waterBodyWidths;
        private float[] waterBodyRUptreatUptotals;

        static SDLookUp()
        {
            // Counted once per process, this is the number of rows in every parameter table and
            // the number of lines each table in the lookup file must supply.
            ganzelmeierLimit = Enum.GetValues(typeof(GanzelmeierCropGrouping)).Length;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SDLookUp"/> class.
        /// </summary>
        public SDLookUp()
        {
            // Zero in this array means "not mapped", and GetGanzelmeierCropGrouping treats it as
            // arable crops.
            this.cropEnumToGanzelmeierNumber = new int[Enum.GetValues(typeof(DataLookUp.Crop)).Length];
            this.InitializeGMArrayIndexMapping();
            this.InitializeParameterArrays();
            this.InitializeWaterBodyArrays();
        }

        /// <summary>
        /// Gets the total number of GanzelmeierCropGrouping groupings.
        /// </summary>
        public static int NumberOfGanzelMeierCropGroupings
        {
            get { return ganzelmeierLimit; }
        }

        /// <summary>
        /// Adds a cross check between crop names and Ganzelmeier crop groupings.
        /// </summary>
        /// <param name="cropName">Case insensitive name of the FOCUS crop.</param>
        /// <param name="ganzelmeierNumber">Ganzelmeier number associated with the provided <c>cropName</c>.</param>
        public void AddCropToGanzelmeierMapping(string cropName, int ganzelmeierNumber)
        {
            // Lower-casing makes both the aerial check and the crop lookup case-insensitive;
            // culture-sensitive lowering applies.
            cropName = cropName.ToLower();
            if (!cropName.Equals(AerialApplication))
            {
                DataLookUp.Crop cropEnum = DataLookUp.GetCrop(cropName);
                // A number outside the enum is rejected here, before it can land in the mapping
                // array.
                if (Enum.IsDefined(typeof(GanzelmeierCropGrouping), ganzelmeierNumber))
                {
                    this.cropEnumToGanzelmeierNumber[(int)cropEnum] = ganzelmeierNumber;
                }
                else
                {
                    throw new FOCUSException("Invalid Ganzelmeier crop grouping number: " + ganzelmeierNumber);
                }
            }
        }

        /// <summary>
        /// Gets the Ganzelmeier crop grouping for a FOCUS crop.
        /// </summary>
        /// <param name="crop">FOCUS crop.</param>
        /// <returns>Corresponding GanzelmeierCropGrouping.</returns>
        public GanzelmeierCropGrouping GetGanzelmeierCropGrouping(DataLookUp.Crop crop)
        {
            int gmCropNumber = this.cropEnumToGanzelmeierNumber[(int)crop];

            // An unmapped crop falls back to arable crops instead of failing.
            if (gmCropNumber == 0)
            {
                return GanzelmeierCropGrouping.ArableCrops;
            }
            else
            {
                return (GanzelmeierCropGrouping)gmCropNumber;
            }
        }

        /// <summary>
        /// Gets the required A regression parameter given the crop grouping and number of applications.
        /// </summary>
        /// <param name="ganzelmeierCropGrouping">User defined crop grouping being attempted.</param>
        /// <param name="numberOfApplications">Number of applications being performed on the user specified crop grouping.</param>
        /// <returns>A regression parameter.</returns>
        public float GetRegressionParameter_A(GanzelmeierCropGrouping ganzelmeierCropGrouping, int numberOfApplications)
        {
            return this.GetParameter(this.regressionParametersA, ganzelmeierCropGrouping, numberOfApplications);
        }

        /// <summary>
        /// Gets the required B regression parameter given the crop grouping and number of applications.
        /// </summary>
        /// <param name="ganzelmeierCropGrouping">User defined crop grouping being attempted.</param>
        /// <param name="numberOfApplications">Number of applications being performed on the user specified crop grouping.</param>
        /// <returns>B regression parameter.</returns>
        public float GetRegressionParameter_B(GanzelmeierCropGrouping ganzelmeierCropGrouping, int numberOfApplications)
        {
            return this.GetParameter(this.regressionParametersB, ganzelmeierCropGrouping, numberOfApplications);
        }

        /// <summary>
        /// Gets the required C regression parameter given the crop grouping and number of applications.
        /// </summary>
        /// <param name="ganzelmeierCropGrouping">User defined crop grouping being attempted.</param>
        /// <param name="numberOfApplications">Number of applications being performed on the user specified crop grouping.</param>
        /// <returns>C regression parameter.</returns>
        public float GetRegressionParameter_C(GanzelmeierCropGrouping ganzelmeierCropGrouping, int numberOfApplications)
        {
            return this.GetParameter(this.regressionParametersC, ganzelmeierCropGrouping, numberOfApplications);
        }

        /// <summary>
        /// Gets the required D regression parameter given the crop grouping and number of applications.
        /// </summary>
        /// <param name="ganzelmeierCropGrouping">User defined crop grouping being attempted.</param>
        /// <param name="numberOfApplications">Number of applications being performed on the user specified crop grouping.</param>
        /// <returns>D regression parameter.</returns>
        public float GetRegressionParameter_D(GanzelmeierCropGrouping ganzelmeierCropGrouping, int numberOfApplications)
        {
            return this.GetParameter(this.regressionParametersD, ganzelmeierCropGrouping, numberOfApplications);
        }

        /// <summary>
        /// Gets the required hinge distance given the crop grouping and number of applications.
        /// </summary>
        /// <param name="ganzelmeierCropGrouping">User defined crop grouping being attempted.</param>
        /// <param name="numberOfApplications">Number of applications being performed on the user specified crop grouping.</param>
        /// <returns>Hinge point distance.</returns>
        public float GetHingePoint(GanzelmeierCropGrouping ganzelmeierCropGrouping, int numberOfApplications)
        {
            return this.GetParameter(this.hingePoints, ganzelmeierCropGrouping, numberOfApplications);
        }

        /// <summary>
        /// Adds regression parameters A to the spray drift distance lookup.
        /// </summary>
        /// <param name="ganzelmeierNumber">Number of the GanzelmeierCropGrouping.</param>
        /// <param name="parameters">Spray drift parameters.</param>
        public void AddRegressionParameters_A(int ganzelmeierNumber, params float[] parameters)
        {
            // Exactly MaximumApplicationsCount values are required, one per application count from
            // 1 to 8; fewer or more are rejected.
            if (parameters.Length == MaximumApplicationsCount)
            {
                this.AddParameter(this.regressionParametersA, ganzelmeierNumber, parameters);
            }
            else
            {
                // Despite its wording, this is raised for too few values too.
                throw new FOCUSException("Number of parameters is greater than " + ganzelmeierLimit + " for regression parameters A and Ganzelmeier number: " + ganzelmeierNumber);
            }
        }

        /// <summary>
        /// Adds regression parameters B to the spray drift distance lookup.
        /// </summary>
        /// <param name="ganzelmeierNumber">Number of the GanzelmeierCropGrouping.</param>
        /// <param name="parameters">Spray drift parameters.</param>
        public void AddRegressionParameters_B(int ganzelmeierNumber, params float[] parameters)
        {
            if (parameters.Length == MaximumApplicationsCount)
            {
                this.AddParameter(this.regressionParametersB, ganzelmeierNumber, parameters);
            }
            else
            {
                throw new FOCUSException("Number of parameters is greater than " + ganzelmeierLimit + " for regression parameters B and Ganzelmeier number: " + ganzelmeierNumber);
            }
        }

        /// <summary>
        /// Adds regression parameters C to the spray drift distance lookup.
        /// </summary>
        /// <param name="ganzelmeierNumber">Number of the GanzelmeierCropGrouping.</param>
        /// <param name="parameters">Spray drift parameters.</param>
        public void AddRegressionParameters_C(int ganzelmeierNumber, params float[] parameters)
        {
            if (parameters.Length == MaximumApplicationsCount)
            {
                this.AddParameter(this.regressionParametersC, ganzelmeierNumber, parameters);
            }
            else
            {
                throw new FOCUSException("Number of parameters is greater than " + ganzelmeierLimit + " for regression parameters C and Ganzelmeier number: " + ganzelmeierNumber);
            }
        }

        /// <summary>
        /// Adds regression parameters D to the spray drift distance lookup.
        /// </summary>
        /// <param name="ganzelmeierNumber">Number of the GanzelmeierCropGrouping.</param>
        /// <param name="parameters">Spray drift parameters.</param>
        public void AddRegressionParameters_D(int ganzelmeierNumber, params float[] parameters)
        {
            if (parameters.Length == MaximumApplicationsCount)
            {
                this.AddParameter(this.regressionParametersD, ganzelmeierNumber, parameters);
            }
            else
            {
                throw new FOCUSException("Number of parameters is greater than " + ganzelmeierLimit + " for regression parameters D and Ganzelmeier number: " + ganzelmeierNumber);
            }
        }

        /// <summary>
        /// Adds hinge distances to the spray drift distance lookup.
        /// </summary>
        /// <param name="ganzelmeierNumber">Number of the GanzelmeierCropGrouping.</param>
        /// <param name="parameters">Spray drift parameters.</param>
        public void AddHingePointParameters(int ganzelmeierNumber, params float[] parameters)
        {
            if (parameters.Length == MaximumApplicationsCount)
            {
                this.AddParameter(this.hingePoints, ganzelmeierNumber, parameters);
            }
            else
            {
                throw new FOCUSException("Number of parameters is greater than " + ganzelmeierLimit + " for the hinge point distance and Ganzelmeier number: " + ganzelmeierNumber);
            }
        }

        /// <summary>
        /// Adds a buffer width and ditch waterbody ratio as part using the provided waterbody.
        /// </summary>
        /// <param name="waterBodyName">Identifies the water body being added.</param>
        /// <param name="width">Area either side of the water body.</param>
        /// <param name="rUptreatUptotal">Ratio of upstream area treated with pesticide to total upstream area.</param>
        public void AddWaterBodyParameters(string waterBodyName, float width, float rUptreatUptotal)
        {
            // Zero is allowed for both values; only negatives are rejected.
            if (width < 0)
            {
                throw new FOCUSException("Waterbody width must be greater or equal to zero.");
            }

            if (rUptreatUptotal < 0)
            {
                throw new FOCUSException("Ratio of upstream area treated vs. total upstream area must be greater or equal to zero.");
            }

            DataLookUp.WaterBody waterBody = DataLookUp.GetWaterBody(waterBodyName);
            // The water body enum value is used directly as the array index, which is why the
            // arrays are sized one past the enum count.
            this.waterBodyWidths[(int)waterBody] = width;
            this.waterBodyRUptreatUptotals[(int)waterBody] = rUptreatUptotal;
        }

        /// <summary>
        /// Gets the Waterbody width for a FOCUS water body.
        /// </summary>
        /// <param name="waterBody">FOCUS water body.</param>
        /// <returns>Corresponding width.</returns>
        public float GetWaterBodyWidth(DataLookUp.WaterBody waterBody)
        {
            // Unknown is refused, so a width set for it through AddWaterBodyParameters can never
            // be read back.
            if (waterBody == DataLookUp.WaterBody.Undefined)
            {
                throw new FOCUSException("Invalid water body type: " + waterBody.ToString());
            }

            return this.waterBodyWidths[(int)waterBody];
        }

        /// <summary>
        /// Gets the Waterbody R_Uptreat_Uptotal for a FOCUS water body.
        /// </summary>
        /// <param name="waterBody">FOCUS water body.</param>
        /// <returns>Corresponding R_Uptreat_Uptotal.</returns>
        public float GetWaterBodyRUptreatUptotal(DataLookUp.WaterBody waterBody)
        {
            if (waterBody == DataLookUp.WaterBody.Undefined)
            {
                throw new FOCUSException("Invalid water body type: " + waterBody.ToString());
            }

            return this.waterBodyRUptreatUptotals[(int)waterBody];
        }

        private void InitializeWaterBodyArrays()
        {
            // One extra slot lets enum values index the array directly, even if they do not start
            // at zero.
            int waterBodyLimit = Enum.GetValues(typeof(DataLookUp.WaterBody)).Length + 1;
            this.waterBodyWidths = new float[waterBodyLimit];
            this.waterBodyRUptreatUptotals = new float[waterBodyLimit];
        }

        /// <summary>
        /// Ganzelmeier numbers do not provide a way to perform other than a zero-based lookup.
        /// This function provides a mapping between that lookup and the zero-based lookup for
        /// the internal arrays used to cache Ganzelmeier numbers and perform the association.
        /// </summary>
        private void InitializeGMArrayIndexMapping()
        {
            // This size must exceed the largest GanzelmeierCropGrouping value, or the mapping
            // below indexes past the array end.
            int numberOfCrops = 11; // If other crop groupings are added, this number should be increased
            this.gmCropNumberToGMArrayIndex = new int[numberOfCrops + 1];

            IEnumerator enumerator = Enum.GetValues(typeof(GanzelmeierCropGrouping)).GetEnumerator();
            enumerator.Reset();

            for (int i = 0; i < ganzelmeierLimit; i++)
            {
                enumerator.MoveNext();
                // Maps each enum value to its position in declaration order, so sparse or
                // one-based enum numbers still address dense rows 0 to ganzelmeierLimit - 1.
                this.gmCropNumberToGMArrayIndex[(int)enumerator.Current] = i;
            }
        }

        private void InitializeParameterArrays()
        {
            this.regressionParametersA = new float[ganzelmeierLimit, MaximumApplicationsCount];
            this.regressionParametersB = new float[ganzelmeierLimit, MaximumApplicationsCount];
            this.regressionParametersC = new float[ganzelmeierLimit, MaximumApplicationsCount];
            this.regressionParametersD = new float[ganzelmeierLimit, MaximumApplicationsCount];
            this.hingePoints = new float[ganzelmeierLimit, MaximumApplicationsCount];
        }

        private float GetParameter(float[,] parameterArray, GanzelmeierCropGrouping ganzelmeierCropGrouping, int numberOfApplications)
        {
            // Zero or negative counts are errors; there is no column for them.
            if (numberOfApplications < 1)
            {
                throw new FOCUSException("Number of applications does not fall within allowed range: " + numberOfApplications);
            }
            else
            {
                // Counts above the maximum are clamped to the last column, so 10 applications use
                // the same value as 8.
                if (numberOfApplications > MaximumApplicationsCount)
                {
                    numberOfApplications = MaximumApplicationsCount;
                }

                // Column is count minus one: 1 application reads column 0 and 8 read column 7.
                return parameterArray[this.gmCropNumberToGMArrayIndex[(int)ganzelmeierCropGrouping], numberOfApplications - 1];
            }
        }

        private void AddParameter(float[,] parameterArray, int ganzelmeierNumber, float[] parameters)
        {
            // The number comes straight from the file and is not checked against the enum; an
            // out-of-range value fails on this index.
            int gmArrayIndex = this.gmCropNumberToGMArrayIndex[ganzelmeierNumber];

            for (int i = 0; i < MaximumApplicationsCount; i++)
            {
                parameterArray[gmArrayIndex, i] = parameters[i];
            }
        }
    }
}
