/*
 * Bundles a VFSmod run's paths and scenario settings, both defaulting to empty instances.
 */
namespace SWAN.Mitigations.RunOff.VfsMod.Data
{
    public class VfsModParameters
    {
        public VfsModPaths Paths { get; init; } = new ();

        public VfsModScenarioParameters ScenarioParameters { get; init; } = new();
    }
}
