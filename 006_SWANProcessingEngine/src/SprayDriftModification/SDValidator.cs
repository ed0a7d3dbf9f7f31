/*
 * Checks a spray drift modification against the rules of its mode before it is applied. Hard
 * errors throw FOCUSException, while soft problems are collected as StepFourWarning objects tagged
 * with the session id and returned. Each mode checks only the fields it uses, and an unset mode
 * throws. All checks run under a lock on the validator type.
 */
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.Lookups;
using SWAN.FOCUSData.DataHandlers;
using System.Collections.Generic;
using System.Linq;

namespace Swan.ProcessingEngine.SprayDriftModification
{
    public static class SDValidator
    {
        /// <summary>
        /// Only enforced for Swan4 TOXSWA data, and the check uses &gt;=, so a load of exactly
        /// 100000 is rejected as well.
        /// </summary>
        public const int LargestMassLoadingValueSwan4 = 100000;

        public static IList<StepFourWarning> Validate(SDModification sdMod, SWAN.FOCUSData.Data.TOXSWAData toxswaData, string sessionId)
        {
            List<StepFourWarning> warnings = new();

            lock (typeof(SDValidator))
            {
                switch (sdMod.SprayDriftMode)
                {
                    case SprayDriftModes.UseFOCUSValues:
                        if (sdMod.NozzleReduction < 0 || sdMod.NozzleReduction > 100)
                        {
                            throw new FOCUSException("Nozzle reduction percentage must be between 0% and 100%.");
                        }
                        break;

                    case SprayDriftModes.EnterBufferWidth:
                        if (sdMod.NozzleReduction < 0 || sdMod.NozzleReduction > 100)
                        {
                            throw new FOCUSException("Nozzle reduction percentage must be between 0% and 100%.");
                        }

                        bool bufferWidthFound = false;
                        // The width must exactly equal one of the listed widths; a nearby value
                        // such as 4.9 for 5 is rejected.
                        for (int i = 0; i < BufferWidths.ValidBufferWidths.Length; i++)
                        {
                            if (sdMod.BufferWidth == BufferWidths.ValidBufferWidths[i])
                            {
                                bufferWidthFound = true;
                                break;
                            }
                        }

                        if (!bufferWidthFound)
                        {
                            throw new FOCUSException("A spray drift buffer width of " + sdMod.BufferWidth.ToString() + " m is not supported.");
                        }
                        break;

                    case SprayDriftModes.EnterDriftValues:
                        // Direct entry ignores the nozzle factor when it computes loadings, so any
                        // nonzero value is refused rather than silently dropped.
                        if (sdMod.NozzleReduction != 0)
                        {
                            throw new FOCUSException("Nozzle reduction must be 0% when entering mass loadings directly.");
                        }

                        if (sdMod.MassLoadingDitch < 0 || sdMod.MassLoadingStream < 0 || sdMod.MassLoadingPond < 0)
                        {
                            throw new FOCUSException("Spray drift loads must not be less than zero for a spray drift mitigation to be applied.");
                        }

                        // Get the spray drift value to check against the application rate
                        float sprayDiftLoad = sdMod.MassLoadingDitch;
                        // Takes the largest of the three water body loads, whatever this data
                        // set's water body is. For example, ditch 1, stream 3 and pond 2 give 3.
                        if (sprayDiftLoad < sdMod.MassLoadingStream)
                        {
                            sprayDiftLoad = sdMod.MassLoadingStream;
                        }
                        if (sprayDiftLoad < sdMod.MassLoadingPond)
                        {
                            sprayDiftLoad = sdMod.MassLoadingPond;
                        }
                        // First() throws if there are no applications; the division by 10 matches
                        // the conversion the processor uses for each application rate.
                        float applicationRateFirst = toxswaData.SupportData.Applications.First() / 10f;

                        // The hard Swan4 limit is checked before the softer check against the
                        // first application rate, so a load that breaks both throws and no warning
                        // is produced.
                        if (toxswaData.SwanVersionNumberForTOXSWA == SwanToxswaVersion.Swan4 && sprayDiftLoad >= LargestMassLoadingValueSwan4)
                        {
                            throw new FOCUSException("Spray drift loads must not be greater than " + LargestMassLoadingValueSwan4.ToString() + ".");
                        }
                        // Being above the first application rate is allowed and only adds a
                        // warning.
                        if (sprayDiftLoad > applicationRateFirst)
                        {
                            var warning = new StepFourWarning("Spray drift loads is greater than the first application rate: " + (applicationRateFirst) + " mg/m²", sessionId);

                            warnings.Add(warning);
                        }
                        break;

                    default:
                        throw new FOCUSException("No method for entering mass loadings has been selected.");
                }
            }

            // The list is empty when every check passed without a warning.
            return warnings;
        }
    }
}
