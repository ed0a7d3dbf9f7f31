namespace Swan.ProcessingEngine.RunOffModification
{
	/// <summary>
	/// Fractional reduction correction values for the <see cref="ROProcessor"/> to apply to support data rows.
	/// </summary>
	public struct ROReductionValues
	{
		/// <summary>
		/// Gets or sets the reduction value for the erosion flux.
		/// </summary>
		public float? CorrectionToErosionFlux { get; set; }

		/// <summary>
		/// Gets or sets the reduction value for the erosion mass.
		/// </summary>
		public float? CorrectionToErosionMass { get; set; }

		/// <summary>
		/// Gets or sets the reduction value for the runoff flux.
		/// </summary>
		public float? CorrectionToRunOffFlux { get; set; }

		/// <summary>
		/// Gets or sets the reduction value for the runoff volume.
		/// </summary>
		public float? CorrectionToRunOffVolume { get; set; }
	}
}
