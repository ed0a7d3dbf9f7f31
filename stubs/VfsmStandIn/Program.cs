// Stand-in for the outside filter-strip model program (vfsm.exe): reads the project file and the input files, computes the results by simple formulas and writes the output files.
using System.Globalization;

namespace VfsmStandIn;

internal static class Program
{
    private static readonly string[] InputExtensions = ["ikw", "iso", "igr", "isd", "irn", "iro", "iwq"];
    private static readonly string[] OtherOutputExtensions = ["og1", "og2", "ohy", "osm", "osp"];
    private const string Header = "# Stand-in for the outside filter-strip model program; values come from simple formulas.";

    /// <summary>
    /// Called as "vfsm.exe VFSmod.prj" in the folder that holds the input files.
    /// </summary>
    private static int Main(string[] args)
    {
        try
        {
            Run(args.Length > 0 ? args[0] : throw new ArgumentException("Usage: vfsm.exe <project file>"));
            return 0;
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine($"vfsm: {ex.Message}");
            return 1;
        }
    }

    private static void Run(string projectFile)
    {
        if (!File.Exists(projectFile))
        {
            throw new FileNotFoundException($"Project file '{projectFile}' is missing.");
        }

        // Each line reads "ext = file name".
        var files = File.ReadAllLines(projectFile)
            .Select(x => x.Split('='))
            .Where(x => x.Length == 2)
            .ToDictionary(x => x[0].Trim().ToLowerInvariant(), x => x[1].Trim());
        var inputs = new Dictionary<string, string[]>();
        foreach (var ext in InputExtensions)
        {
            if (!files.TryGetValue(ext, out var name) || !File.Exists(name))
            {
                throw new FileNotFoundException($"Input file '{ext}' is missing.");
            }

            inputs[ext] = File.ReadAllLines(name);
        }

        // Filter: width and length (ikw); soil (iso); sediment (isd); field inflow (iro); chemical (iwq).
        var fwidth = Numbers(inputs["ikw"][1], 1)[0];
        var vl = Numbers(inputs["ikw"][2], 1)[0];
        var iso = Numbers(inputs["iso"][0], 4);
        double vks = iso[0], sav = iso[1], thetaS = iso[2], thetaI = iso[3];
        var isd = Numbers(inputs["isd"][0], 3);
        double coarse = isd[1], ci = isd[2];
        var tailOut = Numbers(inputs["irn"][3], 1)[0];
        var source = Numbers(inputs["iro"][0], 2);
        var hydrograph = Numbers(inputs["iro"][1], 2);
        int nbcroff = (int)hydrograph[0];
        var peak = hydrograph[1];
        var runoffEnd = Numbers(inputs["iro"][1 + nbcroff], 1)[0];
        var kd = Numbers(inputs["iwq"][1], 2)[1];
        var iwq = Numbers(inputs["iwq"][4], 7);
        double ndgday = iwq[0], halfLife = iwq[1], pin = iwq[3], mres0 = iwq[6];

        // Inflow: a rectangle holds peak * duration, a triangle half of that; CI is g/cm3.
        var runoffInflow = nbcroff == 2 ? peak * runoffEnd : peak * runoffEnd / 2;
        var sedimentInflow = ci * runoffInflow * 1000;

        // Water the strip can take in over the run (Green-Ampt-like depth times strip area).
        var infiltration = (vks * tailOut + sav * Math.Max(thetaS - thetaI, 0)) * vl * fwidth;
        var runoffReduction = 100 * infiltration / (infiltration + runoffInflow);
        // Coarse sediment settles along the strip; fine sediment leaves with the infiltrated water.
        var sedimentReduction = 100 * (coarse * vl / (vl + 1) + (1 - coarse) * runoffReduction / 100);
        // Dissolved share of the pesticide, from Kd and the sediment carried per litre of runoff.
        var dissolved = runoffInflow * 1000 / (runoffInflow * 1000 + kd * sedimentInflow);
        var pesticideReduction = dissolved * runoffReduction + (1 - dissolved) * sedimentReduction;
        // Trapped mass spread over the strip, added to the old residue and decayed until the next event.
        var trapped = pin * source[0] * source[1] * pesticideReduction / 100 / (vl * fwidth);
        var residue = (mres0 + trapped) * (halfLife > 0 ? Math.Exp(-Math.Log(2) * ndgday / halfLife) : 1);

        File.WriteAllLines(files["owq"],
        [
            Header,
            $" {runoffInflow.ToString("0.0000E+00", CultureInfo.InvariantCulture)} m3 = Runoff inflow",
            $" {sedimentInflow.ToString("0.0000E+00", CultureInfo.InvariantCulture)} Kg = Sediment inflow",
            $" {runoffReduction.ToString("0.00000", CultureInfo.InvariantCulture)} % = Runoff inflow reduction (dQ)",
            $" {sedimentReduction.ToString("0.00000", CultureInfo.InvariantCulture)} % = Sediment reduction (dE)",
            $" {dissolved.ToString("0.0000E+00", CultureInfo.InvariantCulture)} - = Phase distribution, Fph",
            $" {pesticideReduction.ToString("0.00000", CultureInfo.InvariantCulture)} % = Pesticide reduction (dP)",
            $" {residue.ToString("0.0000E+00", CultureInfo.InvariantCulture)} mg/m2= Next event residue remobilization"
        ]);
        foreach (var ext in OtherOutputExtensions)
        {
            File.WriteAllLines(files[ext], [Header, $" filter {vl} m x {fwidth} m, inflow {runoffInflow} m3, infiltrated {infiltration} m3"]);
        }
    }

    /// <summary>
    /// The first count whitespace-separated values of a data line; text after them is a label.
    /// </summary>
    private static double[] Numbers(string line, int count) =>
        line.Split([' ', '\t'], StringSplitOptions.RemoveEmptyEntries).Take(count)
            .Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
}
