namespace SWAN.FOCUSData;

using Microsoft.Extensions.DependencyInjection;

/// <summary>
/// Provides methods for registering services within the <see cref="IServiceCollection"/>.
/// </summary>
public static class Initialiser
{
    /// <summary>
    /// Registers nothing; the body is empty, so calling it leaves the collection unchanged.
    /// </summary>
    public static void RegisterServices(IServiceCollection serviceCollection)
    {
    }
}
