namespace Swan.ProcessingEngine.SprayDriftModification;

/// <summary>
/// Definition of modes that the spray drift mitigation screen can operate in.
/// An instance is always in one of these modes and operations beahve differently
/// depending on the mode.
/// </summary>
public enum SprayDriftModes
{
    /// <summary>
    /// Mode not defined yet.
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// Use standard FOCUS values.
    /// </summary>
    UseFOCUSValues = 1,

    /// <summary>
    /// Input value of average buffer width.
    /// </summary>
    EnterBufferWidth = 2,

    /// <summary>
    /// Input values of percentage drift.
    /// </summary>
    EnterDriftValues = 3,
}

/// <summary>
/// Definition of the crop groupings described in the Ganzelmeier standard.
/// </summary>
public enum GanzelmeierCropGrouping
{
    /// <summary>
    /// Arable crops.
    /// </summary>
    ArableCrops = 1,

    /// <summary>
    /// Fruit crops (early).
    /// </summary>
    FruitCropsEarly = 2,

    /// <summary>
    /// Fruit crops (late) including orchard and hops growing (vinter).
    /// </summary>
    FruitCropsLate = 3,

    /// <summary>
    /// Hops growing.
    /// </summary>
    Hops = 4,

    /// <summary>
    /// Vines early.
    /// </summary>
    VinesEarly = 5,

    /// <summary>
    /// Vines late.
    /// </summary>
    VinesLate = 6,

    /// <summary>
    /// Aerial applications.
    /// </summary>
    AerialApplication = 7,

    /// <summary>
    /// Grass and Alfalfa.
    /// </summary>
    GrasAlfalfa = 11,
}
