namespace DorriVia.Data
{
	/// <summary>
	/// The sequence number structure on the User Def Seq 1 & 2 screens.
	/// </summary>
	internal enum UserDefinedSequenceNumber
	{
		/// <summary>
		/// Numbering starts at 0, so Sequence1 is the default and Sequence4 is 3.
		/// </summary>
		Sequence1,
		Sequence2,
		Sequence3,
		Sequence4
	}
}
