using System;

namespace DorriVia.Data
{
	/// <summary>
	/// Entity collection for SecurityRoleFeatureRelationEntity
	/// </summary>
	[EntityCollectionType(typeof(SecurityRoleFeatureRelationEntity))]
	public sealed class SecurityRoleFeatureRelationEntityCollection : EntityCollection<SecurityRoleFeatureRelationEntity>
	{
		/// <summary>
		/// Deleting all entities is not supported for this collection.
		/// </summary>
		public override void DeleteAll()
		{
			// Role-feature relations are not deleted through this collection, and any bulk delete
			// throws.
			throw new NotSupportedException();
		}		
	}
}
