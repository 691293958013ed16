/*
 * Declares the internal read contract for assembly entities and their detail rows. It extends both
 * the assembly and the general entity strategy contracts, so a single implementation must satisfy
 * all three.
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
	#region Assembly Services
	internal interface IStandardDBAssemblyServiceStrategy : IAssemblyServiceStrategy, IEntityServiceStrategy
	{
		StandardDBAssemblyEntityCollection ReadAssemblies();
		StandardDBAssemblyEntityCollection ReadAssembliesInGroup(string groupAssemblyName);
		StandardDBAssemblyEntityCollection ReadGroupAssemblies();
		StandardDBAssemblyEntity ReadAssembly(string assemblyName);
		/// <summary>
		/// Batch lookup that takes any sequence of names and returns one collection instead of one
		/// entity per call.
		/// </summary>
		StandardDBAssemblyEntityCollection ReadAssembliesByName(IEnumerable<string> assemblyNames);
		StandardDBAssemblyEntity ReadGroupAssembly(string assemblyName);
		StandardDBAssemblyEntity ReadAssemblyById(Int32 assemblyId);
		/// <summary>
		/// Details are requested only by numeric assembly id; no name-based overload is declared.
		/// </summary>
		AssemblyDetailEntityCollection ReadAssemblyDetails(Int32 assemblyId);
	}

	#endregion
#line default
}
