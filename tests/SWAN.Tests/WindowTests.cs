using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Extensions.Hosting;
using SWAN.Infrastructure;
using SWAN.UI.GUITool;
using SWAN.UI.Wizard;
using Xunit;

namespace SWAN.Tests
{
    /// <summary>
    /// The window tests run one at a time; their folders are removed after the last.
    /// </summary>
    [CollectionDefinition("Window")]
    public class WindowCollection : ICollectionFixture<WindowCollection.FolderRemover>
    {
        public static readonly string TempFolder = Path.Combine(Path.GetTempPath(), "SWAN_WindowTests_" + Guid.NewGuid().ToString("N"));

        public static string NewFolder(string name = null)
        {
            var folder = Path.Combine(TempFolder, Guid.NewGuid().ToString("N"), name ?? string.Empty);
            Directory.CreateDirectory(folder);
            return folder;
        }

        public class FolderRemover : IDisposable
        {
            public void Dispose()
            {
                if (Directory.Exists(TempFolder))
                {
                    Directory.Delete(TempFolder, true);
                }
            }
        }
    }

    /// <summary>
    /// Runs window code on one STA thread, as the window program's Main does; Mono's Windows Forms
    /// does not take a new UI thread for each test.
    /// </summary>
    internal static class Sta
    {
        private static readonly BlockingCollection<(Action Action, TaskCompletionSource<bool> Done)> Work = [];

        static Sta()
        {
            var thread = new Thread(() =>
            {
                foreach (var (action, done) in Work.GetConsumingEnumerable())
                {
                    try
                    {
                        action();
                        done.SetResult(true);
                    }
                    catch (Exception e)
                    {
                        done.SetException(e);
                    }
                }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Fails rather than waits for ever when the code does not end, e.g. on a dialog left open.
        /// </summary>
        public static void Run(Action action, int seconds = 60)
        {
            var done = new TaskCompletionSource<bool>();
            Work.Add((action, done));
            Assert.True(((IAsyncResult)done.Task).AsyncWaitHandle.WaitOne(seconds * 1000), "The window code did not end; a dialog may be open.");
            done.Task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Handles the window's messages until the condition holds.
        /// </summary>
        public static void Until(Func<bool> condition)
        {
            while (!condition())
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();
    }

    [Collection("Window")]
    public class WindowTests
    {
        [Fact]
        public void MainFormOpensOnTheSelectModePage()
        {
            Sta.Run(() =>
            {
                // As EntryPoint.Main: the dependency container, then the form with the start options.
                var host = Host.CreateDefaultBuilder().ConfigureServices((_, services) => SWAN.UI.GUITool.Initialiser.RegisterServices(services)).Build();
                ServiceContainer.Initialise(host.Services);
                using var form = new MainForm(new Options([]));

                // Show runs OnLoad, which ends with the splash that closes itself.
                form.Show();

                Assert.Equal("SWAN 5.0", form.Text);
                var page = Sta.Find<Panel>(form, "displayPanel").Controls.Cast<Control>().Single();
                Assert.IsType<WizardPageSelectMode>(page);
                Assert.True(Sta.Find<RadioButton>(page, "optGenerateNewStep4").Checked);
                Assert.All(new[] { "optLoadStepFourFile", "optViewReports", "optGenNewStep4BatchRun" }, x => Assert.False(Sta.Find<RadioButton>(page, x).Checked));
                Assert.False(Sta.Find<Button>(form, "cmdBack").Enabled);
                Assert.True(Sta.Find<Button>(form, "cmdNext").Enabled);
                Assert.Equal("Degree of Parallelism: High", Sta.Find<Label>(form, "labelParallelismSelected").Text);

                // A resize redraws the task list, and the labels it replaces are disposed.
                var tasks = (SWAN.UI.GUITool.Controls.ShadedGroupBox)Sta.Find<PageNavigator>(form, "pageNavigator").Controls[0];
                var labels = tasks.Controls.ToList();
                tasks.Parent.Width++;
                Assert.All(labels, x => Assert.True(x.IsDisposed));

                // On the first page closing asks nothing.
                form.Close();
                Assert.True(form.IsDisposed);
            });
        }

        [Fact]
        public void StartOptionsChooseTheModeAndTheFile()
        {
            Assert.Equal((OperationMode.Normal, null), Start());
            Assert.Equal((OperationMode.Open, "a.tpf"), Start("-o", "a.tpf"));
            Assert.Equal((OperationMode.Execute, "a.tpf"), Start("-E", "a.tpf"));
            Assert.Equal((OperationMode.TOXSWA, "a.tpf"), Start("a.tpf", "-t"));

            // The last switch and the last file win.
            Assert.Equal((OperationMode.Open, "b.tpf"), Start("-e", "a.tpf", "-o", "b.tpf"));

            static (OperationMode, string) Start(params string[] args)
            {
                var options = new Options(args);
                return (options.Mode, options.ProjectFile);
            }
        }

        [Fact]
        public void CopiesGetTheFirstFreeNumberedOutputFolder()
        {
            var parent = WindowCollection.NewFolder();
            string Folder(string name) => Path.Combine(parent, name);

            Assert.Equal(string.Empty, WizardController.CreateUniqueProjectOutputPath(string.Empty));

            // Numbering starts at 2, skips folders that exist and replaces a number the name has.
            Assert.Equal(Folder("Out_2"), WizardController.CreateUniqueProjectOutputPath(Folder("Out")));
            Assert.True(Directory.Exists(Folder("Out_2")));
            Assert.Equal(Folder("Out_3"), WizardController.CreateUniqueProjectOutputPath(Folder("Out")));
            Assert.Equal(Folder("Out_4"), WizardController.CreateUniqueProjectOutputPath(Folder("Out_7")));
        }
    }
}
