/*
 * Starts the GUI tool. It first refuses to run a second copy, using a named mutex plus a byte lock
 * on a temp file. It then builds the dependency host, hands its services to ServiceContainer,
 * registers code-page encodings and parses the arguments into Options. After setting up WinForms,
 * it makes sure the configured project folder exists and checks the VFSMOD executable, asking
 * whether to continue on a mismatch, and only then runs MainForm. Exceptions on the UI thread, and
 * a failure to reach the project folder, go to Application_ThreadException, which shows the error
 * and exits.
 */
using System.Configuration;
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using SWAN.Infrastructure;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Infrastructure.Lookups;
using SWAN.Mitigations.RunOff.VfsMod.Execution;
using Swan.ProcessingEngine.RunOffModification;

namespace SWAN.UI.GUITool
{
    public class EntryPoint
    {
        [STAThread]
        public static void Main(string[] args)
        {
            //---------------------------------------
            // Check for another instance of the tool 
            //---------------------------------------
            var createdNew = true;
            // Because the mutex is requested as owned at creation, the out argument overwrites
            // createdNew with false when a mutex of this name already exists.
            Mutex mutex = new(true, @"com.mitetec.SurfaceWaterStepFourTool", out createdNew);
            // Mono's named mutexes are not shared between processes, so the first instance also
            // holds a lock on a file in the temp folder until it ends.
            using FileStream instanceLock = new(Path.Combine(Path.GetTempPath(), "com.mitetec.SurfaceWaterStepFourTool.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                // Locks one byte at offset 0. A second process locking the same range gets an
                // IOException while the first keeps the stream open, and the using declaration
                // releases the lock when Main returns.
                instanceLock.Lock(0, 1);
            }
            catch (IOException)
            {
                createdNew = false;
            }

            // If either check fails (the mutex already existed or the byte was locked), the
            // process returns silently before any services or windows are created.
            if (!createdNew)
            {
                return;
            }

            //--------------------------------------
            // Instantiates the dependency container
            //--------------------------------------
            var host = Host
                .CreateDefaultBuilder()
                .ConfigureServices((_, services) => Initialiser.RegisterServices(services))
                .Build();

            // Hands the built provider to ServiceContainer, so code outside this method can
            // resolve the services that Initialiser registered.
            ServiceContainer.Initialise(host.Services);
            // Registering the code-pages provider makes legacy code-page encodings available to
            // Encoding.GetEncoding on .NET; this is done before the main form runs.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);


            //----------------------------------
            // Check for command line parameters
            //----------------------------------
            var options = new Options(args);

            //-----------------
            // Run main program
            //-----------------
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.SetHighDpiMode(HighDpiMode.PerMonitorV2);
            Application.DoEvents();

            // The handler is attached before the checks below, and the folder check also calls it
            // directly.
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

            // Check permissions on projects directory
            try
            {
                // The folder comes from app settings. If the key is absent the value is null, so
                // Directory.Exists returns false and CreateDirectory throws, which the catch below
                // reports.
                string projectFolder = ConfigurationManager.AppSettings["SWASHProjectFolder"];
                if (!Directory.Exists(projectFolder))
                {
                    Directory.CreateDirectory(projectFolder);
                }
            }
            catch (Exception ex)
            {
                // Problem with directory permissions
                Application_ThreadException(null, new ThreadExceptionEventArgs(new InvalidOperationException("Unable to access SWASH projects directory.  Please check configuration.", ex)));

                // We can't do anything else before sorting this out
                return;
            }

            // Check for VFSMOD binary version
            var vfsVerifier = host.Services.GetService<IVfsModVerifier>();

            // The executable path is the configured file name joined to the application's base
            // directory.
            if (!vfsVerifier.VerifyValidVfsMod(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    ConfigurationManager.AppSettings["InnerVFSModExecutableFilename"])))
            {
                var page = new TaskDialogPage()
                {
                    Text = "The VFSMOD binary is not the one that shipped with this application." + Environment.NewLine +
                           "Would you like to continue?",
                    Caption = "VFSMOD version mismatch"
                };
                page.Buttons.Add(TaskDialogButton.Yes);
                page.Buttons.Add(TaskDialogButton.No);
                // No is the default button, so pressing Enter does not accept a binary that failed
                // the check.
                page.DefaultButton = TaskDialogButton.No;
                page.Icon = TaskDialogIcon.Warning;
                page.SizeToContent = true;

                // IntPtr.Zero gives the dialog no owner window, since none exists yet.
                var result = TaskDialog.ShowDialog(IntPtr.Zero, page, TaskDialogStartupLocation.CenterOwner);

                // Yes records in the run-off config that the binary has changed and carries on.
                // Any other answer releases the mutex and exits without starting the main form.
                if (result == TaskDialogButton.Yes)
                {
                    // user explicitly confirmed they want to 
                    // run with the non-official VFSMOD executable so assert that
                    // it has changed
                    ROConfigManager.GetROConfig().HasVFSModChanged = true;
                }
                else
                {
                    mutex.ReleaseMutex();
                    return;
                }
            }

            // Blocks until the main form closes, after which the mutex is released.
            Application.Run(new MainForm(options));

            mutex.ReleaseMutex();
        }

        /// <summary>
        /// Shows the exception's message and then calls Application.Exit, so an unhandled UI-thread
        /// exception ends the application once the dialog is dismissed.
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            var page = new TaskDialogPage
            {
                Text = "A critical error has occurred:\n" + e.Exception.Message,
                Caption = ApplicationWideConstants.ApplicationName
            };
            page.Buttons.Add(TaskDialogButton.OK);
            page.Icon = TaskDialogIcon.Error;
            page.SizeToContent = true;

            TaskDialog.ShowDialog(IntPtr.Zero, page, TaskDialogStartupLocation.CenterOwner);
            Application.Exit();
        }
    }
}
