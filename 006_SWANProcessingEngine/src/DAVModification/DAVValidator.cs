using SWAN.FOCUSData.Data;
using SWAN.Infrastructure.Errors;

namespace Swan.ProcessingEngine.DAVModification;

/// <summary>
/// Class for checking parameter values in <b>DAVModification</b> objects.
/// The class provides a single method <b>Validate()</b> which will throw
/// a <b>FOCUSException</b> if a parameter value is out of range.
/// The class is thread safe.
/// </summary>
public class DAVValidator
{
    #region Fields

    /// <summary>
    /// The valid range for the deposition time offset is -8 to +14.
    /// </summary>
    public const int MaxNegativeTimeOffset = -8;

    /// <summary>
    /// The maximum positive time offset.
    /// </summary>
    public const int MaxPositiveTimeOffset = 14;
    #endregion

    /// <summary>
    /// Prevents a default instance of the <see cref="DAVValidator"/> class from being created.
    /// </summary>
    private DAVValidator()
    {
    }

    /// <summary>
    /// Validates the specified dry deposition mitigation settings.
    /// </summary>
    /// <param name="davModification">The DAV modification to validate.</param>
    /// <param name="toxswaData">The applicable toxswa data.</param>
    /// <exception cref="SWAN.Infrastructure.Errors.FOCUSException">Configured dry deposition config values may not be empty or may not differ from default values.</exception>
    public static void Validate(DAVModification davModification, TOXSWAData toxswaData)
    {
        // Locking on the type serializes all validations.
        lock (typeof(DAVValidator))
        {
            // Checks run in this order, so a changed fixed parameter is reported before a bad
            // offset or rate.
            CheckNonEditableParameters(davModification.DAVConfig!);
            CheckTimeOffsets(davModification.DAVConfig!);
            CheckDepositionValues(davModification, toxswaData);
        }
    }

    /// <summary>
    /// Checks the deposition values for validity.
    /// </summary>
    /// <param name="davModification">The dav mitigation.</param>
    /// <param name="toxswaData">The toxswa data.</param>
    /// <exception cref="SWAN.Infrastructure.Errors.FOCUSException">Deposition must at least be zero and can at most be equal to the application rate divided with 10.</exception>
    private static void CheckDepositionValues(DAVModification davModification, TOXSWAData toxswaData)
    {
        float[,] depositionRates = davModification.DepositionValues;
        // The outer loop runs over application columns and the inner loop over hours, so the first
        // error reported is the earliest hour of the lowest application.
        for (var x = 0; x < depositionRates.GetLength(1); x++)
        {
            for (var y = 0; y < depositionRates.GetLength(0); y++)
            {
                float val = depositionRates[y, x];
                if (val < 0.0f)
                {
                    // Negative rates are rejected in every column, including columns past the
                    // number of applications.
                    throw new FOCUSException("Deposition must not be less than zero: " + val + " mg/m²");
                }
                else if (x < toxswaData.SupportData.NumberOfApplications)
                {
                    // x is smaller than apps count, meaning the deposition value is for an actual application
                    // Get the applied application rate
                    float applicationRate = toxswaData.SupportData.Applications.ElementAt(x);

                    // If the value exceeds the application rate we are in trouble
                    // Rember to scale the PRZM/MACRO aplication rates as they are mg/dm²
                    if (val > (applicationRate / 10.0f))
                    {
                        // Support-file application rates are divided by 10 to convert to the same
                        // unit as the rate. For example, 5 becomes 0.5 mg/m², and any hourly rate
                        // above 0.5 fails.
                        throw new FOCUSException(
                            "Deposition must not exceed the application rate for application " +
                            (x + 1) + " (" + (applicationRate / 10.0f) + " mg/m² in " +
                            toxswaData.SupportFileName + ").");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks the non-editable mitigation parameters.
    /// </summary>
    /// <param name="davConfig">The dav configuration object.</param>
    /// <exception cref="SWAN.Infrastructure.Errors.FOCUSException">When any of the non-editable parameters differ from the loaded default values.</exception>
    private static void CheckNonEditableParameters(DAVConfig davConfig)
    {
        // Create a new config object to get the default values
        var newConfig = new DAVModification();
        // Constructing a DAVModification reloads DAV.config from disk, so these defaults are the
        // file's current values, and a missing file throws here.
        var txt = " must not be different from the value in the configuration file.";

        // These nine factors and offsets must equal the file values exactly, using float equality
        // with no tolerance.
        if (davConfig.PondContributionFactor != newConfig.DAVConfig!.PondContributionFactor)
        {
            throw new FOCUSException("Pond contribution factor" + txt);
        }

        if (davConfig.PondWidthFactor != newConfig.DAVConfig.PondWidthFactor)
        {
            throw new FOCUSException("Pond width factor" + txt);
        }

        if (davConfig.PondTimeOffset != newConfig.DAVConfig.PondTimeOffset)
        {
            throw new FOCUSException("Pond time offset" + txt);
        }

        if (davConfig.DitchContributionFactor != newConfig.DAVConfig.DitchContributionFactor)
        {
            throw new FOCUSException("Ditch contribution factor" + txt);
        }

        if (davConfig.DitchWidthFactor != newConfig.DAVConfig.DitchWidthFactor)
        {
            throw new FOCUSException("Ditch width factor" + txt);
        }

        if (davConfig.DitchTimeOffset != newConfig.DAVConfig.DitchTimeOffset)
        {
            throw new FOCUSException("Ditch time offset" + txt);
        }

        if (davConfig.StreamContributionFactor != newConfig.DAVConfig.StreamContributionFactor)
        {
            throw new FOCUSException("Stream contribution factor" + txt);
        }

        if (davConfig.StreamWidthFactor != newConfig.DAVConfig.StreamWidthFactor)
        {
            throw new FOCUSException("Stream width factor" + txt);
        }

        if (davConfig.StreamTimeOffset != newConfig.DAVConfig.StreamTimeOffset)
        {
            throw new FOCUSException("Stream time offset" + txt);
        }
    }

    /// <summary>
    /// Checks the time offsets.
    /// </summary>
    /// <param name="davConfig">The dav configuration object.</param>
    /// <exception cref="SWAN.Infrastructure.Errors.FOCUSException">When any of the deposition time offsets are out of range for a specific water body.</exception>
    private static void CheckTimeOffsets(DAVConfig davConfig)
    {
        // The bounds are inclusive, so both −8 and 14 are accepted.
        var errorMessage = " must be in the range " + MaxNegativeTimeOffset + " to " + MaxPositiveTimeOffset + ".";
        if (davConfig.PondTimeOffset < MaxNegativeTimeOffset || davConfig.PondTimeOffset > MaxPositiveTimeOffset)
        {
            throw new FOCUSException("Pond time offset" + errorMessage);
        }

        if (davConfig.DitchTimeOffset < MaxNegativeTimeOffset || davConfig.DitchTimeOffset > MaxPositiveTimeOffset)
        {
            throw new FOCUSException("Ditch time offset" + errorMessage);
        }

        if (davConfig.StreamTimeOffset < MaxNegativeTimeOffset || davConfig.StreamTimeOffset > MaxPositiveTimeOffset)
        {
            throw new FOCUSException("Stream time offset" + errorMessage);
        }
    }
}
