using System;

namespace DorriVia.Data
{
	/// <summary>
	/// Entity collection for SecurityRoleEntity
	/// </summary>
	[EntityCollectionType(typeof(SecurityRoleEntity))]
	public sealed class SecurityRoleEntityCollection : EntityCollection<SecurityRoleEntity>
	{
		/// <summary>
		/// Deleting all entities is not supported for this collection.
		/// </summary>
		public override void DeleteAll()
		{
			// Roles cannot be deleted one at a time, so bulk deletion is refused as well.
			throw new NotSupportedException();
		}		
	}
}
