using System.Collections.Generic;
using System.IO;
using System.Linq;
using SWAN.Infrastructure;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Infrastructure.ProcessManagement;
using SWAN.Mitigations.RunOff.VfsMod.Data.VfsModInputFiles;

namespace SWAN.Mitigations.RunOff.VfsMod.Execution
{
    /// <summary>
    /// Runs the VFSmod executable in a prepared working directory. It checks the input files before
    /// the run and the output files after it. One IProcess instance is reused, and each call
    /// reconfigures its StartInfo.
    /// </summary>
    internal class VfsModProcessWrapper : IVfsModProcessWrapper
    {
        private const string VfsModExecutableName = "vfsm.exe";
        private const string VfsModProjectFileName = "VFSmod.prj";
        private const int VfsmodTimeoutMinutes = 30;
        private readonly IFileAccessibilityChecker fileAccessibilityChecker;

        private readonly IDirectoryHelper directoryHelper;

        /// <summary>
        /// Not readonly, but only the constructor assigns it; every run goes through this same
        /// instance.
        /// </summary>
        private IProcess vfsModProcess;

        /// <summary>
        /// Initializes a new instance of the <see cref="VfsModProcessWrapper" /> class.
        /// </summary>
        /// <param name="fileAccessibilityChecker">The file accessibility checker.</param>
        /// <param name="directoryHelper">The directory helper.</param>
        /// <param name="process">The process used to run VFSmod.</param>
        public VfsModProcessWrapper(IFileAccessibilityChecker fileAccessibilityChecker, IDirectoryHelper directoryHelper, IProcess process)
        {
            this.fileAccessibilityChecker = fileAccessibilityChecker;
            this.directoryHelper = directoryHelper;

            this.vfsModProcess = process;
        }

        /// <summary>
        /// Runs the VFSmod process.
        /// </summary>
        /// <param name="workingDirectory">The working directory.</param>
        /// <exception cref="FOCUSException">VFSmod process {id} exited with non-zero exit code: {exitCode}.</exception>
        public void RunVfsMod(string workingDirectory)
        {
            // Fails fast with DirectoryNotFoundException so no process is started for a missing
            // directory.
            this.CheckWorkingDirectoryExists(workingDirectory);
            this.InitialiseStartInfo(workingDirectory);
            // Input files are checked before Start so a missing or locked input fails here rather
            // than inside the external run.
            this.fileAccessibilityChecker.CheckFilesAreAccessible(
                this.GetFileNamesFromExtensions(workingDirectory, VfsModPrjFile.InputFileExtensions));

            this.vfsModProcess.Start();

            // 30 minutes is 30 * 60 * 1000 = 1,800,000 ms. WaitForExit returns false when that
            // limit passes.
            var processExited = this.vfsModProcess.WaitForExit(VfsmodTimeoutMinutes * 60 * 1000);
            if (!processExited)
            {
                // The process is killed before throwing so a hung run does not outlive the call.
                this.vfsModProcess.Kill();
                throw new FOCUSException($"VFSmod process {this.vfsModProcess.Id} timed out after {VfsmodTimeoutMinutes} minutes.");
            }

            // ExitCode is only read once the wait has confirmed the process exited.
            if (this.vfsModProcess.ExitCode != 0)
            {
                throw new FOCUSException($"VFSmod process {this.vfsModProcess.Id} exited with non-zero exit code: {this.vfsModProcess.ExitCode}.");
            }

            // The outputs are checked only after a zero exit code, so a failed run throws before
            // this point.
            this.fileAccessibilityChecker.CheckFilesAreAccessible(
                this.GetFileNamesFromExtensions(workingDirectory, VfsModPrjFile.OutputFileExtensions));
        }

        private void CheckWorkingDirectoryExists(string workingDirectory)
        {
            if (!directoryHelper.Exists(workingDirectory))
            {
                throw new DirectoryNotFoundException($"The VFSmod working directory {workingDirectory} does not exist.");
            }
        }

        /// <summary>
        /// Initialises the start information.
        /// </summary>
        /// <param name="workingDirectory">The working directory.</param>
        private void InitialiseStartInfo(string workingDirectory)
        {
            this.vfsModProcess.StartInfo.WorkingDirectory = workingDirectory;
            // The project file is passed as a bare file name, not a full path.
            this.vfsModProcess.StartInfo.Arguments = VfsModProjectFileName;
            this.vfsModProcess.StartInfo.FileName = VfsModExecutableName;
            this.vfsModProcess.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            // CreateNoWindow only takes effect when UseShellExecute is false, which is set below.
            this.vfsModProcess.StartInfo.CreateNoWindow = true;
            this.vfsModProcess.StartInfo.UseShellExecute = false;
        }

        /// <summary>
        /// Gets the file names from extensions.
        /// </summary>
        /// <param name="workingDirectory">The working directory.</param>
        /// <param name="extensions">The extensions.</param>
        /// <returns>The full paths of the VFSmod files with the given extensions.</returns>
        private IEnumerable<string> GetFileNamesFromExtensions(
            string workingDirectory,
            IEnumerable<string> extensions)
        {
            // Appends each extension after "VFSmod.", so entries must not carry their own leading
            // dot. For example, "igr" gives <workingDirectory>/VFSmod.igr.
            return extensions.Select(x => Path.Combine(workingDirectory, $"VFSmod.{x}"));
        }
    }
}
