/*
 * Process abstraction exposing start, timed wait, kill, exit code, id, start info and user
 * processor time.
 */
using System.Diagnostics;

namespace SWAN.Infrastructure.ProcessManagement
{
    public interface IProcess
    {
        int ExitCode { get; }
        int Id { get; }
        System.TimeSpan UserProcessorTime { get; }
        ProcessStartInfo StartInfo { get; }
        
        bool Start();
        bool WaitForExit(int milliseconds);
        void Kill();
    }
}
