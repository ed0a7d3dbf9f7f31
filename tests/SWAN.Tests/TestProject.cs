using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Extensions.DependencyInjection;
using SWAN.FOCUSData.Data;
using SWAN.FOCUSData.DataHandlers;
using SWAN.Infrastructure;
using SWAN.Infrastructure.IOHelpers;
using Swan.ProcessingEngine;
using SWAN.ProcessingEngine;
using Xunit;

namespace SWAN.Tests
{
    /// <summary>
    /// The test project in the test bin, processed as the console program does it.
    /// </summary>
    internal static class TestProject
    {
        public static readonly string DataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData");
        public static readonly string SourceFolder = Path.Combine(DataFolder, "Project1");
        public static readonly string TempFolder = Path.Combine(Path.GetTempPath(), "SWAN_Tests_" + Guid.NewGuid().ToString("N"));

        static TestProject()
        {
            // As the console program's Main: its three libraries' services, and the IO culture.
            var services = new ServiceCollection();
            SWAN.Infrastructure.Initialiser.RegisterServices(services);
            Swan.ProcessingEngine.Initialiser.RegisterServices(services);
            SWAN.Mitigations.RunOff.VfsMod.Initialiser.RegisterServices(services);
            ServiceContainer.Initialise(services.BuildServiceProvider());
            CultureInfo.DefaultThreadCurrentCulture = IOHelper.IOCulture;
        }

        public static string NewFolder()
        {
            var folder = Path.Combine(TempFolder, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Processes a copy of a test parameter file that reads the test project and writes to a new
        /// "Mitigated" folder, with lines starting with a change's label replaced by its line.
        /// Returns that output folder.
        /// </summary>
        public static string Process(string parameterFile, string toxswa = null, params (string Label, string Line)[] changes)
        {
            var folder = NewFolder();
            var output = Path.Combine(folder, "Mitigated");
            changes = changes.Concat([("Source project path:", "Source project path: " + SourceFolder), ("Output project path:", "Output project path: " + output)]).ToArray();
            var lines = File.ReadAllLines(Path.Combine(DataFolder, parameterFile))
                .Select(line => changes.Where(c => line.StartsWith(c.Label)).Select(c => c.Line).FirstOrDefault() ?? line);
            var copy = Path.Combine(folder, parameterFile);
            File.WriteAllLines(copy, lines);

            new ProcessingService(copy, toxswa, DegreeOfParallelism.Medium).Process(new Swan.CLI.ConsoleFeedbackHandler());
            return output;
        }

        /// <summary>
        /// Processes the parameter file again under a culture that writes a decimal comma and checks
        /// that every text file equals the one in 'expected', folders and dates aside.
        /// </summary>
        public static void ProcessesAlikeUnderACommaCulture(string expected, string parameterFile, string toxswa = null)
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            string output;
            try
            {
                output = Process(parameterFile, toxswa);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            var files = Directory.GetFiles(expected, "*", SearchOption.AllDirectories).Where(x => !x.EndsWith(".zip") && !x.EndsWith("SWAN_log.txt")).ToList();
            Assert.NotEmpty(files);
            Assert.All(files, x => Assert.Equal(Text(x, expected), Text(output + x.Substring(expected.Length), output)));

            static string Text(string file, string folder) => string.Join("\n", File.ReadLines(file)
                .Where(x => !x.Contains("Date Modified") && !x.Contains(" created on "))
                .Select(x => x.Replace('\\', '/').Replace(Path.GetDirectoryName(folder), "OUTPUT")));
        }

        /// <summary>
        /// One run of the test project, loaded with its support files.
        /// </summary>
        public static TOXSWAData Load(string runId)
        {
            var manager = new FOCUSDataManager(new Logger());
            manager.Load(SourceFolder, false, true);
            return manager.TOXSWADataArray.Single(x => x.RunID == runId);
        }

        /// <summary>
        /// The values after the first line that starts with the key (leading blanks ignored).
        /// </summary>
        public static string[] Row(string path, string key) =>
            File.ReadLines(path).Select(x => x.Trim()).First(x => x.StartsWith(key))
                .Substring(key.Length).Split([' '], StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// The processing tests run one at a time; their folders are removed after the last.
    /// </summary>
    [CollectionDefinition("Processing")]
    public class ProcessingCollection : ICollectionFixture<ProcessingCollection.TempFolderRemover>
    {
        public class TempFolderRemover : IDisposable
        {
            public void Dispose()
            {
                if (Directory.Exists(TestProject.TempFolder))
                {
                    Directory.Delete(TestProject.TempFolder, true);
                }
            }
        }
    }
}
