/*
 * Collects the bracketed names of stored procedures and functions shared across the address book,
 * standard and estimate databases, mostly in the Security schema. Reads and writes of database
 * settings come in pairs: a Security function gets each of GUID, active flag, default flag, owner,
 * property, version and public property, and a Security stored procedure of matching name sets it.
 * Readers therefore call functions inside queries, and writers execute procedures.
 */
namespace DorriVia.Data.SqlClient
{
#line hidden
	/// <summary>
	/// Static class in Esa project containing string constants for tables and columns as well as stored procedure and function names.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
	static class AddressBookDBStandardDBEstimateDBNames
	{
		/// <summary>
		/// Build info has both an insert and a select procedure, and both sit in dbo.
		/// </summary>
		internal const string BuildInfoInsertStoredProcName = "[dbo].[est__BuildInfo_Insert]";
		internal const string BuildInfoSelectStoredProcName = "[dbo].[est__BuildInfo_Select]";
		internal const string dbaindexDefragspStoredProcName = "[dbo].[dba_indexDefrag_sp]";
		internal const string GetDatabaseGuidFunctionName = "[Security].[GetDatabaseGUID]";
		internal const string GetDatabaseIsActiveFunctionName = "[Security].[GetDatabaseIsActive]";
		internal const string GetDatabaseIsDefaultFunctionName = "[Security].[GetDatabaseIsDefault]";
		internal const string GetDatabaseOwnerFunctionName = "[Security].[GetDatabaseOwner]";
		internal const string GetDatabasePropertyFunctionName = "[Security].[GetDatabaseProperty]";
		/// <summary>
		/// The one getter here that is a dbo stored procedure rather than a Security function,
		/// although its setter, SetDatabaseTypeStoredProcName, is in Security.
		/// </summary>
		internal const string GetDatabaseTypeStoredProcName = "[dbo].[est_GetDatabaseType]";
		internal const string GetDatabaseVersionFunctionName = "[Security].[GetDatabaseVersion]";
		/// <summary>
		/// Has no matching setter among these constants.
		/// </summary>
		internal const string GetDefaultNameFunctionName = "[Security].[GetDefaultName]";
		internal const string GetErrorInfoStoredProcName = "[dbo].[est_GetErrorInfo]";
		internal const string GetPublicPropertyFunctionName = "[Security].[GetPublicProperty]";
		internal const string GrantExecuteOnPublicObjectsStoredProcName = "[Security].[GrantExecuteOnPublicObjects]";
		internal const string InsertAncillaryExceptionStoredProcName = "[Security].[InsertAncillaryException]";
		internal const string MarkSchemaAsSecurableStoredProcName = "[Security].[MarkSchemaAsSecurable]";
		internal const string RenameDefaultConstraintStoredProcName = "[Security].[RenameDefaultConstraint]";
		internal const string ResolveLoginFunctionName = "[Security].[ResolveLogin]";
		/// <summary>
		/// Writes the value GetDatabaseGuidFunctionName reads.
		/// </summary>
		internal const string SetDatabaseGuidStoredProcName = "[Security].[SetDatabaseGUID]";
		internal const string SetDatabaseIsActiveStoredProcName = "[Security].[SetDatabaseIsActive]";
		internal const string SetDatabaseIsDefaultStoredProcName = "[Security].[SetDatabaseIsDefault]";
		internal const string SetDatabaseOwnerStoredProcName = "[Security].[SetDatabaseOwner]";
		internal const string SetDatabasePropertyStoredProcName = "[Security].[SetDatabaseProperty]";
		internal const string SetDatabaseTypeStoredProcName = "[Security].[SetDatabaseType]";
		internal const string SetDatabaseVersionStoredProcName = "[Security].[SetDatabaseVersion]";
		internal const string SetPublicPropertyStoredProcName = "[Security].[SetPublicProperty]";
	}
#line default
}
