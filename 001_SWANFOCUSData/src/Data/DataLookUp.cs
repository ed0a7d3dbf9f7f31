namespace SWAN.FOCUSData.Data;

using System.Collections;
using Infrastructure.Errors;

/// <summary>
/// A class that defines data for look up.
/// </summary>
public static class DataLookUp
{
  public enum ApplicationMethod
  {
    Undefined,
    Aerial,
    AirBlast,
    GroundSpray,
    Other,
  }

  #region Crop Enums and Data
  public enum Crop
  {
    Undefined,
    CerealsSpring,
    CerealsWinter,
    Citrus,
    Cotton,
    FieldBeans,
    GrassAlfalfa,
    Hops,
    Legumes,
    Maize,
    OilSeedRapeSpring,
    OilSeedRapeWinter,
    Olives,
    PomeStoneFruitEarlyApplns,
    PomeStoneFruitLateApplns,
    Potatoes,
    Soybeans,
    SugarBeets,
    Sunflowers,
    Tobacco,
    VegetablesBulb,
    VegetablesFruiting,
    VegetablesLeafy,
    VegetablesRoot,
    VinesEarlyApplns,
    VinesLateApplns,
  }

  /// <summary>
  /// Indexed by the Crop value, so the array order must follow the enum; the Hashtable maps the
  /// lowercased name back to the integer value.
  /// </summary>
  private static string[] cropEnumToString;
  static Hashtable cropStringToEnum;
  #endregion

  #region Scenario Enums and Data
  public enum Scenario
  {
    Undefined,
    D1,
    D2,
    D3,
    D4,
    D5,
    D6,
    R1,
    R2,
    R3,
    R4,
  }

  private static string[] scenarioEnumToString;
  static Hashtable scenarioStringToEnum;
  #endregion

  #region WaterBody Enums and Data
  public enum WaterBody
  {
    Undefined,
    Ditch,
    Pond,
    Stream,
  }

  private static string[] waterBodyEnumToString;
  static Hashtable waterBodyStringToEnum;
  private static string[] waterBodyEnumToStringUserPresentable;
  static Hashtable waterBodyStringUserPresentableToEnum;
  #endregion

  #region SubstanceType Enums and Data
  public enum SubstanceType
  {
    Undefined,
    Parent,
    Metabolite,
  }

  private static string[] substanceTypeEnumToString;
  static Hashtable substanceTypeStringToEnum;
  #endregion

  #region ApplicationMethod Enums and Data
  private static string[] applicationMethodEnumToString;
  static Hashtable applicationMethodStringToEnum;
  #endregion

  #region Constructors
  /// <summary>
  /// Initializes static members of the <see cref="DataLookUp"/> class.
  /// </summary>
  static DataLookUp()
  {
    InitializeCropMappings();
    InitializeScenarioMappings();
    InitializeWaterBodyMappings();
    InitializeSubstanceTypeMappings();
    InitializeApplicationMethodMappings();
  }
  #endregion

  #region Methods
  /// <summary>
  /// Gets the crop code.
  /// </summary>
  /// <param name="crop">The crop.</param>
  /// <returns>The crop code.</returns>
  public static string GetCropCode(Crop crop)
  {
    // Codes are not unique: both pome/stone fruit values give "PF" and both vines values give
    // "VI", so a code cannot be mapped back to one crop.
    return crop switch
    {
      Crop.Undefined => string.Empty,
      Crop.CerealsSpring => "CS",
      Crop.CerealsWinter => "CW",
      Crop.Citrus => "CI",
      Crop.Cotton => "CT",
      Crop.FieldBeans => "FB",
      Crop.GrassAlfalfa => "GA",
      Crop.Hops => "HP",
      Crop.Legumes => "LG",
      Crop.Maize => "MZ",
      Crop.OilSeedRapeSpring => "OS",
      Crop.OilSeedRapeWinter => "OW",
      Crop.Olives => "OL",
      Crop.PomeStoneFruitEarlyApplns => "PF",
      Crop.PomeStoneFruitLateApplns => "PF",
      Crop.Potatoes => "PS",
      Crop.Soybeans => "SY",
      Crop.SugarBeets => "SB",
      Crop.Sunflowers => "SU",
      Crop.Tobacco => "TB",
      Crop.VegetablesBulb => "VB",
      Crop.VegetablesFruiting => "VF",
      Crop.VegetablesLeafy => "VL",
      Crop.VegetablesRoot => "VR",
      Crop.VinesEarlyApplns => "VI",
      Crop.VinesLateApplns => "VI",
      _ => string.Empty,
    };
  }

  /// <summary>
  /// Gets the <see cref="Crop"/> from the specified string.
  /// </summary>
  /// <param name="cropName">The crop name.</param>
  /// <returns>The <see cref="Crop"/> or throws a <see cref="FOCUSException"/> if it cannot be found.</returns>
  /// <exception cref="FOCUSException"></exception>
  public static Crop GetCrop(string cropName)
  {
    // We use this so we can get a subset of the crop name in order to match the file name.
    var matchingCrops = cropStringToEnum.OfType<DictionaryEntry>()
			.Where(x => ((string)x.Key).ToLowerInvariant().StartsWith(cropName.ToLowerInvariant()))
			.Select(x => (Crop)x.Value)
			.ToList();

    // No match, more than one, or Crop.Undefined (zero) is reported as not permitted.
    if (matchingCrops.Count == 1 && matchingCrops[0] != Crop.Undefined)
    {
      return matchingCrops[0];
    }
    else
    {
      // Prefix matching means a short name such as "Cereals" fits two keys, which is refused here.
      throw new FOCUSException("Crop name '" + cropName + "' is not permitted.");
    }
  }

  /// <summary>
  /// Gets the name of the crop.
  /// </summary>
  /// <param name="crop">The crop.</param>
  /// <returns>The name of the crop.</returns>
  /// <exception cref="FOCUSException"></exception>
  public static string GetCropName(Crop crop)
  {
    try
    {
      // Only a value outside the array raises IndexOutOfRangeException; every defined Crop has a
      // name.
      return cropEnumToString[(int)crop];
    }
    catch (IndexOutOfRangeException exception)
    {
      throw new FOCUSException("Crop is out of range of Crop Enumeration.", exception);
    }
  }

  /// <summary>
  /// Gets the application method from the specified string.
  /// </summary>
  /// <param name="applicationMethodName">Name of the type.</param>
  /// <returns>The <see cref="ApplicationMethod"/>, or <see cref="ApplicationMethod.Other"/> if it cannot be found.</returns>
  public static ApplicationMethod GetApplicationMethod(string applicationMethodName)
  {
    // Lookups are case-insensitive because the table keys are stored lowercased.
    var applicationMethodLower = applicationMethodName.ToLower();
    if (applicationMethodStringToEnum.ContainsKey(applicationMethodLower))
    {
      return (ApplicationMethod)applicationMethodStringToEnum[applicationMethodLower];
    }

    // Unknown names fall back to Other instead of throwing, unlike the other lookups.
    return ApplicationMethod.Other;
  }

  /// <summary>
  /// Gets the name of the application method.
  /// </summary>
  /// <param name="applicationMethod">The application method.</param>
  /// <returns>The correct <see cref="ApplicationMethod"/> or throws a <see cref="FOCUSException"/> if it cannot be found.</returns>
  /// <exception cref="FOCUSException"></exception>
  public static string GetApplicationMethodName(ApplicationMethod applicationMethod)
  {
    try
    {
      // An out-of-range value raises IndexOutOfRangeException, which this catch does not convert.
      return applicationMethodEnumToString[(int)applicationMethod];
    }
    catch (NullReferenceException exception)
    {
      throw new FOCUSException("Application method is out of range of ApplicationMethod Enumeration.", exception);
    }
  }

  /// <summary>
  /// Gets the scenario from the specified string.
  /// </summary>
  /// <param name="scenarioName">Name of the scenario.</param>
  /// <returns>The <see cref="Scenario"/> or throws a <see cref="FOCUSException"/> if it cannot be found.</returns>
  /// <exception cref="FOCUSException"></exception>
  public static Scenario GetScenario(string scenarioName)
  {
    // Case-insensitive; "d1" and "D1" both give Scenario.D1, and "Undefined" is accepted too.
    var scenarioNameLower = scenarioName.ToLower();
    if (scenarioStringToEnum.ContainsKey(scenarioNameLower))
    {
      return (Scenario)scenarioStringToEnum[scenarioNameLower];
    }
    else
    {
      throw new FOCUSException("Scenario name '" + scenarioName + "' is not permitted.");
    }
  }

  /// <summary>
  /// Gets the name of the scenario.
  /// </summary>
  /// <param name="scenario">The scenario.</param>
  /// <returns>The correct scenario name or throws a <see cref="FOCUSException"/> if it cannot be found.</returns>
  /// <exception cref="FOCUSException"></exception>
  public static string GetScenarioName(Scenario scenario)
  {
    try
    {
      return scenarioEnumToString[(int)scenario];
    }
    catch (IndexOutOfRangeException exception)
    {
      throw new FOCUSException("Scenario is out of range of Scenario Enumeration.", exception);
    }
  }

  /// <summary>
  /// Gets the substance type from the specified string.
  /// </summary>
  /// <param name="substanceTypeName">Name of the type.</param>
  /// <returns>The <see cref="SubstanceType"/> or throws a <see cref="FOCUSException"/> if it cannot be found.</returns>
  /// <exception cref="FOCUSException"></exception>
  public static SubstanceType GetSubstanceType(string substanceTypeName)
  {
    var substanceTypeLower = substanceTypeName.ToLower();
    if (substanceTypeStringToEnum.ContainsKey(substanceTypeLower))
    {
      return (SubstanceType)substanceTypeStringToEnum[substanceTypeLower];
    }

    throw new FOCUSException("Substance Type name '" + substanceTypeName + "' is not permitted.");
  }

  /// <summary>
  /// Gets the name of the substance type.
  /// </summary>
  /// <param name="substanceType">Type of the substance.</param>
  /// <returns>The name of the substance type.</returns>
  /// <exception cref="FOCUSException"></exception>
  public static string GetSubstanceTypeName(SubstanceType substanceType)
  {
    try
    {
      return substanceTypeEnumToString[(int)substanceType];
    }
    catch (IndexOutOfRangeException exception)
    {
      throw new FOCUSException("Substance Type is out of range of SubstanceType Enumeration.", exception);
    }
  }

  /// <summary>
  /// Gets the water body from the specified string.
  /// </summary>
  /// <param name="waterBodyName">Name of the water body.</param>
  /// <returns>The <see cref="WaterBody"/> or throws a <see cref="FOCUSException"/> if it cannot be found.</returns>
  /// <exception cref="FOCUSException"></exception>
  public static WaterBody GetWaterBody(string waterBodyName)
  {
    // Tries the internal names such as "focus_ditch" first, then the display names such as
    // "Ditch".
    var waterBodyLower = waterBodyName.ToLower();
    if (waterBodyStringToEnum.ContainsKey(waterBodyLower))
    {
      return (WaterBody)waterBodyStringToEnum[waterBodyLower];
    }
    else if (waterBodyStringUserPresentableToEnum.Contains(waterBodyLower))
    {
      return (WaterBody)waterBodyStringUserPresentableToEnum[waterBodyLower];
    }

    throw new FOCUSException("Water body name '" + waterBodyName + "' is not permitted.");
  }

  /// <summary>
  /// Gets the name of the water body.
  /// </summary>
  /// <param name="waterBody">The water body.</param>
  /// <returns>The correct water body name or throws a <see cref="FOCUSException"/> if it cannot be found.</returns>
  /// <exception cref="FOCUSException"></exception>
  public static string GetWaterBodyUserPresentable(WaterBody waterBody)
  {
    try
    {
      // As with application methods, an out-of-range value surfaces as IndexOutOfRangeException,
      // not the FOCUSException below.
      return waterBodyEnumToStringUserPresentable[(int)waterBody];
    }
    catch (NullReferenceException exception)
    {
      throw new FOCUSException("Water body name is not permitted.", exception);
    }
  }

  /// <summary>
  /// Gets the name of the water body.
  /// </summary>
  /// <param name="waterBody">The water body.</param>
  /// <returns>The correct water body name or throws a <see cref="FOCUSException"/> if it cannot be found.</returns>
  /// <exception cref="FOCUSException"></exception>
  public static string GetWaterBodyName(WaterBody waterBody)
  {
    try
    {
      return waterBodyEnumToString[(int)waterBody];
    }
    catch (IndexOutOfRangeException exception)
    {
      throw new FOCUSException("Water body is out of range of WaterBody Enumeration.", exception);
    }
  }
  #endregion

  #region Utility Initialising Methods
  /// <summary>
  /// Initializes the application method mappings.
  /// </summary>
  private static void InitializeApplicationMethodMappings()
  {
    // Array length follows the enum size; a new enum value left without a name here makes
    // DefineStringToEnumHashTable fail on a null entry.
    applicationMethodEnumToString = new string[Enum.GetValues(typeof(ApplicationMethod)).Length];
    applicationMethodEnumToString[(int)ApplicationMethod.AirBlast] = "air blast";
    applicationMethodEnumToString[(int)ApplicationMethod.Aerial] = "aerial appl.";
    applicationMethodEnumToString[(int)ApplicationMethod.GroundSpray] = "ground spray";
    applicationMethodEnumToString[(int)ApplicationMethod.Other] = "Other";
    applicationMethodEnumToString[(int)ApplicationMethod.Undefined] = "Undefined";

    DefineStringToEnumHashTable(out applicationMethodStringToEnum, applicationMethodEnumToString);
  }

  /// <summary>
  /// Initializes the substance type mappings.
  /// </summary>
  private static void InitializeSubstanceTypeMappings()
  {
    substanceTypeEnumToString = new string[Enum.GetValues(typeof(SubstanceType)).Length];
    substanceTypeEnumToString[(int)SubstanceType.Undefined] = "Undefined";
    substanceTypeEnumToString[(int)SubstanceType.Parent] = "Parent";
    substanceTypeEnumToString[(int)SubstanceType.Metabolite] = "Metabolite";

    DefineStringToEnumHashTable(out substanceTypeStringToEnum, substanceTypeEnumToString);
  }

  /// <summary>
  /// Initializes the crop mappings.
  /// </summary>
  private static void InitializeCropMappings()
  {
    cropEnumToString = new string[Enum.GetValues(typeof(Crop)).Length];
    cropEnumToString[(int)Crop.Undefined] = "Undefined";
    cropEnumToString[(int)Crop.CerealsSpring] = "Cereals, spring";
    cropEnumToString[(int)Crop.CerealsWinter] = "Cereals, winter";
    cropEnumToString[(int)Crop.Citrus] = "Citrus";
    cropEnumToString[(int)Crop.Cotton] = "Cotton";
    cropEnumToString[(int)Crop.FieldBeans] = "Field beans";
    cropEnumToString[(int)Crop.GrassAlfalfa] = "Grass/alfalfa";
    cropEnumToString[(int)Crop.Hops] = "Hops";
    cropEnumToString[(int)Crop.Legumes] = "Legumes";
    cropEnumToString[(int)Crop.Maize] = "Maize";
    cropEnumToString[(int)Crop.OilSeedRapeSpring] = "Oil seed rape, spring";
    cropEnumToString[(int)Crop.OilSeedRapeWinter] = "Oil seed rape, winter";
    cropEnumToString[(int)Crop.Olives] = "Olives";
    cropEnumToString[(int)Crop.PomeStoneFruitEarlyApplns] = "Pome/stone fruit, early applns";
    cropEnumToString[(int)Crop.PomeStoneFruitLateApplns] = "Pome/stone fruit, late applns";
    cropEnumToString[(int)Crop.Potatoes] = "Potatoes";
    cropEnumToString[(int)Crop.Soybeans] = "Soybeans";
    cropEnumToString[(int)Crop.SugarBeets] = "Sugar beets";
    cropEnumToString[(int)Crop.Sunflowers] = "Sunflowers";
    cropEnumToString[(int)Crop.Tobacco] = "Tobacco";
    cropEnumToString[(int)Crop.VegetablesBulb] = "Vegetables, bulb";
    cropEnumToString[(int)Crop.VegetablesFruiting] = "Vegetables, fruiting";
    cropEnumToString[(int)Crop.VegetablesLeafy] = "Vegetables, leafy";
    cropEnumToString[(int)Crop.VegetablesRoot] = "Vegetables, root";
    cropEnumToString[(int)Crop.VinesEarlyApplns] = "Vines, early applns";
    cropEnumToString[(int)Crop.VinesLateApplns] = "Vines, late applns";

    DefineStringToEnumHashTable(out cropStringToEnum, cropEnumToString);
  }

  /// <summary>
  /// Initializes the scenario mappings.
  /// </summary>
  private static void InitializeScenarioMappings()
  {
    scenarioEnumToString = new string[Enum.GetValues(typeof(Scenario)).Length];
    scenarioEnumToString[(int)Scenario.Undefined] = "Undefined";
    scenarioEnumToString[(int)Scenario.D1] = "D1";
    scenarioEnumToString[(int)Scenario.D2] = "D2";
    scenarioEnumToString[(int)Scenario.D3] = "D3";
    scenarioEnumToString[(int)Scenario.D4] = "D4";
    scenarioEnumToString[(int)Scenario.D5] = "D5";
    scenarioEnumToString[(int)Scenario.D6] = "D6";
    scenarioEnumToString[(int)Scenario.R1] = "R1";
    scenarioEnumToString[(int)Scenario.R2] = "R2";
    scenarioEnumToString[(int)Scenario.R3] = "R3";
    scenarioEnumToString[(int)Scenario.R4] = "R4";

    DefineStringToEnumHashTable(out scenarioStringToEnum, scenarioEnumToString);
  }

  /// <summary>
  /// Initializes the water body mappings.
  /// </summary>
  private static void InitializeWaterBodyMappings()
  {
    waterBodyEnumToString = new string[Enum.GetValues(typeof(WaterBody)).Length];
    waterBodyEnumToString[(int)WaterBody.Undefined] = "Undefined";
    // Assigned out of enum order deliberately by name; the index comes from the enum value, so the
    // order of these lines does not matter.
    waterBodyEnumToString[(int)WaterBody.Pond] = "focus_pond";
    waterBodyEnumToString[(int)WaterBody.Ditch] = "focus_ditch";
    waterBodyEnumToString[(int)WaterBody.Stream] = "focus_stream";

    DefineStringToEnumHashTable(out waterBodyStringToEnum, waterBodyEnumToString);

    waterBodyEnumToStringUserPresentable = new string[Enum.GetValues(typeof(WaterBody)).Length];
    waterBodyEnumToStringUserPresentable[(int)WaterBody.Undefined] = "Undefined";
    waterBodyEnumToStringUserPresentable[(int)WaterBody.Pond] = "Pond";
    waterBodyEnumToStringUserPresentable[(int)WaterBody.Ditch] = "Ditch";
    waterBodyEnumToStringUserPresentable[(int)WaterBody.Stream] = "Stream";

    DefineStringToEnumHashTable(out waterBodyStringUserPresentableToEnum, waterBodyEnumToStringUserPresentable);
  }

  /// <summary>
  /// Defines the string to enum hash table.
  /// </summary>
  /// <param name="stringToEnum">The string to enum.</param>
  /// <param name="enumToString">The enum to string.</param>
  private static void DefineStringToEnumHashTable(out Hashtable stringToEnum, string[] enumToString)
  {
    stringToEnum = new Hashtable();
    for (int cnt = 0; cnt < enumToString.Length; cnt++)
    {
      // Add throws on a duplicate key, so every name in a table must be distinct when lowercased.
      stringToEnum.Add(enumToString[cnt].ToLower(), cnt);
    }
  }
  #endregion
}
