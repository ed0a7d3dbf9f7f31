/*
 * Adds the file, directory, accessibility, zip and log services to a service collection, so they
 * can be injected into the other libraries' types. The IO helpers are singletons shared by every
 * consumer.
 */
using Microsoft.Extensions.DependencyInjection;
using SWAN.Infrastructure.IOHelpers;

namespace SWAN.Infrastructure
{
    /// <summary>
    /// Registers the infrastructure services that the other libraries depend on.
    /// </summary>
    public static class Initialiser
    {
        public static void RegisterServices(IServiceCollection serviceCollection)
        {
            serviceCollection.AddSingleton<IFileService, FileService>();
            serviceCollection.AddSingleton<IFileIoHelper, FileIoHelper>();
            serviceCollection.AddSingleton<IDirectoryHelper, DirectoryHelper>();
            serviceCollection.AddSingleton<IFileAccessibilityChecker, FileAccessibilityChecker>();
            serviceCollection.AddSingleton<IZipArchiveHelper, ZipArchiveHelper>();
            // Transient, so each resolved ILogger is a new Logger with its own in-memory log text.
            serviceCollection.AddTransient<ILogger, Logger>();
        }
    }
}
