namespace Swan.ProcessingEngine;

using Microsoft.Extensions.DependencyInjection;

/// <summary>
/// Methods for setting up services required by this library.
/// </summary>
public static class Initialiser
{
    /// <summary>
    /// Register services required by this library in the provided service collection.
    /// </summary>
    /// <param name="serviceCollection">Application-level service collection.</param>
    public static void RegisterServices(IServiceCollection serviceCollection)
    {
        // This library adds no services of its own; it only forwards registration to the FOCUS
        // data library, so it must still be called for those to be present.
        SWAN.FOCUSData.Initialiser.RegisterServices(serviceCollection);
    }
}
