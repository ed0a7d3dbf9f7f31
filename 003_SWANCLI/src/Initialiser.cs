/*
 * Collects the service registrations of the infrastructure, processing-engine and VFSmod run-off
 * libraries into the one collection that the CLI host builder supplies.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Swan.CLI
{
    internal static class Initialiser
    {
        internal static void RegisterServices(IServiceCollection serviceCollection)
        {
            SWAN.Infrastructure.Initialiser.RegisterServices(serviceCollection);
            Swan.ProcessingEngine.Initialiser.RegisterServices(serviceCollection);
            SWAN.Mitigations.RunOff.VfsMod.Initialiser.RegisterServices(serviceCollection);
        }
    }
}
