namespace SWAN.UI.Wizard;

/// <summary>
/// These are the enumerations values for the wizard directions.
/// </summary>
public enum WizardDirections
{
    /// <summary>
    /// Which way the wizard is moving between pages.
    /// </summary>
    Next,
    Back
}
