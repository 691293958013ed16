namespace DorriVia.Data
{
	/// <summary>
	/// The list of sort sequence options for Stage Estimate Reports.
	/// </summary>
	public enum StageEstimateReportSortSequence
	{
		/// <summary>
		/// The default phase and item order.
		/// </summary>
		PhaseItem,

		/// <summary>
		/// Order that takeoffs were added to the column.
		/// </summary>
		TakeoffSequence,

		/// <summary>
		/// The assembly sequence.
		/// </summary>
		Assembly,

		/// <summary>
		/// The user-defined sequence 1 order.
		/// </summary>
		UserDefinedSequence1,
		
		/// <summary>
		/// The user-defined sequence 2 order.
		/// </summary>
		UserDefinedSequence2,

		/// <summary>
		/// The user-defined sequence 3 order.
		/// </summary>
		UserDefinedSequence3,

		/// <summary>
		/// The user-defined sequence 4 order.
		/// </summary>
		UserDefinedSequence4
	}
}
