/*
 * Registers the VFSMOD data handlers, runner, verifier and orchestrator with the dependency
 * injection container. These are singletons, while the process and process wrapper are transient,
 * so each resolution yields a new instance. That is what lets the singleton event runner obtain a
 * separate wrapper for each run.
 */
using Microsoft.Extensions.DependencyInjection;
using SWAN.Infrastructure.ProcessManagement;
using SWAN.Mitigations.RunOff.VfsMod.DataHandlers;
using SWAN.Mitigations.RunOff.VfsMod.Execution;

namespace SWAN.Mitigations.RunOff.VfsMod
{
    public static class Initialiser
    {
        public static void RegisterServices(IServiceCollection serviceCollection)
        {
            //Handlers
            serviceCollection.AddSingleton<IPrzmDataLoader, PrzmDataLoader>();
            serviceCollection.AddSingleton<IVfsCsvWriter, VfsCsvWriter>();

            //Execution
            serviceCollection.AddSingleton<IVfsModEventRunner, VfsModEventRunner>();
            serviceCollection.AddSingleton<IVfsModVerifier, VFSmodVerifier>();
            serviceCollection.AddSingleton<IVfsModOrchestrator, VfsModOrchestrator>();

            serviceCollection.AddSingleton<IPEHeadersHelper, PEHeadersHelper>();
            serviceCollection.AddTransient<IProcess, SwanProcess>();
            serviceCollection.AddTransient<IVfsModProcessWrapper, VfsModProcessWrapper>();
        }
    }
}
