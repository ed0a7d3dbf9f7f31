namespace SWAN.FOCUSData.Data;

/// <summary>
/// Stores information about what modifications have been applied.
/// </summary>
/// <seealso cref="System.IComparable" />
public class AppliedModifications : IComparable
{
  /// <summary>
  /// Initializes a new instance of the <see cref="AppliedModifications"/> class from the specified <see cref="TOXSWAData"/>.
  /// </summary>
  /// <param name="toxswaData">The <see cref="TOXSWAData"/>.</param>
  public AppliedModifications(TOXSWAData toxswaData)
  {
    // Name strings come straight from the data, while the enum values are parsed from them, so an
    // unknown scenario or water body name throws a FOCUSException here.
    ScenarioName = toxswaData.Scenario;
    WaterbodyName = toxswaData.WaterBodyUserPresentable;
    Scenario = DataLookUp.GetScenario(toxswaData.Scenario);
    // Parsed from the internal water body name, whereas WaterbodyName holds the user presentable
    // form.
    Waterbody = DataLookUp.GetWaterBody(toxswaData.WaterBody);

    // Each flag is a snapshot taken now; later changes to the data's mitigations are not
    // reflected.
    SprayDriftMitigationApplied = toxswaData.HasMitigationBeenApplied(Mitigation.SprayDrift);
    RunOffMitigationApplied = toxswaData.HasMitigationBeenApplied(Mitigation.RunOff);
    DepositionAfterVolatisationApplied = toxswaData.HasMitigationBeenApplied(
      Mitigation.DepositionAfterVolatisation
    );
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="AppliedModifications"/> class with specified mitigation information.
  /// </summary>
  /// <param name="scenario">The current scenario <see cref="DataLookUp.Scenario"/>.</param>
  /// <param name="waterbody">The current waterbody <see cref="DataLookUp.WaterBody"/>.</param>
  /// <param name="sprayDriftMitigationApplied">if set to <c>true</c> spray drift mitigation has been applied.</param>
  /// <param name="runOffMitigationApplied">if set to <c>true</c> [run off mitigation applied].</param>
  /// <param name="depositionAfterVolatisationApplied">if set to <c>true</c> [deposition after volatisation applied].</param>
  public AppliedModifications(
    DataLookUp.Scenario scenario,
    DataLookUp.WaterBody waterbody,
    bool sprayDriftMitigationApplied,
    bool runOffMitigationApplied,
    bool depositionAfterVolatisationApplied
  )
  {
    Scenario = scenario;
    Waterbody = waterbody;
    // Names are derived from the enums so both forms stay consistent; an enum outside the lookup
    // tables throws a FOCUSException.
    ScenarioName = DataLookUp.GetScenarioName(scenario);
    WaterbodyName = DataLookUp.GetWaterBodyUserPresentable(waterbody);
    SprayDriftMitigationApplied = sprayDriftMitigationApplied;
    RunOffMitigationApplied = runOffMitigationApplied;
    DepositionAfterVolatisationApplied = depositionAfterVolatisationApplied;
  }

  /// <summary>
  ///   Initializes a new instance of the <see cref="AppliedModifications" /> class and copies existing <see cref="AppliedModifications" />.
  /// </summary>
  /// <param name="appliedModifications">
  ///   The existing <see cref="AppliedModifications" />.
  /// </param>
  public AppliedModifications(AppliedModifications appliedModifications)
  {
    Scenario = appliedModifications.Scenario;
    Waterbody = appliedModifications.Waterbody;
    ScenarioName = appliedModifications.ScenarioName;
    WaterbodyName = appliedModifications.WaterbodyName;
    SprayDriftMitigationApplied = appliedModifications.SprayDriftMitigationApplied;
    RunOffMitigationApplied = appliedModifications.RunOffMitigationApplied;
    DepositionAfterVolatisationApplied = appliedModifications.DepositionAfterVolatisationApplied;
  }

  /// <summary>
  /// Gets the name of the scenario.
  /// </summary>
  /// <value>
  /// The name of the scenario.
  /// </value>
  public string ScenarioName { get; init; }

  /// <summary>
  /// Gets the name of the water body.
  /// </summary>
  /// <value>
  /// The name of the water body.
  /// </value>
  public string WaterbodyName { get; init; }

	/// <summary>
	/// Gets a value indicating whether [run off mitigation applied].
	/// </summary>
	/// <value>
	/// <c>true</c> if [run off mitigation applied]; otherwise, <c>false</c>.
	/// </value>
	public bool RunOffMitigationApplied { get; init; }

  /// <summary>
  /// Gets a value indicating whether [spray drift mitigation applied].
  /// </summary>
  /// <value>
  /// <c>true</c> if [spray drift mitigation applied]; otherwise, <c>false</c>.
  /// </value>
  public bool SprayDriftMitigationApplied { get; init; }

  /// <summary>
  /// Gets a value indicating whether [deposition after volatisation applied].
  /// </summary>
  /// <value>
  ///   <c>true</c> if [deposition after volatisation applied]; otherwise, <c>false</c>.
  /// </value>
  public bool DepositionAfterVolatisationApplied { get; init; }

  /// <summary>
  /// Gets the scenario <see cref="DataLookUp.Scenario"/>.
  /// </summary>
  /// <value>
  /// The scenario <see cref="DataLookUp.Scenario"/>.
  /// </value>
  protected DataLookUp.Scenario Scenario { get; init; }

  /// <summary>
  /// Gets the waterbody <see cref="DataLookUp.WaterBody"/>.
  /// </summary>
  /// <value>
  /// The waterbody <see cref="DataLookUp.WaterBody"/>.
  /// </value>
  protected DataLookUp.WaterBody Waterbody { get; init; }

  #region IComparable Members
  /// <summary>
  /// Determines whether this instance comes before, after or is in the same sort order as the specified object.
  /// </summary>
  /// <param name="obj">The obj.</param>
  /// <returns>A negative value, zero or a positive value depending on the sort order.</returns>
  public int CompareTo(object? obj)
  {
		// Assumes obj is a non-null AppliedModifications; null or another type throws rather than
		// sorting.
		var am = (AppliedModifications)obj!;
		// The other side is re-parsed from its names rather than read from its protected enums, so
		// it needs names that DataLookUp still recognises.
		DataLookUp.Scenario objectScenario = DataLookUp.GetScenario(am.ScenarioName);

    // Sorts by scenario in enum order (D1 to D6, then R1 to R4), then by water body (Ditch, Pond,
    // Stream); mitigation flags never affect the order.
    if (Scenario < objectScenario)
    {
      return -1;
    }
    else if (Scenario == objectScenario)
    {
			// GetWaterBody accepts both the internal and the user presentable name, so
			// WaterbodyName from either constructor resolves.
			DataLookUp.WaterBody objectWaterbody = DataLookUp.GetWaterBody(am.WaterbodyName);

			if (Waterbody < objectWaterbody)
      {
        return -1;
      }
      else if (Waterbody == objectWaterbody)
      {
        return 0;
      }
      else
      {
        return 1;
      }
    }
    else
    {
      return 1;
    }
  }
  #endregion
}
