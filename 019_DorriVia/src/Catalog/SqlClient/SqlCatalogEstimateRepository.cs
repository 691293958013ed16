using System;
using System.Collections.Generic;
using System.Data;
using DorriVia.Catalog.EntityValues;
using DorriVia.Data;
using DorriVia.Data.SqlClient;

namespace DorriVia.Catalog.SqlClient
{
    /// <summary>
    /// <see cref="SqlCatalogEstimateRepository"/> is an SQL implementation of <see cref="ICatalogEstimateRepository"/>.
    /// </summary>
    internal sealed class SqlCatalogEstimateRepository : CatalogRepositoryBase<CatalogEstimateEntity>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCatalogEstimateRepository"/> class.
        /// </summary>
        /// <param name="connectionInfo">Contains connection information.</param>
        public SqlCatalogEstimateRepository(EstimateDBConnectionInfo connectionInfo)
            : base(connectionInfo)
        {
        }

        /// <summary>Determines if <paramref name="id"/> exists.</summary>
        /// <param name="id">The <see cref="Guid"/> of the item.</param>
        /// <returns>True if the item with the given identifier exists.</returns>
        public bool Exists(Guid id)
        {
            // This runs a full read by identifier, including setting the login name, just to test
            // for a row, so it costs the same as SelectById.
            return SelectById(id) != null;
        }

        /// <summary>Selects an item by identifier.</summary>
        /// <param name="id">The <see cref="Guid"/> of the item.</param>
        /// <returns>The existing item or null.</returns>
        public CatalogEstimateEntity SelectById(Guid id)
        {
            var helper = CreateCrudHelper();
            var parameters = new[] { helper.CreateParameter("ID", id) };
            var entity = helper.ReadSingleFromStoredProcedure("[Security].[Estimate_SELECT_ByID]", parameters, ReadEstimateEntity);
            // When no row matches, the entity is null, and SetLoginName ignores it, so the caller
            // gets null rather than an exception.
            SetLoginName(entity);
            return entity;
        }

        /// <summary>Selects an item by database name and estimate identifier.</summary>
        /// <param name="estimateId">The  estimate identifier.</param>
        /// <returns>The existing item or null.</returns>
        public CatalogEstimateEntity SelectByDBAndEstimateId(int estimateId)
        {
            var helper = CreateCrudHelper();
            var parameters = new[]
            {
                helper.CreateParameter("Database", string.Empty),
                helper.CreateParameter("EstimateId", estimateId)
            };
            var entity = helper.ReadSingleFromStoredProcedure("[Security].[Estimate_SELECT_ByDatabaseAndEstimateId]", parameters, ReadEstimateEntity);
            SetLoginName(entity);
            return entity;
        }

        /// <summary>Selects an item by global datasource identifier.</summary>
        /// <param name="globalDataSourceId">The global datasource identifier.</param>
        /// <returns>The existing item or null.</returns>
        public CatalogEstimateEntity SelectByGlobalDataSourceId(Guid globalDataSourceId)
        {
            var helper = CreateCrudHelper();
            var parameters = new[] { helper.CreateParameter("GlobalDataSourceId", globalDataSourceId) };
            var entity = helper.ReadSingleFromStoredProcedure("[Security].[Estimate_SELECT_ByGlobalDataSourceId]", parameters, ReadEstimateEntity);
            SetLoginName(entity);
            return entity;
        }

        /// <summary>Refreshes an item.</summary>
        /// <param name="entity">The item to be refreshed.</param>
        /// <remarks>The <paramref name="entity"/> should not be null.</remarks>
        public override void Refresh(CatalogEstimateEntity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // The row is read again by identifier. A null result means the estimate no longer
            // exists, which is reported as a deleted record using the connection name of the
            // caller's entity.
            var refreshedEstimate = SelectById(entity.Id);
            if (refreshedEstimate == null)
            {
                throw CreateRecordDeletedException("estimate", entity.EstimateConnectionInfo.Name);
            }

            // The values are replaced first and the state is reset afterwards, so the entity no
            // longer appears modified.
            entity.CurrentValues = refreshedEstimate.CurrentValues;
            entity.SetStateUnchanged();
        }

        /// <summary>Selects all items.</summary>
        /// <returns><see cref="IEnumerable{T}">Estimates</see> objects.</returns>
        public override IEnumerable<CatalogEstimateEntity> All()
        {
            var helper = CreateCrudHelper();
            var estimates = new CatalogEstimateEntityCollection();

            // The procedure takes no parameters, so null is passed.
            helper.ReadMultipleFromStoredProcedure("[Security].[Estimate_SELECT]", null, estimates, ReadEstimateEntity);

            // The login name is applied only after all rows have been read into the collection.
            SetLoginName(estimates);

            return estimates;
        }

        /// <summary>Selects most recent estimates.</summary>
        /// <param name="maxCount">The quantity to select.</param>
        /// <returns><see cref="CatalogEstimateEntityCollection">Estimates</see> objects.</returns>
        public CatalogEstimateEntityCollection SelectMostRecentEstimates(int maxCount)
        {
            var helper = CreateCrudHelper();
            var estimates = new CatalogEstimateEntityCollection();

            // Create parameters
            var parameters = new[] { helper.CreateParameter("MaxCount", maxCount) };

            // Read multiple from stored procedure
            helper.ReadMultipleFromStoredProcedure("[Security].[Estimate_SELECT_ByMru]", parameters, estimates, ReadEstimateEntity);

            SetLoginName(estimates);

            return estimates;
        }

        /// <summary>Updates an estimate.</summary>
        /// <param name="entity">The estimate to be updated.</param>
        /// <remarks>The <paramref name="entity"/> should not be null.</remarks>
        public override void Update(CatalogEstimateEntity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // This check runs before any database call, so it happens before the update is sent.
            CheckParentBranch(entity);

            var helper = CreateCrudHelper();
            var parameters = CatalogEstimateValues.BranchEstimateUpdateParameters(entity);
            // The procedure returns the updated row. No row means nothing matched the estimate,
            // which is treated as a deleted record.
            var estimateUpdated = helper.ReadSingleFromStoredProcedure("[Security].[Estimate_UPDATE_SHARED]", parameters, ReadEstimateEntity);

            if (estimateUpdated == null)
            {
                throw CreateRecordDeletedException("estimate", entity.EstimateConnectionInfo.Name);
            }

            // The entity takes the values returned by the database, so any values the procedure
            // changed are picked up.
            entity.CurrentValues = estimateUpdated.CurrentValues;
            SetLoginName(entity);
        }

        /// <summary>
        /// The procedure returns no row, so Refresh reads the estimate back afterwards. It throws a
        /// deleted-record exception if the row is gone and resets the entity to unchanged.
        /// </summary>
        public void UpdateBranchEstimate(CatalogEstimateEntity entity)
        {
            CheckParentBranch(entity);

            var helper = CreateCrudHelper();
            var parameters = CatalogEstimateValues.BranchEstimateUpdateParameters(entity);
            helper.ExecuteNonReaderStoredProcedure("[Security].[Branch_Estimate_UPDATE_SHARED]", parameters);

            Refresh(entity);
        }

        /// <summary>Reads a <see cref="CatalogEstimateEntity"/> item from a <see cref="IDataRecord"/>.</summary>
        /// <param name="reader">The data reader.</param>
        /// <returns>A <see cref="CatalogEstimateEntity"/> instance containing the data for the <paramref name="reader"/>.</returns>
        private CatalogEstimateEntity ReadEstimateEntity(IDataRecord reader)
        {
            var values = CatalogEstimateValues.EstimateDBRead(ConnectionInfo, reader);
            // Rows are created as Unchanged because they match what is stored.
            return new CatalogEstimateEntity(values, EntityState.Unchanged);
        }

        private void SetLoginName(CatalogEstimateEntity entity)
        {
            // A null entity is skipped, so lookups that find nothing can be passed straight
            // through.
            if (entity != null)
            {
                entity.LoginName = GetLoginName();
            }
        }

        private void SetLoginName(IEnumerable<CatalogEstimateEntity> entities)
        {
            foreach(var entity in entities)
            {
                SetLoginName(entity);
            }
        }
    }
}
