/*
 * PlannedModifications extends AppliedModifications with three planned-mitigation flags and the
 * substance vapour pressure. The main constructor marks spray drift as planned, derives dry
 * deposition from the vapour-pressure threshold and leaves run-off off; the copy constructor
 * copies all four. BuildWarningText scans a list of rows for flag combinations that may be
 * unintended and reports them either per row or as one numbered summary. Validate rejects run-off
 * mitigation on any scenario other than R1 to R4.
 */
using System.Text;
using SWAN.FOCUSData.Data;
using static SWAN.FOCUSData.Data.DataLookUp;
using SWAN.Infrastructure.Errors;
using Environment = System.Environment;

namespace Swan.ProcessingEngine.Parameters;

public class PlannedModifications : AppliedModifications
{
    /// <summary>
    /// Order matters: VapourPressure and SprayDriftMitigationPlanned must be set before
    /// ShouldApplyDAVMitigation reads them. With a threshold of 0.001, a vapour pressure of 0.01
    /// plans dry deposition and 0.0001 does not.
    /// </summary>
    public PlannedModifications(AppliedModifications appliedModifications, double vapourPressure, double vapourPressureThreshold) : base(appliedModifications)
    {
        VapourPressure = vapourPressure;
        SprayDriftMitigationPlanned = true;
        DAVMitigationPlanned = ShouldApplyDAVMitigation(vapourPressureThreshold);
    }

    public PlannedModifications(PlannedModifications plannedModifications) : base(plannedModifications)
    {
        SprayDriftMitigationPlanned = plannedModifications.SprayDriftMitigationPlanned;
        RunoffMitigationPlanned = plannedModifications.RunoffMitigationPlanned;
        DAVMitigationPlanned = plannedModifications.DAVMitigationPlanned;
        VapourPressure = plannedModifications.VapourPressure;
    }

    public bool SprayDriftMitigationPlanned { get; set; }
    public bool RunoffMitigationPlanned { get; set; }
    public bool DAVMitigationPlanned { get; set; }
    public double VapourPressure { get; set; }

    /// <summary>
    /// Each row can trigger several warnings at once. For example, run-off and dry deposition
    /// without spray drift, at a vapour pressure below the threshold, adds the run-off-only,
    /// dry-deposition-only and low-vapour-pressure lines. In verbose mode it returns one line per
    /// warning per row; otherwise it returns one numbered item per kind of warning found.
    /// </summary>
    public static string BuildWarningText(IList<PlannedModifications> plannedMods, double vapourPressureThreshold, bool verbose)
    {
        lock (typeof(PlannedModifications))
        {
            StringBuilder sb = new StringBuilder();
            string genericStart = "User selections mean that ";
            string runoffOnlyText = "run-off mitigation will be applied without applying spray drift mitigation";
            string davOnlyText = "dry deposition mitigation will be applied without applying spray drift mitigation";
            // The threshold is embedded using default double formatting.
            string davNotAppliedDespiteSDText =
                "dry deposition mitigation will not be applied even though spray drift mitigation is being applied and the vapour pressure is greater than or equal to the threshold (" +
                vapourPressureThreshold + " Pa)";
            string davAppliedDespiteLowVapourPressure =
                "dry deposition mitigation will be applied even though the vapour pressure is below the threshold (" +
                vapourPressureThreshold + " Pa)";
            string noMitigationText = "some runs have no mitigation applied";

            int runoffOnlyCount = 0;
            int davOnlyCount = 0;
            int davNotAppliedDespiteSDCount = 0;
            int davAppliedDespiteLowVpCount = 0;
            int noMitigationCount = 0;
            foreach (PlannedModifications mod in plannedMods)
            {
                string tmpEnd = " for scenario " + mod.ScenarioName + " with water body " + mod.WaterbodyName + "." + Environment.NewLine;
                // All three flags are off.
                if (!mod.RunoffMitigationPlanned && !mod.SprayDriftMitigationPlanned && !mod.DAVMitigationPlanned)
                {
                    noMitigationCount++;
                    sb.Append(genericStart);
                    sb.Append(noMitigationText);
                    sb.Append(tmpEnd);
                }

                if (mod.RunoffMitigationPlanned && !mod.SprayDriftMitigationPlanned)
                {
                    runoffOnlyCount++;
                    sb.Append(genericStart);
                    sb.Append(runoffOnlyText);
                    sb.Append(tmpEnd);
                }

                // Should never have dry deposition but not spray drift, but ...
                if (mod.DAVMitigationPlanned && !mod.SprayDriftMitigationPlanned)
                {
                    davOnlyCount++;
                    sb.Append(genericStart);
                    sb.Append(davOnlyText);
                    sb.Append(tmpEnd);
                }

                // Spray drift planned, vapour pressure at or above the threshold, and dry deposition
                // not planned.
                if (mod.SprayDriftMitigationPlanned &&
                    mod.VapourPressure >= vapourPressureThreshold &&
                    !mod.DAVMitigationPlanned)
                {
                    davNotAppliedDespiteSDCount++;
                    sb.Append(genericStart);
                    sb.Append(davNotAppliedDespiteSDText);
                    sb.Append(tmpEnd);
                }

                if (mod.VapourPressure < vapourPressureThreshold && mod.DAVMitigationPlanned)
                {
                    davAppliedDespiteLowVpCount++;
                    sb.Append(genericStart);
                    sb.Append(davAppliedDespiteLowVapourPressure);
                    sb.Append(tmpEnd);
                }
            }

            string retVal;
            if (verbose)
            {
                retVal = sb.ToString();
                // Removes only the trailing newline after the last warning; an empty builder gives
                // an empty string.
                retVal = retVal.TrimEnd(Environment.NewLine.ToCharArray());
            }
            else
            {
                // The summary lists the warning kinds in a fixed order that differs from the
                // verbose order, with no mitigation last instead of first.
                genericStart = "Selections mean that " + Environment.NewLine;
                int count = 0;
                sb = new StringBuilder();
                sb.Append(genericStart);
                if (runoffOnlyCount > 0)
                {
                    sb.Append(Environment.NewLine);
                    sb.Append((++count) + ") ");
                    sb.Append(CapitaliseFirstLetter(runoffOnlyText));
                }

                if (davOnlyCount > 0)
                {
                    sb.Append(Environment.NewLine);
                    sb.Append((++count) + ") ");
                    sb.Append(CapitaliseFirstLetter(davOnlyText));
                }

                if (davNotAppliedDespiteSDCount > 0)
                {
                    sb.Append(Environment.NewLine);
                    sb.Append((++count) + ") ");
                    sb.Append(CapitaliseFirstLetter(davNotAppliedDespiteSDText));
                }

                if (davAppliedDespiteLowVpCount > 0)
                {
                    sb.Append(Environment.NewLine);
                    sb.Append((++count) + ") ");
                    sb.Append(CapitaliseFirstLetter(davAppliedDespiteLowVapourPressure));
                }

                if (noMitigationCount > 0)
                {
                    sb.Append(Environment.NewLine);
                    sb.Append((++count) + ") ");
                    sb.Append(CapitaliseFirstLetter(noMitigationText));
                }

                retVal = sb.ToString();
                // With no warnings the heading alone is dropped, so callers get an empty string in
                // both modes.
                if (count == 0)
                {
                    retVal = string.Empty;
                }
            }

            return retVal;
        }
    }

    private static string CapitaliseFirstLetter(string input)
    {
        // Null, empty or whitespace-only input is returned unchanged.
        if (string.IsNullOrWhiteSpace(input)) { return input; }
        char firstLetter = char.ToUpper(input[0]);
        return firstLetter + input.Substring(1);
    }

    public bool CanApplyRunoffMitigation()
    {
        // Same rule as Validate, with the reason discarded.
        return InternalCanApplyRunoffMitigation(out string _);
    }

    /// <summary>
    /// True only when spray drift is planned and the vapour pressure is at or above the threshold;
    /// equality counts.
    /// </summary>
    public bool ShouldApplyDAVMitigation(double vapourPressureThreshold)
    {
        return SprayDriftMitigationPlanned && VapourPressure >= vapourPressureThreshold;
    }

    /// <summary>
    /// Only the run-off flag is checked; the message names the scenario and water body before
    /// giving the reason.
    /// </summary>
    public void Validate()
    {
        string errorMessage;

        string msgBase = "Validation failed for planned mitigation on scenario " + ScenarioName + " with water body " +
                         WaterbodyName + "." + System.Environment.NewLine;
        
        if (RunoffMitigationPlanned && !InternalCanApplyRunoffMitigation(out errorMessage))
        {
            throw new FOCUSException(msgBase + errorMessage);
        }
    }

    private bool InternalCanApplyRunoffMitigation(out string errorMessage)
    {
        // The message is set whatever the result; callers use it only when the method returns
        // false.
        errorMessage = "Can only apply run-off mitigation to run-off scenarios.";
        return
            Scenario == DataLookUp.Scenario.R1 ||
            Scenario == DataLookUp.Scenario.R2 ||
            Scenario == DataLookUp.Scenario.R3 ||
            Scenario == DataLookUp.Scenario.R4;
    }
}
