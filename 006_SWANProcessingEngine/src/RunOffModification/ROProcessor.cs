using SWAN.FOCUSData.Data;
using static SWAN.FOCUSData.Data.PRZMData;
using SWAN.Infrastructure;
using SWAN.Infrastructure.Errors;
using SWAN.Mitigations.RunOff.VfsMod;
using SWAN.Mitigations.RunOff.VfsMod.Configuration;
using SWAN.Mitigations.RunOff.VfsMod.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using static SWAN.FOCUSData.Data.DataLookUp;

namespace Swan.ProcessingEngine.RunOffModification
{
	/// <summary>
	/// Static entry point for run-off mitigation of pond and stream TOXSWA inputs; the private
	/// constructor keeps it from being instantiated.
	/// </summary>
	public class ROProcessor
	{
		private const string NoRunoffZeroParams = "All fractional reduction parameters are zero, so no run-off mitigation applied to: ";

		private const string UnrecognizedRunoffMode = "The encountered run-off mode is unrecognized: ";

		private const string RunoffAppliedTo = "Run-off mitigation has been applied to: ";

		private ROProcessor()
		{
		}

		/// <summary>
		/// Method which is invoked in the beginning of processing for a toxswa file. Validation to be performed on
		/// the toxswa file.
		/// </summary>
		/// <param name="toxswaData">The Toxswa file being processed</param>
		public static void CheckTOXSWABeforeBeginProcessing(TOXSWAData toxswaData)
		{
			// A metabolite run needs its own PRZM data as well as the parent's, so either one
			// missing stops processing before any rows are touched.
			if (toxswaData.PrzmData == null || ((toxswaData.MetaboliteSupportData != null) && (toxswaData.MetabolitePrzmData == null)))
			{
				throw new FOCUSException("No P2T file has been loaded for this TOXSWA file: " + toxswaData.FilePath);
			}
			// Only pond and stream have up-slope field areas in the run-off configuration, so
			// every other water body is rejected here.
			if (toxswaData.WaterBodyEnum != WaterBody.Pond && toxswaData.WaterBodyEnum != WaterBody.Stream)
			{
				throw new FOCUSException("Run-off mitigation cannot be performed for water body: " + toxswaData.WaterBody);
			}
		}

		/// <summary>
		/// This method takes a prepared Data File, and Run-off config manager. When called it applies the run-off "Modification"
		/// to the PRZM file in the modification, using the modification values from the <see cref="ROConfigManager"/>.
		/// The adjusted Data is then output to a .P2T File.
		/// The users selected value of the runoff volume reduction fraction must be adjusted depending on the water body as well as the user's selection of up-gradient fields.
		/// </summary>
		public static void Process(TOXSWAData toxswaData, Logger logger, ROModification modification, string outputProjectPath, IVfsModFeedbackHandler handler, bool metabolite, PRZMData przmData, int vfsModInstanceId, int taskIndex)
		{
			CheckTOXSWABeforeBeginProcessing(toxswaData);
			// Both modes scale the rows of the given PRZM data in place. An unknown mode is only
			// logged, so the data goes through unmitigated.
			switch (modification.ReductionMode)
			{
				case RunOffMode.ManualReduction:
					ApplyManualRunOffReduction(toxswaData, logger, modification, metabolite, przmData);
					break;
				case RunOffMode.VfsMod:
					ApplyRunOffReductionUsingVFSMod(toxswaData, logger, modification, outputProjectPath, handler, metabolite, przmData, vfsModInstanceId, taskIndex);
					break;
				default: logger.WriteLine(UnrecognizedRunoffMode + modification.ReductionMode.ToString()); break;
			}
		}

		/// <summary>
		/// Correct the user's selected value of the runoff volume reduction fraction, as this must be adjusted 
		/// depending on the water body as well as the user's selection of up-gradient fields.
		/// </summary>
		/// <returns>the corrected run-off volume factor</returns>
		public static float GetRunOffVolumeCorrectionFactor(TOXSWAData toxswaData, ROConfig roConfig, float runOffVolumeFR)
		{

			// The treated field is reduced by the full fraction, while up-slope fields are reduced
			// only by their treated share. The result is the area-weighted mean of the two.
			// Example: field 1, up-slope 2, treated share 0.5, FR 0.4 gives (0.6 + 2 * 0.8) / 3 =
			// 0.733. If both areas are zero, the division is 0/0 and gives NaN.
			float areaOfField = roConfig.AreaOfTreatedField;
			float areaOfUpGradient;
			float fractionCatchmentTreated;

			if (toxswaData.WaterBodyEnum == WaterBody.Pond)
			{
				areaOfUpGradient = roConfig.AreaOfUpGradientFieldsPond;
				fractionCatchmentTreated = roConfig.FractionOfCatchmentTreatedPond;
			}
			else if (toxswaData.WaterBodyEnum == WaterBody.Stream)
			{
				areaOfUpGradient = roConfig.AreaOfUpGradientFieldsStream;
				fractionCatchmentTreated = roConfig.FractionOfCatchmentTreatedStream;
			}
			else
			{
				throw new FOCUSException("Run-off mitigation cannot be performed for water body: " + toxswaData.WaterBody);
			}

			// With no up-slope area, this reduces to 1 - FR.
			return
			 ((areaOfField * (1 - runOffVolumeFR)) + (areaOfUpGradient * (1 - (fractionCatchmentTreated * runOffVolumeFR)))) / (areaOfField + areaOfUpGradient);
		}

		public static string GetVfsmodConfigStringRepresentation()
		{
			return VFSMInputsConfigManager.GetVFSMInputsConfig().ToString();
		}

		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern uint GetShortPathName([MarshalAs(UnmanagedType.LPTStr)] string lpszLongPath, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder lpszShortPath, uint cchBuffer);
		private static void ApplyRunOffReductionUsingVFSMod(TOXSWAData toxswaData, Logger logger, ROModification modification, string outputProjectPath, IVfsModFeedbackHandler handler, bool metabolite, PRZMData przmData, int vfsModInstanceId, int taskIndex)
		{
			// The folder name keeps parent and per-metabolite runs apart, so their VFSMOD outputs
			// do not overwrite each other.
			string metaboliteSuffix = metabolite ? "Metabolite_" + Path.GetFileNameWithoutExtension(przmData.FilePath) : "Parent";
			string vfsOutputPath = Path.Combine(new[] { outputProjectPath, "VFSmod", toxswaData.CropDirectory, toxswaData.Scenario, string.Format("{0}_{1}", toxswaData.WaterBodyUserPresentable, metaboliteSuffix) }).Replace(Path.DirectorySeparatorChar, '\\');

			if (!Directory.Exists(vfsOutputPath))
			{
				Directory.CreateDirectory(vfsOutputPath);
			}

			logger.WriteLine("Running VFSMOD.");

			VfsModParameters parameters = GenerateVfsModParameters(toxswaData, logger, modification, vfsOutputPath, metabolite, przmData.FilePath);

			// The P2T produced by VFSMOD is also to be placed in the same directory
			// The project files name their paths with '\' wherever the program runs.
			string vfsmodP2tFilePath = Path.Combine(parameters.Paths.WorkingDirectory, Path.GetFileName(przmData.FilePath)).Replace(Path.DirectorySeparatorChar, '\\');

			IVfsModOrchestrator orchestrator = ServiceContainer.GetService<IVfsModOrchestrator>();

			var results = orchestrator.RunVfsMod(parameters, handler, taskIndex);

			logger.WriteLine("Applying reduction values from VFSMOD to events (" + vfsmodP2tFilePath + ")");

			// Rows are reduced in memory before the new file path is set, so the P2T written later
			// carries the VFSMOD reductions.
			ApplyReductionByEvent(przmData, toxswaData, results.ToList(), logger);

			logger.WriteLine("VFSMOD done.");

			logger.WriteLine(string.Format("Switching P2T file to new file at {0}", vfsmodP2tFilePath));

			// Setting this fixed flag keeps the output in the VFSMOD working directory rather than
			// a path derived elsewhere.
			przmData.NewFilePath = vfsmodP2tFilePath;
			przmData.FixedNewFilePath = true;
			logger.WriteLine(string.Empty);
			// Finally bind the new processed file to the toxswa and set the mitigation type to runoff
			toxswaData.SetSupportDataMitigation(Mitigation.RunOff, true, przmData);
			logger.WriteLine(RunoffAppliedTo + przmData.NewFileName);
			// This flag is set only after the mitigation has been bound to the TOXSWA data.
			toxswaData.UsingVFSmod = true;
		}

		private static void ApplyReductionByEvent(PRZMData supportData, TOXSWAData toxswaData, List<VfsModEventResult> vfsModResults, Logger logger)
		{
			// The results are processed in date order, stepping through the rows of the file to the next event date
			vfsModResults.Sort((s1, s2) => s1.EventDate.CompareTo(s2.EventDate));
			// Below is MoveNext reset if supported by an enumerator
			IEnumerator<PRZMData.RowData> dataEnumerator = supportData.Rows.GetEnumerator();
			// The enumerator is shared across all events, so each event search resumes where the
			// previous one stopped. This only works because results are sorted by date and rows
			// are assumed to be in date order. An event that matches no later row consumes the
			// rest of the rows, leaving none for any event after it.
			dataEnumerator.Reset();
			foreach (VfsModEventResult vfsResult in vfsModResults)
			{
				logger.WriteLine(string.Format("Modifying reductions for Event {0}", vfsResult.EventDate));

				ROReductionValues currentEventValues = CalculateReductionValues(toxswaData, vfsResult);
				logger.WriteLine(string.Format("Using factors [ROVolume = {0}, ROFlux = {1}, ErosionFlux = {2}, ErosionMass = {3}]",
					currentEventValues.CorrectionToRunOffVolume, currentEventValues.CorrectionToRunOffFlux, currentEventValues.CorrectionToErosionFlux, currentEventValues.CorrectionToErosionMass));

				int changedRows = 0;
				// Find the first record which matches the first row
				while (dataEnumerator.MoveNext())
				{
					PRZMData.RowData row = dataEnumerator.Current;
					
					// A row at midnight is treated as the end of the event day. It is reduced, and
					// then the search moves to the next event. A reduced span therefore covers
					// from the event time up to the next midnight row, and never continues into
					// the following day.
					if (row.DateAndTime.Date == vfsResult.EventDate.Date)
					{
						// If the event day has started then apply reductions
						if ((row.DateAndTime.TimeOfDay >= vfsResult.EventDate.TimeOfDay) ||
							// If not the event day needs to be finished already, otherwise skip and continue
							row.DateAndTime.TimeOfDay.TotalHours == 0)
						{
							// Passed by ref so the multiplication reaches the row itself. This
							// takes effect on the stored data only if RowData refers to shared
							// state.
							ApplyReductionToRow(currentEventValues, ref row);
							++changedRows;
							// Multi-day events are not supported
							if (row.DateAndTime.TimeOfDay.TotalHours == 0)
							{
								break;
							}
						}
					}
				}

				logger.WriteLine(string.Format("Modified {0} rows for current event.", changedRows));
				logger.WriteLine(string.Empty);
			}
		}

		/// <summary>
		/// A null correction leaves its field unchanged. Each correction is a remaining fraction: 1
		/// - FR, or the area-weighted factor for volume.
		/// </summary>
		private static void ApplyReductionToRow(ROReductionValues reductionValues, ref PRZMData.RowData data)
		{
			if (reductionValues.CorrectionToRunOffVolume.HasValue)
			{
				data.RunOffVolume *= reductionValues.CorrectionToRunOffVolume.Value;
			}
			if (reductionValues.CorrectionToRunOffFlux.HasValue)
			{
				data.RunOffFlux *= reductionValues.CorrectionToRunOffFlux.Value;
			}
			if (reductionValues.CorrectionToErosionFlux.HasValue)
			{
				data.ErosionFlux *= reductionValues.CorrectionToErosionFlux.Value;
			}
			if (reductionValues.CorrectionToErosionMass.HasValue)
			{
				data.ErosionMass *= reductionValues.CorrectionToErosionMass.Value;	
			}
		}

		private static VfsModParameters GenerateVfsModParameters(TOXSWAData toxswaData, Logger logger, ROModification modification, string outputPath, bool metabolite, string supportFilePath)
		{
			VfsModParameters vfsModInputs = new VfsModParameters();
			vfsModInputs.ScenarioParameters.BufferStripLen = modification.StripBufferWidth;
			vfsModInputs.ScenarioParameters.IsMetabolite = metabolite;

			string basedirectory = toxswaData.PrzmData.SourceDirectory;
			// Builds a pattern such as "R1-*-.INP". ResolveFile then requires exactly one match in
			// the source directory.
			string searchPatternBase = string.Format("{0}-*-.{1}", toxswaData.Scenario, "{0}");

			vfsModInputs.Paths.InpFilePath = ResolveFile(basedirectory, string.Format(searchPatternBase, "INP"));
			vfsModInputs.Paths.ZtsFilePath = ResolveFile(basedirectory, string.Format(searchPatternBase, "ZTS"));

			// VFSMOD is only set up for the R1 to R4 run-off scenarios, so any other scenario name
			// throws.
			switch (toxswaData.Scenario)
			{
				case "R1":
					vfsModInputs.ScenarioParameters.FOCUSScenario = Scenario.R1;
					break;
				case "R2":
					vfsModInputs.ScenarioParameters.FOCUSScenario = Scenario.R2;
					break;
				case "R3":
					vfsModInputs.ScenarioParameters.FOCUSScenario = Scenario.R3;
					break;
				case "R4":
					vfsModInputs.ScenarioParameters.FOCUSScenario = Scenario.R4;
					break;
				default:
					throw new FOCUSException("Unrecognised FOCUS Scenario for VFSMOD.");
			}

			// Parsed case-insensitively from the display name. A name that does not match a
			// WaterBody member throws from Enum.Parse.
			vfsModInputs.ScenarioParameters.FOCUSWaterBody = Enum.Parse<WaterBody>(toxswaData.WaterBodyUserPresentable, true);

			vfsModInputs.Paths.P2tFilePath = supportFilePath;

			// The working directory is passed through short-path conversion so that VFSMOD
			// receives a path without spaces.
			vfsModInputs.Paths.WorkingDirectory = GetVFSCompatiblePath(outputPath);

			return vfsModInputs;
		}

		private static string ResolveFile(string basePrzmPath, string searchPattern)
		{
			string[] files = Directory.GetFiles(basePrzmPath, searchPattern);
			if(files.Count() == 1)
			{
				return files.First();
			}
			throw new FOCUSException(string.Format("Expected 1 file with search pattern '{0}' in directory '{1}'. Instead got {2}", searchPattern, basePrzmPath, files.Count()));
		}

		/// <summary>
		/// Method to do the actual modification of re-calculating and re-writing of values in the PRZM support data
		/// file.
		/// </summary>
		/// <param name="toxswaData">The toxswa  being processed</param>
		private static void ApplyManualRunOffReduction(TOXSWAData toxswaData, Logger logger, ROModification modification, bool metabolite, PRZMData przmData)
		{
			//Check PRZMData reductions are not all 0 so run off reduction process does not need to be started
			if (modification.ErosionFluxFR != 0 ||
				modification.ErosionMassFR != 0 ||
				modification.RunoffFluxFR != 0 ||
				modification.RunoffVolumeFR != 0)
			{
				ROReductionValues values = CalculateReductionValues(toxswaData, modification);
				ApplyManualMitigation(przmData.Rows.GetEnumerator(),values , toxswaData, logger, przmData.NewFileName, przmData);
			} else
			{
				logger.WriteLine(NoRunoffZeroParams + przmData.NewFileName);
			}
		}

		/// <summary>
		/// Applies reductions to each row in the collection of PRZM support data
		/// </summary>
		/// <param name="rows">PRZMSupportData to be modified</param>
		/// <param name="toxswaData">The toxswadata this support data is linked with</param>
		private static void ApplyManualMitigation(
			IEnumerator<PRZMData.RowData> rows, 
			ROReductionValues values, 
			TOXSWAData toxswaData, Logger logger, string fileName, PRZMData przmData)
		{
			while (rows.MoveNext())
			{
				PRZMData.RowData data = rows.Current;
				ApplyReductionToRow(values, ref data);
			}

			toxswaData.SetSupportDataMitigation(Mitigation.RunOff, true, przmData);

			logger.WriteLine(RunoffAppliedTo + fileName);
		}

		/// <summary>
		/// A zero fraction leaves its correction null, so ApplyReductionToRow skips that field
		/// instead of multiplying it by 1.
		/// </summary>
		private static ROReductionValues CalculateReductionValues(TOXSWAData toxswaData, ROModification modification)
		{
			ROConfig roConfig = ROConfigManager.GetROConfig();
			ROReductionValues reductionValues = new ROReductionValues();
			if (modification.ErosionFluxFR != 0)
			{
				reductionValues.CorrectionToErosionFlux = 1 - modification.ErosionFluxFR;
			}
			if (modification.ErosionMassFR != 0)
			{
				reductionValues.CorrectionToErosionMass = 1 - modification.ErosionMassFR;
			}
			if (modification.RunoffFluxFR != 0)
			{
				reductionValues.CorrectionToRunOffFlux = 1 - modification.RunoffFluxFR;
			}
			if (modification.RunoffVolumeFR != 0)
			{
				reductionValues.CorrectionToRunOffVolume = GetRunOffVolumeCorrectionFactor(toxswaData, roConfig, modification.RunoffVolumeFR);
			}
			return reductionValues;
		}

		private static ROReductionValues CalculateReductionValues(TOXSWAData toxswaData, VfsModEventResult factors)
		{
			ROModification modification = new ROModification();
			// The pesticide reduction from VFSMOD is used for both erosion flux and run-off flux.
			// Sediment reduction drives erosion mass, and inflow reduction drives volume, which is
			// then area-corrected like manual input.
			modification.ErosionFluxFR = System.Convert.ToSingle(factors.PesticideReduction);
			modification.ErosionMassFR = System.Convert.ToSingle(factors.SedimentReduction);
			modification.RunoffFluxFR = System.Convert.ToSingle(factors.PesticideReduction);
			modification.RunoffVolumeFR = System.Convert.ToSingle(factors.RunoffInflowReduction);

			return CalculateReductionValues(toxswaData, modification);
		}

		/// <summary>
        /// Attempts to convert a path of directories into the 8.3 short format, which does not contain spaces
        /// </summary>
        /// <param name="path">Path to attempt adjust</param>
        /// <returns>Path which can be used with VFSMOD</returns>
        private static string GetVFSCompatiblePath(string path)
		{
			// Trimmed first so that leading or trailing whitespace alone does not trigger
			// short-path conversion.
			path = path.Trim();

			// Only the VFSMOD tool crashes if there are spaces in its directory names and needs a shortpath (8.3)
			return path.Any(char.IsWhiteSpace) ? ToShortPathName(path) : path;
		}
		/// <summary>
		///  Attempts to convert a full path into a shortened path. 
		///  This shortening mechanism is a legacy of the old file system and predates the VISTA format shorteners,
		///  It is only tested with paths and does not work with files (which require extension reductions too).
		///  VFSMOD does not support spaces in directory names.
		/// </summary>
		private static string ToShortPathName(string longName)
		{
			// A result of 0 means the call failed. A result larger than the buffer is not checked,
			// so a short path of 256 characters or more could come back truncated or empty.
			uint bufferSize = 256;
			StringBuilder shortNameBuffer = new StringBuilder((int)bufferSize);
			uint result = GetShortPathName(longName, shortNameBuffer, bufferSize);

			if (result == 0)
			{
				throw new FOCUSException("The project output folder contains spaces in it which VFSMOD does not support. \r\nPick another directory and try again.");
			}

			return shortNameBuffer.ToString();
		}
	}
}
