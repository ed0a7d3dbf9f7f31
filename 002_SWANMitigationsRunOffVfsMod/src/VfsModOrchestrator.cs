/*
 * Drives a full VFSMOD run for one task. It copies the bundled vfsm.exe into the working
 * directory, checks that binary and the input paths, and loads PRZM events and compound
 * properties. It then processes the events strictly in order, because each event's residual mass
 * seeds the next event's input. Per-event results are reported to the feedback handler, collected,
 * and written to VFSmod.csv. The copied executable is removed whatever the outcome.
 */
using SWAN.Infrastructure;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Mitigations.RunOff.VfsMod.Data;
using SWAN.Mitigations.RunOff.VfsMod.Data.VfsModInputFiles;
using SWAN.Mitigations.RunOff.VfsMod.DataHandlers;
using SWAN.Mitigations.RunOff.VfsMod.Execution;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SWAN.Mitigations.RunOff.VfsMod
{
    internal class VfsModOrchestrator : IVfsModOrchestrator
    {
        private const string VfsmFileName = "vfsm.exe";
        private const string CsvFileName = "VFSmod.csv";
        private readonly ILogger logger;
        private readonly IVfsModEventRunner eventRunner;
        private readonly IVfsCsvWriter csvWriter;
        private readonly IVfsModVerifier vfsModVerifier;
        private readonly IPrzmDataLoader przmDataLoader;
        private readonly IFileService fileService;

        public VfsModOrchestrator(ILogger logger, IVfsModEventRunner eventRunner, IVfsCsvWriter csvWriter, IVfsModVerifier vfsModVerifier, IPrzmDataLoader przmDataLoader, IFileService fileService)
        {
            this.logger = logger;
            this.eventRunner = eventRunner;
            this.csvWriter = csvWriter;
            this.vfsModVerifier = vfsModVerifier;
            this.przmDataLoader = przmDataLoader;
            this.fileService = fileService;
        }

        /// <summary>
        /// Returns the results in event order. On any exception it flags the task as errored, logs
        /// it and rethrows the original.
        /// </summary>
        public IEnumerable<VfsModEventResult> RunVfsMod(VfsModParameters parameters, IVfsModFeedbackHandler feedbackHandler, int taskIndex)
        {
            var vfsmPath = Path.Combine(parameters.Paths.WorkingDirectory, VfsmFileName);
            var results = new List<VfsModEventResult>();

            try
            {
                // VFSmod exe file must be in same directory as inputs:
                CopyVfsModExecutable(vfsmPath);

                // A failed verification is only logged; the run continues with the binary as
                // found.
                if (!vfsModVerifier.VerifyValidVfsMod(vfsmPath, logger))
                {
                    logger.WriteLine("The VFSmod binary is not the one that shipped with this application.");
                }

                // Path validation happens after the copy, so a missing input file still leaves the
                // finally block to delete the copied executable.
                ValidateFilePaths(parameters.Paths);

                // Load Data
                var przmEvents = przmDataLoader.LoadP2TEvents(parameters.Paths.P2tFilePath, parameters.Paths.ZtsFilePath, parameters.ScenarioParameters.FOCUSScenario).ToList();
                var compoundProperties = przmDataLoader.LoadCompoundProperties(parameters.Paths.InpFilePath, parameters.ScenarioParameters.IsMetabolite);

                // The first event starts with zero carried-over residue.
                double residualMassSum = 0.0;
                for (var i = 0; i < przmEvents.Count; i++)
                {
                    var przmEvent = przmEvents[i];

                    var inputFileSet = new VFSmodInputFileSet(przmEvent, parameters.ScenarioParameters, compoundProperties);
                    // Feeding the previous event's residual mass here makes the loop order
                    // significant. For example, if event 1 reports 0.8 mg/m2, event 2 starts with
                    // DgMRES0 = 0.8.
                    inputFileSet.IWQ.DgMRES0 = residualMassSum;

                    var result = eventRunner.ProcessEvent(przmEvent, inputFileSet, parameters.Paths.WorkingDirectory);
                    residualMassSum = result.ResidualMass;
                    results.Add(result);
                    // Progress is reported with a 1-based event count, so the final call reports
                    // Count of Count.
                    feedbackHandler.ProcessEventCompletion(i + 1, przmEvents.Count(), taskIndex);
                }

                // The CSV is written only after all events succeed, so a failed event leaves no
                // CSV from this call.
                csvWriter.WriteCsv(przmEvents, results, Path.Combine(parameters.Paths.WorkingDirectory, CsvFileName));
                return results;
            }
            catch (Exception ex)
            {
                feedbackHandler.NotifyProcessError(taskIndex);

                logger.WriteLine($"VFSMOD processing on task index {taskIndex} failed: {ex}");
                // A bare throw keeps the original exception and stack trace for the caller.
                throw;
            }
            finally
            {
                DeleteVfsModExecutable(vfsmPath);
            }
        }

        /// <summary>
        /// Each check throws on the first failure, so only one problem is reported per call.
        /// </summary>
        private void ValidateFilePaths(VfsModPaths paths)
        {
            if (!fileService.Exists(paths.P2tFilePath))
            {
                throw new FOCUSException($"Unable to find P2T file at path '{paths.P2tFilePath}'.");
            }

            if (!fileService.Exists(paths.ZtsFilePath))
            {
                throw new FOCUSException($"Unable to find ZTS file at path '{paths.ZtsFilePath}'.");
            }

            if (!fileService.Exists(paths.InpFilePath))
            {
                throw new FOCUSException($"Unable to find INP file at path '{paths.InpFilePath}'.");
            }

            if (string.IsNullOrWhiteSpace(paths.WorkingDirectory))
            {
                throw new FOCUSException("VFSMOD XML output path is not specified.");
            }
        }

        private void CopyVfsModExecutable(string targetVfsmPath)
        {
            try
            {
                // Overwrite is enabled, so an executable left behind by an earlier run is
                // replaced.
                fileService.Copy(Path.Combine(AppContext.BaseDirectory, VfsmFileName), targetVfsmPath, true);
            }
            catch (Exception ex)
            {
                throw new FOCUSException("Unable to copy vfsm.exe for VFSMOD processing.", ex);
            }
        }

        /// <summary>
        /// Failures are only logged, so cleanup in the finally block never replaces the exception
        /// that ended the run.
        /// </summary>
        private void DeleteVfsModExecutable(string targetVfsmPath)
        {
            try
            {
                fileService.Delete(targetVfsmPath);
            }
            catch (Exception ex)
            {
                logger.WriteLine($"Can't delete '{targetVfsmPath}'. {ex}.");
            }
        }
    }
}
