/*
 * Declares internal reads of standard database links by Guid, by numeric id, as a full collection
 * or as a count. It also writes and reads back the single link marked active.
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
	#region Standard DB Link Services

	internal interface IStandardDBLinkServiceStrategy : IEntityServiceStrategy
	{
		StandardDBLinkEntityCollection ReadStandardDBLinks();
		StandardDBLinkEntity ReadStandardDBLink(Guid standardDBId);
		StandardDBLinkEntity ReadStandardDBLinkById(Int32 standardDBLinkId);
		Int32 ReadStandardDBLinkCount();
		/// <summary>
		/// The link written here is the one ReadActivateStandardDBLink is paired with.
		/// </summary>
		void WriteActiveStandardDBLink(StandardDBLinkEntity entity);
		StandardDBLinkEntity ReadActivateStandardDBLink();
	}

	#endregion
#line default
}
