/*
 * Declares internal reads of subcategories by name, by id, as a collection or as a count, plus a
 * reverse lookup of what references them.
 */
namespace DorriVia.Data
{
	using System;
	using System.Collections.Generic;
	using System.Runtime;
	using DorriVia.Data;
	using DorriVia.Data.SqlClient;
	using System.Security.Cryptography;
	using DorriVia.Data.SqlClient;

#line hidden
	#region Subcategory Services

	internal interface ISubcategoryServiceStrategy : IEntityServiceStrategy
	{
		SubcategoryEntityCollection ReadSubcategories();
		SubcategoryEntity ReadSubcategory(string subcategoryName);
		SubcategoryEntity ReadSubcategoryById(Int32 subcategoryId);
		/// <summary>
		/// Maps each given subcategory to the entities referencing it. Because the values are sets,
		/// an entity appears at most once per subcategory.
		/// </summary>
		IDictionary<SubcategoryEntity, ISet<Entity>> ReadEntitiesReferencingSubcategories(IList<SubcategoryEntity> entities);
		Int32 ReadSubcategoryCount();
	}

	#endregion
#line default
}
