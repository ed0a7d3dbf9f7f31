/*
 * Tests that drive the batch-run pages of the wizard window as a user would. Batch opens MainForm
 * on the new batch-run grid and starts a 20 ms timer that plays the user: it closes splash
 * screens, answers each plain message form and records its text in Warnings, and runs queued steps
 * once the matching edit dialog or popup is up. Choose, NotNow, Click, Popup and Do build those
 * steps as (form type, title, action). Each test then checks the grid, the warnings and the files
 * written, in one case against what ProcessingService writes for the same parameter file. Wait
 * reports any step failure that the timer recorded.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Extensions.Hosting;
using SWAN.Infrastructure;
using Swan.ProcessingEngine;
using SWAN.ProcessingEngine;
using SWAN.UI.GUITool;
using SWAN.UI.Wizard;
using Xunit;
using Dialog = SWAN.UI.GUITool.EditBatchRunProjectDialog;
using Field = SWAN.UI.GUITool.EditBatchRunProjectDialog.EditProjectDialogField;
using Step = (System.Type Form, string Title, System.Func<System.Windows.Forms.Form, System.Threading.Tasks.Task> Act);

namespace SWAN.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, so two of these windows and their
    /// timers are never up together.
    /// </summary>
    [Collection("Window")]
    public class BatchRunTests
    {
        /// <summary>
        /// Used to read private fields and call private methods of MainForm and the edit dialog.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private static readonly string TestData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData");
        private static readonly string Project = Path.Combine(TestData, "Project1");
        private static readonly string Toxswa = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TOXSWA_SWAN5.exe");

        [Fact]
        public void ABatchOfTwoProjectsBuiltInTheDialogIsProcessedAsTheConsoleProgramProcessesEach()
        {
            var plain = WindowCollection.NewFolder("Plain");
            var edited = WindowCollection.NewFolder("Edited");

            Sta.Run(() =>
            {
                using var batch = new Batch();
                // Row 1 keeps the dialog's default mitigations.
                batch.Edit("addProjectBtn", Choose(Field.TOXSWALocation, Toxswa), Choose(Field.SourceProject, Project),
                    Choose(Field.OutputProject, plain), NotNow, Click("buttonOkay"));

                // Row 2 is edited in the dialog's steps; an invalid entry is warned about and stays open.
                batch.Press("addProjectBtn");
                // Selects the second row and presses nothing, so buttonEditProject then edits row
                // 2.
                batch.Press(null, 1);
                // The run-off popup is filled twice: 1.5 is refused with a warning and the popup
                // stays open under the same title, so the second Popup step finds it and saves
                // 0.3.
                batch.Edit("buttonEditProject", Choose(Field.TOXSWALocation, Toxswa), Choose(Field.SourceProject, Project), Choose(Field.OutputProject, edited),
                    Click("buttonSelectMitigations"),
                    Popup("Select Mitigation Options", p =>
                    {
                        // Several controls share this name; Single fails the test unless exactly
                        // one of them is enabled.
                        p.Controls.Find("chkRunoff", true).Cast<CheckBox>().Single(x => x.Enabled).Checked = true; // R1 stream
                        ((CheckBox)p.Controls.Find("chkDAV", true)[0]).Checked = false; // D3 ditch
                    }),
                    Click("buttonEditRunOff"),
                    Popup("Run-off", p => Sta.Find<TextBox>(p, "txtRunoffVolume").Text = "1.5"),
                    Popup("Run-off", p => Sta.Find<TextBox>(p, "txtRunoffVolume").Text = "0.3"),
                    Click("buttonEditDrift"),
                    Popup("Spray Drift", p =>
                    {
                        Sta.Find<TextBox>(p, "txtNozzleReduction").Text = "25";
                        Sta.Find<RadioButton>(p, "optBufferWidth").Checked = true;
                        // A float is given because the value must equal the combo box's item value
                        // for the selection to take.
                        Sta.Find<ComboBox>(p, "cboBufferWidth").SelectedValue = 10f;
                    }),
                    Click("buttonEditDryDeposition"),
                    Do(p => p.Close(), "Dry Deposition"), // closed unsaved: asked first, then back in the dialog
                    NotNow, Click("buttonOkay"));

                // Leaves the grid for the run page; the run is then started directly on that page.
                batch.Next();
                ((WizardPageCreateStepFourFiles)batch.Page).StartRun();
                // Either navigation button coming back enabled marks the end of the run.
                batch.Wait(() => batch.Button("cmdNext").Enabled || batch.Button("cmdBack").Enabled);
                Assert.Equal(["Complete", "Complete"], Sta.Find<DataGridView>(batch.Page, "projectStatusDataGrid").Rows.Cast<DataGridViewRow>().Select(x => x.Cells["projectStatus"].Value));
                batch.Next();
                Assert.IsType<WizardPageFinished>(batch.Page);

                // The code's warnings, but the one on the test folders' place.
                Assert.Collection(batch.Warnings.Where(x => !x.Contains("Folder selections are not both under")),
                    x => Assert.Contains("Dry deposition mitigation will not be applied", x),
                    x => Assert.Contains("Invalid parameter: fractional reduction in run-off volume", x),
                    x => Assert.Equal("Any changes made will be lost, continue?", x));
            });

            // Row 2 has the settings entered.
            var entered = File.ReadAllLines(Path.Combine(edited, "Edited.tpf"));
            // The lines must match exactly, padding included, as they stand in the written
            // parameter file.
            Assert.Subset(entered.ToHashSet(), new HashSet<string> { "D3        Ditch       No    Yes   No    ", "Fractional reduction in run-off volume: 0.3", "Buffer width (m):    10" });

            // Each output folder is what the console program writes for that row's parameter file.
            foreach (var output in new[] { plain, edited })
            {
                // A fresh folder for each output, so the console run writes into an empty one.
                var console = WindowCollection.NewFolder("Console");
                var copy = Path.Combine(console, "Console.tpf");
                // Only the output path line is rewritten, so the console program runs the same
                // settings but writes into its own folder.
                File.WriteAllLines(copy, File.ReadAllLines(Path.Combine(output, Path.GetFileName(output) + ".tpf")).Select(x => x.StartsWith("Output project path:") ? "Output project path: " + console : x));
                new ProcessingService(copy, Toxswa, DegreeOfParallelism.Medium).Process(new Swan.CLI.ConsoleFeedbackHandler());
                var files = Files(console);
                // Guards against comparing two empty or failed runs.
                Assert.Contains("/TOXSWA/TOXSWABat.bat", files);
                Assert.Equal(files, Files(output));
                Assert.All(files, x => Assert.Equal(Text(console + x, console), Text(output + x, output)));
            }

            // The paths are kept relative, leading separator included, so console + x rebuilds the
            // full path. Parameter files, reports and logs are left out.
            static List<string> Files(string folder) => Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(x => x.Substring(folder.Length))
                .Where(x => !x.EndsWith(".tpf") && !x.EndsWith("_report.txt") && !x.EndsWith("SWAN_log.txt")).OrderBy(x => x).ToList();

            // Drops dated lines and puts OUTPUT in place of the folder, with slashes made forward.
            // For example, with folder C:\t\Console, the line C:\t\Console\TOXSWA\a.txw becomes
            // OUTPUT/TOXSWA/a.txw, so both folders compare equal.
            static string Text(string file, string folder) => string.Join("\n", File.ReadLines(file)
                .Where(x => !x.Contains("Date Modified") && !x.Contains(" created on "))
                .Select(x => x.Replace('\\', '/').Replace(folder.Replace('\\', '/'), "OUTPUT")));
        }

        [Fact]
        public void CopiesKeepTheSettingsDeletesKeepTheOtherRowsAndOutputFoldersMustDiffer()
        {
            var output = WindowCollection.NewFolder("Out");
            Sta.Run(() =>
            {
                using var batch = new Batch();
                // One row, with the run-now box left at the dialog's default.
                batch.Edit("addProjectBtn", Choose(Field.TOXSWALocation, Toxswa), Choose(Field.SourceProject, Project), Choose(Field.OutputProject, output), Click("buttonOkay"));

                // A copy is the same project with an output folder of its own.
                batch.Press("copySelectedProjectBtn", 0);
                // Two copies of row 0 give three rows. Each has its own output name, while source,
                // TOXSWA path, drift and dry deposition stay the same.
                batch.Press("copySelectedProjectBtn", 0);
                Assert.Equal(3, batch.Column("outputProjectName").Distinct().Count());
                Assert.All(new[] { "sourceSWASHProject", "toxswaPath", "driftImplementation", "dryDeposition" }, x => Assert.Single(batch.Column(x).Distinct()));

                // Deleting asks first: declined, every row stays as it was; confirmed, the other rows keep theirs,
                // also when the grid was sorted by number, last first.
                var rows = batch.Rows();
                // Answer covers only the next message, here the delete confirmation.
                batch.Answer = "No";
                batch.Press("button1", 1);
                Assert.Equal(rows, batch.Rows());
                batch.SortLastFirst();
                batch.Press("button1", 1);
                // Rows() leaves out the number columns, since numbers change after a delete. What
                // is left must be the first and third rows as they were.
                Assert.Equal([rows[0], rows[2]], batch.Rows());

                // On a sorted grid the dialog shows and sets the project of the row chosen: project 2 runs later
                // and the dialog was last left ticked by project 1.
                var outputs = batch.Column("outputProjectName").ToList();
                // Project 2 is set not to run now, and project 1 is then opened and saved
                // unchanged, leaving the dialog last ticked.
                batch.Press(null, 1);
                batch.Edit("buttonEditProject", NotNow, Click("buttonOkay"));
                batch.Press(null, 0);
                batch.Edit("buttonEditProject", Click("buttonOkay"));
                batch.SortLastFirst();
                batch.Press(null, 0);
                // On the grid sorted last first, row 0 is project 2, so the dialog must show
                // project 2's output path.
                batch.Edit("buttonEditProject", Do(x => Assert.Equal(outputs[1], Sta.Find<TextBox>(x, "textBoxOutputProjectPath").Text)), Click("buttonOkay"));
                // Opening and saving on the sorted grid must not carry project 1's tick over to
                // project 2.
                Assert.Equal(["Yes", "No"], batch.Column("runImmediately"));

                // Two rows writing to one folder: Next names them and the grid stays.
                batch.Press(null, 1);
                // Gives row 2 the output folder of row 1.
                batch.Edit("buttonEditProject", Choose(Field.OutputProject, output), Click("buttonOkay"));
                batch.Next();
                // A refused Next adds a warning instead of changing the page, so Next() returns on
                // the warning.
                Assert.Equal("Output project paths must be unique.\nThe following projects have the same output project paths:\nProject nos.: 1, 2: " + output, batch.Warnings.Last());
                Assert.IsType<WizardPageBatchRunGrid>(batch.Page);
            });
        }

        [Fact]
        public void AWarningCancelledWhileTheGridProcessesAProjectStopsTheStepsUpdate()
        {
            // The test project with its vapour pressure given at 25 C, which is warned about.
            var warm = WindowCollection.NewFolder("Warm");
            foreach (var file in Directory.GetFiles(Project, "*", SearchOption.AllDirectories))
            {
                var target = warm + file.Substring(Project.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                // Only this text changes, so the copy differs from the test project in its
                // reference temperature alone.
                File.WriteAllText(target, File.ReadAllText(file).Replace("20.0             TemRefVap", "25.0             TemRefVap"));
            }

            Sta.Run(() =>
            {
                using var batch = new Batch();
                // Declines the vapour pressure message that processing raises while the row is
                // added.
                batch.Answer = "No";
                batch.Edit("addProjectBtn", Choose(Field.TOXSWALocation, Toxswa), Choose(Field.SourceProject, warm), Choose(Field.OutputProject, WindowCollection.NewFolder("Out")), Click("buttonOkay"));

                // As the dialog's first run-off step asks: the update follows only a step that went ahead.
                var updated = false;
                // Answer was reset by the last message, so it is set again for the message this
                // call raises.
                batch.Answer = "No";
                var step = batch.Controller.ProcessIncompleteBatchGridWithUpdateFunction(WizardPages.SelectProject, 0, WizardPages.GenerateNewBatchRun, _ => updated = true);
                batch.Wait(() => step.IsCompleted);
                // One warning comes from adding the row and one from this call.
                Assert.Equal(2, batch.Warnings.Count(x => x.Contains("The vapour pressure temperature is non-standard (25C")));
                Assert.False(updated);
            });
        }

        // What the dialog does once a folder or file is chosen: the choice goes to the grid, the project is
        // processed, and the mitigations open once both folders exist.
        private static Step Choose(Field field, string value) => (typeof(Dialog), null, async form =>
        {
            // The array is indexed by the Field's numeric value, so its order must follow the
            // enum's members.
            Sta.Find<TextBox>(form, new[] { "textBoxSourceSwashProject", "textBoxOutputProjectPath", "textBoxToxswaPath", "textBoxParameterFilePath" }[(int)field]).Text = value;
            // Calls the private event delegate and awaits it; with no handler attached the field
            // holds null and the call throws.
            await ((Dialog.FieldUpdatedEventHandler)typeof(Dialog).GetField("FieldUpdated", Private).GetValue(form))(form, new Dialog.FieldUpdatedEventArgs(field, value, ((Dialog)form).ProjectIndex));
            await (Task)typeof(Dialog).GetMethod("GridProjectDataUpdated", Private).Invoke(form, [((Dialog)form).ProjectIndex]);
            typeof(Dialog).GetMethod("SetMitigationsEnabled", Private).Invoke(form, []);
        });

        private static Step NotNow => Do(x => Sta.Find<CheckBox>(x, "checkBoxRunImmediately").Checked = false);

        private static Step Click(string button) => Do(x => Sta.Find<Button>(x, button).PerformClick());

        private static Step Popup(string title, Action<Form> enter) => Do(x =>
        {
            enter(x);
            Sta.Find<Button>(x, "_saveBtn").PerformClick();
        }, title);

        /// <summary>
        /// Without a popup title the step is for the edit dialog and matches any caption; with a
        /// title it waits for the popup showing that caption.
        /// </summary>
        private static Step Do(Action<Form> act, string popup = null) => (popup == null ? typeof(Dialog) : typeof(BatchRunPopupStep), popup, form =>
        {
            act(form);
            return Task.CompletedTask;
        });

        /// <summary>
        /// The window on its batch grid, and a user who answers its messages (the first button, or Answer)
        /// and takes each queued step in the edit dialog or the popup once it is up. A step not up in time
        /// fails the test, and what is open is closed.
        /// </summary>
        private sealed class Batch : IDisposable
        {
            /// <summary>
            /// A WinForms timer ticks on the window's thread, so Tick can touch every form
            /// directly.
            /// </summary>
            private readonly System.Windows.Forms.Timer timer = new() { Interval = 20 };
            /// <summary>
            /// Kept so that Dispose can restore the thread's previous context.
            /// </summary>
            private readonly SynchronizationContext context = SynchronizationContext.Current;
            private readonly Queue<Step> steps = new();
            /// <summary>
            /// HashSet.Add returns false for a form already seen, so each message is answered once
            /// even while it is still closing.
            /// </summary>
            private readonly HashSet<Form> answered = [];
            private readonly MainForm form;
            private readonly Form popup;
            /// <summary>
            /// The step in progress; until it completes, no further step starts.
            /// </summary>
            private Task running = Task.CompletedTask;
            private DateTime deadline;
            /// <summary>
            /// Set by Tick and reported by the next Wait, so a failure in the message loop fails
            /// the test.
            /// </summary>
            private string failure;

            public Batch()
            {
                // As Application.Run: awaits in the window's code go on on its thread.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                ServiceContainer.Initialise(Host.CreateDefaultBuilder().ConfigureServices((_, services) => SWAN.UI.GUITool.Initialiser.RegisterServices(services)).Build().Services);
                form = new MainForm(new Options([]));
                // Steps are told apart by this form's caption, as the same instance is reused.
                popup = (Form)typeof(MainForm).GetField("batchRunPopupStepControl", Private).GetValue(form); // the one popup every step reuses
                timer.Tick += (_, _) => Tick();
                timer.Start();
                // Show rather than ShowDialog, so the test keeps control and pumps messages itself
                // in Wait.
                form.Show();
                Sta.Find<RadioButton>(form, "optGenNewStep4BatchRun").Checked = true;
                // Moves from the start page to the batch-run grid.
                Next();
            }

            public List<string> Warnings { get; } = [];

            public string Answer { get; set; }

            /// <summary>
            /// The first control of the display panel is the wizard page currently shown.
            /// </summary>
            public Control Page => Sta.Find<Panel>(form, "displayPanel").Controls[0];

            private DataGridView Grid => Sta.Find<DataGridView>(Page, "dataGridParamsForMultiProjects");

            /// <summary>
            /// A null name gives null, so Press(null, row) only selects a row.
            /// </summary>
            public Button Button(string name) => name == null ? null : Sta.Find<Button>(form, name);

            public WizardController Controller => (WizardController)typeof(MainForm).GetField("wizardController", Private).GetValue(form);

            // As two clicks on the "No" header.
            public void SortLastFirst() => Grid.Sort(Grid.Columns["projectIndexForUser"], System.ComponentModel.ListSortDirection.Descending);

            // Selects the row, if given, and presses the button, if given.
            public void Press(string button, int row = -1)
            {
                if (row >= 0)
                {
                    Grid.ClearSelection();
                    Grid.Rows[row].Selected = true;
                }

                Button(button)?.PerformClick();
            }

            /// <summary>
            /// Empty cells give null, and ToList takes a snapshot of the grid as it is now.
            /// </summary>
            public IEnumerable<string> Column(string name) => Grid.Rows.Cast<DataGridViewRow>().Select(x => x.Cells[name].Value?.ToString()).ToList();

            // The rows' cells but their numbers.
            public List<string> Rows() => Grid.Rows.Cast<DataGridViewRow>().Select(x => string.Join("|", x.Cells.Cast<DataGridViewCell>()
                .Where(c => c.OwningColumn.Name is not "projectIndexForUser" and not "projectIndex").Select(c => c.Value))).ToList();

            /// <summary>
            /// Returns once every step has run, the last one has finished and no edit dialog is
            /// visible; each step gets 20 s to come up.
            /// </summary>
            public void Edit(string opener, params Step[] script)
            {
                script.ToList().ForEach(steps.Enqueue);
                deadline = DateTime.Now.AddSeconds(20);
                Press(opener);
                Wait(() => steps.Count == 0 && running.IsCompleted && !Application.OpenForms.OfType<Dialog>().Any(x => x.Visible));
            }

            public void Next()
            {
                var page = Page;
                var count = Warnings.Count;
                Button("cmdNext").PerformClick();
                // A new warning with the page unchanged means the Next was refused.
                Wait(() => Page != page || Warnings.Count > count);
            }

            /// <summary>
            /// Pumps messages for up to 40 s. A failure recorded by Tick is asserted before the
            /// condition so that its message is shown.
            /// </summary>
            public void Wait(Func<bool> condition)
            {
                var end = DateTime.Now.AddSeconds(40);
                while (failure == null && !condition() && DateTime.Now < end)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }

                Assert.True(failure == null, failure);
                Assert.True(condition(), "The window did not get there in time.");
            }

            public void Dispose()
            {
                // Closing first lets the window's question be answered by the still-running timer
                // before it is disposed.
                form.Close(); // mid-wizard it asks first
                timer.Dispose();
                form.Dispose();
                SynchronizationContext.SetSynchronizationContext(context);
            }

            /// <summary>
            /// Answers messages first, then records failures, then starts at most one step per
            /// tick.
            /// </summary>
            private void Tick()
            {
                var shown = Application.OpenForms.Cast<Form>().Where(x => x.Visible).ToList();
                shown.OfType<SplashScreen>().ToList().ForEach(x => x.Close());
                // A plain Form is the message window built by the task dialog.
                var message = shown.FirstOrDefault(x => x.GetType() == typeof(Form) && answered.Add(x)); // the task dialog
                if (message != null)
                {
                    Warnings.Add(message.Controls.OfType<Label>().Single().Text);
                    // With no Answer set, the first button is pressed; otherwise the button
                    // captioned with Answer.
                    message.Controls.OfType<Button>().First(x => Answer == null || x.Text == Answer).PerformClick();
                    Answer = null;
                    // A step waits for a later tick, so that the message it answers is settled
                    // before anything else happens.
                    return;
                }

                // A popup shows over the dialog, so the popup is taken first.
                var top = (Form)shown.OfType<BatchRunPopupStep>().FirstOrDefault() ?? shown.OfType<Dialog>().FirstOrDefault();
                if (failure == null && (running.IsFaulted || (steps.Count > 0 && DateTime.Now > deadline)))
                {
                    // The exception of a faulted task is an AggregateException, so its inner
                    // exception is the step's own.
                    failure = running.Exception?.InnerException.ToString() ?? $"{steps.Peek().Form.Name} {steps.Peek().Title} did not come up.";
                    steps.Clear();
                }

                // A step in the dialog waits until the popup's last showing has returned, as the next popup reuses it.
                var popupShowing = top is Dialog && popup.Modal;
                // On failure the open form is cancelled so that its modal loop ends. Otherwise the
                // next step starts only when its form type is on top and enabled, its title
                // matches (or none is asked for), and the previous step and popup have returned.
                if (failure != null && top != null)
                {
                    top.DialogResult = DialogResult.Cancel;
                }
                else if (failure == null && steps.Count > 0 && running.IsCompleted && !popupShowing && top?.GetType() == steps.Peek().Form && top.Enabled && (steps.Peek().Title ?? top.Text) == top.Text)
                {
                    // Run from the message loop, not in this tick, so that the messages it opens are answered.
                    var step = steps.Dequeue();
                    // Each step gets its own 20 s for the one that follows it to come up.
                    deadline = DateTime.Now.AddSeconds(20);
                    // Runs the step on the window's scheduler so the message it raises is answered
                    // by later ticks. Unwrap gives the task of the async action itself, not of its
                    // start.
                    running = Task.Factory.StartNew(() => step.Act(top), CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext()).Unwrap();
                }
            }
        }
    }
}
