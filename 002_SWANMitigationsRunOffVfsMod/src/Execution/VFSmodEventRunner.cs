/*
 * Runs one VFSMOD event in a working directory and turns its OWQ output into a VfsModEventResult.
 * ProcessEvent writes the input file set to disk, runs the external model through a freshly
 * resolved process wrapper, parses the OWQ file, and then archives the VFSmod input and output
 * files into a zip named after the event label. Every failure along this path is rethrown as a
 * FOCUSException with the original as inner exception.
 */
using Microsoft.Extensions.DependencyInjection;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.Extensions;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Mitigations.RunOff.VfsMod.Data;
using SWAN.Mitigations.RunOff.VfsMod.Data.VfsModInputFiles;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SWAN.Mitigations.RunOff.VfsMod.Execution
{
    internal class VfsModEventRunner : IVfsModEventRunner
    {
        private readonly IFileService fileService;
        private readonly IFileIoHelper fileIoHelper;
        private readonly IZipArchiveHelper zipArchiveHelper;
        private readonly IServiceProvider serviceProvider;

        public VfsModEventRunner(IFileService fileService, IFileIoHelper fileIoHelper, IZipArchiveHelper zipArchiveHelper, IServiceProvider serviceProvider)
        {
            this.fileService = fileService;
            this.fileIoHelper = fileIoHelper;
            this.zipArchiveHelper = zipArchiveHelper;
            this.serviceProvider = serviceProvider;
        }

        public VfsModEventResult ProcessEvent(P2TEvent p2tEvent, VFSmodInputFileSet inputFileSet, string workingDirectory)
        {
            WriteVfsModInputFiles(workingDirectory, inputFileSet);

            VfsModEventResult result;

            try
            {
                // The wrapper is resolved per call rather than injected; it is registered as
                // transient, so each event gets its own instance.
                serviceProvider.GetService<IVfsModProcessWrapper>()!.RunVfsMod(workingDirectory);
            }
            catch (Exception ex)
            {
                throw new FOCUSException("Error running VFSMOD.", ex);
            }

            // The OWQ file matches the "VFSmod.o*" pattern handed to the zip step below, so it has
            // to be read before archiving.
            result = GetVfsModOwqResult(Path.Combine(workingDirectory, "VFSmod.owq"), inputFileSet.IKW.EventDate);

            var zipName = inputFileSet.IKW.LABEL + ".zip";
            try
            {
                //VFSmod is going to create output files with incorrect extensions, so simply list all files instead
                IEnumerable<string> requiredFiles = ["VFSmod.i*", "VFSmod.o*", "VFSmod.prj"];
                // The patterns are wildcards because the output extensions vary, so listing exact
                // names would miss files.
                zipArchiveHelper.MoveFilesToZipArchive(workingDirectory, requiredFiles, zipName);
            }
            catch (Exception ex)
            {
                throw new FOCUSException($"Error zipping '{zipName}'.", ex);
            }

            return result;
        }

        /// <summary>
        /// Finds the one line containing searchString and parses the first whitespace-delimited
        /// token as a double. Zero or several matching lines make Single throw. A line with no
        /// space after trimming makes Substring throw. Both are wrapped in a FOCUSException.
        /// </summary>
        private static double ReadOwqEntry(IEnumerable<string> owqLines, string searchString, VfsModEventResult result, bool canBeNegative = false)
        {
            double value;
            try
            {
                var line = owqLines.Single(x => x.Contains(searchString, StringComparison.Ordinal)).TrimStart();
                line = line.Substring(0, line.IndexOf(' '));
                // Inserts the missing exponent marker. For example, "-1.23-234" becomes
                // "-1.23E-234" and "4.5+12" becomes "4.5E+12". At least two exponent digits are
                // needed, so "1.5-3" is left unchanged and parsed as is.
                line = Regex.Replace(line, @"(\d+\.\d+)([\+\-])(\d{2,})", "$1E$2$3"); // Some values lack the 'E' before the exponent, like -1.23-234
                value = double.Parse(line, CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                throw new FOCUSException($"Failed to parse '{searchString}'.", ex);
            }

            if (double.IsNaN(value))
            {
                throw new FOCUSException($"Got NaN value for '{searchString}'.");
            }

            // Any strictly negative value is clamped to 0 unless the caller allows negatives. Only
            // phase distribution does.
            if (value < 0 && !canBeNegative)
            {
                value = 0; // -0 is occasionally returned from VFS_mod.
            }

            return value;
        }

        private VfsModEventResult GetVfsModOwqResult(string path, DateTime eventDate)
        {
            IList<string> lines;
            try
            {
                lines = fileService.ReadAllLines(path).ToList();
            }
            catch (Exception ex)
            {
                throw new FOCUSException($"Failed to read OWQ file at path '{path}'.", ex);
            }

            var result = new VfsModEventResult();

            result.EventDate = eventDate;
            // OWQ percentages become fractions rounded to 5 places. For example, 45.123456 becomes
            // 0.45123.
            result.PesticideReduction = Math.Round(ReadOwqEntry(lines, "Pesticide reduction", result) / 100, 5);
            result.RunoffInflowReduction = Math.Round(ReadOwqEntry(lines, "Runoff inflow reduction", result) / 100, 5);
            result.SedimentReduction = Math.Round(ReadOwqEntry(lines, "Sediment reduction (dE)", result) / 100, 5);
            // This residue is carried into the next event by the orchestrator, so it is kept
            // unrounded.
            result.ResidualMass = ReadOwqEntry(lines, "mg/m2= Next event residue remobilization", result);
            result.RunoffInflow = ReadOwqEntry(lines, "m3 = Runoff inflow", result);
            result.SedimentInflow = ReadOwqEntry(lines, "Kg = Sediment inflow", result);
            result.PhaseDistribution = ReadOwqEntry(lines, "Phase distribution, Fph", result, canBeNegative: true);

            return result;
        }

        private void WriteVfsModInputFiles(string path, VFSmodInputFileSet inputFiles)
        {
            try
            {
                fileIoHelper.WriteTextFiles(path, inputFiles.AllFiles);
            }
            catch (Exception ex)
            {
                throw new FOCUSException($"Unable to write VFSMOD input files to path '{path}'.", ex);
            }
        }
    }
}
