using System;
using Microsoft.Extensions.DependencyInjection;

namespace SWAN.Infrastructure
{
    /// <summary>
    /// Holds the application's service provider for code that is not built by the container.
    /// </summary>
    public static class ServiceContainer
    {
        private static IServiceProvider serviceProvider;

        public static void Initialise(IServiceProvider provider)
        {
            serviceProvider = provider;
        }

        public static T GetService<T>() => serviceProvider.GetRequiredService<T>();
    }
}
