using System.Diagnostics;

namespace SWAN.Infrastructure.ProcessManagement
{
    /// <summary>
    /// One TOXSWA run: the executable started with the run id in the run's working folder.
    /// </summary>
    public class ToxswaProcess
    {
        public ToxswaProcess(string executable, string runId, string workingDirectory)
        {
            Executable = executable;
            RunId = runId;
            WorkingDirectory = workingDirectory;
        }

        public string Executable { get; }

        public string RunId { get; }

        public string WorkingDirectory { get; }

        /// <summary>
        /// Starts "executable runId" in the working folder and returns the running process.
        /// </summary>
        public Process Start()
        {
            // Windows looks for a bare program name in the application's folder first; Mono does not.
            var executable = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, Executable);
            return Process.Start(new ProcessStartInfo(System.IO.File.Exists(executable) ? executable : Executable, RunId)
            {
                // Mono starts no process in a working directory written with '\'.
                WorkingDirectory = WorkingDirectory.Replace('\\', System.IO.Path.DirectorySeparatorChar),
                UseShellExecute = false,
                CreateNoWindow = true
            });
        }
    }
}
