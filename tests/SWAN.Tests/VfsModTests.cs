/*
 * Checks the VFSmod filter-strip run-off path from end to end and then piece by piece. The full
 * project is processed through TestProject, and its scaled PRZM rows are recomputed from the
 * model's CSV. Separate tests cover the loader that splits a p2t file into events, the event
 * runner that reads the model's .owq file, the process wrapper's failure messages, the validator's
 * strip-width check and the daily lookup tables. The event-runner test registers a stub in place
 * of the model process, so only the runner's file handling and parsing run.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Swan.ProcessingEngine.RunOffModification;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Infrastructure.ProcessManagement;
using SWAN.Mitigations.RunOff.VfsMod.Data;
using SWAN.Mitigations.RunOff.VfsMod.Data.ReferenceData;
using SWAN.Mitigations.RunOff.VfsMod.Data.VfsModInputFiles;
using SWAN.Mitigations.RunOff.VfsMod.DataHandlers;
using SWAN.Mitigations.RunOff.VfsMod.Execution;
using Xunit;
using static SWAN.FOCUSData.Data.DataLookUp;

namespace SWAN.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so these never overlap with other
    /// "Processing" tests.
    /// </summary>
    [Collection("Processing")]
    public class VfsModTests
    {
        [Fact]
        public void VfsModPlanRunsTheModelOncePerEventAndScalesTheEventRows()
        {
            // The returned path is the project's output folder, and the maize R1 stream results
            // are read from its VFSmod subfolder.
            var output = TestProject.Process("Project1_VfsMod.tpf");
            var folder = Path.Combine(output, "VFSmod", "Maize", "R1", "Stream_Parent");

            // One zip per event; the inputs, outputs and the model's copy are gone from the folder.
            Assert.Equal(["R1-C1.p2t", "VFSmod.csv", "VFSmod_19840505_73.zip", "VFSmod_19840612_102.zip", "VFSmod_19840803_112.zip"],
                Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(x => x, StringComparer.Ordinal));

            // Skip(1) drops the header. Each remaining line is split on commas, and column 0 holds
            // the event day as yyMMdd.
            var events = File.ReadAllLines(Path.Combine(folder, "VFSmod.csv")).Skip(1)
                .Select(x => x.Split(',')).ToList();
            // These are the same three days that the zip names carry, in file order.
            Assert.Equal(["840505", "840612", "840803"], events.Select(x => x[0]));
            var p2t = Path.Combine(folder, "R1-C1.p2t");
            foreach (var csv in events)
            {
                // Parses with the invariant culture, so the reading does not depend on the
                // thread's culture.
                double Csv(int column) => double.Parse(csv[column], CultureInfo.InvariantCulture);
                // For example, "840505" becomes "05-May-1984", which is the prefix of that day's
                // p2t timestamps.
                var date = DateTime.ParseExact(csv[0], "yyMMdd", CultureInfo.InvariantCulture).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);
                // The first five-field row of that day whose first value is non-zero is taken as
                // the event's scaled row. Skip(1) then drops the timestamp and leaves four
                // numbers.
                var row = File.ReadLines(p2t).Select(x => x.Split([' '], StringSplitOptions.RemoveEmptyEntries))
                    .First(x => x.Length == 5 && x[0].StartsWith(date) && x[1] != "0.0000E+00")
                    .Skip(1).Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();

                // Volume: inflow reduction on the field, a fifth of it on 100 ha up-gradient (RO.config), area-weighted.
                double pesticide = Csv(9), inflow = Csv(10), sediment = Csv(11);
                // Columns 9 to 11 are the pesticide, inflow and sediment reductions as fractions.
                // With an inflow reduction of 0.6, the field keeps 0.4 and the up-gradient area
                // keeps 1 - 0.12 = 0.88, so column 4 is scaled by (0.4 + 88) / 101 ≈ 0.875.
                double[] expected = [Csv(4) * ((1 - inflow) + 100 * (1 - 0.2 * inflow)) / 101, Csv(5) * (1 - pesticide), Csv(6) * (1 - sediment), Csv(7) * (1 - pesticide)];
                // Zip pairs each expected value with the p2t value in the same position, and every
                // relative difference must stay under 0.1%.
                Assert.All(expected.Zip(row, (e, a) => Math.Abs(a / e - 1)), x => Assert.True(x < 1e-3));
            }

            var txw = Path.Combine(output, "TOXSWA", "00002s_pa.txw");
            // SkipWhile leaves the header at position 0, so ElementAt(1) is the line after it.
            // Backslashes are turned into slashes so the path compares equal on either separator.
            Assert.Equal(p2t, File.ReadLines(txw).SkipWhile(x => x != "table Soil Substances").ElementAt(1).Replace('\\', '/'));

            // Processes the same project again, into the same output, with a culture that writes
            // decimals with a comma.
            TestProject.ProcessesAlikeUnderACommaCulture(output, "Project1_VfsMod.tpf");
        }

        [Fact]
        public void EventsAreRunsOfEqualNonZeroRowsClosedByAChangeOrAZeroRow()
        {
            var folder = TestProject.NewFolder();
            // Each row holds four values after its timestamp; x and y differ only in the first
            // value, so a change from x to y closes an event.
            const string zero = "    0.0000E+00    0.0000E+00    0.0000E+00    0.0000E+00";
            const string x = "    0.1000E+01    0.2000E-01    0.5000E+01    0.1000E-02";
            const string y = "    0.1000E+01    0.3000E-01    0.5000E+01    0.1000E-02";
            File.WriteAllLines(Path.Combine(folder, "R1-C1.p2t"),
            [
                "*  Hourly values", "#   1",
                " 05-May-1984-01:00" + zero, " 05-May-1984-02:00" + x, " 05-May-1984-03:00" + x, " 05-May-1984-04:00" + y,
                " 05-May-1984-05:00" + zero, " 07-May-1984-01:00" + y, " 07-May-1984-02:00" + y
            ]);
            File.WriteAllLines(Path.Combine(folder, "R1-Maize-.ZTS"),
            [
                " TSR PRZ  1984  5  5   5.0000E+00   2.5000E-01   2.0000E+01   1.5000E+01",
                " TSR PRZ  1984  5  7   2.4000E+00   6.0000E-02   3.0000E+01   1.2600E+01"
            ]);

            // Reads the p2t rows and takes each event's precipitation from the ZTS line of the
            // same day.
            var events = new PrzmDataLoader(new FileIoHelper()).LoadP2TEvents(Path.Combine(folder, "R1-C1.p2t"), Path.Combine(folder, "R1-Maize-.ZTS"), Scenario.R1).ToList();

            Assert.Equal([4, 6, 8], events.Select(e => e.P2TRow));
            Assert.Equal([2, 1, 2], events.Select(e => e.EventDurationInHours));
            Assert.Equal([0.02, 0.03, 0.03], events.Select(e => e.RunOffFlux));
            // The date is the event day at 01:00, not the hour the event starts; the first event
            // begins at 02:00.
            Assert.Equal([new DateTime(1984, 5, 5, 1, 0, 0), new DateTime(1984, 5, 5, 1, 0, 0), new DateTime(1984, 5, 7, 1, 0, 0)], events.Select(e => e.EventDate));
            // 0 for the two events on 5 May, 2 from 5 May to 7 May, and 0 for the last event.
            Assert.Equal([0, 2, 0], events.Select(e => e.NumberOfDaysToNextEvent));
            // Precipitation is the third number of the ZTS line: 20 for 5 May and 30 for 7 May.
            Assert.Equal([20.0, 20, 30], events.Select(e => e.Precipitation));
        }

        [Fact]
        public void ModelOutputIsReadFromTheOwqFile()
        {
            // The lines follow the .owq pattern of a value, then a unit, then "=", then a label.
            var result = RunEvent(
                " 5.0000+01 m3 = Runoff inflow",
                " 2.5000E+02 Kg = Sediment inflow",
                " 59.75300 % = Runoff inflow reduction (dQ)",
                " -1.50000 % = Sediment reduction (dE)",
                " -9.9502-01 - = Phase distribution, Fph",
                " 59.83000 % = Pesticide reduction (dP)",
                " 4.2281-01 mg/m2= Next event residue remobilization");

            // Percentages become fractions; an exponent without E is read; only the phase distribution may be negative.
            Assert.Equal(new DateTime(1984, 5, 5, 1, 0, 0), result.EventDate);
            // Worked values: 59.83 % becomes 0.5983; "4.2281-01" becomes 0.42281; "5.0000+01"
            // becomes 50; the -1.5 % sediment reduction is stored as 0, while -0.99502 is kept.
            Assert.Equal([0.5983, 0.59753, 0, 0.42281, 50, 250, -0.99502],
                [result.PesticideReduction, result.RunoffInflowReduction, result.SedimentReduction, result.ResidualMass, result.RunoffInflow, result.SedimentInflow, result.PhaseDistribution]);

            // A file without a pesticide reduction line fails and names that field.
            Assert.Equal("Failed to parse 'Pesticide reduction'.", Assert.Throws<FOCUSException>(() => RunEvent(" 59.75300 % = Runoff inflow reduction (dQ)")).Message);
            // A value that is not a number fails the same way, and the message names its field.
            Assert.Equal("Failed to parse 'Runoff inflow reduction'.", Assert.Throws<FOCUSException>(() => RunEvent(" 59.83000 % = Pesticide reduction (dP)", " n/a % = Runoff inflow reduction (dQ)")).Message);
        }

        [Fact]
        public void ModelRunThatFailsEndsInAFocusException()
        {
            var folder = TestProject.NewFolder();
            var wrapper = new VfsModProcessWrapper(new FileAccessibilityChecker(), new DirectoryHelper(), new SwanProcess());
            // Called on an empty folder, the wrapper refuses before it starts the model, with a
            // message about a file.
            Assert.StartsWith("The file ", Assert.Throws<FOCUSException>(() => wrapper.RunVfsMod(folder)).Message);

            // All inputs but no VFSmod.prj: the model starts and exits with code 1.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vfsm.exe"), Path.Combine(folder, "vfsm.exe"));
            // Writes one empty file for each extension the wrapper expects, so its file check
            // passes.
            foreach (var extension in VfsModPrjFile.InputFileExtensions)
            {
                File.WriteAllText(Path.Combine(folder, "VFSmod." + extension), string.Empty);
            }

            // The process id varies from run to run, hence the \d+ in the pattern.
            Assert.Matches(@"^VFSmod process \d+ exited with non-zero exit code: 1\.$", Assert.Throws<FOCUSException>(() => wrapper.RunVfsMod(folder)).Message);
        }

        [Fact]
        public void ValidatorRefusesAFilterStripWidthNotInTheList()
        {
            // A listed width passes without an exception.
            ROValidator.Validate(new ROModification { ReductionMode = RunOffMode.VfsMod, StripBufferWidth = 0.75f });
            var error = Assert.Throws<FOCUSException>(() => ROValidator.Validate(new ROModification { ReductionMode = RunOffMode.VfsMod, StripBufferWidth = 7 }));
            Assert.Equal("A runoff buffer width of 7 m is not supported.", error.Message);
        }

        [Fact]
        public void DailyTablesCoverTheYearsEachRunOffScenarioSimulates()
        {
            _ = TestProject.DataFolder; // the services the tables are read through
            // One simulated year per run-off scenario. The loop probes 1 January of that year and
            // 31 December of the next, so each table must cover two years.
            foreach (var (scenario, year) in new[] { (Scenario.R1, 1984), (Scenario.R2, 1977), (Scenario.R3, 1980), (Scenario.R4, 1984) })
            {
                foreach (var day in new[] { new DateTime(year, 1, 1), new DateTime(year + 1, 12, 31) })
                {
                    // These are broad plausibility bounds, not exact values.
                    Assert.InRange(DataTables.GetThetaI(day, scenario), 0.1, 0.5);
                    Assert.InRange(DataTables.GetFOCUSTemp(day, scenario), -20, 40);
                }
            }
        }

        /// <summary>
        /// Runs one event through the event runner with a model whose .owq holds the given lines.
        /// </summary>
        private static VfsModEventResult RunEvent(params string[] owq)
        {
            var folder = TestProject.NewFolder();
            var files = new FileService();
            // The runner resolves its model process from this provider, so the stub below writes
            // the .owq file and vfsm.exe is never started.
            var model = new ServiceCollection().AddSingleton<IVfsModProcessWrapper>(new OwqWriter(owq)).BuildServiceProvider();
            var runner = new VfsModEventRunner(files, new FileIoHelper(), new ZipArchiveHelper(files, new DirectoryHelper()), model);
            // This event starts at row 73 on 5 May 1984, so the runner's zip name for it carries
            // that date and row.
            var p2tEvent = new P2TEvent(Scenario.R1) { EventDate = new DateTime(1984, 5, 5, 1, 0, 0), EventDurationInHours = 4, P2TRow = 73, RunOffVolume = 1.25, RunOffFlux = 0.0375, ErosionMass = 62.5, ErosionFlux = 0.005, Precipitation = 20 };
            var scenario = new VfsModScenarioParameters { BufferStripLen = 10, FOCUSScenario = Scenario.R1, FOCUSWaterBody = WaterBody.Stream };
            // The input file set is built from the same event and a 10 m stream strip for R1, and
            // the runner works in the fresh folder.
            return runner.ProcessEvent(p2tEvent, new VFSmodInputFileSet(p2tEvent, scenario, new CompoundProperties { Kd = 1, RateConstant = 0.02 }), folder);
        }

        private class OwqWriter(string[] lines) : IVfsModProcessWrapper
        {
            /// <summary>
            /// Writes the given lines as VFSmod.owq in the folder the runner hands over, which the
            /// runner then parses.
            /// </summary>
            public void RunVfsMod(string workingDirectory) => File.WriteAllLines(Path.Combine(workingDirectory, "VFSmod.owq"), lines);
        }
    }
}
