/*
 * Declares reads and writes of security settings, roles, features, users and per-estimate
 * permissions. Every bool Read option except ReadIsSecurityInstalled has a matching Write method
 * that takes the new value, and ReadAutoDeskUrl pairs with a string writer.
 */
using System.Collections.Generic;

namespace DorriVia.Data;

internal interface ISecurityServiceStrategy : IEntityServiceStrategy {
	bool ReadIsSecurityInstalled();
	bool ReadAllowViewAllEstimates();
	bool ReadAllowEditAllEstimates();
	bool ReadDefaultAllowViewNewEstimates();
	bool ReadDefaultAllowEditNewEstimates();
	bool ReadEosEstimateOverride();
	bool ReadEosHideEstimateMru();
	void WriteEosEstimateOverride(bool value);
	void WriteEosHideEstimateMru(bool value);
	bool ReadAutoDeskIntegration();
	void WriteAutoDeskIntegration(bool value);
	string ReadAutoDeskUrl();
	void WriteAutoDeskUrl(string value);
	/// <summary>
	/// The includeHidden flag recurs on the role and relation reads, and only the feature read adds
	/// includeOrganizing.
	/// </summary>
	SecurityFeatureEntityCollection ReadFeatures(bool includeHidden, bool includeOrganizing);
	SecurityRoleEntityCollection ReadRoles(bool includeHidden);
	SecurityRoleFeatureRelationEntityCollection ReadRoleFeatureRelations(bool includeHidden);
	SecurityRoleUserRelationEntityCollection ReadRoleUserRelations(bool includeHidden);
	/// <summary>
	/// The ReadEstimateUserPermissions overloads narrow the result by one or many estimates,
	/// optionally by users given as strings, by one user, or not at all. Only the form taking both
	/// a connection and a user returns a single entity rather than a collection.
	/// </summary>
	SecurityEstimateUserPermissionsEntityCollection ReadEstimateUserPermissions(EstimateConnectionInfo connectionInfo);
	SecurityEstimateUserPermissionsEntityCollection ReadEstimateUserPermissions(IEnumerable<EstimateConnectionInfo> connectionInfo);
	SecurityEstimateUserPermissionsEntityCollection ReadEstimateUserPermissions(IEnumerable<EstimateConnectionInfo> connectionInfo, IEnumerable<string> users);
	SecurityEstimateUserPermissionsEntityCollection ReadEstimateUserPermissions(SecurityUserEntity user);
	SecurityEstimateUserPermissionsEntity ReadEstimateUserPermissions(EstimateConnectionInfo connectionInfo, SecurityUserEntity user);
	SecurityEstimateUserPermissionsEntityCollection ReadEstimateUserPermissions();
	SecurityUserEntityCollection ReadUsers();
	SecurityUserEntity ReadCurrentUser();
	void WriteAllowViewAllEstimates(bool value);
	void WriteAllowEditAllEstimates(bool value);
	void WriteDefaultAllowViewNewEstimates(bool value);
	void WriteDefaultAllowEditNewEstimates(bool value);
}
