/*
 * End-to-end and unit tests for the processing engine on the test project that TestProject copies
 * and loads. The full run processes a manual-mitigation parameter file and checks the written
 * TOXSWA, PRZM and MACRO files, the report and the batch file, then repeats the run under a
 * comma-decimal culture. The other tests call the spray drift, run-off and deposition processors
 * directly on single loaded runs. They also check that the validator refuses mismatching plans
 * without writing output, and round-trip parameter files through ParameterFileHandler.
 */
using System.IO;
using System.Linq;
using System.Text;
using Swan.ProcessingEngine.DAVModification;
using Swan.ProcessingEngine.Parameters;
using Swan.ProcessingEngine.RunOffModification;
using Swan.ProcessingEngine.SprayDriftModification;
using SWAN.FOCUSData.Data;
using SWAN.Infrastructure;
using SWAN.Infrastructure.Errors;
using Xunit;

namespace SWAN.Tests
{
    /// <summary>
    /// The "Processing" collection runs its tests one at a time, and its fixture deletes
    /// TestProject's temporary folder after the last test.
    /// </summary>
    [Collection("Processing")]
    public class ProcessingTests
    {
        [Fact]
        public void ManualPlanIsWrittenAsAMitigatedProject()
        {
            // Returns the "Mitigated" output folder; the TOXSWA path given here ends up in the
            // batch file.
            var output = TestProject.Process("Project1_Manual.tpf", @"C:\TOXSWA 5\TOXSWA_5.exe");
            // Local helper that builds the path of a file inside the output folder.
            string Out(params string[] parts) => Path.Combine([output, .. parts]);

            var stream = Out("TOXSWA", "00002s_pa.txw");
            // The stream file's header lists each mitigation applied to it.
            Assert.Contains("* Mitigations applied: DryDeposition SprayDrift RunOff", File.ReadAllLines(stream));
            Assert.Equal(["drift", "4.120E-001", "Sub1"], TestProject.Row(stream, "15-Apr-1984-09:00"));
            // The soil substances table must point at the p2t written into the output folder;
            // backslashes become slashes so the comparison holds whatever the separator.
            Assert.Equal(Out("PRZM", "Maize", "R1-C1.p2t"), File.ReadLines(stream).SkipWhile(x => x != "table Soil Substances").ElementAt(1).Replace('\\', '/'));
            // The ditch run gets its own drift loading on its own application date.
            Assert.Equal(["drift", "4.818E-001", "Sub1"], TestProject.Row(Out("TOXSWA", "00001d_pa.txw"), "20-Apr-1984-09:00"));

            // Run-off rows reduced (volume by the area-weighted factor), DAV added from 09:00 of the application day.
            var p2t = Out("PRZM", "Maize", "R1-C1.p2t");
            Assert.Equal(["0.1120E+01", "0.1875E-01", "0.1250E+02", "0.1000E-02"], TestProject.Row(p2t, "05-May-1984-15:00"));
            Assert.Equal(["0.0000E+00", "0.2000E-03", "0.0000E+00", "0.0000E+00"], TestProject.Row(p2t, "15-Apr-1984-09:00"));
            // The ditch's MACRO file keys rows by a compact date-time stamp, and here the
            // deposition value appears at 10:00 on 20 April.
            Assert.Equal(["0.0000E+00", "2.000000E-04"], TestProject.Row(Out("MACRO", "Maize", "D3_Maize_p.m2t"), "198404201000"));

            foreach (var met in new[] { "Vredepeel.met", "Weiherbach.met" })
            {
                // The meteorological files are copied across unchanged.
                Assert.Equal(File.ReadAllText(Path.Combine(TestProject.SourceFolder, "TOXSWA", met)), File.ReadAllText(Out("TOXSWA", met)));
            }

            // The written report must match the stored expected report text exactly.
            Assert.Equal(File.ReadAllText(Path.Combine(TestProject.SourceFolder, "Project1_report.txt")), File.ReadAllText(Out("Mitigated_report.txt")));
            // One line per txw run, with the program path quoted because it contains a space.
            Assert.Equal([@"""C:\TOXSWA 5\TOXSWA_5.exe"" 00001d_pa", @"""C:\TOXSWA 5\TOXSWA_5.exe"" 00002s_pa"], File.ReadAllLines(Out("TOXSWA", "TOXSWABat.bat")));
            var log = File.ReadAllText(Out("SWAN_log.txt"));
            Assert.Contains("Validation complete", log);
            Assert.Contains("Completed in", log);

            // Runs the same plan again under de-DE and compares every text file against this
            // output.
            TestProject.ProcessesAlikeUnderACommaCulture(output, "Project1_Manual.tpf", @"C:\TOXSWA 5\TOXSWA_5.exe");
        }

        [Fact]
        public void EachSprayDriftModeSetsTheLoadings()
        {
            var logger = new Logger();
            var stream = TestProject.Load("00002s_pa");
            var ditch = TestProject.Load("00001d_pa");

            // FOCUS step 3 loading times the share the nozzles leave.
            SDProcessor.Process(stream, logger, new SDModification { SprayDriftMode = SprayDriftModes.UseFOCUSValues, NozzleReduction = 50 });
            // With NozzleReduction 50, half the FOCUS loading remains, so the step 3 value behind
            // 0.824 is 1.648.
            Assert.Equal(0.824f, stream.SprayDriftLoadings[0], 4);
            Assert.True(stream.HasMitigationBeenApplied(Mitigation.SprayDrift));

            // Buffer width: mean drift over the 1 m stream 5-6 m away (arable curve 2.7593 x^-0.9778) is 0.5224 %;
            // 1000 g/ha is 100 mg/m2, x 0.5224 % x (1 + upstream ratio 0.2) x 0.5 left by the nozzles.
            SDProcessor.Process(stream, logger, new SDModification { SprayDriftMode = SprayDriftModes.EnterBufferWidth, BufferWidth = 5, NozzleReduction = 50 });
            Assert.Equal(0.3135f, stream.SprayDriftLoadings[0], 4);

            // Mass loadings entered directly, chosen by water body.
            var direct = new SDModification { SprayDriftMode = SprayDriftModes.EnterDriftValues, MassLoadingDitch = 0.7f, MassLoadingStream = 0.9f, MassLoadingPond = 5 };
            SDProcessor.Process(stream, logger, direct);
            SDProcessor.Process(ditch, logger, direct);
            // Each run takes the loading for its own water body, so the stream gets 0.9 and the
            // ditch 0.7, and the pond value is not used by either.
            Assert.Equal([0.9f, 0.7f], [stream.SprayDriftLoadings[0], ditch.SprayDriftLoadings[0]]);

            var unset = Assert.Throws<FOCUSException>(() => SDProcessor.Process(stream, logger, new SDModification { SprayDriftMode = SprayDriftModes.Unknown }));
            // The error names the txw file of the run being processed.
            Assert.Equal("Spray drift mode has not been set: 00002s_pa.txw", unset.Message);
        }

        [Fact]
        public void SprayDriftSettingsMissingAtFirstAreReadWhenAskedAgain()
        {
            // A fresh domain whose folder holds the program without SD.config.
            var folder = TestProject.NewFolder();
            // Only the assemblies are copied, so the first lookup in the new domain finds no
            // SD.config.
            foreach (var dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                File.Copy(dll, Path.Combine(folder, Path.GetFileName(dll)));
            }
            // A separate AppDomain gives the lookup manager fresh static state; the config path
            // goes in and the result comes out through domain data, because the static callback
            // runs inside that domain.
            var domain = AppDomain.CreateDomain("SD", null, new AppDomainSetup { ApplicationBase = folder });
            try
            {
                domain.SetData("SD.config", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SD.config"));
                domain.DoCallBack(LoadTwice);
                // The second lookup succeeds once the file is there, so the failed first load was
                // not kept, and the stream width it reads is 1.0.
                Assert.Equal(1.0f, domain.GetData("Stream width"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }

            static void LoadTwice()
            {
                try
                {
                    SDLookUpManager.GetSDLookUp();
                }
                catch (FOCUSException)
                {
                    // Copies SD.config beside the domain's program, where the next GetSDLookUp
                    // call can find it.
                    File.Copy((string)AppDomain.CurrentDomain.GetData("SD.config"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SD.config"));
                }
                AppDomain.CurrentDomain.SetData("Stream width", SDLookUpManager.GetSDLookUp().GetWaterBodyWidth(DataLookUp.WaterBody.Stream));
            }
        }

        [Fact]
        public void ManualRunOffReductionSkipsZeroFractionsAndNeedsRunOffRows()
        {
            var logger = new Logger();
            var untouched = TestProject.Load("00002s_pa");
            // Every reduction fraction is left at zero, so nothing is changed, no mitigation is
            // marked and the log says why.
            ROProcessor.Process(untouched, logger, new ROModification { ReductionMode = RunOffMode.ManualReduction }, null, null, false, untouched.PrzmData, 0, 0);
            Assert.False(untouched.HasAnyMitigationBeenApplied());
            Assert.Contains("All fractional reduction parameters are zero", logger.LogContents);

            // A drainage (MACRO) run has no run-off rows to reduce.
            var ditch = TestProject.Load("00001d_pa");
            var plan = new ROModification { ReductionMode = RunOffMode.ManualReduction, RunoffVolumeFR = 0.5f };
            // Reducing run-off needs the run's p2t rows, and a drainage run has none, so
            // processing throws.
            var error = Assert.Throws<FOCUSException>(() => ROProcessor.Process(ditch, logger, plan, null, null, false, ditch.PrzmData, 0, 0));
            Assert.StartsWith("No P2T file has been loaded for this TOXSWA file: ", error.Message);
        }

        [Fact]
        public void DryDepositionOnADrainageRunEndsAfterTheHourlyRates()
        {
            var logger = new Logger();
            var dav = new DAVModification();
            // The first column gets the values 1, 2, 3 and so on, one for each hour.
            for (var hour = 0; hour < DAVModification.NumberOfDepositionValues; hour++)
            {
                dav.DepositionValues[hour, 0] = hour + 1;
            }

            // The with expression copies the config record and changes only the ditch factor.
            dav.DAVConfig = dav.DAVConfig with { DitchContributionFactor = 0.5f };

            // MACRO (rows from 01:00 of the application day, dated by day only): from 10:00 for 24 h; factor 0.5 x width 0.01.
            var ditch = TestProject.Load("00001d_pa");
            DAVProcessor.Process(ditch, logger, dav);
            double[] macroFlux = ditch.MacroData.Rows.Select(x => x.Flux).ToArray();
            // Rows run hourly from 01:00, so index 8 is 09:00 with no deposition yet. Index 9 is
            // 10:00 and gets hour one: 1 x 0.5 x 0.01 = 0.005. Index 32 is 09:00 the next day and
            // gets hour 24: 24 x 0.005 = 0.12. Index 33 falls after the 24 hours and is 0.
            Assert.Equal([0, 0.005, 0.12, 0], [macroFlux[8], macroFlux[9], macroFlux[32], macroFlux[33]], new ToleranceComparer());
            Assert.True(ditch.HasMitigationBeenApplied(Mitigation.DepositionAfterVolatisation));
        }

        [Fact]
        public void ValidatorRefusesAPlanThatDoesNotMatchTheProject()
        {
            // Runs a parameter file that should be refused, writing to a new output folder that
            // may get a pre-made subfolder, and returns the error message.
            string Refusal(string parameterFile, string existingSubfolder = null, params (string, string)[] changes)
            {
                var output = Path.Combine(TestProject.NewFolder(), "Mitigated");
                if (existingSubfolder is not null)
                {
                    Directory.CreateDirectory(Path.Combine(output, existingSubfolder));
                }

                // This output line comes before the one Process appends, and Process takes the
                // first matching change, so this folder is the one used.
                var error = Assert.Throws<FOCUSException>(() => TestProject.Process(parameterFile, null, [.. changes, ("Output project path:", "Output project path: " + output)]));
                // A refused run may leave SWAN_log.txt behind, but no other file.
                Assert.False(Directory.Exists(output) && Directory.EnumerateFiles(output, "*.*", SearchOption.AllDirectories).Any(x => !x.EndsWith("SWAN_log.txt")));
                return error.Message;
            }

            Assert.Equal("The list of distinct scenario / water body combinations defined in the parameter file does not match the list of distinct scenario / water body combinations in the source SWASH project.",
                Refusal("Project1_Mismatch.tpf"));
            Assert.Equal("The crop defined in the parameter file does not match the crop in the source SWASH project.",
                Refusal("Project1_Manual.tpf", null, ("Crop:", "Crop: Potatoes")));
            Assert.Equal("The output project folder must not be an existing SWASH project folder",
                Refusal("Project1_Manual.tpf", "TOXSWA"));
        }

        [Fact]
        public void ParameterFileSavedAndLoadedKeepsItsSettings()
        {
            foreach (var parameterFile in new[] { "Project1_Manual.tpf", "Project1_VfsMod.tpf" })
            {
                var original = File.ReadAllLines(Path.Combine(TestProject.DataFolder, parameterFile));
                // Loads from the file, saves, then loads the saved text and saves again, so the
                // writer and the reader must agree in both directions.
                var saved = Save(Load(new FileStream(Path.Combine(TestProject.DataFolder, parameterFile), FileMode.Open, FileAccess.Read)));
                var savedAgain = Save(Load(new MemoryStream(Encoding.UTF8.GetBytes(string.Join(Environment.NewLine, saved)))));

                // The first line, blank lines and '*' comments are left out of the comparison.
                string[] Settings(string[] lines) => lines.Skip(1).Where(x => x.Trim() != string.Empty && !x.StartsWith("*")).ToArray();
                Assert.Equal(Settings(original), Settings(saved));
                Assert.Equal(Settings(saved), Settings(savedAgain));
            }

            static WizardData Load(Stream stream)
            {
                var wizardData = new WizardData();
                using var reader = new StreamReader(stream);
                ParameterFileHandler.Load(wizardData, reader);
                return wizardData;
            }

            static string[] Save(WizardData wizardData)
            {
                var writer = new StringWriter();
                // Only the first project in the loaded data is written.
                ParameterFileHandler.Save(wizardData.ProjectDataList[0], writer);
                return writer.ToString().Split([Environment.NewLine], StringSplitOptions.None);
            }
        }

        /// <summary>
        /// Compares doubles within 1e-6. GetHashCode returns 0 for every value, so equality is
        /// always left to Equals.
        /// </summary>
        private class ToleranceComparer : IEqualityComparer<double>
        {
            public bool Equals(double x, double y) => Math.Abs(x - y) < 1e-6;

            public int GetHashCode(double obj) => 0;
        }
    }
}
