/*
 * Runs TOXSWA through TOXSWAProcessHandler on a processed copy of the test project, using
 * TOXSWA_SWAN5.exe from the test output folder. The first test runs the output project's txw
 * files, including an unreadable one, and checks the summary files, the single failure warning and
 * the start/stop events. The second keeps runs blocked on a named pipe to check the limit on
 * parallel runs. It also checks that cancelling stops the running ones and never starts the rest.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Swan.ProcessingEngine.Parameters;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.ProcessManagement;
using SWAN.ProcessingEngine;
using Xunit;

namespace SWAN.Tests
{
    /// <summary>
    /// TOXSWA runs through TOXSWAProcessHandler with the stand-in program on a processed test project.
    /// </summary>
    [Collection("Processing")]
    public class ToxswaRunTests
    {
        /// <summary>
        /// Path to TOXSWA_SWAN5.exe in the test assembly's folder.
        /// </summary>
        private static readonly string StandIn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TOXSWA_SWAN5.exe");

        /// <summary>
        /// Records each warning and lets processing go on; it uses a concurrent queue because
        /// warnings may arrive from runs going on in parallel.
        /// </summary>
        private class Warnings : IStepFourWarningHandler
        {
            public readonly ConcurrentQueue<string> Messages = new();

            public WarningResult PresentWarning(StepFourWarning warning, bool allowCancel)
            {
                Messages.Enqueue(warning.Message);
                return WarningResult.Continue;
            }
        }

        [Fact]
        public async Task EachTxwIsRunAndAnUnreadableOneIsReported()
        {
            var output = TestProject.Process("Project1_Manual.tpf");
            var toxswa = Path.Combine(output, "TOXSWA");
            File.WriteAllText(Path.Combine(toxswa, "broken.txw"), "no tables here");
            var warnings = new Warnings();
            var handler = new TOXSWAProcessHandler(warnings) { UserSelectedNumberOfProcesses = 2 };
            var events = 0;
            // Counts start and stop events; Interlocked is used because they can be raised from
            // several runs at once.
            handler.ProcessStartedOrStopped += (_, _) => Interlocked.Increment(ref events);

            // The bare name the parameter file gives is found beside the program.
            var runs = ProcessingService.CreateToxswaProcesses([new ProjectData { OutputProjectPath = output, TOXSWALocation = "TOXSWA_SWAN5.exe" }]);
            var task = handler.StartProcesses(runs);
            // Racing the run against a 60 s delay makes the test fail rather than hang if the runs
            // never finish.
            Assert.Same(task, await Task.WhenAny(task, Task.Delay(60000)));

            foreach (var runId in new[] { "00001d_pa", "00002s_pa" })
            {
                Assert.Contains("The run time was", File.ReadAllText(Path.Combine(toxswa, runId + ".sum")));
            }

            // The unreadable file gets no summary and exactly one warning naming its run.
            Assert.False(File.Exists(Path.Combine(toxswa, "broken.sum")));
            Assert.StartsWith("TOXSWA run broken failed:", Assert.Single(warnings.Messages));
            // Six events: one start and one stop for each of the three runs.
            Assert.Equal(6, events);
            Assert.False(handler.AnyProcessesRunning);
        }

        [Fact]
        public async Task NoMoreThanTheChosenNumberRunAtOnceAndCancelStopsThemAndDropsTheRest()
        {
            // Runs whose support file is a named pipe that nobody writes to go on until stopped.
            var output = TestProject.Process("Project1_Manual.tpf");
            var folder = TestProject.NewFolder();
            var pipe = Path.Combine(folder, "pipe");
            // Creates a FIFO with the mkfifo command, so this test needs a system that has it.
            Process.Start("mkfifo", pipe).WaitForExit();
            var lines = File.ReadAllLines(Path.Combine(output, "TOXSWA", "00001d_pa.txw"));
            // The line after "table Soil Substances" names the support file, so pointing it at the
            // pipe blocks the run while it reads.
            lines[Array.IndexOf(lines, "table Soil Substances") + 1] = pipe;
            var runs = Enumerable.Range(1, 3).Select(i =>
            {
                File.WriteAllLines(Path.Combine(folder, $"slow{i}.txw"), lines);
                // Each run is paired with the path of its ERR file.
                return (new ToxswaProcess(StandIn, $"slow{i}", folder), Path.Combine(folder, $"slow{i}.ERR"));
            }).ToList();
            var warnings = new Warnings();
            var handler = new TOXSWAProcessHandler(warnings) { UserSelectedNumberOfProcesses = 2 };
            var events = 0;
            handler.ProcessStartedOrStopped += (_, _) => Interlocked.Increment(ref events);

            var task = handler.StartProcesses(runs);
            try
            {
                Thread.Sleep(1000);
                // After a second only two of the three runs have started.
                Assert.Equal(2, events);
                Assert.True(handler.AnyProcessesRunning);
            }
            finally
            {
                // Cancelling in finally stops the blocked runs even if an assertion fails.
                handler.CancelProcesses();
            }

            Assert.Same(task, await Task.WhenAny(task, Task.Delay(20000)));
            // Four events, a start and a stop for each of the two runs; the third run never
            // started.
            Assert.Equal(4, events);
            Assert.False(handler.AnyProcessesRunning);
            Assert.Empty(warnings.Messages);
            // The stopped runs write no summary files.
            Assert.Empty(Directory.GetFiles(folder, "*.sum"));
        }
    }
}
