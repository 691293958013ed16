/*
 * Declares internal reads of WBS definitions and their values, plus a step that adds values found
 * on items.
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
	#region WBS Services
	internal interface IWbsServiceStrategy : IEntityServiceStrategy
	{
		WbsDefinitionEntityCollection ReadWbsDefinitions();
		WbsDefinitionEntity ReadWbsDefinition(Int32 wbsIndex);
		WbsValueEntityCollection ReadWbsValues(Int32 wbsIndex);
		WbsValueEntityCollection ReadWbsValues(IList<String> values);
		/// <summary>
		/// The parameterless overload returns all values grouped under an integer key, the same
		/// type the single-index overload takes.
		/// </summary>
		IDictionary<Int32, WbsValueEntityCollection> ReadWbsValues();
		/// <summary>
		/// Maps each given WBS value to the set of items referencing it.
		/// </summary>
		IDictionary<WbsValueEntity, ISet<ItemEntity>> ReadEntitiesReferencingWbsValues(IList<WbsValueEntity> entities);
		void InsertMissingWbsValuesFromItems();
	}
	#endregion
#line default
}
