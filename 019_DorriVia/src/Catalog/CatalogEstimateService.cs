using DorriVia.Catalog.SqlClient;
using DorriVia.Resources;
using System;
using System.Collections.Generic;

namespace DorriVia.Catalog
{
	/// <summary>
	/// Represents an object that encapsulates all operations for an estimate related to catalog
	/// data.
	/// </summary>
	internal sealed class CatalogEstimateService : CatalogServiceBase<CatalogEstimateEntity>
	{
        /// <summary>
        /// Represents the default value for the maximum most recently used estimates.
        /// </summary>
        public const int DefaultMaxMruEstimates = 16;

        internal CatalogEstimateService(EstimateDBConnectionInfo connectionInfo)
            : base(new SqlCatalogEstimateRepository(connectionInfo))
        {
        }

        #region Properties

        /// <summary>
        /// Reads the per-server user settings and returns the global row identifier stored under
        /// the well-known most-recent-estimate id, or null when no such entry exists yet.
        /// </summary>
        public Guid? ReadMostRecentEstimateId()
        {
			lock (SyncRoot)
            {
                try
                {
                    var item = CatalogInstanceUserSettingsHelper.Read(ConnectionInfo).MostRecentItems.GetMostRecentItem(WellKnownMostRecentIdentifiers.MostRecentEstimateId);
                    return item?.GlobalRowIdentifier;
                }
                catch (Exception ex)
                {
                    // Any failure while reading settings is logged and then rethrown wrapped in
                    // CatalogUserSettingsException, so callers only need to catch that one type.
                    LogSettingsException(ex);
                    throw new CatalogUserSettingsException(CatalogStrings.UserSettingsExceptionMsg, ex);
                }
            }
        }

        /// <summary>
        /// Stores the most recent estimate in the per-server user settings. Passing null clears the
        /// choice by storing Guid.Empty rather than removing the entry.
        /// </summary>
        public void WriteMostRecentEstimateId(Guid? globalRowIdentifier)
        {
			lock (SyncRoot)
            {
                // SetMostRecentItem takes a non-nullable Guid, so null must be mapped to
                // Guid.Empty before the call. A later read then returns Guid.Empty, not null.
                if (!globalRowIdentifier.HasValue)
                    globalRowIdentifier = System.Guid.Empty;
                try
                {
                    // Read, modify and write happen under SyncRoot so that two writers in this
                    // service cannot overwrite each other's changes to the shared settings.
                    var settings = CatalogInstanceUserSettingsHelper.Read(ConnectionInfo);
                    settings.MostRecentItems.SetMostRecentItem(WellKnownMostRecentIdentifiers.MostRecentEstimateId, globalRowIdentifier.Value);
                    CatalogInstanceUserSettingsHelper.Write(ConnectionInfo, settings);
                }
                catch (Exception ex)
                {
                    LogSettingsException(ex);
                    throw new CatalogUserSettingsException(CatalogStrings.UserSettingsExceptionMsg, ex);
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the requested <see cref="CatalogEstimateEntity"/> if it exists in the data source, otherwise
        /// it returns null.
        /// </summary>
        /// <param name="globalDataSourceId">
        /// The data source id of the <see cref="CatalogEstimateEntity"/> to return.
        /// </param>
        public CatalogEstimateEntity ReadEstimateByGlobalDataSourceId(Guid globalDataSourceId)
        {
            // The cast assumes the base class holds the SqlCatalogEstimateRepository passed in by
            // the constructor. Any other repository type would throw InvalidCastException here.
            var catalogEstimateRepository = (SqlCatalogEstimateRepository)Repository;
            return catalogEstimateRepository.SelectByGlobalDataSourceId(globalDataSourceId);
        }

        /// <summary>
        /// Returns the requested <see cref="CatalogEstimateEntity"/> if it exists in the data source, otherwise
        /// it returns null.
        /// </summary>
        /// <param name="id">
        /// The Global Row Identifier of the <see cref="CatalogEstimateEntity"/> to return.
        /// </param>
        public CatalogEstimateEntity ReadEstimate(Guid id)
        {
            var catalogEstimateRepository = (SqlCatalogEstimateRepository)Repository;
            return catalogEstimateRepository.SelectById(id);
        }

        /// <summary>
        /// Returns the requested <see cref="CatalogEstimateEntity"/> if it exists in the data source, otherwise
        /// it returns null.
        /// </summary>
        /// <param name="estimateId">
        /// The estimate id of the <see cref="CatalogEstimateEntity"/> to return.
        /// </param>
        public CatalogEstimateEntity ReadEstimate(int estimateId)
        {
            var catalogEstimateRepository = (SqlCatalogEstimateRepository)Repository;
            return catalogEstimateRepository.SelectByDBAndEstimateId(estimateId);
        }

        /// <summary>
        /// Returns the requested <see cref="CatalogEstimateEntityCollection"/> if it exists in the data source, otherwise
        /// it returns an empty collection.
        /// </summary>
        public CatalogEstimateEntityCollection ReadMostRecentEstimates()
        {
            var catalogEstimateRepository = (SqlCatalogEstimateRepository)Repository;
            // The result is capped at DefaultMaxMruEstimates, which is 16 entries.
            return catalogEstimateRepository.SelectMostRecentEstimates(DefaultMaxMruEstimates);
        }

        /// <summary>
        /// Returns a collection of <see cref="CatalogEstimateEntity"/> in the data source
        /// with an empty collection.
        /// </summary>
        public CatalogEstimateEntityCollection ReadEstimates()
        {
            // Starts from a new empty collection, so it comes back empty when the data source has
            // no estimates.
            var estimates = new CatalogEstimateEntityCollection();
            ReadEntities(estimates);
            return estimates;
        }

        /// <summary>
        /// Change the branch information for the data source target.
        /// </summary>
        /// <param name="entity">
        /// The <see cref="CatalogEstimateEntity"/> that represents the branch information.
        /// </param>
        public void ChangeBranchInfo(CatalogEstimateEntity entity)
        {
            // The null check comes before the repository call, so a null entity fails fast with
            // ArgumentNullException and never reaches the database.
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            var catalogEstimateRepository = (SqlCatalogEstimateRepository)Repository;
            catalogEstimateRepository.UpdateBranchEstimate(entity);
        }

        /// <summary>
        /// Writes to the data source
        /// the values for multiple entities, if necessary.
        /// </summary>
        /// <param name="collection">
        /// The collection of estimates to write.
        /// </param>
        public void WriteEstimates(IEnumerable<CatalogEstimateEntity> collection)
        {
            WriteEntities(collection);
        }

        /// <summary>
        /// Writes to the data source
        /// the values for a non-instantiated entity, if necessary.
        /// </summary>
        /// <param name="entity">
        /// The <see cref="CatalogEstimateEntity"/> to write.
        /// </param>
        public void WriteEstimate(CatalogEstimateEntity entity)
        {
            // What gets written depends on the entity's state as handled by ProcessEntityState. An
            // unchanged entity may cause no write.
            ProcessEntityState(entity);
        }

        /// <summary>
        /// Writes the branch path to the data source
        /// the values for a non-instantiated entity, if necessary.
        /// </summary>
        /// <param name="path">
        /// The Branch Path to write.
        /// </param>
	    /// <returns>
	    /// The <see cref="CatalogBranchEntity"/> that corresponds to the most recent <paramref name="path"/>,
	    /// or <c>null</c> if we want to use the default branch.
	    /// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="path"/> is <c>null</c> or an empty string.
		/// </exception>
	    public CatalogBranchEntity WriteBranchPath(string path)
        {
            // An empty string is rejected with ArgumentNullException as well, not
            // ArgumentException, as the exception docs above state.
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException(nameof(path), CatalogStrings.BranchPathBlankArgumentExceptionMsg);

	        // A well-known branch name is never stored as a branch path. Returning null tells the
	        // caller to use the default branch.
	        if (WellKnownBranches.IsWellKnownBranchName(path))
		        return null;

	        // The branch is registered as an Estimate branch type through a separate branch
	        // service that shares this connection.
	        var catalogBranchService = new CatalogBranchService(ConnectionInfo);
            return catalogBranchService.WriteBranchPath(CatalogBranchType.Estimate, path);
        }


		#endregion
	}
}
