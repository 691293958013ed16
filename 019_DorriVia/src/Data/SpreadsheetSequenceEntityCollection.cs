namespace DorriVia.Data
{
	/// <summary>
	/// Represents a collection of <see cref="SpreadsheetSequenceEntity"/> objects.
	/// </summary>
	[EntityCollectionType(typeof(SpreadsheetSequenceEntity))]
	public sealed class SpreadsheetSequenceEntityCollection : EntityCollection<SpreadsheetSequenceEntity>
	{
		#region Constructors

		/// <summary>
		/// Creates a new <see cref="SpreadsheetSequenceEntityCollection"/>.
		/// </summary>
		public SpreadsheetSequenceEntityCollection()
		{
		}

		#endregion
	}
}
