/*
 * Declares internal reads of subcontractors: all of them, one looked up by company Guid, or only
 * their count.
 */
namespace DorriVia.Data
{
	using System;
	using System.Runtime;
	using DorriVia.Data;
	using DorriVia.Data.SqlClient;
	using System.Security.Cryptography;
	using DorriVia.Data.SqlClient;

#line hidden
	#region Subcontractor Services

	internal interface ISubcontractorServiceStrategy : IEntityServiceStrategy
	{
		SubcontractorEntityCollection ReadSubcontractors();
		SubcontractorEntity ReadSubcontractor(Guid companyId);
		Int32 ReadSubcontractorCount();
	}

	#endregion
#line default
}
