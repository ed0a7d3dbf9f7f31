using System.Globalization;
using System.Collections.Generic;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Mitigations.RunOff.VfsMod.Configuration;

namespace SWAN.Mitigations.RunOff.VfsMod.Data.VfsModInputFiles
{
    /// <summary>
    /// VFSmodel Input file "igr"
    /// </summary>
    public class IGR : ITextFile
    {
        /// <summary>
        /// Gets the spacing of the filter media elements.
        /// </summary>
        /// <value>
        /// The ss.
        /// </value>
        public double SS => VFSMInputsConfig.FilterParameters.SS;

        /// <summary>
        /// Gets the media manning's n for grass stems spacing.
        /// </summary>
        /// <value>
        /// The vn.
        /// </value>
        public double VN => VFSMInputsConfig.FilterParameters.VN;

        /// <summary>
        /// Gets the filter media height.
        /// </summary>
        /// <value>
        /// The h.
        /// </value>
        public double H => VFSMInputsConfig.FilterParameters.H;

        /// <summary>
        /// Gets the manning's n for bare surface.
        /// </summary>
        /// <value>
        /// The VN2.
        /// </value>
        public double VN2 => VFSMInputsConfig.FilterParameters.VN2;

        /// <summary>
        /// Gets the ico - feedback flag.
        /// </summary>
        /// <value>
        /// The ico.
        /// </value>
        public int ICO => VFSMInputsConfig.SimulationFlags.ICO.ToLowerInvariant() == "feedback" ? 1 : 0;

        /// <summary>
        /// Each value is left-padded to the width of its label in the header line below, so the
        /// numbers sit right-aligned over their labels. Only the first line is data; the rest is
        /// explanatory text.
        /// </summary>
        public IEnumerable<string> FileContents => new[]
        {
            $"{SS.ToString(CultureInfo.InvariantCulture).PadLeft(" SS(cm)".Length)}" +
            $"{VN.ToString(CultureInfo.InvariantCulture).PadLeft("  Vn(s/cm^1/3)".Length)}" +
            $"{H.ToString(CultureInfo.InvariantCulture).PadLeft("  H(cm)".Length)}" +
            $"{VN2.ToString(CultureInfo.InvariantCulture).PadLeft("  Vn2(s/m^1/3)".Length)}" +
            $"{ICO.ToString(CultureInfo.InvariantCulture).PadLeft("  ICO(0 or 1)".Length)}",
            "------------------------------------------------------------------",
            " SS(cm)  Vn(s/cm^1/3)  H(cm)  Vn2(s/m^1/3)  ICO(0 or 1)",
            " SS   spacing of the filter media elements (cm, std.=1.63cm)",
            " VN   filter media (grass) Manning's nm (0.012 for cylindrical media) (s*cm-1/3)",
            " H    filter media height (cm, std.=10cm)",
            " VN2 = IKW RNA std. = 0.05 s*m-1/3 bare surface Manning's n for sediment inundated area and overland flow (s*m-1/3)",
            " ICO  (integer) flag to feedback the change in slope and surface roughness at the sediment wedge",
            "      for each time step (0= no feedback; 1= feedback, std.=0)"
        };

        /// <summary>
        /// All input files share the name VFSmod and differ only by extension.
        /// </summary>
        public string FileExtension => ".igr";

        public string FileNameWithoutExtension => "VFSmod";

        /// <summary>
        /// Fetched through the manager on every access rather than held in a field.
        /// </summary>
        private static VFSMInputsConfig VFSMInputsConfig => VFSMInputsConfigManager.GetVFSMInputsConfig();
    }
}
