using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using System;
using System.Globalization;
using System.IO;

namespace Swan.ProcessingEngine.RunOffModification
{
    /// <summary>
    /// Class to deal with loading and saving FOCUS object data relating to Runoff (not VFSMod)
    /// and any other mitigation parameters
    /// </summary>
    public class ROFileHandler
    {
        #region Constants

        /// <summary>
        /// The run-off reduction mode text label.
        /// </summary>
        private const string RunOffReductionModeLabel = "Reduction run-off mode:                 ";

        /// <summary>
        /// The run-off volume reduction text label.
        /// </summary>
        private const string RunOffVolumeReductionLabel = "Fractional reduction in run-off volume: ";

        /// <summary>
        /// The run-off flux reduction text label.
        /// </summary>
        private const string RunOffFluxReductionLabel = "Fractional reduction in run-off flux:   ";

        /// <summary>
        /// The erosion mass reduction text label.
        /// </summary>
        private const string ErosionMassReductionLabel = "Fractional reduction in erosion mass:   ";

        /// <summary>
        /// The erosion flux reduction text label.
        /// </summary>
        private const string ErosionFluxReductionLabel = "Fractional reduction in erosion flux:   ";

        /// <summary>
        /// The filter strip buffer width text label.
        /// </summary>
        private const string FilterStripBufferWidthLabel = "Filter strip buffer width:              ";

        #endregion

        #region Constructors
        /// <summary>
        /// Prevents a default instance of the <see cref="ROFileHandler" /> class from being created.
        /// </summary>
        private ROFileHandler()
        {
        }
        #endregion

        /// <summary>
        /// Loads the run-off parameters from the input stream
        /// </summary>
        /// <param name="textReader">The stream from which to load</param>
        /// <param name="runoffModification">The runoff parameters to save to</param>
        /// <param name="fileFormat">The file format version</param>
        /// <exception cref="FOCUSException">An error occurred while loading run-off parameters.</exception>
        public static void Load(TextReader textReader, ROModification runoffModification, double fileFormat)
        {
            // Files older than format 2.0 carry no mode line and are read as manual reduction. The
            // labels must be read in the same order that Save writes them.
            lock (typeof(ROFileHandler))
            {
                try
                {
                    if (fileFormat >= 2.0)
                    {
                        // A RunOffMode.None value read here reaches the default branch and throws,
                        // although Save also throws for it.
                        runoffModification.ReductionMode = ParseHelper.GetEnumParameterValue<RunOffMode>(textReader, RunOffReductionModeLabel);
                    }
                    else
                    {
                        // no reduction mode parameter
                        runoffModification.ReductionMode = RunOffMode.ManualReduction;
                    }

                    switch (runoffModification.ReductionMode)
                    {
                        case RunOffMode.ManualReduction:
                            runoffModification.RunoffVolumeFR = ParseHelper.GetSingleParameterValue(textReader, RunOffVolumeReductionLabel);
                            runoffModification.RunoffFluxFR = ParseHelper.GetSingleParameterValue(textReader, RunOffFluxReductionLabel);
                            runoffModification.ErosionMassFR = ParseHelper.GetSingleParameterValue(textReader, ErosionMassReductionLabel);
                            runoffModification.ErosionFluxFR = ParseHelper.GetSingleParameterValue(textReader, ErosionFluxReductionLabel);
                            break;
                        case RunOffMode.VfsMod:
                            runoffModification.StripBufferWidth = ParseHelper.GetSingleParameterValue(textReader, FilterStripBufferWidthLabel);
                            break;
                        default:
                            throw new FOCUSException("Unrecognized Run-off reduction mode: " + runoffModification.ReductionMode);
                    }
                }
                catch (FOCUSException exc)
                {
                    // Only FOCUSException is wrapped. Other exceptions from the reader propagate
                    // unchanged, unlike Save, which wraps every exception.
                    throw new FOCUSException("An error occurred while loading run-off parameters:", exc);
                }
            }
        }

        /// <summary>
        /// Saves the run-off reduction parameters data to the specified stream.
        /// </summary>
        /// <param name="textWriter">the text writer that carries the reference to the steps data file</param>
        /// <param name="runoffModification">The runoff modification parameters to save</param>
        /// <exception cref="FOCUSException">An error occurred while saving run-off parameters.</exception>
        public static void Save(TextWriter textWriter, ROModification runoffModification)
        {
            lock (typeof(ROFileHandler))
            {
                try
                {
                    // The mode line is always written first, giving the format-2.0 layout that
                    // Load expects. Values use the invariant culture so the decimal separator does
                    // not depend on the machine.
                    textWriter.WriteLine(RunOffReductionModeLabel + runoffModification.ReductionMode);
                    switch (runoffModification.ReductionMode)
                    {
                        case RunOffMode.ManualReduction:
                            // Only the parameters belonging to the current mode are written; the
                            // others are not persisted.
                            textWriter.WriteLine(RunOffVolumeReductionLabel + runoffModification.RunoffVolumeFR.ToString(CultureInfo.InvariantCulture));
                            textWriter.WriteLine(RunOffFluxReductionLabel + runoffModification.RunoffFluxFR.ToString(CultureInfo.InvariantCulture));
                            textWriter.WriteLine(ErosionMassReductionLabel + runoffModification.ErosionMassFR.ToString(CultureInfo.InvariantCulture));
                            textWriter.WriteLine(ErosionFluxReductionLabel + runoffModification.ErosionFluxFR.ToString(CultureInfo.InvariantCulture));
                            break;
                        case RunOffMode.VfsMod:
                            textWriter.WriteLine(FilterStripBufferWidthLabel + runoffModification.StripBufferWidth.ToString(CultureInfo.InvariantCulture));
                            break;
                        default:
                            throw new FOCUSException("Unrecognized Run-off reduction mode: " + runoffModification.ReductionMode);
                    }
                }
                catch (Exception exc)
                {
                    throw new FOCUSException("An error occurred while saving run-off parameters: " + exc.Message, exc);
                }
            }
        }
    }
}
