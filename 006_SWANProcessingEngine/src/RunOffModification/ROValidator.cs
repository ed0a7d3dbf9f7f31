/*
 * Checks a run-off modification before it is applied, and throws a FOCUSException on the first
 * parameter that fails. The class has only static members and a private constructor, so it is
 * never instantiated. Manual reduction requires each of the four fractional reductions to lie in
 * the closed range 0 to 1. VFSMOD mode requires the buffer strip width to match one of the widths
 * in BufferWidths.ValidBufferWidths.
 */
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.Lookups;
using System;

namespace Swan.ProcessingEngine.RunOffModification
{
    /// <summary>
    /// Class used to validate ROModification parameters.
    /// </summary>
    public class ROValidator
    {
        private const string RunOffFlux = "run-off flux (frf)";

        private const string RunOffVolume = "run-off volume (frv)";

        private const string ErosionFlux = "erosion flux (fef)";

        private const string ErosionMass = "erosion mass (fem)";

        private const string MessageStart = "Invalid parameter: fractional reduction in ";

        private const string MessageBetweenOneAndZero = "Value must be between 0 and 1.";

        private const string MessageBufferStrip = " due to buffer strip.";

        // <summary>
        // Constructor made private to prevent instantiation 
        // </summary>
        private ROValidator()
        {
        }

        /// <summary>
        /// Validate a given ROModification object.
        /// </summary>
        /// <exception cref="FOCUSException">Thrown when parameter validation fails.</exception>
        public static void Validate(ROModification runoffModification)
        {
            // Every call holds a lock on the type object, so concurrent validations run one at a
            // time.
            lock (typeof(ROValidator))
            {
                // The message reads, for example, "Invalid parameter: fractional reduction in
                // run-off volume (frv) due to buffer strip." followed by a new line and the range
                // text.
                string validRange = MessageBufferStrip + Environment.NewLine + MessageBetweenOneAndZero;
                // Any mode other than these two has no case here, so it passes without checks.
                switch (runoffModification.ReductionMode)
                {
                    case RunOffMode.ManualReduction:
                        // The bounds are inclusive, so 0 and 1 pass while -0.1 or 1.5 throw. The
                        // fractions are checked in this fixed order, and only the first failure is
                        // reported.
                        if (runoffModification.RunoffVolumeFR < 0 || runoffModification.RunoffVolumeFR > 1)
                        {
                            throw new FOCUSException(MessageStart + RunOffVolume + validRange);
                        }

                        if (runoffModification.RunoffFluxFR < 0 || runoffModification.RunoffFluxFR > 1)
                        {
                            throw new FOCUSException(MessageStart + RunOffFlux + validRange);
                        }

                        if (runoffModification.ErosionFluxFR < 0 || runoffModification.ErosionFluxFR > 1)
                        {
                            throw new FOCUSException(MessageStart + ErosionFlux + validRange);
                        }

                        if (runoffModification.ErosionMassFR < 0 || runoffModification.ErosionMassFR > 1)
                        {
                            throw new FOCUSException(MessageStart + ErosionMass + validRange);
                        }

                        break;
                    case RunOffMode.VfsMod:
                        bool matchingBufferWidth = false;
                        // The width must equal a listed width exactly under float equality. A near
                        // value such as 9.99 against 10 is rejected.
                        foreach (float width in BufferWidths.ValidBufferWidths)
                        {
                            if (runoffModification.StripBufferWidth == width)
                            {
                                matchingBufferWidth = true;
                                break;
                            }
                        }
                        if (!matchingBufferWidth)
                        {
                            throw new FOCUSException("A runoff buffer width of " + runoffModification.StripBufferWidth + " m is not supported.");
                        }
                        break;
                }
            }
        }
    }
}
