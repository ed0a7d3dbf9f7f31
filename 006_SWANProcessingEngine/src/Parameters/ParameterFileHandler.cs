/*
 * Reads and writes the text parameter file in one fixed order: a format-version line, a header, a
 * general section, then run-off, spray drift and dry deposition sections. Load resets the wizard
 * data and reads the general parameters line by line. It then passes the same reader to
 * ROFileHandler, SDFileHandler and DAVFileHandler in turn, so each one continues where the
 * previous one stopped. Save writes the same sequence, puts a banner before each section and ends
 * with a footer. Every value read or written belongs to the first entry of ProjectDataList. Both
 * entry points lock on the class type, so a load and a save never overlap across threads.
 */
using System.Collections.Specialized;
using System.Globalization;
using System.Text;
using SWAN.FOCUSData.Data;
using static SWAN.FOCUSData.Data.DataLookUp;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Infrastructure.Lookups;
using Swan.ProcessingEngine.DAVModification;
using Swan.ProcessingEngine.RunOffModification;
using Swan.ProcessingEngine.SprayDriftModification;

namespace Swan.ProcessingEngine.Parameters;

public class ParameterFileHandler
{
    private static readonly String CommentChar = ApplicationWideConstants.ParameterCommentChar;
    private static readonly String SectionBreak = ApplicationWideConstants.ParameterSectionBreak;
    private static readonly String ParameterFileType = ApplicationWideConstants.ApplicationNameShort + " parameter file";
    /// <summary>
    /// Built once when the type initialises and written as a comment line in every header.
    /// </summary>
    private static readonly String Version = "Created by " + ApplicationWideConstants.ApplicationNameShort 
                                            + " " + ApplicationWideConstants.ApplicationVersion 
                                            +" (" + ApplicationWideConstants.ApplicationVersionDate + ")";
     
    private const String SpaceChar = " ";
    /// <summary>
    /// Used only inside header comment lines written by WriteHeader; Load never reads these
    /// prefixes back.
    /// </summary>
    private const String Filename = "Filename: ";
    private const String CreationDate = "Created:  ";
    private const String SectionGeneral = "General parameters";
    private const String SectionSd = "Spray drift mitigation parameters";
    private const String SectionRo = "Run-off mitigation parameters";
    private const String SectionDav = "Dry deposition mitigation parameters";

    /// <summary>
    /// Each label is written verbatim before its value and passed unchanged to ParseHelper when
    /// reading. Changing its text or its padding therefore changes the file format.
    /// </summary>
    private const String ParamFileFormat = "File Format Version: ";
    private const String ParamCrop = "Crop:         ";
    private const String ParamSubstance = "Substance:    ";
    private const String ParamApplications = "Applications: ";
    private const String ParamSourceProjectName = "Source project name: ";
    private const String ParamSourceProjectPath = "Source project path: ";
    private const String ParamOutputProjectPath = "Output project path: ";
    private const String ParamFilename = "Parameter filename:  ";
    private const String ParamToxswaLocation = "Default TOXSWA location: ";
    private const String ParamSubstanceVapourPressure = "Vapour pressure (Pa):    ";
    private const String ParamMitigationCount = "Mitigation count:        ";
    /// <summary>
    /// Header row that must come directly before the mitigation rows; Load compares it after
    /// trimming both sides.
    /// </summary>
    private const String MitigationColumns = "Scenario  Water Body  R.O.  S.D.  D.D.";
    /// <summary>
    /// Number of whitespace-separated tokens each mitigation row must contain: scenario, water body
    /// and three flags.
    /// </summary>
    private const int MitigationColumnCount = 5;

    private const String FooterText = "End of parameter file";
    /// <summary>
    /// Private so the class is used only through its static members.
    /// </summary>
    private ParameterFileHandler() {}

    public static void Load(WizardData wizardData, TextReader parameterReader)
    {
        lock(typeof(ParameterFileHandler))
        {
            // Clears the previous state so nothing from an earlier load survives into this one.
            wizardData.Reset();
            ReadGeneralParameters(wizardData, parameterReader);
            // The section handlers receive the format version read from the general section, so
            // ReadGeneralParameters must run first.
            ROFileHandler.Load(parameterReader, wizardData.ProjectDataList[0].RunoffData, wizardData.FileFormat);
            SDFileHandler.Load(parameterReader, wizardData.ProjectDataList[0].SprayDriftData, wizardData.FileFormat);
            DAVFileHandler.Load(parameterReader, wizardData.ProjectDataList[0].DAVData, wizardData.FileFormat);
        }
    }

    public static void Save(ProjectData projectData, TextWriter parameterWriter)
    {
        lock(typeof(ParameterFileHandler))
        {
            // The order of sections here must match the read order in Load: general, run-off,
            // spray drift, then dry deposition.
            WriteHeader(parameterWriter, projectData.StepFourParameterFilenameToSave);

            WriteSectionHeader(parameterWriter, SectionGeneral);
            WriteGeneralParameters(projectData, parameterWriter);

            WriteSectionHeader(parameterWriter, SectionRo);
            ROFileHandler.Save(parameterWriter, projectData.RunoffData);

            WriteSectionHeader(parameterWriter, SectionSd);
            SDFileHandler.Save(parameterWriter, projectData.SprayDriftData);

            WriteSectionHeader(parameterWriter, SectionDav);
            DAVFileHandler.Save(parameterWriter, projectData.DAVData);

            WriteFooter(parameterWriter);
        }
    }

    /// <summary>
    /// Reads values in exactly the order WriteGeneralParameters writes them. Any exception is
    /// rethrown as a FOCUSException that keeps the original as its inner exception.
    /// </summary>
    private static void ReadGeneralParameters(WizardData wizardData, TextReader parameterReader)
    {
        try
        {
            // A missing version becomes 0. A file whose version is higher than FileFormatVersion
            // is rejected; equal, lower or missing versions are accepted.
            wizardData.FileFormat = ParseHelper.GetNullableDoubleParameterValue(parameterReader as StreamReader,
                ParamFileFormat) ?? 0;

            if (wizardData.FileFormat > ApplicationWideConstants.FileFormatVersion)
            {
                throw new FOCUSException($"The .tpf is newer than what the application can handle. Expected version {ApplicationWideConstants.FileFormatVersion} instead got version {wizardData.FileFormat}");
            }
            
            wizardData.ProjectDataList[0].Crop =
                ParseHelper.GetStringParameterValue(parameterReader, ParamCrop);

            wizardData.ProjectDataList[0].Substance =
                ParseHelper.GetStringParameterValue(parameterReader, ParamSubstance);

            wizardData.ProjectDataList[0].NumberOfApplications =
                ParseHelper.GetIntegerParameterValue(parameterReader, ParamApplications);

            wizardData.ProjectDataList[0].SourceProjectName =
                ParseHelper.GetStringParameterValue(parameterReader, ParamSourceProjectName);

            wizardData.ProjectDataList[0].SWASHProjectPath =
                ParseHelper.GetStringParameterValue(parameterReader, ParamSourceProjectPath);

            wizardData.ProjectDataList[0].OutputProjectPath =
                ParseHelper.GetStringParameterValue(parameterReader, ParamOutputProjectPath);

            wizardData.ProjectDataList[0].StepFourParameterFilenameToSave =
                ParseHelper.GetStringParameterValue(parameterReader, ParamFilename);

            wizardData.TOXSWALocation =
                ParseHelper.GetStringParameterValue(parameterReader, ParamToxswaLocation);

            // Not stored on its own; it is copied into every PlannedModifications built below.
            double vapourPressure =
                ParseHelper.GetDoubleParameterValue(parameterReader, ParamSubstanceVapourPressure);

            int paramMitigationCount = ParseHelper.GetIntegerParameterValue(parameterReader, ParamMitigationCount);

            // A negative count is rejected, while zero is allowed and yields an empty array.
            if (paramMitigationCount < 0)
            {
                throw new FOCUSException("Invalid mitigation count");
            }

            // The next parameter line after the count must be the column header, or the section
            // counts as missing.
            if (ParseHelper.GetNextParameterLine(parameterReader).Trim() != MitigationColumns.Trim())
            {
                throw new FOCUSException("Could not find the mitigations section");
            }

            // Exactly paramMitigationCount rows are read one after another. DAVData is loaded only
            // after this section, so the threshold comes from whatever DAVConfig holds at this
            // point.
            wizardData.ProjectDataList[0].PlannedModifications = new PlannedModifications[paramMitigationCount];
            for (int i = 0; i < paramMitigationCount; i++)
            {
                wizardData.ProjectDataList[0].PlannedModifications[i] = GetPlannedModifications(
                    ParseHelper.GetNextParameterLine(parameterReader),
                    vapourPressure,
                    wizardData.ProjectDataList[0].DAVData.DAVConfig.VapourPressureThreshold);
            }
        }
        catch (Exception ex)
        {
            throw new FOCUSException("An error occurred while loading general parameters: ", ex);
        }
    }

    /// <summary>
    /// Write order matches the read order in ReadGeneralParameters; the format version itself is
    /// written by WriteHeader instead.
    /// </summary>
    private static void WriteGeneralParameters(ProjectData projectData, TextWriter tw)
    {
        try
        {
            tw.WriteLine(ParamCrop + projectData.Crop);
            tw.WriteLine(ParamSubstance + projectData.Substance);
            tw.WriteLine(ParamApplications + projectData.NumberOfApplications
                .ToString());

            tw.WriteLine(string.Empty);

            tw.WriteLine(ParamSourceProjectName + projectData.SourceProjectName);
            tw.WriteLine(ParamSourceProjectPath + projectData.SWASHProjectPath);
            tw.WriteLine(ParamOutputProjectPath + projectData.OutputProjectPath);
            tw.WriteLine(ParamFilename + projectData.StepFourParameterFilenameToSave);


            tw.WriteLine(string.Empty);

            tw.WriteLine(ParamToxswaLocation + projectData.TOXSWALocation);

            tw.Write(string.Empty);
            // Only one vapour pressure is stored: the one on the first planned modification, or 0
            // when there are none. Load then gives this value to every row.
            double vp = projectData.PlannedModifications.Count > 0
                ? projectData.PlannedModifications[0].VapourPressure
                : 0;
            // Invariant culture keeps "." as the decimal separator on every locale, so the value
            // can be parsed back.
            tw.WriteLine(ParamSubstanceVapourPressure +
                         vp.ToString(CultureInfo.InvariantCulture));

            tw.WriteLine(ParamMitigationCount + projectData.PlannedModifications.Count
                .ToString(CultureInfo.InvariantCulture
                ));

            tw.WriteLine(string.Empty);

            // Rows pad scenario to 10, water body to 12 and each flag to 6 characters to align
            // under the header. The reader splits on spaces and tabs, so a name containing a space
            // would produce too many tokens.
            tw.WriteLine(MitigationColumns);
            foreach (PlannedModifications mod in projectData.PlannedModifications)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(mod.ScenarioName.PadRight(10));
                sb.Append(mod.WaterbodyName.PadRight(12));
                sb.Append(ParseHelper.GetYesNoFromBool(mod.RunoffMitigationPlanned).PadRight(6));
                sb.Append(ParseHelper.GetYesNoFromBool(mod.SprayDriftMitigationPlanned).PadRight(6));
                sb.Append(ParseHelper.GetYesNoFromBool(mod.DAVMitigationPlanned).PadRight(6));
                tw.WriteLine(sb.ToString());
            }
            
        }
        catch (Exception ex)
        {
            // Unlike the load path, the inner message is also appended to the outer message.
            throw new FOCUSException("An error occurred while saving general parameters: " + ex.Message, ex);
        }
    }

    /// <summary>
    /// The format-version line goes first because ReadGeneralParameters reads it before anything
    /// else. The remaining lines are comment lines plus a timestamp in "dd-MMM-yyyy, HH:mm:ss"
    /// invariant format.
    /// </summary>
    private static void WriteHeader(TextWriter tw, String filename)
    {
        tw.WriteLine(ParamFileFormat + ApplicationWideConstants.FileFormatVersion);
        tw.WriteLine(SectionBreak);
        tw.WriteLine(CommentChar);
        tw.WriteLine(CommentChar + SpaceChar + ParameterFileType);
        tw.WriteLine(CommentChar + SpaceChar + Version);
        tw.WriteLine(CommentChar);
        tw.WriteLine(CommentChar + SpaceChar + Filename + filename);
        tw.WriteLine(CommentChar + SpaceChar + CreationDate +
                     DateTime.Now.ToString("dd-MMM-yyyy, HH:mm:ss",
                         CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Closes the file with a comment line and an end marker between two section breaks.
    /// </summary>
    private static void WriteFooter(TextWriter tw)
    {
        tw.WriteLine(CommentChar);
        tw.WriteLine(SectionBreak);
        tw.WriteLine(CommentChar + SpaceChar + FooterText);
        tw.WriteLine(SectionBreak);
    }

    /// <summary>
    /// Writes a five-line banner: comment, break, comment with the section name, break, comment.
    /// </summary>
    private static void WriteSectionHeader(TextWriter tw, String sectionName)
    {
        tw.WriteLine(CommentChar);
        tw.WriteLine(SectionBreak);
        tw.WriteLine(CommentChar + SpaceChar + sectionName);
        tw.WriteLine(SectionBreak);
        tw.WriteLine(CommentChar);
    }

    /// <summary>
    /// Splits the row on spaces and tabs and drops the empty tokens that repeated separators leave
    /// behind. For example, "R1   Stream   a b c" gives five tokens. Exactly MitigationColumnCount
    /// tokens are required.
    /// </summary>
    private static PlannedModifications GetPlannedModifications(String pmText,
        double vapourPressure,
        double vapourPressureThreshold)
    {
        PlannedModifications plannedMod = null;
        try
        {
            var pmStrings =
                pmText.Split(new[] { ' ', '\t' });
            StringCollection strings = new StringCollection();
            foreach (string pmString in pmStrings)
            {
                string trimmedStr = pmString.Trim();
                if (trimmedStr != string.Empty)
                {
                    strings.Add(trimmedStr);
                }
            }

            if (strings.Count != MitigationColumnCount)
            {
                throw new FOCUSException("Invalid number of values");
            }

            DataLookUp.Scenario scenario = DataLookUp.GetScenario(strings[0]);
            DataLookUp.WaterBody waterBody = DataLookUp.GetWaterBody(strings[1]);
            // This constructor sets default flags, but the three assignments that follow overwrite
            // all of them with the values from the row.
            plannedMod = new PlannedModifications(
                new AppliedModifications(scenario, waterBody, false, false, false),
                vapourPressure,
                vapourPressureThreshold);
            plannedMod.RunoffMitigationPlanned = ParseHelper.GetBoolFromYesNo(strings[2]);
            plannedMod.SprayDriftMitigationPlanned = ParseHelper.GetBoolFromYesNo(strings[3]);
            plannedMod.DAVMitigationPlanned = ParseHelper.GetBoolFromYesNo(strings[4]);
        }
        catch (Exception ex)
        {
            // Adds the raw row text to the message and keeps the cause as the inner exception.
            throw new FOCUSException("Could not read mitigation information: '" 
                                                                                     + pmText + "'", ex);
        }

        return plannedMod;
    }
}
