namespace DorriVia.Data
{
	/// <summary>
	/// Represents a collection of branches.
	/// </summary>
	/// <seealso cref="DorriVia.Data.EntityCollection{DorriVia.Data.BranchEntity}" />
	/// <seealso cref="DorriVia.Data.BranchEntity"/>
    [EntityCollectionType(typeof(BranchEntity))]
	public sealed class BranchEntityCollection : EntityCollection<BranchEntity>
	{
		/// <summary>
		/// Constructs an empty branch collection. Branch collections returned from a <see cref="BranchService"/> are always read-only.
		/// </summary>
		/// <seealso cref="System.Collections.Generic.Dictionary{TKey,TValue}" />
		/// <seealso cref="DorriVia.Data.BranchEntity" />
		/// <seealso cref="DorriVia.Data.EntityCollection" />
		/// <seealso cref="DorriVia.Data.BranchService.ReadBranches" />
		/// <seealso cref="DorriVia.Data.BranchService.WriteOrReadBranches" />
		/// <seealso cref="DorriVia.Data.BranchService.ReadBranch" />
		public BranchEntityCollection() : base()
		{
			// New collections start read-only, so callers cannot add to them; the service fills
			// them through AddRangeIgnoreReadOnly.
			IsReadOnlyInternal = true;
		}
	}
}
