using System;
using System.Diagnostics;
using System.IO;

namespace SWAN.Infrastructure.ProcessManagement
{
    /// <summary>
    /// An IProcess over System.Diagnostics.Process. A bare program name is looked up in the
    /// working directory first, so the copy placed there is the one that runs.
    /// </summary>
    public class SwanProcess : IProcess
    {
        private readonly Process process = new Process();

        public int ExitCode => process.ExitCode;

        public int Id => process.Id;

        public TimeSpan UserProcessorTime => process.UserProcessorTime;

        public ProcessStartInfo StartInfo => process.StartInfo;

        public bool Start()
        {
            // Mono starts no process in a working directory written with '\'.
            StartInfo.WorkingDirectory = StartInfo.WorkingDirectory?.Replace('\\', Path.DirectorySeparatorChar);
            var candidate = Path.Combine(StartInfo.WorkingDirectory ?? string.Empty, StartInfo.FileName);
            if (!Path.IsPathRooted(StartInfo.FileName) && File.Exists(candidate))
            {
                StartInfo.FileName = Path.GetFullPath(candidate);
            }

            return process.Start();
        }

        public bool WaitForExit(int milliseconds) => process.WaitForExit(milliseconds);

        public void Kill() => process.Kill();
    }
}
