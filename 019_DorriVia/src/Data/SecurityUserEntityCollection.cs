#region Imports

using System;

#endregion

namespace DorriVia.Data
{
	/// <summary>
	/// Represents a collection of security user entities. This class cannot be inherited.
	/// </summary>
	[EntityCollectionType(typeof(SecurityUserEntity))]
	public sealed class SecurityUserEntityCollection : EntityCollection<SecurityUserEntity>
	{
		/// <summary>
		/// This method is not supported.
		/// </summary>
		public override void DeleteAll() => throw new NotSupportedException();
	}
}
