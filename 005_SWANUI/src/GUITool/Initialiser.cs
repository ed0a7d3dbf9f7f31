using SWAN.Mitigations.RunOff.VfsMod;
using Microsoft.Extensions.DependencyInjection;
using SWAN.Infrastructure;

namespace SWAN.UI.GUITool;

/// <summary>
/// Provides registration methods for the dependency injection (DI) services used by the application.
/// </summary>
/// <remarks>The Initialiser class centralises the registration of service dependencies required by the
/// application. These methods are typically called during application startup to configure the DI container.</remarks>
public static class Initialiser
{
    /// <summary>
    /// Registers the required services for the application with the provided service collection.
    /// </summary>
    /// <remarks>This method should be called during application startup to ensure all necessary services
    /// are available for dependency injection throughout the application.</remarks>
    /// <param name="serviceCollection">The collection to which the application's services will be added.</param>
    public static void RegisterServices(IServiceCollection serviceCollection)
    {
        // Infrastructure registrations go in first, then the processing engine, then the VfsMod
        // mitigation; keep this order if a later registration relies on services added by an
        // earlier one.
        Infrastructure.Initialiser.RegisterServices(serviceCollection);

        Swan.ProcessingEngine.Initialiser.RegisterServices(serviceCollection);

        // Written fully qualified because the VfsMod namespace is imported and also declares an
        // Initialiser, which would otherwise clash with this class name.
        SWAN.Mitigations.RunOff.VfsMod.Initialiser.RegisterServices(serviceCollection);
    }
}
