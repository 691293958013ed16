/*
 * Declares internal reads of units by name, by id, as a collection or as a count.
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
	#region Unit Services

	internal interface IUnitServiceStrategy : IEntityServiceStrategy
	{
		UnitEntityCollection ReadUnits();
		UnitEntity ReadUnit(string unitName);
		UnitEntity ReadUnitById(Int32 unitId);
		/// <summary>
		/// Takes a list of units and answers with a set, so a unit listed twice appears once.
		/// </summary>
		ISet<UnitEntity> ReadReferencedUnits(IList<UnitEntity> entities);
		Int32 ReadUnitCount();
	}

	#endregion
#line default
}
