#region Imports

using System;
using System.Collections.Generic;
using System.Linq;

#endregion


namespace DorriVia.Data
{
	/// <summary>
	/// Provides read and write services for security. This class cannot be inherited.
	/// </summary>
	public sealed class SecurityService : EntityService
	{
		/// <summary>
		/// The global row identifiers for features used for organizing features.
		/// </summary>
		private static readonly HashSet<Guid> OrganizingFeatureGris = new Guid[]
			{
				new Guid("00907168-C76D-4FC7-8390-4985010215DF"),  // maintain categories
				new Guid("B4B6A1F2-9017-4532-B0E8-5CCCCB770BD0"),  // maintain confidence levels
				new Guid("86974F60-24E3-4AD5-BEA5-82A5FB6624AD"),  // maintain conversion types
				new Guid("EBC1385A-EBA3-4513-9C30-AE6631FC5F5A"),  // maintain costing methods
				new Guid("65637EB1-72C7-409C-8C3F-2A41609EBA58"),  // maintain currency conversions
				new Guid("831B217F-3D39-454E-B339-FD0F79E51D05"),  // maintain inclusions
				new Guid("A8D54032-DD9C-415E-9F06-D648FA408E19"),  // maintain tags
				new Guid("B718F8A0-7E50-44D2-B4F8-CE54485E8F56"),  // maintain project types
				new Guid("444CAC5E-EB6E-48DF-A564-DC6629D7A7BE"),  // maintain take off trades
				new Guid("6994FCB9-A09C-41C1-B98A-F79454AD16E7"),  // maintain units
				new Guid("86331A11-E446-47F5-AF99-F63E2CBE438C"),  // maintain vendor types
				new Guid("81E65DAF-FFA6-493D-9A2B-A5A13569B789"),  // maintain vendors
				new Guid("55DF1DA8-E16A-4F2D-9286-5F9D7D7980F6"),  // maintain contract types
			}.ToHashSet();

		/// <summary>
		/// Construct a new instance.
		/// </summary>
		/// <param name="connectionInfo"></param>
		public SecurityService(EstimateDBConnectionInfo connectionInfo) : base(connectionInfo) {
		}

		/// <summary>
		/// Hides the base property with the narrower type. The cast holds because the only
		/// constructor hands an EstimateDBConnectionInfo to the base class.
		/// </summary>
		internal new EstimateDBConnectionInfo ConnectionInfo { get { return (EstimateDBConnectionInfo)base.ConnectionInfo; } }

		#region Preferences

		/// <summary>
		/// Reads a value from the database indicating if security features are active.
		/// </summary>
		/// <returns>True if security is enabled, false otherwise.</returns>
		public bool ReadIsSecurityInstalled()
		{
			// Each preference read or write goes through UseStrategy and so creates and disposes
			// its own factory. Consecutive calls share no strategy instance.
			return UseStrategy(strategy => strategy.ReadIsSecurityInstalled());
		}

		/// <summary>
		/// Reads a value from the database indicating if administrators may access any estimate, via EOS.
		/// </summary>
		/// <returns>True if administrators may access any estimate, via EOS, false otherwise.</returns>
		public bool ReadAllowViewAllEstimates()
		{
			return UseStrategy(strategy => strategy.ReadAllowViewAllEstimates());
		}

		/// <summary>
		/// Reads a value from the database indicating if administrators may edit any estimate, via EOS.
		/// </summary>
		/// <returns>True if administrators may edit any estimate, via EOS, false otherwise.</returns>
		public bool ReadAllowEditAllEstimates()
		{
			return UseStrategy(strategy => strategy.ReadAllowEditAllEstimates());
		}

		/// <summary>
		/// Reads a value from the database indicating the default allow view for new estimates created in EOS.
		/// </summary>
		/// <returns>True if new estimates are allowed to be viewed, false otherwise.</returns>
		public bool ReadDefaultAllowViewNewEstimates()
		{
			return UseStrategy(strategy => strategy.ReadDefaultAllowViewNewEstimates());
		}

		/// <summary>
		/// Reads a value from the database indicating the default allow edit for new estimates created in EOS.
		/// </summary>
		/// <returns>True if new estimates are allowed to be edited, false otherwise.</returns>
		public bool ReadDefaultAllowEditNewEstimates()
		{
			return UseStrategy(strategy => strategy.ReadDefaultAllowEditNewEstimates());
		}

		/// <summary>
		/// Reads a value from the database indicating if administrators are allowed to open an locked estimate.
		/// </summary>
		/// <returns>True if administrators are allowed to open an estimate locked by another user, false otherwise.</returns>
		public bool ReadEosEstimateOverride()
		{
			return UseStrategy(strategy => strategy.ReadEosEstimateOverride());
		}

		/// <summary>
		/// Reads a value from the database indicating if the MRU on the EOS landing page should be hidden.
		/// </summary>
		/// <returns>True if the MRU should be hidden, false otherwise.</returns>
		public bool ReadEosHideEstimateMru()
		{
			return UseStrategy(strategy => strategy.ReadEosHideEstimateMru());
		}

		/// <summary>
		/// Writes a value to the database indicating if administrators are allowed to open an locked estimate.
		/// </summary>
		/// <param name="value">True if administrators are allowed to open an estimate locked by another user, false otherwise.</param>
		public void WriteEosEstimateOverride(bool value)
		{
			UseStrategy(strategy => strategy.WriteEosEstimateOverride(value));
		}

		/// <summary>
		/// Writes a value to the database indicating if the MRU on the EOS landing page should be hidden.
		/// </summary>
		/// <param name="value">True if the MRU should be hidden, false otherwise.</param>
		public void WriteEosHideEstimateMru(bool value)
		{
			UseStrategy(strategy => strategy.WriteEosHideEstimateMru(value));
		}

		/// <summary>
		/// Reads a value from the database indicating if integration with Autodesk is enabled.
		/// </summary>
		/// <returns>True if integration with Autodesk is enabled, false otherwise.</returns>
		public bool ReadAutoDeskIntegration()
		{
			return UseStrategy(strategy => strategy.ReadAutoDeskIntegration());
		}

		/// <summary>
		/// Writes a value to the database indicating if integration with Autodesk available.
		/// </summary>
		/// <param name="value">True if integration with Autodesk is available, false otherwise.</param>
		public void WriteAutoDeskIntegration(bool value)
		{
			UseStrategy(strategy => strategy.WriteAutoDeskIntegration(value));
		}

		/// <summary>
		/// Reads a value from the database indicating the Autodesk process URL value.
		/// </summary>
		/// <returns>Returns the Autodesk process URL value.</returns>
		public string ReadAutoDeskUrl()
		{
			return UseStrategy(strategy => strategy.ReadAutoDeskUrl());
		}

		/// <summary>
		/// Writes a value to the database indicating the Autodesk process URL value.
		/// </summary>
		/// <param name="value">The Autodesk process URL value.</param>
		public void WriteAutoDeskUrl(string value)
		{
			// The value is passed straight through; null is not checked or converted here.
			UseStrategy(strategy => strategy.WriteAutoDeskUrl(value));
		}

		#endregion

		#region Entities

		/// <summary>
		/// Reads all security features from the database.
		/// </summary>
		/// <returns>Returns a collection containing all security features from the database.</returns>
		public SecurityFeatureEntityCollection ReadFeatures() => ReadFeaturesInternal(false, false);

		/// <summary>
		/// Reads all security roles from the database.
		/// </summary>
		/// <returns>Returns a collection containing all security roles from the database.</returns>
		public SecurityRoleEntityCollection ReadRoles() => ReadRolesInternal(false);

		/// <summary>
		/// Reads all security role feature relations from the database.
		/// </summary>
		/// <returns>Returns a collection containing all security role feature relations from the database.</returns>
		public SecurityRoleFeatureRelationEntityCollection ReadRoleFeatureRelations() => ReadRoleFeatureRelationsInternal(false);

		/// <summary>
		/// Reads all security role user relations from the database.
		/// </summary>
		/// <returns>Returns a collection containing all security role user relations from the database.</returns>
		public SecurityRoleUserRelationEntityCollection ReadRoleUserRelations() => ReadRoleUserRelationsInternal(false);

		/// <summary>
		/// Reads all estimate user permission entities on the current database.
		/// </summary>
		/// <param name="connectionInfo">The connection info.</param>
		/// <returns>Returns a collection containing all estimate user permission entities on the specified database.</returns>
		public SecurityEstimateUserPermissionsEntityCollection ReadEstimateUserPermissions(EstimateConnectionInfo connectionInfo) {
			// These overloads differ only in scope: one database, one user, one user on one
			// database, or the current database. All delegate unchanged to the strategy.
			return UseStrategy(strategy => strategy.ReadEstimateUserPermissions(connectionInfo));
		}

		/// <summary>
		/// Reads all estimate user permission entities for the specified user.
		/// </summary>
		/// <param name="user">The user to retrieve estimate user permission entities for.</param>
		/// <returns>Returns a collection containing all estimate user permission entities for the specified user.</returns>
		public SecurityEstimateUserPermissionsEntityCollection ReadEstimateUserPermissions(SecurityUserEntity user) {
			return UseStrategy(strategy => strategy.ReadEstimateUserPermissions(user));
		}

		/// <summary>
		/// Reads a estimate user permission entity for the specified user and database.
		/// </summary>
		/// <param name="connectionInfo">The connection info.</param>
		/// <param name="user">The user to retrieve the estimate user permission entity for.</param>
		/// <returns>Returns a estimate user permission entity for the specified user on the specified database.</returns>
		public SecurityEstimateUserPermissionsEntity ReadEstimateUserPermissions(EstimateConnectionInfo connectionInfo, SecurityUserEntity user) {
			return UseStrategy(strategy => strategy.ReadEstimateUserPermissions(connectionInfo, user));
		}

		/// <summary>
		/// Reads all estimate user permission entities on the current database.
		/// </summary>
		/// <returns>Returns a collection containing all estimate user permission entities on the current database.</returns>
		public SecurityEstimateUserPermissionsEntityCollection ReadEstimateUserPermissions() {
			return UseStrategy(strategy => strategy.ReadEstimateUserPermissions());
		}

		/// <summary>
		/// Reads all security users on the current database.
		/// </summary>
		/// <returns>Returns a collection containing all security users on the current database.</returns>
		public SecurityUserEntityCollection ReadUsers() {
			return UseStrategy(strategy => strategy.ReadUsers());
		}

		/// <summary>
		/// Reads the current security user on the current database.
		/// </summary>
		/// <returns>Returns the current security user on the current database.</returns>
		public SecurityUserEntity ReadCurrentUser() {
			return UseStrategy(strategy => strategy.ReadCurrentUser());
		}

		#endregion

		internal static bool IsOrganizingFeature(SecurityFeatureEntity entity) {
			// A null entity is never organizing. Only the global row identifier is compared
			// against the fixed set, so names and other fields play no part.
			return entity != null && OrganizingFeatureGris.Contains(entity.CurrentValues.GlobalRowIdentifier);
		}

		#region Entity Service Implementation

		// The plural forms of the following convenience methods avoid name collisions with interface and property methods.

		internal SecurityFeatureEntityCollection ReadFeaturesInternal(bool includeHidden, bool includeOrganizing) {
			// The flags go to the strategy unchanged; any filtering of hidden or organizing rows
			// happens there, not in this class.
			return UseStrategy(strategy => strategy.ReadFeatures(includeHidden, includeOrganizing));
		}

		internal SecurityRoleEntityCollection ReadRolesInternal(bool includeHidden) {
			return UseStrategy(strategy => strategy.ReadRoles(includeHidden));
		}

		internal SecurityRoleFeatureRelationEntityCollection ReadRoleFeatureRelationsInternal(bool includeHidden) {
			return UseStrategy(strategy => strategy.ReadRoleFeatureRelations(includeHidden));
		}

		internal SecurityRoleUserRelationEntityCollection ReadRoleUserRelationsInternal(bool includeHidden) {
			return UseStrategy(strategy => strategy.ReadRoleUserRelations(includeHidden));
		}

		internal SecurityEstimateUserPermissionsEntityCollection ReadEstimateUserPermissionsInternal(IEnumerable<EstimateConnectionInfo> connectionInfos) {
			return UseStrategy(strategy => strategy.ReadEstimateUserPermissions(connectionInfos));
		}

		/// <summary>
		/// Both sequences are forwarded as given, and any enumeration happens inside the strategy
		/// while the factory is still open.
		/// </summary>
		internal SecurityEstimateUserPermissionsEntityCollection ReadEstimateUserPermissionsInternal(IEnumerable<EstimateConnectionInfo> connectionInfos, IEnumerable<string> users) {
			return UseStrategy(strategy => strategy.ReadEstimateUserPermissions(connectionInfos, users));
		}

		/// <summary>
		/// Writing the view-all and edit-all settings is internal, while reading them is public, so
		/// outside callers cannot change these flags through this service.
		/// </summary>
		internal void WriteAllowViewAllEstimates(bool value) {
			UseStrategy(strategy => strategy.WriteAllowViewAllEstimates(value));
		}

		internal void WriteAllowEditAllEstimates(bool value) {
			UseStrategy(strategy => strategy.WriteAllowEditAllEstimates(value));
		}

		internal void WriteDefaultAllowViewNewEstimates(bool value) {
			UseStrategy(strategy => strategy.WriteDefaultAllowViewNewEstimates(value));
		}

		internal void WriteDefaultAllowEditNewEstimates(bool value) {
			UseStrategy(strategy => strategy.WriteDefaultAllowEditNewEstimates(value));
		}

		// Creates a security service strategy from a new service strategy factory and executes the supplied function with it.
		// The function must return a result of type TResult.
		private TResult UseStrategy<TResult>(Func<ISecurityServiceStrategy, TResult> func) {
			// Every call creates a fresh strategy factory and disposes it when the block exits.
			// The function must finish all work with the strategy before returning, because
			// nothing survives past the using block.
			using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory()) {
				// ReadOptions and the read cache come from the base service, so settings made on
				// this instance apply to every strategy it creates.
				var readCache = GetNonNullReadCache();
				var strategy = serviceStrategyFactory.CreateSecurityServiceStrategy(ConnectionInfo, ReadOptions, readCache);
				return func(strategy);
			}
		}

		// Executes the supplied action by wrapping it in a function returning int.  The int result isn't exposed, and is always 0.
		private void UseStrategy(Action<ISecurityServiceStrategy> action) {
			// Lets void strategy calls share the single creation and disposal path above. The 0
			// exists only to satisfy the generic overload and is discarded.
			UseStrategy(strategy => {
				action(strategy);
				return 0;
			});
		}

		#endregion
	}
}
