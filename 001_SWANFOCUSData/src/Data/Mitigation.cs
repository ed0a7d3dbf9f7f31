/*
 * Lists the mitigation kinds; None is written when none applies.
 */
namespace SWAN.FOCUSData.Data
{
    public enum Mitigation
    {
        SprayDrift,
        RunOff,
        DepositionAfterVolatisation,
        None
    }
}
