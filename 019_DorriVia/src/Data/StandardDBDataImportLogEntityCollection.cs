using System;

namespace DorriVia.Data
{
	/// <summary>
	/// Represents a collection of <see cref="StandardDBDataImportLogEntity"/> objects.
	/// </summary>
	[EntityCollectionType(typeof(StandardDBDataImportLogEntity))]
	internal class StandardDBDataImportLogEntityCollection : EntityCollection<StandardDBDataImportLogEntity>
	{
		#region Public Methods

		/// <summary>
		/// Deleting is not supported for this derived class.
		/// </summary>
		/// <exception cref="NotSupportedException">Always thrown.</exception>
		public override void DeleteAll()
		{
			// This matches the entity's Delete, which also throws, so log entries cannot be
			// removed in bulk either.
			throw new NotSupportedException();
		}

		#endregion
	}
}
