/*
 * Runs the console program's non-public static Main in-process and checks, from what it writes to
 * the console, that bad arguments are reported before anything is processed. RunCli swaps
 * Console.Out for a StringWriter during the call and restores it in a finally block.
 */
using System.IO;
using System.Reflection;
using Xunit;

namespace SWAN.Tests
{
    /// <summary>
    /// Tests in this collection run one at a time, so no two of them swap the process-wide
    /// Console.Out at once.
    /// </summary>
    [Collection("Console")]
    public class CliTests
    {
        private static string RunCli(params string[] args)
        {
            var main = typeof(SWAN.CLI.CLI).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            var output = new StringWriter();
            var original = Console.Out;
            Console.SetOut(output);
            try
            {
                // The collection expression wraps args as the single string[] argument that Main
                // takes.
                main.Invoke(null, [args]);
            }
            finally
            {
                Console.SetOut(original);
            }

            return output.ToString();
        }

        [Fact]
        public void ArgumentsAreCheckedBeforeAnythingIsProcessed()
        {
            var none = RunCli();
            Assert.Contains("Version", none);
            Assert.Contains("Insufficient number of arguments", none);
            Assert.Contains("SWAN.CLI.exe -p parameterFilePath [-t filePath]", none);

            Assert.Contains("Illegal flag: -x", RunCli("-x", "y"));

            var missing = RunCli("-p", "missing.tpf");
            Assert.Contains("The parameter file could not be found:", missing);
            Assert.Contains("missing.tpf", missing);
            Assert.DoesNotContain("processed", missing);
        }
    }
}
