using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Sage.Database.SqlClient;
using DorriVia.Database.Resources;

namespace DorriVia.Database.Catalog
{
	/// <summary>
	/// A collection of methods that are used to manage a secured <see cref="SqlCatalogEstimateObject" /> instances in the Secured Estimate database.
	/// </summary>
	public class SqlCatalogEstimateObjectService : SqlCatalogDataAccessService<SqlCatalogEstimateObject>
	{
		#region Constants and Fields

		/// <summary>
		/// The default 'maximum MRU estimates' setting.
		/// </summary>
		public const int DefaultMaxMruEstimates = 16;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlCatalogEstimateObjectService"/> class.
		/// </summary>
		/// <param name="connectionInfo">The database connection information.</param>
		internal SqlCatalogEstimateObjectService(SqlCatalogConnectionInfo connectionInfo) : base(new SqlCatalogEstimateObjectRepository(connectionInfo))
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Reads the most recent (MRU) Estimate Id for the catalog instance.
		/// </summary>
		/// <returns>The ID of the most recent Estimate, or null if there is no recent Estimate.</returns>
		public Guid? ReadMostRecentEstimateId()
		{
			// Settings access is serialized through SyncRoot, but only among callers that share
			// this lock. Other processes writing the same settings are not covered.
			lock (this.SyncRoot)
			{
				try
				{
					// Return null if the MostRecentEstimateId setting has not been configured yet.
					var mostRecentItem = SqlCatalogInstanceUserSettingsHelper.Read(this.ConnectionInfo).MostRecentItems.GetMostRecentItem(WellKnownMostRecentIdentifiers.MostRecentEstimateId);
					// This is null only when no most-recent estimate item exists.
					// WriteMostRecentEstimateId stores Guid.Empty, not null, when it is given
					// null.
					return mostRecentItem?.GlobalRowIdentifier;
				}
				catch (Exception exception)
				{
					// Every failure, including connection errors, is logged and rethrown as
					// SqlCatalogUserSettingsException with the original as the inner exception.
					// Callers need catch only that type.
					LogSettingsException(exception);
					throw new SqlCatalogUserSettingsException(Strings.UserSettingsExceptionMsg, exception);
				}
			}
		}

		/// <summary>
		/// Writes the most recent (MRU) Estimate Id for the catalog instance.
		/// </summary>
		/// <param name="globalRowIdentifier">The ID of the most recent Estimate, or null if there is no recent Estimate.</param>
		public void WriteMostRecentEstimateId(Guid? globalRowIdentifier)
		{
			// The read, modify and write of the settings run under one lock, so two writers in
			// this process cannot overwrite each other's changes between the read and the write.
			lock (this.SyncRoot)
			{
				// Write an Empty Guid if the estimateId is null.
				if (!globalRowIdentifier.HasValue)
				{
					// SetMostRecentItem takes a non-nullable Guid. Mapping null to Guid.Empty here
					// also ensures the cast below never throws.
					globalRowIdentifier = Guid.Empty;
				}

				try
				{
					// Save the Id
					var settings = SqlCatalogInstanceUserSettingsHelper.Read(this.ConnectionInfo);
					settings.MostRecentItems.SetMostRecentItem(WellKnownMostRecentIdentifiers.MostRecentEstimateId, (Guid)globalRowIdentifier);
					// The whole settings object is written back, so the other settings read above
					// are rewritten unchanged.
					SqlCatalogInstanceUserSettingsHelper.Write(this.ConnectionInfo, settings);
				}
				catch (Exception exception)
				{
					LogSettingsException(exception);
					throw new SqlCatalogUserSettingsException(Strings.UserSettingsExceptionMsg, exception);
				}
			}
		}

		/// <summary>
		/// Reads an Estimate by GlobalDataSourceId from the database based on the provided unique id number.
		/// </summary>
		/// <param name="globalDataSourceId">The unique global id of the secured estimate.</param>
		/// <returns>
		/// An instance of <see cref="SqlCatalogEstimateObject" /> populated based on the provided id or null
		/// if no Estimate is found for the provided id.
		/// </returns>
		public SqlCatalogEstimateObject ReadEstimateByGlobalDataSourceId(Guid globalDataSourceId)
		{
			// Unlike the MRU id methods, these reads take no lock and do not wrap exceptions.
			return ((SqlCatalogEstimateObjectRepository)this.Repository).SelectByGlobalDataSourceId(globalDataSourceId);
		}

		/// <summary>
		/// Reads an Estimate from the database based on the provided unique global identifier.
		/// </summary>
		/// <param name="id">The unique global identifier.</param>
		/// <returns>
		/// An instance of <see cref="SqlCatalogEstimateObject" /> populated based on the provided id or null
		/// if no Estimate is found for the provided id.
		/// </returns>
		public SqlCatalogEstimateObject ReadEstimate(Guid id)
		{
			return ((SqlCatalogEstimateObjectRepository)this.Repository).SelectById(id);
		}

		/// <summary>
		/// Reads an estimate from the database for the provided estimate database and estimate.
		/// </summary>
		/// <param name="databaseName">Name of the database the estimate lives in.</param>
		/// <param name="estimateId">The estimate identifier in the estimate database.</param>
		/// <returns>
		/// An instance of <see cref="SqlCatalogEstimateObject" /> populated based on the provided database name and estimate identifier or null
		/// if no Estimate is found.
		/// </returns>
		public SqlCatalogEstimateObject ReadEstimate(string databaseName, int estimateId)
		{
			return ((SqlCatalogEstimateObjectRepository)this.Repository).SelectByDatabaseAndEstimateId(databaseName, estimateId);
		}

		/// <summary>
		/// Reads the most recent estimate records.
		/// </summary>
		/// <returns>
		/// A collection of <see cref="SqlCatalogEstimateObject" /> instances populated with the available most recent estimate records.
		/// </returns>
		public SqlCatalogEstimateObjectCollection ReadMostRecentEstimates()
		{
			return this.ReadMostRecentEstimates(DefaultMaxMruEstimates);
		}

		/// <summary>
		/// Reads up to the maximum number of most recent estimate records.
		/// </summary>
		/// <param name="maxCount">The maximum count.</param>
		/// <returns>
		/// A collection of <see cref="SqlCatalogEstimateObject" /> instances populated with the available most recent estimate records.
		/// </returns>
		public SqlCatalogEstimateObjectCollection ReadMostRecentEstimates(int maxCount)
		{
			// An empty name list means no database filter, so estimates from all databases are
			// returned.
			var emptyList = new List<string>();
			return this.ReadMostRecentEstimates(maxCount, emptyList);
		}

		/// <summary>
		/// Reads the most recent estimate records for the provided database name.
		/// </summary>
		/// <param name="databaseName">Name of the database.</param>
		/// <returns>
		/// A collection of <see cref="SqlCatalogEstimateObject" /> instances populated with the available most recent estimate records.
		/// </returns>
		public SqlCatalogEstimateObjectCollection ReadMostRecentEstimates(string databaseName)
		{
			return this.ReadMostRecentEstimates(DefaultMaxMruEstimates, databaseName);
		}

		/// <summary>
		/// Reads up to the maximum number of most recent estimate records for the provided database name.
		/// </summary>
		/// <param name="maxCount">The maximum count.</param>
		/// <param name="databaseName">Name of the database.</param>
		/// <returns>
		/// A collection of <see cref="SqlCatalogEstimateObject" /> instances populated with the available most recent estimate records.
		/// </returns>
		public SqlCatalogEstimateObjectCollection ReadMostRecentEstimates(int maxCount, string databaseName)
		{
			// A single-item list restricts the result to that database. A null name still produces
			// a one-item list, so filtering runs with a null name rather than throwing.
			var emptyList = new List<string> { databaseName };
			return this.ReadMostRecentEstimates(maxCount, emptyList);
		}

		/// <summary>
		/// Reads the most recent estimate records for the provided database name.
		/// </summary>
		/// <param name="databaseNames">The name of the database.</param>
		/// <returns>
		/// A collection of <see cref="SqlCatalogEstimateObject" /> instances populated with the available most recent estimate records.
		/// </returns>
		public SqlCatalogEstimateObjectCollection ReadMostRecentEstimates(IList<string> databaseNames)
		{
			return this.ReadMostRecentEstimates(DefaultMaxMruEstimates, databaseNames);
		}

		/// <summary>
		/// Reads up to the maximum number of most recent estimate records for the provided database name.
		/// </summary>
		/// <param name="maxCount">The maximum count.</param>
		/// <param name="databaseNames">The name of the database.</param>
		/// <returns>
		/// A collection of <see cref="SqlCatalogEstimateObject" /> instances populated with the available most recent estimate records.
		/// </returns>
		public SqlCatalogEstimateObjectCollection ReadMostRecentEstimates(int maxCount, IList<string> databaseNames)
		{
			return ReadMostRecentEstimates(maxCount, databaseNames, true);
		}

		/// <summary>
		/// Reads up to the maximum number of most recent estimate records for the provided database name.
		/// </summary>
		/// <param name="maxCount">The maximum count.</param>
		/// <param name="databaseNames">The name of the database.</param>
		/// <param name="includeViewOnlyEstimates">Whether or not to include view only estimates.</param>
		/// <returns>
		/// A collection of <see cref="SqlCatalogEstimateObject" /> instances populated with the available most recent estimate records.
		/// </returns>
		public SqlCatalogEstimateObjectCollection ReadMostRecentEstimates(int maxCount, IList<string> databaseNames, bool includeViewOnlyEstimates)
		{
			// A null list is rejected. An empty list means every database.
			if (databaseNames == null)
			{
				throw new ArgumentNullException(@"databaseNames");
			}

			var repo = (SqlCatalogEstimateObjectRepository)this.Repository;
			// The stored procedure applies maxCount before the database filter below. For example,
			// with maxCount 16, if only 4 of the 16 most recent estimates are in the requested
			// database, 4 are returned even when that database has more.
			var estimates = includeViewOnlyEstimates ? repo.SelectMostRecentEstimates(maxCount) : repo.SelectMostRecentEditableEstimates(maxCount);
			return databaseNames.Count == 0 ? new SqlCatalogEstimateObjectCollection(estimates) : new SqlCatalogEstimateObjectCollection(estimates.FindEstimates(databaseNames));
		}

		/// <summary>
		/// Reads a collection of <see cref="SqlCatalogEstimateObject" /> instances.
		/// </summary>
		/// <returns>A collection of <see cref="SqlCatalogEstimateObject" /> instances.</returns>
		public SqlCatalogEstimateObjectCollection ReadEstimates()
		{
			var emptyList = new List<string>();
			return this.ReadEstimates(emptyList);
		}

		/// <summary>
		/// Reads the estimates for the provided database name.
		/// </summary>
		/// <param name="databaseName">The name of the database.</param>
		/// <returns>A collection of <see cref="SqlCatalogEstimateObject" /> instances populated for the provided database name.</returns>
		public SqlCatalogEstimateObjectCollection ReadEstimates(string databaseName)
		{
			var emptyList = new List<string>() { databaseName };
			return this.ReadEstimates(emptyList);
		}

		/// <summary>
		/// Reads the estimates for the provided database name.
		/// </summary>
		/// <param name="databaseNames">The name of the database.</param>
		/// <returns>A collection of <see cref="SqlCatalogEstimateObject" /> instances populated for the provided database name.</returns>
		public SqlCatalogEstimateObjectCollection ReadEstimates(IList<string> databaseNames)
		{
			if (databaseNames == null)
			{
				throw new ArgumentNullException(@"databaseNames");
			}

			var estimates = new List<SqlCatalogEstimateObject>();
			this.ReadObjects(estimates);
			// All estimates are read first; filtering by database name happens in memory
			// afterwards.
			return databaseNames.Count == 0 ? new SqlCatalogEstimateObjectCollection(estimates) : new SqlCatalogEstimateObjectCollection(estimates.FindEstimates(databaseNames));
		}

		/// <summary>
		/// Reads a collection of <see cref="SqlCatalogEstimateObject" /> instances.
		/// </summary>
		/// <param name="databaseNames">The database names.</param>
		/// <returns>A collection of <see cref="SqlCatalogEstimateObject" /> instances.</returns>
		public SqlCatalogEstimateObjectCollection ReadEditableEstimates(IList<string> databaseNames)
		{
			if (databaseNames == null)
			{
				throw new ArgumentNullException(@"databaseNames");
			}

			var estimates = new List<SqlCatalogEstimateObject>();
			this.ReadEditableObjects(estimates);
			// Only estimates the current user can edit are read before the name filter is applied.
			return databaseNames.Count == 0 ? new SqlCatalogEstimateObjectCollection(estimates) : new SqlCatalogEstimateObjectCollection(estimates.FindEstimates(databaseNames));
		}

		/// <summary>
		/// Updates any Branching related properties.
		/// </summary>
		/// <param name="catalogEstimateObject">The estimate.</param>
		public void ChangeBranchInfo(SqlCatalogEstimateObject catalogEstimateObject)
		{
			if (catalogEstimateObject == null)
			{
				throw new ArgumentNullException(@"catalogEstimateObject");
			}

			((SqlCatalogEstimateObjectRepository)this.Repository).UpdateBranchEstimate(catalogEstimateObject);
		}

		/// <summary>
		/// Writes the collection of catalog estimates to the underlying data store.
		/// </summary>
		/// <param name="collection">The collection.</param>
		public void WriteEstimates(IEnumerable<SqlCatalogEstimateObject> collection)
		{
			this.WriteObjects(collection);
		}

		/// <summary>
		/// Writes the catalog estimate to the underlying data store.
		/// </summary>
		/// <param name="catalogEstimateObject">The estimate.</param>
		public void WriteEstimate(SqlCatalogEstimateObject catalogEstimateObject)
		{
			this.ProcessObjectState(catalogEstimateObject);
		}

		/// <summary>
		/// Creates a SqlCatalogBranchObject with an Estimate type for the given path, if one doesn't currently exist.
		/// </summary>
		/// <param name="path">The branch path.</param>
		/// <returns>The saved database document branch object.</returns>
		public SqlCatalogBranchObject WriteBranchPath(string path)
		{
			// Null and empty paths are rejected. A whitespace-only path passes this check.
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path), Strings.BranchPathBlankArgumentExceptionMsg);
			}

			// don't save the well known branches
			if (WellKnownBranches.IsWellKnownBranchName(path))
			{
				// For a well-known branch name, the result is null rather than a branch object, so
				// callers must handle null.
				return null;
			}

			// Each call builds a new SqlCatalog from this service's connection information and
			// hands the write to the branch service.
			var catalog = new SqlCatalog(ConnectionInfo);
			var service = catalog.CreateBranchService();

			return service.WriteBranchPath(CatalogBranchType.Estimate, path);
		}
    #endregion

    #region Protected Methods

    /// <summary>
    /// Reads the editable estimates.
    /// </summary>
    /// <param name="collection">The collection.</param>
    /// <returns>The number of estimates read.</returns>
    /// <exception cref="System.ArgumentNullException">collection</exception>
    protected int ReadEditableObjects(IList<SqlCatalogEstimateObject> collection)
    {
      if (collection == null)
      {
        throw new ArgumentNullException(@"collection");
      }

      var count = 0;
      // Any existing contents are cleared, so on return the count equals the collection's size.
      collection.Clear();
      var repo = (SqlCatalogEstimateObjectRepository)this.Repository;
      foreach (var estimate in repo.SelectEditableEstimates())
      {
        collection.Add(estimate);
        count++;
      }

      return count;
    }

    #endregion
  }
}
