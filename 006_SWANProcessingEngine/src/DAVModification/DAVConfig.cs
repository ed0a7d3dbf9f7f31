/*
 * Immutable record of dry deposition mitigation settings: a vapour pressure threshold plus
 * contribution factor, width factor and time offset for ponds, ditches and streams.
 */
namespace Swan.ProcessingEngine.DAVModification;

public record DAVConfig(
    double VapourPressureThreshold,
    float PondContributionFactor,
    float PondWidthFactor,
    int PondTimeOffset,
    float DitchContributionFactor,
    float DitchWidthFactor,
    int DitchTimeOffset,
    float StreamContributionFactor,
    float StreamWidthFactor,
    int StreamTimeOffset)
{
    private DAVConfig() : this(0d, 0f, 0f, 0, 0f, 0f, 0, 0f, 0f, 0)
    {
    }
}
