using System;
using SWAN.Infrastructure;
using SWAN.Infrastructure.ProcessManagement;

namespace SWAN.Mitigations.RunOff.VfsMod.Execution
{
    /// <summary>
    /// Provides methods to verify the validity of the VFSmod executable.
    /// </summary>
    public class VFSmodVerifier : IVfsModVerifier
    {
        /// <summary>
        /// Expected timestamp in the executable's PE header; any other build of the file fails
        /// verification.
        /// </summary>
        public const int VfsModDateStamp = 1679437986;

        /// <summary>
        /// Initializes a new instance of the <see cref="VFSmodVerifier"/> class.
        /// </summary>
        /// <param name="pEHeadersHelper">An object that handles reading PE Headers from executables</param>
        public VFSmodVerifier(IPEHeadersHelper pEHeadersHelper)
        {
            this.PEHeadersHelper = pEHeadersHelper;
        }

        /// <summary>
        /// Gets or sets the pe headers helper.
        /// </summary>
        /// <value>
        /// The pe headers helper.
        /// </value>
        private IPEHeadersHelper PEHeadersHelper { get; set; }

        /// <summary>
        /// Verifies the valid vfs mod.
        /// </summary>
        /// <param name="vfsmPath">The vfsm path.</param>
        /// <param name="log">The log.</param>
        /// <returns>True if the VFSmod is valid.</returns>
        public bool VerifyValidVfsMod(string vfsmPath, ILogger log = null)
        {
            // Any exception, such as a missing or unreadable file, counts as an invalid install
            // rather than propagating.
            try
            {
                return PEHeadersHelper.GetTimestampFromHeaders(vfsmPath) == VfsModDateStamp;
            }
            catch (Exception e)
            {
                // The message is logged only when a logger is supplied, and false is returned
                // either way.
                log?.WriteLine("Error while verifying VFSmod installation: " + e.Message);
                return false;
            }
        }
    }
}
