/*
 * Names the segment kinds a sequence definition can hold, numbered from zero in declaration order,
 * so inserting or reordering members shifts every later value.
 */
namespace DorriVia.Data
{
	/// <summary>
	/// The structure that defines a Job Cost Phase code.
	/// </summary>
	internal enum SequenceDefinition
	{
		/// <summary>
		/// As value 0, Null is the default for unassigned fields.
		/// </summary>
		Null,
		MaterialClass,
		ItemDescription,
		GroupPhase,
		PhaseItem,
		Item,
		JobCostPhase,
		Location,
		Alternate,
		Model,
		BomPosition,
		Phase,
		Subcontractor,
		Takeoff,
		PriceCode,
		ModelSequence,
		Assembly,
		Ordinality,
		CombinedAssembly,
		/// <summary>
		/// Wbs01 through Wbs40 hold values 19 to 58.
		/// </summary>
		Wbs01,
		Wbs02,
		Wbs03,
		Wbs04,
		Wbs05,
		Wbs06,
		Wbs07,
		Wbs08,
		Wbs09,
		Wbs10,
		Wbs11,
		Wbs12,
		Wbs13,
		Wbs14,
		Wbs15,
		Wbs16,
		Wbs17,
		Wbs18,
		Wbs19,
		Wbs20,
		Wbs21,
		Wbs22,
		Wbs23,
		Wbs24,
		Wbs25,
		Wbs26,
		Wbs27,
		Wbs28,
		Wbs29,
		Wbs30,
		Wbs31,
		Wbs32,
		Wbs33,
		Wbs34,
		Wbs35,
		Wbs36,
		Wbs37,
		Wbs38,
		Wbs39,
		Wbs40,
		BogusWbs41,
		AssemblyIdentityOnly,
		Vendor
	}
}
