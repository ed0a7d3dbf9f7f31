/*
 * Writes the VFSMOD project file. For each input and output extension it writes a line such as
 * "iwq = VFSmod.iwq", so every file shares the one base name.
 */
using SWAN.Infrastructure.IOHelpers;

namespace SWAN.Mitigations.RunOff.VfsMod.Data.VfsModInputFiles;

public class VfsModPrjFile : ITextFile
{
    public const string VfsModFileName = "VFSmod";

    public static IEnumerable<string> InputFileExtensions => ["ikw", "iso", "igr", "isd", "irn", "iro", "iwq"];

    public static IEnumerable<string> OutputFileExtensions => ["og1", "og2", "ohy", "osm", "owq", "osp"];

    /// <summary>
    /// The list is built once per instance, because the property has an initializer rather than an
    /// expression body.
    /// </summary>
    public IEnumerable<string> FileContents { get; } =
        InputFileExtensions
            .Concat(OutputFileExtensions)
            .Select(ext => $"{ext} = {VfsModFileName}.{ext}")
            .ToList();

    public string FileExtension => ".prj";
    public string FileNameWithoutExtension => VfsModFileName;
}
