/*
 * Reads and writes spray drift modification settings as labelled text lines. Load reads the values
 * in a fixed label order through ParseHelper and fills an SDModification; Save writes the same
 * labels in the same order. The three yes/no flags on disk collapse into one SprayDriftMode, and
 * Load accepts a file only when exactly one of them is yes. Both methods hold the same lock, and
 * both wrap any failure in a FOCUSException.
 */
namespace Swan.ProcessingEngine.SprayDriftModification
{
    using System;
    using System.Globalization;
    using System.IO;
    using SWAN.Infrastructure.Errors;
    using SWAN.Infrastructure.IOHelpers;

    /// <summary>
    /// Provides functions for reading and writing spray drift modification settings.
    /// </summary>
    public class SDFileHandler
    {
        /// <summary>
        /// Each label is written by Save and also passed to ParseHelper by Load, so editing one,
        /// including its trailing spaces, changes both the written format and what Load looks for.
        /// </summary>
        private const string NozzleReductionLabel = "Nozzle reduction (%): ";
        private const string UseStep3Label = "Use Step 3 mass loadings: ";
        private const string SelectBufferWidthLabel = "Select buffer width: ";
        private const string BufferWidthLabel = "Buffer width (m):    ";
        private const string EnterMassLoadingsDirectlyLabel = "Enter mass loadings directly: ";
        private const string PondMassLoadingLabel = "Pond mass loading (mg/m²):    ";
        private const string DitchMassLoadingLabel = "Ditch mass loading (mg/m²):   ";
        private const string StreamMassLoadingLabel = "Stream mass loading (mg/m²):  ";

        /// <summary>
        /// The private constructor stops instances from being created; every member is static.
        /// </summary>
        private SDFileHandler()
        {
            // Static utility type
        }

        /// <summary>
        /// Loads spray drift parameters from a store .spr file.
        /// </summary>
        /// <param name="textReader">TextReader used to parse spray drift settings.</param>
        /// <param name="sprayDriftModification">Spray drift modification to populate.</param>
        /// <param name="fileFormat">File format version.</param>
        public static void Load(TextReader textReader, SDModification sprayDriftModification, double fileFormat)
        {
            // Save locks on the same type object, so a Load and a Save in this process cannot run
            // at the same time.
            lock (typeof(SDFileHandler))
            {
                try
                {
                    // Starting from Unknown lets the later flag checks tell whether an earlier
                    // flag has already claimed a mode.
                    sprayDriftModification.SprayDriftMode = SprayDriftModes.Unknown;
                    sprayDriftModification.NozzleReduction = ParseHelper.GetSingleParameterValue(textReader, NozzleReductionLabel);
                    if (ParseHelper.GetBoolParameterValue(textReader, UseStep3Label))
                    {
                        sprayDriftModification.SprayDriftMode = SprayDriftModes.UseFOCUSValues;
                    }

                    // Example: with Step 3 set to yes, the mode is already UseFOCUSValues here, so
                    // a second yes for buffer width throws below.
                    if (ParseHelper.GetBoolParameterValue(textReader, SelectBufferWidthLabel))
                    {
                        if (sprayDriftModification.SprayDriftMode == SprayDriftModes.Unknown)
                        {
                            sprayDriftModification.SprayDriftMode = SprayDriftModes.EnterBufferWidth;
                        }
                        else
                        {
                            throw new FOCUSException("Only one method for entering mass loadings may be selected");
                        }
                    }

                    // The buffer width is read whatever the mode, so a stored width survives even
                    // when buffer mode is not selected.
                    sprayDriftModification.BufferWidth = ParseHelper.GetSingleParameterValue(textReader, BufferWidthLabel);
                    if (ParseHelper.GetBoolParameterValue(textReader, EnterMassLoadingsDirectlyLabel))
                    {
                        if (sprayDriftModification.SprayDriftMode == SprayDriftModes.Unknown)
                        {
                            sprayDriftModification.SprayDriftMode = SprayDriftModes.EnterDriftValues;
                        }
                        else
                        {
                            throw new FOCUSException("Only one method for entering mass loadings may be selected");
                        }
                    }

                    // The mass loadings are likewise read in every mode, not only in
                    // EnterDriftValues.
                    sprayDriftModification.MassLoadingPond = ParseHelper.GetSingleParameterValue(textReader, PondMassLoadingLabel);
                    sprayDriftModification.MassLoadingDitch = ParseHelper.GetSingleParameterValue(textReader, DitchMassLoadingLabel);
                    sprayDriftModification.MassLoadingStream = ParseHelper.GetSingleParameterValue(textReader, StreamMassLoadingLabel);

                    // All three flags set to no leave the mode Unknown, which is rejected here
                    // after all the values are read.
                    if (sprayDriftModification.SprayDriftMode == SprayDriftModes.Unknown)
                    {
                        throw new FOCUSException("No method for entering mass loadings has been selected");
                    }
                }
                catch (Exception e)
                {
                    // The FOCUSExceptions thrown above are also wrapped here, so their specific
                    // message ends up as the inner exception.
                    throw new FOCUSException("An error occurred while loading spray drift parameters: ", e);
                }
            }
        }

        /// <summary>
        /// Saves spray drift parameters to a store .spr file.
        /// </summary>
        /// <param name="textWriter">TextWriter in which to write spray drift settings.</param>
        /// <param name="sprayDriftModification">Spray drift modification to serialise.</param>
        public static void Save(TextWriter textWriter, SDModification sprayDriftModification)
        {
            lock (typeof(SDFileHandler))
            {
                try
                {
                    // Invariant culture keeps the decimal separator a dot whatever the machine's
                    // locale, so 0.75 is written as "0.75" and never as "0,75".
                    textWriter.WriteLine(NozzleReductionLabel + sprayDriftModification.NozzleReduction.ToString(CultureInfo.InvariantCulture));
                    textWriter.WriteLine(string.Empty);
                    // Each flag is yes only for its own mode, so the three known modes give
                    // exactly one yes. Unknown writes all three as no, which Load later rejects.
                    textWriter.WriteLine(UseStep3Label + ParseHelper.GetYesNoFromBool(sprayDriftModification.SprayDriftMode == SprayDriftModes.UseFOCUSValues));
                    textWriter.WriteLine(string.Empty);
                    textWriter.WriteLine(SelectBufferWidthLabel + ParseHelper.GetYesNoFromBool(sprayDriftModification.SprayDriftMode == SprayDriftModes.EnterBufferWidth));
                    textWriter.WriteLine(BufferWidthLabel + sprayDriftModification.BufferWidth.ToString(CultureInfo.InvariantCulture));
                    textWriter.WriteLine(string.Empty);
                    textWriter.WriteLine(EnterMassLoadingsDirectlyLabel + ParseHelper.GetYesNoFromBool(sprayDriftModification.SprayDriftMode == SprayDriftModes.EnterDriftValues));
                    textWriter.WriteLine(PondMassLoadingLabel + sprayDriftModification.MassLoadingPond.ToString(CultureInfo.InvariantCulture));
                    textWriter.WriteLine(DitchMassLoadingLabel + sprayDriftModification.MassLoadingDitch.ToString(CultureInfo.InvariantCulture));
                    textWriter.WriteLine(StreamMassLoadingLabel + sprayDriftModification.MassLoadingStream.ToString(CultureInfo.InvariantCulture));
                }
                catch (Exception e)
                {
                    // Unlike Load, this message also appends the inner exception's text.
                    throw new FOCUSException("An error occurred while saving spray drift parameters: " + e.Message, e);
                }
            }
        }
    }
}
