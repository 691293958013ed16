/*
 * Holds the bracketed, schema-qualified names of address book stored procedures and one function
 * as internal constants. Commands can therefore reference them without repeating literal SQL
 * names.
 */
namespace DorriVia.Data.SqlClient
{
#line hidden
	/// <summary>
	/// Static class in Esa project containing string constants for tables and columns as well as stored procedure and function names.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
	static class AddressBookDBNames
	{
		/// <summary>
		/// Procedures in the Security schema are kept apart from the dbo estimating procedures. The
		/// brackets let each string drop straight into SQL text.
		/// </summary>
		internal const string ApplyPermissionsStoredProcName = "[Security].[ApplyPermissions]";
		internal const string CompanyBulkMergeStoredProcName = "[dbo].[est_Company_BulkMerge]";
		internal const string CompanySelectCountStoredProcName = "[dbo].[est_Company_SelectCount]";
		internal const string DeleteDuplicateCompaniesAndPersonsStoredProcName = "[dbo].[est_DeleteDuplicateCompaniesAndPersons]";
		/// <summary>
		/// The only name here declared as a function rather than a stored procedure, so it is used
		/// inside a query instead of being executed as a command.
		/// </summary>
		internal const string IsPrimaryEstimatingContactFunctionName = "[dbo].[est_IsPrimaryEstimatingContact]";
		internal const string PersonBulkMergeStoredProcName = "[dbo].[est_Person_BulkMerge]";
		internal const string PersonSelectCountStoredProcName = "[dbo].[est_Person_SelectCount]";
		internal const string RegionSelectCountStoredProcName = "[dbo].[est_Region_SelectCount]";
		internal const string RemoveAllSageRoleMembersStoredProcName = "[Security].[RemoveAllSageRoleMembers]";
		internal const string RemoveSageRoleMembershipStoredProcName = "[Security].[RemoveSageRoleMembership]";
		internal const string RemoveUsersWithoutRolesStoredProcName = "[Security].[RemoveUsersWithoutRoles]";
		internal const string TradeSelectCountStoredProcName = "[dbo].[est_Trade_SelectCount]";
	}
#line default
}
