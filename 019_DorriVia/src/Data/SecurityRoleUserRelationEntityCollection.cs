using System;

namespace DorriVia.Data
{
	/// <summary>
	/// Entity collection for SecurityRoleUserRelationEntity
	/// </summary>
	[EntityCollectionType(typeof(SecurityRoleUserRelationEntity))]
	public sealed class SecurityRoleUserRelationEntityCollection : EntityCollection<SecurityRoleUserRelationEntity>
	{
		/// <summary>
		/// Deleting all entities is not supported for this collection.
		/// </summary>
		public override void DeleteAll()
		{
			// Role-user relations are not deleted through this collection, and any bulk delete
			// throws.
			throw new NotSupportedException();
		}		
	}
}
