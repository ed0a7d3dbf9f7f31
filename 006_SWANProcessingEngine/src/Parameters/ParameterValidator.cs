/*
 * Checks a loaded parameter set against the source SWASH project exposed by an IFOCUSDataManager.
 * Validate first runs the general checks: planned mitigations must match the project's applied
 * combinations, and crop, substance, application count, vapour pressure and folder paths must
 * agree. It then validates run-off data once and, for each TOXSWA entry, spray drift and dry
 * deposition data where the wizard data says they are required. Every check stops at the first
 * mismatch by throwing a FOCUSException. The public methods lock on the class type; the nested
 * calls from Validate re-enter the same lock on the same thread, which C# monitors allow.
 */
using System.Collections;
using SWAN.FOCUSData.Data;
using static SWAN.FOCUSData.Data.DataLookUp;
using SWAN.FOCUSData.DataHandlers;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using Swan.ProcessingEngine.DAVModification;
using Swan.ProcessingEngine.RunOffModification;
using Swan.ProcessingEngine.SprayDriftModification;

namespace Swan.ProcessingEngine.Parameters;

public class ParameterValidator
{
    
    /// <summary>
    /// Private so the class is used only through its static members.
    /// </summary>
    private ParameterValidator()
    {
    }
    
    public static void Validate(WizardData wizardData, IFOCUSDataManager focusDataManager)
    {
        lock(typeof(ParameterValidator))
        {
           ValidateGeneralParameters(wizardData, focusDataManager);
            ROValidator.Validate(wizardData.ProjectDataList[0].RunoffData) ;
            // A new GUID string, created once per call and shared by every SDValidator.Validate
            // call below.
            string tmpFolder = Guid.NewGuid().ToString();
            foreach (TOXSWAData toxswaData in focusDataManager.TOXSWADataArray)
            {
                // Validate the spray drift data
                if (wizardData.IsSprayDriftRequired(toxswaData.Scenario, toxswaData.WaterBody, 0))
                {
                    SDValidator.Validate(wizardData.ProjectDataList[0].SprayDriftData, toxswaData, tmpFolder);
                }

                // Validate the dry deposition data if the wizard thinks it's appropriate
                if (wizardData.IsDAVRequired(toxswaData.Scenario, toxswaData.WaterBody, 0))
                {
                    DAVValidator.Validate(wizardData.ProjectDataList[0].DAVData, toxswaData);
                }
            }
        }
    }

    /// <summary>
    /// Both paths are normalised to end with a separator and compared case-insensitively, so "C:\a"
    /// and "c:\A\" count as the same folder.
    /// </summary>
    public static void ValidateFolderPaths(string sourceProjectDirectory, string outputProjectDirectory)
    {
        lock (typeof(ParameterValidator))
        {
            if (string.Compare(
                    IOHelper.EnsureDirectorySeparator(sourceProjectDirectory),
                    IOHelper.EnsureDirectorySeparator(outputProjectDirectory),
                    true) == 0)
            {
                throw new FOCUSException(
                    "The output project folder must not be the same as the source SWASH project folder");
            }

            string projectOutputDir = IOHelper.EnsureDirectorySeparator(outputProjectDirectory);

            // An output folder that already has a MACRO, PRZM or TOXSWA subfolder is treated as an
            // existing SWASH project and rejected.
            if (Directory.Exists(projectOutputDir + "MACRO\\") ||
                Directory.Exists(projectOutputDir + "PRZM\\") ||
                Directory.Exists(projectOutputDir + "TOXSWA\\"))
            {
                throw new FOCUSException(
                    "The output project folder must not be an existing SWASH project folder");
            }
        }
    }

    /// <summary>
    /// First requires at least one planned row and the same count as the project's applied
    /// modifications. It then checks that both sides cover the same set of scenario / water body
    /// keys.
    /// </summary>
    public static void ValidatePlannedMitigations(WizardData wd, IFOCUSDataManager fdm)
    {
        lock(typeof(ParameterValidator))
        {
            if (wd.ProjectDataList[0].PlannedModifications.Count == 0)
            {
                throw new FOCUSException(
                    "There are no scenarios or water bodies defined in the parameter file");
            }

            if (wd.ProjectDataList[0].PlannedModifications.Count != fdm.ModificationsAppliedCount)
            {
                throw new FOCUSException(GetMatchErrorText("number of scenario / water body combinations"));
            }

            // Maps each normalised key to whether a matching applied modification has been found
            // yet.
            Hashtable waterBodyScenarios = new Hashtable();
            foreach (PlannedModifications planMod in wd.ProjectDataList[0].PlannedModifications)
            {
                // Throws if run-off mitigation is planned on a scenario that does not allow it.
                planMod.Validate();
                waterBodyScenarios[GetScenarioWaterBodyKey(planMod.ScenarioName, planMod.WaterbodyName)] = false;
            }

            // Any applied combination with no planned row fails at once.
            foreach (AppliedModifications appliedMod in fdm.ModificationsApplied)
            {
                string swKey = GetScenarioWaterBodyKey(appliedMod.ScenarioName, appliedMod.WaterbodyName);
                if (waterBodyScenarios.Contains(swKey))
                {
                    waterBodyScenarios[swKey] = true;
                }
                else
                {
                    throw new FOCUSException(
                        GetMatchErrorText("list of distinct scenario / water body combinations"));
                }
            }

            // Any planned combination that no applied modification matched fails here.
            foreach (Object entry in waterBodyScenarios.Values)
            {
                if (!(bool)entry)
                {
                    throw new FOCUSException(
                        GetMatchErrorText("list of distinct scenario / water body combinations"));
                }
            }
        }
    }
    
    private static void ValidateGeneralParameters(WizardData wd, IFOCUSDataManager fdm)
    {
        ValidatePlannedMitigations(wd, fdm);

        // Crops are compared through the lookup, not as raw strings.
        if (DataLookUp.GetCrop(wd.ProjectDataList[0].Crop) != DataLookUp.GetCrop(fdm.Crop))
        {
            throw new FOCUSException(GetMatchErrorText("crop"));
        }

        // Substance names are compared case-insensitively.
        if (string.Compare(wd.ProjectDataList[0].Substance, fdm.ParentSubstance, true) != 0)
        {
            throw new FOCUSException(GetMatchErrorText("substance"));
        }

        
        if (wd.ProjectDataList[0].NumberOfApplications != fdm.NumberOfApplications)
        {
            throw new FOCUSException(GetMatchErrorText("number of applications"));
        }

        foreach (PlannedModifications planMod in wd.ProjectDataList[0].PlannedModifications)
        {
            // A difference larger than double.Epsilon fails, so in practice every planned vapour
            // pressure must equal the project's exactly.
            if (Math.Abs(planMod.VapourPressure - fdm.VapourPressure) > double.Epsilon)
            {
                throw new FOCUSException(GetMatchErrorText("vapour pressure"));
            }
        }

        ValidateFolderPaths(wd.ProjectDataList[0].SWASHProjectPath, wd.ProjectDataList[0].OutputProjectPath);
    }

    private static string GetMatchErrorText(string paramName)
    {
        return "The " + paramName + " defined in the parameter file does not match the " + paramName + " in the source SWASH project.";
    }

    /// <summary>
    /// Both names are passed through the lookups, so different spellings of the same scenario or
    /// water body give the same key, joined with "__".
    /// </summary>
    private static String GetScenarioWaterBodyKey(String scenarioName, String waterBodyName)
    {
        return DataLookUp.GetScenarioName(DataLookUp.GetScenario(scenarioName)) + "__" +
               DataLookUp.GetWaterBodyUserPresentable(DataLookUp.GetWaterBody(waterBodyName));
    }
}
