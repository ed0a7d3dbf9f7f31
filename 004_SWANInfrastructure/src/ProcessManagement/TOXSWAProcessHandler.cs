using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SWAN.Infrastructure.Errors;

namespace SWAN.Infrastructure.ProcessManagement
{
    /// <summary>
    /// Runs TOXSWA processes, at most UserSelectedNumberOfProcesses at a time, and warns about each
    /// run whose .ERR file shows a failure.
    /// </summary>
    public class TOXSWAProcessHandler
    {
        private readonly object padlock = new object();
        private readonly List<Process> runningProcesses = new List<Process>();
        private CancellationTokenSource cancellation = new CancellationTokenSource();

        public TOXSWAProcessHandler(IStepFourWarningHandler warningHandler)
        {
            WarningHandler = warningHandler;
        }

        /// <summary>
        /// Raised each time a run starts or ends.
        /// </summary>
        public event EventHandler ProcessStartedOrStopped;

        public IStepFourWarningHandler WarningHandler { get; set; }

        public int UserSelectedNumberOfProcesses { get; set; } = 1;

        public bool AnyProcessesRunning
        {
            get
            {
                lock (padlock)
                {
                    return runningProcesses.Count > 0;
                }
            }
        }

        /// <summary>
        /// Starts the first runs before returning, so a run that cannot be started leaves the
        /// returned task faulted at once; the task completes when every run has ended.
        /// </summary>
        public async Task StartProcesses(IEnumerable<(ToxswaProcess Process, string Err)> processes)
        {
            var queue = new ConcurrentQueue<(ToxswaProcess Process, string Err)>(processes);
            var token = (cancellation = new CancellationTokenSource()).Token;
            var workers = Enumerable.Range(0, Math.Max(1, UserSelectedNumberOfProcesses)).Select(_ => RunQueue(queue, token)).ToList();
            workers.FirstOrDefault(x => x.IsFaulted)?.GetAwaiter().GetResult();
            await Task.WhenAll(workers);
        }

        /// <summary>
        /// Drops the queued runs and stops the running ones.
        /// </summary>
        public void CancelProcesses()
        {
            cancellation.Cancel();
            lock (padlock)
            {
                foreach (var process in runningProcesses)
                {
                    try
                    {
                        process.Kill();
                    }
                    catch (InvalidOperationException)
                    {
                        // Already ended.
                    }
                }
            }
        }

        /// <summary>
        /// Takes runs from the queue one after another until it is empty or cancelled.
        /// </summary>
        private async Task RunQueue(ConcurrentQueue<(ToxswaProcess Process, string Err)> queue, CancellationToken token)
        {
            while (!token.IsCancellationRequested && queue.TryDequeue(out var run))
            {
                // An .ERR left by an earlier run must not be taken for this run's.
                File.Delete(run.Err);
                using (var process = run.Process.Start())
                {
                    lock (padlock)
                    {
                        runningProcesses.Add(process);
                    }

                    ProcessStartedOrStopped?.Invoke(this, EventArgs.Empty);
                    await Task.Run(() => process.WaitForExit());
                    lock (padlock)
                    {
                        runningProcesses.Remove(process);
                    }

                    ProcessStartedOrStopped?.Invoke(this, EventArgs.Empty);
                }

                var error = !token.IsCancellationRequested && File.Exists(run.Err) ? File.ReadAllText(run.Err).Trim() : string.Empty;
                if (error.Length > 0)
                {
                    WarningHandler.PresentWarning(new StepFourWarning(
                        $"TOXSWA run {run.Process.RunId} failed:{Environment.NewLine}{Environment.NewLine}{error}", run.Process), false);
                }
            }
        }
    }
}
