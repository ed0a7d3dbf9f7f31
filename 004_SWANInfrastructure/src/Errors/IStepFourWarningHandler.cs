/*
 * Contract for presenting a step-four warning and getting back Continue or Cancel.
 */
namespace SWAN.Infrastructure.Errors
{
    public interface IStepFourWarningHandler
    {
        WarningResult PresentWarning(StepFourWarning warning, bool allowCancel);
    }

    public enum WarningResult
    {
        Continue,
        Cancel
    }
}
