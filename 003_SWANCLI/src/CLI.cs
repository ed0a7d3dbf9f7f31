/*
 * Runs one processing project from the command line. Main builds a dependency-injection host, sets
 * the I/O culture, prints the banner and checks the VFSmod binary. It then reads flag/value pairs
 * and either calls Process or prints the usage help. During a run,
 * ProcessingStatusChangedEventHandler prints each stage to the console. The handler keeps the last
 * status and message in static fields, and Process resets those fields before processing starts.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Swan.ProcessingEngine;
using Swan.ProcessingEngine.RunOffModification;
using SWAN.Infrastructure;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Infrastructure.Lookups;
using SWAN.Mitigations.RunOff.VfsMod.Execution;
using SWAN.ProcessingEngine;
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace SWAN.CLI
{
    /// <summary>
    /// Holds only static members, and the private constructor below prevents instances.
    /// </summary>
    public class CLI
    {
        #region Private Constants

        private const string TwoSpaces = "  ";
        /// <summary>
        /// Status lines printed by the event handler use Indent, while all other output uses
        /// TwoSpaces.
        /// </summary>
        private const string Indent = TwoSpaces;
        /// <summary>
        /// Flags are matched with string.Equals, which is ordinal and case-sensitive, so "-P" is
        /// reported as an illegal flag.
        /// </summary>
        private const string ParameterFilePathFlag = "-p";
        private const string ToxswaExecutablePathFlag = "-t";
        private const string InsufficientNumberOfArguments = "Insufficient number of arguments";
        private const string ParameterFileNotFound = "The parameter file could not be found:";
        private const string ToxswaExecutableNotFound = "TOXSWA executable could not be found:";
        private const string IllegalFlag = "Illegal flag: ";
        private const string UsageInstructions = "SWAN.CLI.exe -p parameterFilePath [-t filePath]";
        private const string UsageInstructionsPreamble = "Usage:";
        private const string FlagsCanBeSpecifiedInAnyOrder = "Flag/Value pairs can be specified in any order:";
        private const string ParameterFilePathUiString = "path of the parameter file";
        private const string ToxswaExecutablePathUiString = "full path of a TOXSWA executable (optional)";
        private const string Success = "The project was processed successfully.";
        private const string NotSuccess = "The project was not processed successfully.";
        private const string InvalidFilePath = "Invalid file path: ";

        private const string LoadingParameterFiles = "Loading parameter files...";
        private const string LoadingDataFiles = "Loading data files...";
        private const string ProcessingStarted = "Processing started...";
        private const string ProcessingCompleted = "Processing completed.";
        private const string ProcessingRunOff = "Processing Run-off Mitigation...";
        private const string ProcessingSprayDrift = "Processing Spray Drift Mitigation...";
        private const string ProcessingDryDeposition = "Processing Dry Deposition Mitigation...";
        private const string FinalizingProjectFiles = "Finalizing project files...";
        /// <summary>
        /// The placeholder is filled by Console.WriteLine(format, arg) in the ProgressUpdate case.
        /// </summary>
        private const string Working = "Working...{0}";

        private static string banner = @"  ______  ____      ____  _       ____  _____  " + Environment.NewLine +
                                        @".' ____ \|_  _|    |_  _|/ \     |_   \|_   _| " + Environment.NewLine +
                                        @"| (___ \_| \ \  /\  / / / _ \      |   \ | |   " + Environment.NewLine +
                                        @" _.____`.   \ \/  \/ / / ___ \     | |\ \| |   " + Environment.NewLine +
                                        @"| \____) |   \  /\  /_/ /   \ \_  _| |_\   |_  " + Environment.NewLine +
                                        @" \______.'    \/  \/|____| |____||_____|\____| " + Environment.NewLine +
                                        $"                                Version {ApplicationWideConstants.ApplicationVersion}";

        #endregion

        #region Private Constructors

        private CLI()
        { }

        #endregion

        /// <summary>
        /// Holds the last status other than ProgressUpdate, and Process sets it to Undefined before
        /// each run, so the first stage event always differs from it and gets printed.
        /// </summary>
        private static ProcessingStatus processingStatus;
        /// <summary>
        /// Holds the last printed message, used to drop a ProgressUpdate that repeats its text.
        /// </summary>
        private static string processingMessage;

        /// <summary>
        /// Processing the status changed event handler.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="e">The <see cref="SWAN.ProcessingEngine.StatusChangedEventArgs"/> instance containing the event data.</param>
        public static void ProcessingStatusChangedEventHandler(Object source, StatusChangedEventArgs e)
        {
            // Repeated reports of the same status are dropped; progress updates are always printed,
            // since they never become the tracked status.
            if (processingStatus != e.Status || (e.Status == ProcessingStatus.ProgressUpdate && processingMessage != e.Message))
            {
                // Progress reports do not end the stage they belong to, so its line is not repeated.
                if (e.Status != ProcessingStatus.ProgressUpdate)
                    processingStatus = e.Status;
                // Stored for every printed event, whatever its status, so a stage message also
                // takes part in the next progress comparison.
                processingMessage = e.Message;

                // Statuses with no case here, such as Undefined, print nothing but are still
                // recorded as the tracked status.
                switch (e.Status)
                {

                    case ProcessingStatus.Starting:
                        Console.WriteLine(Indent + ProcessingStarted);
                        break;

                    case ProcessingStatus.LoadingParameters:
                        Console.WriteLine(Indent + LoadingParameterFiles);
                        break;

                    case ProcessingStatus.LoadingFOCUSData:
                        Console.WriteLine(Indent + LoadingDataFiles);
                        break;

                    case ProcessingStatus.ProcessingRunoff:
                        Console.WriteLine(Indent + ProcessingRunOff);
                        break;

                    case ProcessingStatus.ProcessingSprayDrift:
                        Console.WriteLine(Indent + ProcessingSprayDrift);
                        break;

                    case ProcessingStatus.ProcessingDAV:
                        Console.WriteLine(Indent + ProcessingDryDeposition);
                        break;

                    case ProcessingStatus.Saving:
                        Console.WriteLine(Indent + FinalizingProjectFiles);
                        break;

                    case ProcessingStatus.Finished:
                        Console.WriteLine(Indent + ProcessingCompleted);
                        break;

                    case ProcessingStatus.ProgressUpdate:
                        // The message fills {0}, so a message of "3/10" prints "  Working...3/10".
                        Console.WriteLine(Indent + Working, e.Message);
                        break;
                }
            }
        }

        [STAThread]
        private static void Main(string[] args)
        {
            // The host is built but never started, and only its service provider is used
            // afterwards.
            var host = Host.CreateDefaultBuilder()
                .ConfigureServices((_, services) => Swan.CLI.Initialiser.RegisterServices(services))
                .Build();

            // The provider is handed to ServiceContainer immediately, before any other setup step
            // runs.
            ServiceContainer.Initialise(host.Services);

            // Makes legacy code-page encodings available to Encoding.GetEncoding, because .NET
            // Core has only a few built in.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            //initialise io culture
            Thread.CurrentThread.CurrentCulture = IOHelper.IOCulture;
            // Setting the default as well as the current thread's culture means threads created
            // later format and parse with IOCulture when no culture is set on them.
            CultureInfo.DefaultThreadCurrentCulture = IOHelper.IOCulture;

            String parameterFilePath = null;
            String toxswaExecutablePath = null;

            Console.WriteLine(banner);

            // The null-forgiving operator only silences the compiler, so if the verifier is not
            // registered, the call below throws a NullReferenceException.
            var verifier = host.Services.GetService<IVfsModVerifier>()!;
            
            //Check here and issue a warning if the inner VFSmod executable is not the one we shipped.
            if(!verifier.VerifyValidVfsMod(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings.Get("InnerVFSModExecutableFilename")), null)){
                Console.WriteLine("  The VFSMOD binary is not the one that shipped with this application. ");

                // A mismatch only warns and records the change in the run-off configuration, and
                // processing still goes ahead.
                ROConfigManager.GetROConfig().HasVFSModChanged = true;
            }


            // Arguments must come in pairs. For example, "-p a.txt -t" has three arguments, so
            // this message is printed and then the help, because no parameter path was set.
            if (args.Length==0 || args.Length%2==1){
                Console.WriteLine(TwoSpaces + InsufficientNumberOfArguments);
            }
            else{
                for (int i = 0; i < args.Length; i++)
                {
                    String key = args[i];
                    // Pre-increment reads the value and skips it in the next pass, and the even
                    // count checked above keeps the index in range.
                    String value = args[++i];

                    // If a flag is given twice, the later value overwrites the earlier one.
                    if (key.Equals(ToxswaExecutablePathFlag)){
                        try{
                            // The FileInfo constructor throws for malformed paths, which the catch
                            // below reports. Each break stops parsing but keeps any values already
                            // accepted. For example, "-p good.txt -t missing.exe" still processes
                            // good.txt with no TOXSWA path.
                            if (!new FileInfo(value).Exists){
                                Console.WriteLine(TwoSpaces + ToxswaExecutableNotFound);
                                Console.WriteLine(TwoSpaces + TwoSpaces + value);
                                break;
                            }
                            // Stored as given, whereas the parameter path below is made absolute.
                            toxswaExecutablePath = value;
                        }
                        catch{
                            Console.WriteLine(TwoSpaces + InvalidFilePath + value);
                            break;
                        }
                    }else if (key.Equals(ParameterFilePathFlag)){
                        try{
                            if (!new FileInfo(value).Exists){
                                Console.WriteLine(TwoSpaces + ParameterFileNotFound);
                                Console.WriteLine(TwoSpaces + TwoSpaces + value);
                                break;
                            }
                            parameterFilePath = Path.GetFullPath(value);
                        }
                        catch{
                            Console.WriteLine(TwoSpaces + InvalidFilePath + value);
                            break;
                        }
                    }else{
                        // An unknown flag ends parsing, and the value paired with it is never
                        // looked at.
                        Console.WriteLine(TwoSpaces + IllegalFlag + key);
                        break;
                    }
                }
            }

            // Help is shown whenever no parameter file was accepted, including after an error
            // message from parsing.
            if (parameterFilePath!=null){
                Process(parameterFilePath, toxswaExecutablePath);
            }
            else{
                DisplayHelp();
            }
        }

        private static void DisplayHelp(){
            Console.WriteLine(TwoSpaces);
            Console.WriteLine(TwoSpaces + UsageInstructionsPreamble);
            Console.WriteLine(TwoSpaces + TwoSpaces + UsageInstructions);
            Console.WriteLine(TwoSpaces);
            Console.WriteLine(TwoSpaces + FlagsCanBeSpecifiedInAnyOrder);
            Console.WriteLine(TwoSpaces + TwoSpaces + ParameterFilePathFlag + TwoSpaces + ParameterFilePathUiString);
            Console.WriteLine(TwoSpaces + TwoSpaces + ToxswaExecutablePathFlag + TwoSpaces + ToxswaExecutablePathUiString);
        }

        private static void Process(String parameterFilePath, String toxswaExecutablePath)
        {
            try
            {
                // A new ProcessingService is built for each call, with medium parallelism.
                var processingService = new ProcessingService(parameterFilePath, toxswaExecutablePath,
                    DegreeOfParallelism.Medium);
                    
                processingService.StatusChanged
                    += ProcessingStatusChangedEventHandler;
                // Reset after subscribing and before processing, so status left over from earlier
                // cannot suppress this run's first stage line.
                processingStatus = ProcessingStatus.Undefined;

                // The feedback handler does nothing and disables detailed progress, so all console
                // output during the run comes from StatusChanged events.
                processingService.Process(new Swan.CLI.ConsoleFeedbackHandler());

                // Printed only when Process returns without throwing.
                Console.WriteLine(TwoSpaces + Success);
            }
            catch (FOCUSException e)
            {
                Console.WriteLine(TwoSpaces + NotSuccess);
                Console.WriteLine(TwoSpaces + e.UserPresentableMessage);
            }
            catch (Exception e)
            {
                Console.WriteLine(TwoSpaces + NotSuccess);
                Console.WriteLine(TwoSpaces + e.Message);
            }
        }
    }
}
