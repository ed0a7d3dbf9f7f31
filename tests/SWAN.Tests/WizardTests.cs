/*
 * Drives the single-project wizard as a user would, through the Wizard harness at the end of the
 * file. The harness maps each WizardPages value to its page control, shows the controller's
 * current page in a panel and answers warnings with a preset result. Every window step runs inside
 * Sta.Run, so the controls live on the one STA thread, and Sta.Until pumps messages while a run
 * goes on. The tests cover a new run compared with the console program's output, a loaded
 * parameter file saved again, report viewing, which pages each mode requires, and the run-off
 * page's checks. Folders come from WindowCollection.NewFolder, so they are removed after the last
 * window test.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SWAN.FOCUSData.DataHandlers;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Infrastructure.ProcessManagement;
using SWAN.Mitigations.DAV.DAVUI;
using SWAN.Mitigations.RunOff.RunOffUI;
using SWAN.Mitigations.SprayDrift.SprayDriftUI;
using Swan.ProcessingEngine;
using Swan.ProcessingEngine.Parameters;
using Swan.ProcessingEngine.RunOffModification;
using SWAN.ProcessingEngine;
using SWAN.UI.GUITool;
using SWAN.UI.Wizard;
using Xunit;

namespace SWAN.Tests
{
    /// <summary>
    /// Joins the "Window" collection so that no two wizard or window tests run at once.
    /// </summary>
    [Collection("Window")]
    public class WizardTests
    {
        /// <summary>
        /// Both paths sit next to the test assembly.
        /// </summary>
        private static readonly string TestData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData");
        private static readonly string Toxswa = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TOXSWA_SWAN5.exe");

        [Fact]
        public void GeneratingANewRunWritesWhatTheConsoleProgramWrites()
        {
            // The folder name also becomes the parameter file's name, as Mitigated.tpf is read
            // below.
            var output = WindowCollection.NewFolder("Mitigated");
            Sta.Run(() =>
            {
                using var wizard = new Wizard();
                wizard.Next(); // Generate new Step 4 run is chosen at the start.
                wizard.Set("txtSourceSWASHProject", CopyOfProject());
                wizard.Set("txtOutputProject", output);
                wizard.Next();
                // Single fails the test unless exactly one run-off checkbox is enabled.
                wizard.Page.Controls.Find("chkRunoff", true).Cast<CheckBox>().Single(x => x.Enabled).Checked = true; // R1 stream
                wizard.Next();
                wizard.Set("txtRunoffVolume", "0.5");
                wizard.Set("txtRunoffFlux", "0.5");
                wizard.Set("txtErosionMass", "0.8");
                wizard.Set("txtErosionFlux", "0.8");
                wizard.Next();
                Assert.True(wizard.Find<RadioButton>("optBufferWidth").Checked); // a new run's first-time default
                wizard.Set("txtNozzleReduction", "75");
                wizard.Find<RadioButton>("optFocusStep3").Checked = true;
                wizard.Next();
                wizard.Set("setAllTextBox", "0.01");
                wizard.Find<Button>("setAllButton").PerformClick();
                // The values are set in the grid's cells directly, as an edit in the cell would
                // leave them.
                wizard.Find<DataGridView>("grid").Rows[1].Cells[1].Value = DBNull.Value; // a cleared rate, as the grid stores it
                // The exception comes out of Next, so the wizard stays on the dry-deposition page.
                Assert.Equal("Every rate of dry deposition must be a valid number", Assert.Throws<FOCUSException>(wizard.Next).Message);
                // Setting every rate again fills the cleared cell, so the next Next passes.
                wizard.Find<Button>("setAllButton").PerformClick();
                wizard.Next();
                Assert.Equal(WizardPages.ReviewParameterFile, wizard.Controller.CurrentPage);
                wizard.Next();
                // StartRun is called directly rather than through a button click.
                wizard.Set("txtTOXSWALocation", Toxswa);
                ((WizardPageCreateStepFourFiles)wizard.Page).StartRun();
                // Pumps messages until the page enables one of the harness's buttons again. If
                // Next is still off at that point, the run counts as failed, and the 60-second
                // limit of Sta.Run covers the whole run.
                Sta.Until(() => wizard.NextButton.Enabled || wizard.BackButton.Enabled);
                Assert.True(wizard.NextButton.Enabled, "The run failed.");
            });

            // The pages wrote what was typed into the parameter file the run read.
            var parameters = File.ReadAllLines(Path.Combine(output, "Mitigated.tpf"));
            // The 0.5 and 0.8 typed on the run-off page, the nozzle reduction and the 0.01 rate
            // must appear in the file.
            Assert.Contains("R1        Stream      Yes   Yes   Yes   ", parameters);
            Assert.Contains("Fractional reduction in erosion mass:   0.8", parameters);
            Assert.Contains("Nozzle reduction (%): 75", parameters);
            Assert.Contains("0-1    0.01 0 0 0 0 0 0 0", parameters);

            // The console program's processing of that file into another folder writes the same files.
            var console = WindowCollection.NewFolder("Console");
            var copy = Path.Combine(console, "Console.tpf");
            // Only the output path line changes, so the console run reads the same settings but
            // writes into its own folder.
            File.WriteAllLines(copy, parameters.Select(x => x.StartsWith("Output project path:") ? "Output project path: " + console : x));
            // The degree of parallelism is Medium, the same as the harness sets on the create
            // page.
            new ProcessingService(copy, Toxswa, DegreeOfParallelism.Medium).Process(new Swan.CLI.ConsoleFeedbackHandler());
            // Parameter files, reports and the log are left out of the comparison; the rest must
            // come to exactly seven files.
            var files = Directory.GetFiles(console, "*", SearchOption.AllDirectories).Where(x => !x.EndsWith(".tpf") && !x.EndsWith("_report.txt") && !x.EndsWith("SWAN_log.txt")).ToList();
            Assert.Equal(7, files.Count);
            // Each console file is compared with the file at the same relative path under the
            // wizard's output.
            Assert.All(files, x => Assert.Equal(Text(x, console), Text(output + x.Substring(console.Length), output)));

            // Lines holding "Date Modified" are dropped, and each folder's path is replaced by
            // OUTPUT after slashes are unified. This way the two folders' names and separators do
            // not make the texts differ.
            static string Text(string file, string folder) => string.Join("\n", File.ReadLines(file)
                .Where(x => !x.Contains("Date Modified"))
                .Select(x => x.Replace('\\', '/').Replace(folder.Replace('\\', '/'), "OUTPUT")));
        }

        [Fact]
        public void ALoadedParameterFileFillsThePagesAndIsSavedForTheRun()
        {
            var project = CopyOfProject();
            var output = WindowCollection.NewFolder("Loaded");
            var parameterFile = Path.Combine(WindowCollection.NewFolder(), "Project1_Manual.tpf");
            // Points the three path lines at this test's copy of the project, its own output
            // folder and the TOXSWA program; every other line stays as loaded.
            var loaded = File.ReadAllLines(Path.Combine(TestData, "Project1_Manual.tpf")).Select(x =>
                x.StartsWith("Source project path:") ? "Source project path: " + project :
                x.StartsWith("Output project path:") ? "Output project path: " + output :
                x.StartsWith("Default TOXSWA location:") ? "Default TOXSWA location: " + Toxswa : x).ToArray();
            File.WriteAllLines(parameterFile, loaded);

            Sta.Run(() =>
            {
                using var wizard = new Wizard();
                wizard.Find<RadioButton>("optLoadStepFourFile").Checked = true;
                wizard.Set("txtSourceParameterFile", parameterFile);
                // Leaving the mode page loads the file, so the project page already shows its
                // paths.
                wizard.Next();
                Assert.Equal(project, wizard.Find<TextBox>("txtSourceSWASHProject").Text);
                Assert.Equal(output, wizard.Find<TextBox>("txtOutputProject").Text);
                wizard.Next();
                // Find returns each name's checkboxes in row order. Sorting by row, a stable sort,
                // gives row by row the run-off, spray drift and dry deposition boxes, and the
                // first row's run-off box is the only one unchecked.
                Assert.Equal([false, true, true, true, true, true], new[] { "chkRunoff", "chkSprayDrift", "chkDAV" }
                    .SelectMany(name => wizard.Page.Controls.Find(name, true).Cast<CheckBox>().Select((x, row) => (row, x.Checked)))
                    .OrderBy(x => x.row).Select(x => x.Checked));
                wizard.Next();
                Assert.Equal("0.5", wizard.Find<TextBox>("txtRunoffFlux").Text);
                Assert.Equal("0.8", wizard.Find<TextBox>("txtErosionMass").Text);
                wizard.Next();
                Assert.Equal("75", wizard.Find<TextBox>("txtNozzleReduction").Text);
                Assert.True(wizard.Find<RadioButton>("optFocusStep3").Checked);
                wizard.Next();
                // The grid holds the rate as a float, so the comparison uses 0.018f.
                Assert.Equal(0.018f, wizard.Find<DataGridView>("grid").Rows[1].Cells[1].Value);
                wizard.Next();
                // Leaving the Review page saves the output folder's parameter file, which the run reads.
                Assert.Equal(IOHelper.EnsureDirectorySeparator(output) + "Loaded.tpf", wizard.Find<TextBox>("txtFilename").Text);
                wizard.Next();
                Assert.Equal(WizardPages.CreateStepFourFiles, wizard.Controller.CurrentPage);
                // The create page shows the TOXSWA location read from the file.
                Assert.Equal(Toxswa, wizard.Find<TextBox>("txtTOXSWALocation").Text);
            });

            // The saved file holds the loaded settings; only its own name, the format's spelling and
            // the unused spray drift buffer width (the page keeps a listed one) differ.
            static IEnumerable<string> Settings(IEnumerable<string> lines) => lines.Where(x => !x.StartsWith("*") && !new[] { "Parameter filename:", "File Format Version:", "Buffer width (m):" }.Any(x.StartsWith));
            // The comparison is line by line, so the saved file must also keep the loaded order.
            Assert.Equal(Settings(loaded), Settings(File.ReadAllLines(Path.Combine(output, "Loaded.tpf"))));
        }

        [Fact]
        public void ViewingReportsListsTheRunsAndShowsTheirSummaries()
        {
            var project = CopyOfProject();
            // Written as the first run's .sum file, so the report page has a text to show.
            var summary = "* Run ID: 00001d_pa\r\n* The run time was 2 s";
            File.WriteAllText(Path.Combine(project, "TOXSWA", "00001d_pa.sum"), summary);

            Sta.Run(() =>
            {
                using var wizard = new Wizard();
                wizard.Find<RadioButton>("optViewReports").Checked = true;
                wizard.Next();
                // Viewing reports needs no output folder, so its box is hidden.
                Assert.False(wizard.Find<TextBox>("txtOutputProject").Visible);
                wizard.Set("txtSourceSWASHProject", project);
                wizard.Next();
                Assert.Equal(WizardPages.ViewReport, wizard.Controller.CurrentPage);
                var runs = wizard.Find<ComboBox>("cboTOXSWAFile");
                // Both runs of the project are listed by name in this order.
                Assert.Equal(["00001d_pa", "00002s_pa"], runs.Items.Cast<object>().Select(runs.GetItemText));
                // On entry the first run is selected, and its .sum text is shown exactly.
                Assert.Equal(summary, wizard.Find<TextBox>("txtViewReport").Text);
                wizard.Next();
                Assert.Equal(WizardPages.Finished, wizard.Controller.CurrentPage);
            });
        }

        [Fact]
        public void PagesShownFollowTheModeAndTheMitigationsSelected()
        {
            // Only the page order and each page's IsPageRequired are used here, so no managers or
            // handlers are given.
            var controller = new WizardController([], null, null);
            var data = new WizardData();
            using (var reader = new StreamReader(Path.Combine(TestData, "Project1_Manual.tpf")))
            {
                ParameterFileHandler.Load(data, reader); // run-off on R1; spray drift and dry deposition on both
            }

            // Sets the mode on the shared data and keeps, in the controller's order, the pages
            // that data requires. Changes made to the data before a call carry into it.
            IEnumerable<WizardPages> Shown(ToolModes mode)
            {
                data.ToolMode = mode;
                return controller.GetPages().Where(x => controller.GetPage(x).IsPageRequired(data));
            }

            // Short names for the pages that most of the lists below share.
            var p = new { Mode = WizardPages.SelectMode, Project = WizardPages.SelectProject, Mitigations = WizardPages.SelectMitigations, Review = WizardPages.ReviewParameterFile, Create = WizardPages.CreateStepFourFiles, Summary = WizardPages.ViewSummary, Report = WizardPages.ViewReport, Finished = WizardPages.Finished };
            Assert.Equal([p.Mode, p.Report, p.Finished], Shown(ToolModes.Unknown));
            Assert.Equal([p.Mode, p.Project, p.Report, p.Finished], Shown(ToolModes.ViewReports));
            Assert.Equal([p.Mode, WizardPages.GenerateNewBatchRun, p.Create, p.Finished], Shown(ToolModes.GenerateNewBatchRun));
            Assert.Equal([p.Mode, p.Project, p.Mitigations, WizardPages.Runoff, WizardPages.SprayDrift, WizardPages.DAV, p.Review, p.Create, p.Summary, p.Report, p.Finished], Shown(ToolModes.GenerateNewRun));

            // A mitigation's page is shown only when some run has it selected.
            data.ProjectDataList[0].PlannedModifications[1].RunoffMitigationPlanned = false;
            data.ProjectDataList[0].PlannedModifications.ToList().ForEach(x => x.DAVMitigationPlanned = false);
            // With no run-off and no dry deposition anywhere, spray drift is the only mitigation
            // page left.
            Assert.Equal([p.Mode, p.Project, p.Mitigations, WizardPages.SprayDrift, p.Review, p.Create, p.Summary, p.Report, p.Finished], Shown(ToolModes.LoadStepFourFile));
            data.ProjectDataList[0].PlannedModifications.ToList().ForEach(x => x.SprayDriftMitigationPlanned = false);
            // Without any mitigation selected, the review, run and report pages remain.
            Assert.Equal([p.Mode, p.Project, p.Mitigations, p.Review, p.Create, p.Summary, p.Report, p.Finished], Shown(ToolModes.GenerateNewRun));
        }

        [Fact]
        public void RunOffPageTakesOnlyValidReductionsOrAListedStripWidth()
        {
            Sta.Run(() =>
            {
                using var wizard = new Wizard();
                var page = wizard.Controller.GetPage(WizardPages.Runoff);
                var control = (Control)page.PageControl;
                var data = new WizardData();
                data.Reset();
                page.Enter(data);
                // Fills the page's three inputs and expects Leave to throw, then returns the
                // message. With no width given, no listed width is selected.
                string Leave(string volume = "0.5", bool vfsMod = false, float? width = null)
                {
                    Sta.Find<TextBox>(control, "txtRunoffVolume").Text = volume;
                    Sta.Find<RadioButton>(control, vfsMod ? "optVfsMod" : "optManualReduction").Checked = true;
                    Sta.Find<ComboBox>(control, "cboStripWidth").SelectedItem = width;
                    return Assert.Throws<FOCUSException>(() => page.Leave(WizardDirections.Next, data, wizard)).Message;
                }

                Assert.Equal("Fractional reduction in run-off volume must be a valid number", Leave(string.Empty));
                // The message holds the typed value between its two parts, hence the pattern.
                Assert.Matches("^Invalid parameter: fractional reduction in run-off volume .*\\s+Value must be between 0 and 1.", Leave("1.5"));
                Assert.Equal("A valid filter strip width must be selected.", Leave(vfsMod: true));

                Sta.Find<ComboBox>(control, "cboStripWidth").SelectedItem = 10f;
                Sta.Find<RadioButton>(control, "optVfsMod").Checked = true;
                // An empty list from Leave means that nothing was refused.
                Assert.Empty(page.Leave(WizardDirections.Next, data, wizard));
                // The box still holds "0.5" from the last call, yet under VfsMod the volume
                // reduction is stored as 0.
                Assert.Equal((RunOffMode.VfsMod, 10f, 0f), (data.ProjectDataList[0].RunoffData.ReductionMode, data.ProjectDataList[0].RunoffData.StripBufferWidth, data.ProjectDataList[0].RunoffData.RunoffVolumeFR));

                // With several metabolites the filter strip model is not offered, and a stored choice of it is refused.
                data.ProjectDataList[0].HasMultipleMetabolites = true;
                page.Enter(data);
                // Enter reads the metabolite flag and disables the option.
                Assert.False(Sta.Find<RadioButton>(control, "optVfsMod").Enabled);
                // The 10 m width is listed, so the refusal comes from the metabolites, even though
                // the disabled option is checked in code.
                Assert.Equal("VFSMOD cannot be used on projects with multiple metabolites.", Leave(vfsMod: true, width: 10f));
            });
        }

        [Fact]
        public void APageLeftWithAnInvalidEntryWarnsAndStays()
        {
            var output = WindowCollection.NewFolder();
            Sta.Run(() =>
            {
                using var wizard = new Wizard();
                // The default mode is Generate new run, so Next leads to the project page.
                wizard.Next();
                Assert.Equal("Source SWASH project does not exist", Assert.Throws<FOCUSException>(wizard.Next).Message);
                Assert.Equal(WizardPages.SelectProject, wizard.Controller.CurrentPage);

                wizard.Set("txtSourceSWASHProject", CopyOfProject());
                wizard.Set("txtOutputProject", output);
                wizard.Next();
                // Drops the warnings gathered so far, so the one from the next Next can be counted
                // alone.
                wizard.Warnings.Clear();
                // Unchecks the first box of each of the two names, which leaves a run with no
                // mitigation.
                new[] { "chkSprayDrift", "chkDAV" }.ToList().ForEach(x => wizard.Page.Controls.Find(x, true).Cast<CheckBox>().First().Checked = false);
                // The harness returns Cancel to the warning, and the controller turns that into an
                // exception.
                wizard.Answer = WarningResult.Cancel;
                Assert.Equal("Operation cancelled.", Assert.Throws<FOCUSException>(wizard.Next).Message);
                Assert.Contains("Some runs have no mitigation applied", Assert.Single(wizard.Warnings));
                Assert.Equal(WizardPages.SelectMitigations, wizard.Controller.CurrentPage);
            });
        }

        /// <summary>
        /// A copy of the test project in a folder of its own.
        /// </summary>
        private static string CopyOfProject()
        {
            // Each call gets a new folder, so a test may write into its copy without touching
            // TestData.
            var source = Path.Combine(TestData, "Project1");
            var copy = WindowCollection.NewFolder("Project1");
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // The file's path relative to the source is appended to the copy, which keeps
                // subfolders such as TOXSWA.
                var target = copy + file.Substring(source.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }

            return copy;
        }

        /// <summary>
        /// The single-project wizard joined as MainForm joins it: the controller, the page controls
        /// shown one at a time in a panel, and warnings answered here instead of in a dialog.
        /// </summary>
        private sealed class Wizard : IStepFourWarningHandler, IDisposable
        {
            private readonly Form form = new();
            private readonly Panel panel = new() { Dock = DockStyle.Fill };

            public Wizard()
            {
                // One list instance is handed to the controller and to the pages that take one, so
                // they share its contents.
                var managers = new List<IFOCUSDataManager>();
                // The harness is the warning handler for the controller and for the TOXSWA process
                // handler alike.
                Controller = new WizardController(managers, this, new TOXSWAProcessHandler(this));
                // The create page gets the harness's buttons, whose Enabled state Sta.Until
                // watches during a run.
                var create = new WizardPageCreateStepFourFiles(NextButton, BackButton);
                create.OnDegreeOfParallelismChanged(DegreeOfParallelism.Medium);
                Controller.MapControlToWizardPage(WizardPages.SelectMode, new WizardPageSelectMode());
                Controller.MapControlToWizardPage(WizardPages.SelectProject, new WizardPageSelectProject());
                Controller.MapControlToWizardPage(WizardPages.SelectMitigations, new WizardPageSelectMitigations(managers));
                Controller.MapControlToWizardPage(WizardPages.SprayDrift, new WizardPageSprayDrift(managers));
                Controller.MapControlToWizardPage(WizardPages.Runoff, new WizardPageRunOff());
                Controller.MapControlToWizardPage(WizardPages.DAV, new WizardPageDAV());
                Controller.MapControlToWizardPage(WizardPages.ReviewParameterFile, new WizardPageReviewParameterFile());
                Controller.MapControlToWizardPage(WizardPages.CreateStepFourFiles, create);
                Controller.MapControlToWizardPage(WizardPages.ViewSummary, new WizardPageViewModSummary());
                Controller.MapControlToWizardPage(WizardPages.ViewReport, new WizardPageViewReport(managers));
                Controller.MapControlToWizardPage(WizardPages.Finished, new WizardPageFinished());
                // Each page change swaps the panel's content, so Page follows the controller's
                // current page.
                Controller.PageChanged += (_, e) => Show(e.NewPage);
                form.Controls.Add(panel);
                // Shows the first page directly, since no PageChanged has fired yet.
                Show(WizardPages.SelectMode);
                form.Show();
            }

            public WizardController Controller { get; }

            public Button NextButton { get; } = new();

            public Button BackButton { get; } = new();

            public List<string> Warnings { get; } = [];

            public WarningResult Answer { get; set; } = WarningResult.Continue;

            /// <summary>
            /// The panel holds one control at a time, the page last shown.
            /// </summary>
            public Control Page => panel.Controls[0];

            public void Next() => Controller.Next();

            public T Find<T>(string name) where T : Control => Sta.Find<T>(Page, name);

            public void Set(string textBox, string text) => Find<TextBox>(textBox).Text = text;

            /// <summary>
            /// Records the message and returns the preset answer whether or not cancelling is
            /// allowed.
            /// </summary>
            public WarningResult PresentWarning(StepFourWarning warning, bool allowCancel)
            {
                Warnings.Add(warning.Message);
                return Answer;
            }

            public void Dispose() => form.Dispose();

            private void Show(WizardPages page)
            {
                // Clear only removes the previous page without disposing it, and the controller
                // keeps it mapped, so it can be shown again.
                panel.Controls.Clear();
                panel.Controls.Add((Control)Controller.GetPage(page).PageControl);
            }
        }
    }
}
