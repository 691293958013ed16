using System;

namespace DorriVia.Data
{
	/// <summary>
	/// Entity collection for SecurityFeatureEntity
	/// </summary>
	[EntityCollectionType(typeof(SecurityFeatureEntity))]
	public sealed class SecurityFeatureEntityCollection : EntityCollection<SecurityFeatureEntity>
	{
		/// <summary>
		/// Deleting all entities is not supported for this collection.
		/// </summary>
		public override void DeleteAll()
		{
			// Features are fixed rows, so bulk deletion is refused like deletion of a single
			// entity.
			throw new NotSupportedException();
		}		
	}
}
