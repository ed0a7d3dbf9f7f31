/*
 * Applies spray drift mitigation to one TOXSWA data set by overwriting the values in the list
 * returned by its SprayDriftLoadings, then marks the mitigation as applied and logs the result.
 * Process first filters on application method (air blast, ground spray or aerial) and then picks
 * one of three strategies by mode: scaling the existing loadings by the nozzle reduction factor,
 * recomputing them from a buffer width with regression parameters from the lookup tables, or
 * replacing them with user-entered mass loadings scaled by application rate. The two strategies
 * that index loadings by application first check that both lists exist and have equal length.
 */
using SWAN.Infrastructure;
using SWAN.Infrastructure.Errors;
using SWAN.FOCUSData.Data;
using System.Collections.Generic;
using System.Linq;

namespace Swan.ProcessingEngine.SprayDriftModification
{
    /// <summary>
    /// This class is used to process the TOXSWA data in order to apply Spray Drift Modifications.
    /// </summary>
    public class SDProcessor
    {
        #region Constants
        private const string NotAppliedApplicationMethod = "Application method means spray drift mitigation not applied to :";
        private const string SprayDriftApplied = "Spray drift mitigation has been applied to: ";
        private const string SprayDriftModeNotSet = "Spray drift mode has not been set: ";
        private const string NegativeSprayDriftPercentage = "Negative spray drift percentage has been reset to zero: ";

        /// <summary>
        /// All members are static, so no instance is ever needed.
        /// </summary>
        private SDProcessor() { }
        #endregion

        #region Public Methods
        public static void Process(TOXSWAData toxswaData, Logger logger, SDModification modification)
        {
            // Other application methods are only logged: nothing throws, the loadings are left as
            // they are and the mitigation flag is not set.
            if (toxswaData.ApplicationMethod == DataLookUp.ApplicationMethod.AirBlast ||
                toxswaData.ApplicationMethod == DataLookUp.ApplicationMethod.GroundSpray ||
                toxswaData.ApplicationMethod == DataLookUp.ApplicationMethod.Aerial)
            {
                // The lookup is fetched for every mode but only the buffer width strategy uses it.
                SDLookUp lookUps = SDLookUpManager.GetSDLookUp();
                switch (modification.SprayDriftMode)
                {
                    case SprayDriftModes.UseFOCUSValues:
                        ApplyMitigationUseFOCUSValues(toxswaData, logger, modification);
                        break;
                    case SprayDriftModes.EnterBufferWidth:
                        ApplyMitigationUserSpecifiedBufferWidth(toxswaData, logger, modification, lookUps);
                        break;
                    case SprayDriftModes.EnterDriftValues:
                        ApplyMitigationUserSpecifiedDriftLoad(toxswaData, logger, modification);
                        break;
                    // An unset or unknown mode is logged before the throw, and the mitigation flag
                    // is not set.
                    default:
                        string message = SprayDriftModeNotSet + toxswaData.FileName;
                        logger.WriteLine(message);
                        throw new FOCUSException(message);
                }

                // Reached only when the chosen strategy finished without throwing.
                toxswaData.SetMitigationApplied(Mitigation.SprayDrift, true);

                logger.WriteLine(SprayDriftApplied + toxswaData.FileName);
            }
            else
            {
                logger.WriteLine(NotAppliedApplicationMethod + toxswaData.FileName);
            }
        }

        public static void ApplyMitigationUseFOCUSValues(TOXSWAData toxswaData, Logger logger, SDModification modification)
        {
            // For example, a 75% nozzle reduction gives a factor of 0.25, so a loading of 2.0
            // becomes 0.5.
            ApplyMultiplicationFactorToSprayDriftLoadings(toxswaData, GetFRSD(modification.NozzleReduction));
        }

        public static void ApplyMitigationUserSpecifiedBufferWidth(TOXSWAData toxswaData, Logger logger, SDModification modification, SDLookUp sdLookUp)
        {
            int numberOfSprayDriftLoadings = toxswaData.NumberOfSprayDriftLoadings;
            GanzelmeierCropGrouping cropGrouping = sdLookUp.GetGanzelmeierCropGrouping(toxswaData.CropEnum);
            if (toxswaData.ApplicationMethod == DataLookUp.ApplicationMethod.Aerial)
            {
                // Aerial application replaces whatever crop grouping the crop lookup returned, so
                // the aerial regression curve is used.
                cropGrouping = GanzelmeierCropGrouping.AerialApplication;
            }

            float waterBodyWidth = sdLookUp.GetWaterBodyWidth(toxswaData.WaterBodyEnum);
            float hingePoint = sdLookUp.GetHingePoint(cropGrouping, numberOfSprayDriftLoadings);

            float bufferWidth = modification.BufferWidth;
            // spd is the distance to the far bank: the buffer plus the water body width.
            float spd = bufferWidth + waterBodyWidth;

            float a = sdLookUp.GetRegressionParameter_A(cropGrouping, numberOfSprayDriftLoadings);
            // One is added to each exponent because the integral of a·x^b is a/(b+1)·x^(b+1); b
            // and d here are already the raised exponents.
            float b = sdLookUp.GetRegressionParameter_B(cropGrouping, numberOfSprayDriftLoadings) + 1;
            float c = sdLookUp.GetRegressionParameter_C(cropGrouping, numberOfSprayDriftLoadings);
            float d = sdLookUp.GetRegressionParameter_D(cropGrouping, numberOfSprayDriftLoadings) + 1;

            float FRSD = GetFRSD(modification.NozzleReduction);

            float rUptreatUptotal = sdLookUp.GetWaterBodyRUptreatUptotal(toxswaData.WaterBodyEnum);

            float SPDp;
            // SPDp is the mean drift percentage across the water surface, from bufferWidth to spd.
            // If the whole band lies before the hinge point the a,b curve is used; if it lies
            // wholly past the hinge (bufferWidth > hingePoint) the c,d curve is used; otherwise
            // the band is split at the hinge, the two integrals are added and the sum is divided
            // by the band width.
            if (spd < hingePoint) SPDp = a * 1 / ((spd - bufferWidth) * b) * System.Convert.ToSingle(System.Math.Pow(spd, b) - System.Math.Pow(bufferWidth, b));
            else if (bufferWidth > hingePoint) SPDp = c / ((spd - bufferWidth) * d) * System.Convert.ToSingle(System.Math.Pow(spd, d) - System.Math.Pow(bufferWidth, d));
            else SPDp = ((a / b * System.Convert.ToSingle(System.Math.Pow(hingePoint, b) - System.Math.Pow(bufferWidth, b))) + ((c / d * System.Convert.ToSingle(System.Math.Pow(spd, d) - System.Math.Pow(hingePoint, d))))) / (spd - bufferWidth);

            // A negative mean is clamped to zero and logged rather than rejected.
            if (SPDp < 0)
            {
                SPDp = 0;
                logger.WriteLine(NegativeSprayDriftPercentage + toxswaData.FileName);
            }

            IList<float> sprayDriftLoadings = toxswaData.SprayDriftLoadings;

            List<float> apps = toxswaData.SupportData.Applications.ToList();
            CheckDataArrays(sprayDriftLoadings, apps, toxswaData);

            for (int appIndex = 0; appIndex < apps.Count; appIndex++)
            {
                // Each loading is the application rate divided by 10 (the conversion the validator
                // reports in mg/m²), times the drift fraction, times (rUptreatUptotal + 1), times
                // the nozzle factor. For example, a rate of 1000 with SPDp 2, ratio 0 and no
                // nozzle reduction gives 100 × 0.02 × 1 × 1 = 2.
                sprayDriftLoadings[appIndex] = (apps[appIndex] / 10f) * (SPDp / 100) * (rUptreatUptotal + 1) * FRSD;
            }
        }

        /// <summary>
        /// Uses no nozzle reduction, which is why the validator requires it to be zero in this
        /// mode.
        /// </summary>
        public static void ApplyMitigationUserSpecifiedDriftLoad(TOXSWAData toxswaData, Logger logger, SDModification modification)
        {
            float massLoading;
            switch (toxswaData.WaterBodyEnum)
            {
                case DataLookUp.WaterBody.Ditch:
                    massLoading = modification.MassLoadingDitch;
                    break;
                case DataLookUp.WaterBody.Pond:
                    massLoading = modification.MassLoadingPond;
                    break;
                case DataLookUp.WaterBody.Stream:
                    massLoading = modification.MassLoadingStream;
                    break;
                default:
                    throw new FOCUSException("Invalid water body type: " + toxswaData.WaterBodyEnum.ToString());
            }

            IList<float> sprayDriftLoadings = toxswaData.SprayDriftLoadings;

            List<float> apps = toxswaData.SupportData.Applications.ToList();
            CheckDataArrays(sprayDriftLoadings, apps, toxswaData);

            for (int appIndex = 0; appIndex < apps.Count; appIndex++)
            {
                // Later applications are scaled by their ratio to the first one. For example,
                // rates 100 and 50 with a mass loading of 3 give loadings of 3 and 1.5.
                var appRatio = apps[appIndex] / apps[0];
                sprayDriftLoadings[appIndex] = massLoading * appRatio;
            }
        }
        #endregion

        #region Private Methods

        private static void ApplyMultiplicationFactorToSprayDriftLoadings(TOXSWAData toxswaData, float factor)
        {
            IList<float> sprayDriftLoadings = toxswaData.SprayDriftLoadings;
            // A null list is skipped silently here, unlike the other two strategies, which throw
            // through CheckDataArrays.
            if (sprayDriftLoadings != null)
            {
                for (int loadingIndex = 0; loadingIndex < sprayDriftLoadings.Count; loadingIndex++)
                {
                    sprayDriftLoadings[loadingIndex] = sprayDriftLoadings[loadingIndex] * factor;
                }
            }
        }

        /// <summary>
        /// Turns a percentage reduction into the fraction that remains: 0 gives 1 and 100 gives 0.
        /// </summary>
        private static float GetFRSD(float percentageReduction)
        {
            return 1 - (percentageReduction / 100);
        }

        private static void CheckDataArrays(IEnumerable<float> sprayDriftLoadings, IEnumerable<float> applicationRates, TOXSWAData toxswaData)
        {
            if (sprayDriftLoadings == null)
            {
                throw new FOCUSException("Spray drift mass loading values are not available: " + toxswaData.FileName);
            }

            if (applicationRates == null)
            {
                throw new FOCUSException("Application rates are not available: " + toxswaData.FileName);
            }

            // Equal counts let the strategy loops index both lists with one index.
            if (sprayDriftLoadings.Count() != applicationRates.Count())
            {
                throw new FOCUSException("There are a different number of loading and application rate values: " + toxswaData.FileName);
            }
        }

        #endregion
    }
}
