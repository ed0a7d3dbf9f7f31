/*
 * Builds the VFSMOD water-quality input file for one runoff event from scenario parameters,
 * compound properties and the event itself. Every value except DgMRES0 is fixed when the object is
 * constructed, from the primary-constructor arguments and the VFSMOD input configuration.
 * FileContents lays these values out one line each, padded so the "; ..." descriptions line up,
 * and then appends a fixed block of legend text. Daily temperatures and soil moistures for the
 * days up to the next event are looked up in DataTables only when FileContents is enumerated.
 */
using System.Globalization;
using static System.FormattableString;
using static SWAN.FOCUSData.Data.DataLookUp;
using SWAN.Infrastructure;
using SWAN.Infrastructure.IOHelpers;
using SWAN.Mitigations.RunOff.VfsMod.Data.ReferenceData;
using SWAN.Mitigations.RunOff.VfsMod.Configuration;

namespace SWAN.Mitigations.RunOff.VfsMod.Data.VfsModInputFiles;

public class IWQ(VfsModScenarioParameters scenarioParameters, CompoundProperties compoundProperties, P2TEvent p2tEvent) : ITextFile
{
 public double OCP { get; } = VFSMInputsConfig.ScenarioParameters.OCP.GetScenarioValue(scenarioParameters.FOCUSScenario);

 public double CCP { get; } = VFSMInputsConfig.ScenarioParameters.CCP.GetScenarioValue(scenarioParameters.FOCUSScenario);

 public double VKd { get; } = compoundProperties.Kd;

 /// <summary>
 /// Koc = Kd × 100 / %OC. For example, Kd 2 with an OCP of 1 gives 200. An OCP of zero makes the
 /// double division yield infinity.
 /// </summary>
 public double VKoc { get; } = compoundProperties.Kd * 100d / VFSMInputsConfig.ScenarioParameters.OCP.GetScenarioValue(scenarioParameters.FOCUSScenario);

 /// <summary>
 /// Sets how many daily dgT and dgTheta values are written. With zero, those two lines contain only
 /// their label.
 /// </summary>
 public int Ndgday { get; } = p2tEvent.NumberOfDaysToNextEvent;

 public DateTime EventDate { get; } = p2tEvent.EventDate;

 public Scenario FOCUSScenario { get; } = scenarioParameters.FOCUSScenario;

 public double DgHalfL { get; } = compoundProperties.DT50;

 public double FC { get; } = VFSMInputsConfig.ScenarioParameters.FC.GetScenarioValue(scenarioParameters.FOCUSScenario);

 /// <summary>
 /// Total pesticide entering the filter: the summed fluxes times the event's hour count. For
 /// example, flux 0.5 plus 0.1 over 3 hours gives 1.8.
 /// </summary>
 public double DgPin { get; } = (p2tEvent.RunOffFlux + p2tEvent.ErosionFlux) * p2tEvent.EventDurationInHours;

 public double DgML => VFSMInputsConfig.FilterParameters.DGML;

 public double DgLD => VFSMInputsConfig.ModelParameters.DGLD;

 /// <summary>
 /// This is the only settable value and defaults to 0. FileContents formats whatever value it holds
 /// when enumerated, so set it first.
 /// </summary>
 public double DgMRES0 { get; set; }

 /// <summary>
 /// The property is recomputed on every access, so each enumeration queries DataTables again.
 /// Invariant formatting keeps '.' as the decimal point in any culture. PadRight(55) only pads and
 /// never truncates. The file writes 3 (mechanistic mass balance), IKD 0 (so the Kd value is
 /// written), IDG 1 and IMOB 1. Day x is EventDate plus x days. For example, a 10 May event with
 /// Ndgday 3 reads the values for 10, 11 and 12 May.
 /// </summary>
 public IEnumerable<string> FileContents => [$" 3 {" ",-52} ; 3 = mech.mass bal", Invariant($" 0 {VKd,-52} ; IKD (Kd or Koc) (%OC) (repeat Koc or Kd for j species)"), Invariant($" {CCP,-54} ; %Clay content in field soil"), $" 1 {" ",-52} ; IDG", Invariant($" {Ndgday} {DgHalfL} {FC} {DgPin:0.0000E+00} {DgML} {DgLD} {DgMRES0}").PadRight(55) + " ; ndgday dgHalf FC dgPin dgML dgLD dgmres0 (repeat {dgHalf,dgPIN,dgLD,dgmres0}_j for j species)", (" " + string.Join(' ', Enumerable.Range(0, Ndgday).Select(x => DataTables.GetFOCUSTemp(EventDate.AddDays(x), FOCUSScenario).ToString(CultureInfo.InvariantCulture)))).PadRight(55) + " ; dgT(i)", (" " + string.Join(' ', Enumerable.Range(0, Ndgday).Select(x => DataTables.GetThetaI(EventDate.AddDays(x), FOCUSScenario).ToString(CultureInfo.InvariantCulture)))).PadRight(55) + " ; dgTheta(i)", $" 1 {" ",-52} ; IMOB", "------------------------------------------------------------------", "IWQPRO    : Pesticide trapping: 1=Sabbagh;2= Sabbagh(refit);3=mech.mass bal.;4=Chen.", "IKD       : Sorption type: 0, Kd(L/Kg); 1, Koc (L/Kg)", "Kd, Koc   : Sorption coefficient (j species) as distribution Kd (IKD= 0) or Koc (IKD=1) (L/Kg)", "%OC       : Source soil organic carbon, only read when IKD=1 (Koc) (%)", "%CC       : Clay content in incoming sediment (%)", "IDG       : Degradation type: 1: EU-FOCUS k=Kref.k(T).k(theta); 2: US-EPA k=Kref;", "            3: k=Kref.k(T);4: k=Kref.k(1theta; 0: No degradation", "ndgday    : no. of days (i) between events (d)", "dgHalf    : t0.5, pesticide half-life (d), kref=Ln2/t0.5", "FC        : top soil field capacity (m3/m3). This can be taken from FOCUS R1-R4 scenario", "            parameters used by the PRZM model", "dgPin     : Pin, pesticide mass entering filter for event over source area (mg/m2)", "dgML      : Surface mixing layer thickness (cm, standard= 2cm PRZM)", "dgLD      : lambda, dispersion length of chemical (m). This can be taken as  ", "            0.05m from FOCUS-Pearl (Default)", "dgmres0   : Pesticide residues (i species) on VFS surface (mixing layer) when event starts (mg/m2)", "dgT       : T, daily air temperatures (C) for period between events, PRZM weather", "dgTheta   : theta, Topsoil daily volumetric moisture (-) for period between events", "IMOB      : Residues remobilization: 1(or none): partial (recomm); 2:full; 3:no remob."];

 public string FileExtension => ".iwq";

 public string FileNameWithoutExtension => "VFSmod";

 /// <summary>
 /// The configuration is fetched through the manager on every access rather than stored.
 /// </summary>
 private static VFSMInputsConfig VFSMInputsConfig => VFSMInputsConfigManager.GetVFSMInputsConfig();
}
