/*
 * Settable input and output file locations and the working directory for a VFSmod run.
 */
namespace SWAN.Mitigations.RunOff.VfsMod.Data
{
    public class VfsModPaths
    {
        public string InpFilePath { get; set; }

        public string P2tFilePath { get; set; }
            
        public string ZtsFilePath { get; set; }

        public string WorkingDirectory { get; set; }
    }
}
