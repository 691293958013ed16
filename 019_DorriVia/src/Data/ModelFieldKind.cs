/*
 * Names model fields: four fixed fields (values 0 to 3), followed by forty WBS fields Wbs01 to
 * Wbs40.
 */
namespace DorriVia.Data
{
	public enum ModelFieldKind
	{
		AdjustProductivity = 0,
		Location = 1,
		RateTableEquipment = 2,
		RateTableLabor = 3,
		/// <summary>
		/// WBS members run contiguously, so WbsNN equals 3 plus NN. For example, Wbs10 is 13 and
		/// Wbs40 is 43.
		/// </summary>
		Wbs01 = 4,
		Wbs02 = 5,
		Wbs03 = 6,
		Wbs04 = 7,
		Wbs05 = 8,
		Wbs06 = 9,
		Wbs07 = 10,
		Wbs08 = 11,
		Wbs09 = 12,
		Wbs10 = 13,
		Wbs11 = 14,
		Wbs12 = 15,
		Wbs13 = 16,
		Wbs14 = 17,
		Wbs15 = 18,
		Wbs16 = 19,
		Wbs17 = 20,
		Wbs18 = 21,
		Wbs19 = 22,
		Wbs20 = 23,
		Wbs21 = 24,
		Wbs22 = 25,
		Wbs23 = 26,
		Wbs24 = 27,
		Wbs25 = 28,
		Wbs26 = 29,
		Wbs27 = 30,
		Wbs28 = 31,
		Wbs29 = 32,
		Wbs30 = 33,
		Wbs31 = 34,
		Wbs32 = 35,
		Wbs33 = 36,
		Wbs34 = 37,
		Wbs35 = 38,
		Wbs36 = 39,
		Wbs37 = 40,
		Wbs38 = 41,
		Wbs39 = 42,
		Wbs40 = 43
	}
}
