using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Globalization;
using System.Linq;

using DorriVia.Data;
using DorriVia.Catalog.SqlClient;
using DorriVia.Database;
using DorriVia.Resources;

namespace DorriVia.Catalog
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class CatalogDBEntityCollection : CatalogEntityCollection<CatalogDBEntity>
	{
		public CatalogDBEntityCollection()
		{
		}

		public CatalogDBEntityCollection(IEnumerable<CatalogDBEntity> entities)
			: base(entities)
		{
		}
	}

	#region Internal Service
	/// <summary>
	/// Provides database management and move realizations including instance-activation settings around the most recent database selection.
	/// </summary>
	/// <remarks>This database can be deactivated.  The estimating database cannot.</remarks>
	internal sealed class CatalogDBService : CatalogServiceBase<CatalogDBEntity>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CatalogDBService"/> class.
		/// </summary>
		/// <param name="connectionInfo">The connection information about the database instance.</param>
		/// <exception cref="ArgumentNullException"><paramref name="connectionInfo"/> is a null reference.</exception>
		internal CatalogDBService(EstimateDBConnectionInfo connectionInfo)
			: base(new SqlCatalogDBRepository(connectionInfo))
		{
			return;
		}

		/// <summary>
		/// Reads the estimate database identifier through the SQL repository; the cast assumes the
		/// base repository is always the SqlCatalogDBRepository passed by the constructor.
		/// </summary>
		public Guid ReadEstimateDBId()
		{
			return ((SqlCatalogDBRepository)Repository).ReadEstimateDBId();
		}

		public int Count()
		{
			return this.Count(ReadCatalogDBFilters.None);
		}

		public int Count(ReadCatalogDBFilters filter)
		{
			// Reads every catalog row and filters in memory, so each count costs a full catalog
			// read.
			return ReadDatabases(filter).Count;
		}

		/// <summary>
		/// Attempts to find the most recent database.
		/// </summary>
		/// <param name="id">The identifier to assign the database.</param>
		/// <returns>Returns a <see cref="CatalogDBEntity"/> if the database is found; otherwise a null reference.</returns>
		/// <exception cref="CatalogUserSettingsException">
		/// An error occurred while reading the most recent database information.  See the <see cref="Exception.InnerException"/> for more information.
		/// </exception>
		/// <exception cref="ArgumentException"><paramref name="id"/> cannot be an empty guid.</exception>
		/// <exception cref="InvalidOperationException">The instance is not initialized.</exception>
		/// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
		/// <remarks>
		/// Wraps internal data store specific exceptions.
		/// </remarks>
		public CatalogDBEntity ReadMostRecentDB(Guid id)
		{
			// An id with no recorded entry, or one recorded with no selection (stored as an empty
			// guid), yields null here, and no database read is made.
			Guid? databaseId = this.ReadMostRecentDBId(id);

			if (!databaseId.HasValue || databaseId.Value == Guid.Empty)
			{
				return null;
			}

			// A recorded id whose database has since left the catalog also yields null, because
			// ReadDB returns null when nothing matches.
			return ReadDB(databaseId.Value);
		}

		/// <summary>
		/// Attempts to find the most recent database identifier.
		/// </summary>
		/// <param name="id">The identifier to read.</param>
		/// <returns>Returns a unique identifier if the database is assigned; otherwise a null value.</returns>
		/// <exception cref="CatalogUserSettingsException">
		/// An error occurred while reading the most recent database information.  See the <see cref="Exception.InnerException"/> for more information.
		/// </exception>
		/// <exception cref="ArgumentException"><paramref name="id"/> cannot be an empty guid.</exception>
		/// <exception cref="InvalidOperationException">The instance is not initialized.</exception>
		/// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
		/// <remarks>
		/// Wraps internal data store specific exceptions.
		/// </remarks>
		public Guid? ReadMostRecentDBId(Guid id)
		{
			lock (this.SyncRoot)
			{
				try
				{
					// Settings are read again on every call under the lock, so no cached copy can
					// be out of date with a write made through this instance.
					var settings = CatalogInstanceUserSettingsHelper.Read(this.ConnectionInfo);
				
					var recent = settings.MostRecentItems.GetMostRecentItem(id);

					// Only the row identifier is kept in the settings; the caller resolves it to
					// an entity if needed.
					return (recent == null) ? default(Guid?) : new Guid?(recent.GlobalRowIdentifier);
				}
				catch (Exception ex)
				{
					LogSettingsException(ex);
					// Any failure, including one from the settings store, reaches the caller as
					// CatalogUserSettingsException with the original as the inner exception.
					throw new CatalogUserSettingsException(CatalogStrings.UserSettingsExceptionMsg, ex);
				}
			}
		}

		/// <summary>
		/// Attempts to update the most recent database identifier.
		/// </summary>
		/// <param name="mostRecentId">The most recent identifier stored the settings.</param>
		/// <param name="globalRowIdentifier">The database identifier or an empty guid if not set.</param>
		/// <exception cref="CatalogUserSettingsException">
		/// An error occurred while writing the most recent database information.  See the <see cref="Exception.InnerException"/> for more information.
		/// </exception>
		public void WriteMostRecentDBId(Guid mostRecentId, Guid? globalRowIdentifier)
		{
			lock (this.SyncRoot)
			{
				// Because wcf data serialization and the sqlguid doesn't like it.
				if (!globalRowIdentifier.HasValue)
				{
					// A null selection is stored as Guid.Empty, so readers of this entry can get
					// back an empty guid rather than null.
					globalRowIdentifier = Guid.Empty;
				}

				// Wrap internal data store specific exceptions.
				try
				{
					var settings = CatalogInstanceUserSettingsHelper.Read(this.ConnectionInfo);

					// Read, modify and write happen under one lock so two calls on this instance
					// cannot lose each other's update.
					settings.MostRecentItems.SetMostRecentItem(mostRecentId, globalRowIdentifier.Value);

					CatalogInstanceUserSettingsHelper.Write(this.ConnectionInfo, settings);
					return;
				}
				catch (Exception ex)
				{
					LogSettingsException(ex);
					throw new CatalogUserSettingsException(CatalogStrings.UserSettingsExceptionMsg, ex);
				}
			}
		}

		public void WriteMostRecentDB(Guid mostRecentId, string databaseName)
		{
			lock (this.SyncRoot)
			{
				try
				{
					// This settings copy is used only for the fallback lookup below;
					// WriteMostRecentDBId reads and writes its own copy.
					var settings = CatalogInstanceUserSettingsHelper.Read(this.ConnectionInfo);

					if (!string.IsNullOrEmpty(databaseName))
					{
						var entity = ReadDB(databaseName);

						if (entity != null)
						{
							// Re-entering the lock is allowed because C# monitors are reentrant on
							// the same thread.
							this.WriteMostRecentDBId(mostRecentId, entity.GlobalRowIdentifier);
							return;
						}
					}

					// With no name, or a name not in the catalog, the current entry for this id is
					// written back unchanged; with no current entry nothing is written.
					var recent = settings.MostRecentItems.GetMostRecentItem(mostRecentId);

					if (recent == null)
					{
						return;
					}

					this.WriteMostRecentDBId(mostRecentId, recent.GlobalRowIdentifier);
				}
				catch (Exception ex)
				{
					LogSettingsException(ex);
					throw new CatalogUserSettingsException(CatalogStrings.UserSettingsExceptionMsg, ex);
				}
			}
		}

		public bool Exists(Guid id)
		{
			return ((SqlCatalogDBRepository)Repository).Exists(id);
		}

		public bool Exists(string databaseName)
		{
			return ((SqlCatalogDBRepository)Repository).Exists(databaseName);
		}

		/// <summary>
		/// Attempts to read the database identified by an unique database identifier.
		/// </summary>
		/// <param name="globalRowIdentifier">The unique global database identifier to retrieve the database information.</param>
		/// <returns>Returns <see cref="CatalogDBEntity"/> if the database is found; otherwise a null reference.</returns>
		/// <exception cref="ArgumentException"><paramref name="globalRowIdentifier"/> cannot be empty.</exception>
		public CatalogDBEntity ReadDB(Guid globalRowIdentifier)
		{
			if (globalRowIdentifier == Guid.Empty)
			{
				throw new ArgumentException(CatalogStrings.UniqueIdentifierArgumentExceptionMsg, "globalRowIdentifier");
			}

			// Reads the whole catalog and scans it; returns the first match, or null.
			return ReadDatabases(ReadCatalogDBFilters.None).FirstOrDefault(database => { return database.GlobalRowIdentifier == globalRowIdentifier; });
		}

		/// <summary>
		/// Attempts to find the specified database name.
		/// </summary>
		/// <param name="database">The database catalog name to retrieve.</param>
		/// <returns>Returns <see cref="CatalogDBEntity"/> if the database is found; otherwise a null reference.</returns>
		/// <exception cref="ArgumentException"><paramref name="database"/> cannot be a null or empty string.</exception>
		public CatalogDBEntity ReadDB(string database)
		{
			// Null and empty both raise ArgumentNullException here, although the documentation
			// names ArgumentException.
			if (string.IsNullOrEmpty(database))
			{
				throw new ArgumentNullException("database");
			}

			// Names are compared with ordinal, case-sensitive string equality.
			return ReadDatabases(ReadCatalogDBFilters.None).FirstOrDefault(n => { return n.DBConnectionInfo.Name == database; });
		}

		/// <summary>
		/// Attempts to read all the database registered with this instance.
		/// </summary>
		/// <returns>Returns a collection of catalog database entities.</returns>
		/// <exception cref="CatalogDBException">
		/// A general database read error occurred.  See the <see cref="Exception.InnerException"/> for the original error.
		/// </exception>
		/// <exception cref="InvalidOperationException">The instance is not initialized.</exception>
		/// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
		/// <remarks>
		/// Returns all known databases (including empty databases).  <see cref="ReadActiveDatabases"/> provides the databases associated with estimate databases within a node.
		/// </remarks>
		public CatalogDBEntityCollection ReadAllDatabases()
		{
			return ReadDatabases(ReadCatalogDBFilters.None);
		}

		/// <summary>
		/// Attempts to read all the active database registered with this instance.
		/// </summary>
		/// <returns>Returns a collection of catalog database entities that are active and assigned to estimates.</returns>
		/// <exception cref="CatalogDBException">
		/// A general data read error occurred.  See the <see cref="Exception.InnerException"/> for the original error.
		/// </exception>
		/// <exception cref="InvalidOperationException">The instance is not initialized.</exception>
		/// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
		/// <remarks><see cref="ReadAllDatabases"/> returns all the databases registered in the instance.</remarks>
		public CatalogDBEntityCollection ReadActiveDatabases()
		{
			return ReadDatabases(ReadCatalogDBFilters.IsActive);
		}

		/// <summary>
		/// Attempts to read the database entities matching selection criteria.
		/// </summary>
		/// <param name="filter">The filter criteria to retrieve the matching records.</param>
		/// <returns>Returns a collection of <see cref="CatalogDBEntity">catalog database entities</see>.</returns>
		/// <exception cref="CatalogDBException">
		/// A general data read error occurred.  See the <see cref="Exception.InnerException"/> for the original error.
		/// </exception>
		/// <exception cref="InvalidOperationException">The instance is not initialized.</exception>
		/// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
		public CatalogDBEntityCollection ReadDatabases(ReadCatalogDBFilters filter)
		{
			var databases = new List<CatalogDBEntity>();

			this.ReadEntities(databases);

			var filteredDatabases = CatalogDBEntity.FindDatabases(databases, filter);

			return new CatalogDBEntityCollection(filteredDatabases);
		}

		public CatalogDBEntity ReadSystemAddressBookDB()
		{
			var databases = new List<CatalogDBEntity>();

			this.ReadEntities(databases);

			// Reads unfiltered entities so the address book is found whatever its active state.
			return CatalogDBEntity.FindSystemAddressBookDB(databases);
		}

		public CatalogDBEntityCollection ReadCandidateDatabases()
		{
			// Reads raw repository rows, bypassing ReadEntities and the filter used by
			// ReadDatabases.
			var databases = ((SqlCatalogDBRepository)Repository).SelectAll();

			var databaseId = ReadEstimateDBId();

			var filteredDatabases = databases.Where(database =>
			{
				// Keeps every database except those that are both active and owned by this
				// estimate database; inactive ones owned here count as candidates.
				return !(database.IsActive && (database.Owner == databaseId));
			});

			return new CatalogDBEntityCollection(filteredDatabases);
		}

		/// <summary>
		/// Reads known databases with no estimate database association.
		/// </summary>
		/// <returns>Returns a collection of databases not owned by any estimate database.</returns>
		/// <exception cref="CatalogDBException">
		/// A general data read error occurred.  See the <see cref="Exception.InnerException"/> for the original error.
		/// </exception>
		/// <exception cref="InvalidOperationException">The instance is not initialized.</exception>
		/// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
		public CatalogDBEntityCollection ReadUnassociatedDatabases()
		{
			// Stays null when the repository is not a SqlCatalogDBRepository, so callers must
			// handle a null collection rather than an empty one.
			CatalogDBEntityCollection databases = null;

			var repository = Repository as SqlCatalogDBRepository;

			if (repository != null)
			{
				var candidates = repository.SelectAll();

				// A null owner and an empty-guid owner are both treated as unassociated.
				var links = candidates.Where(database => { return (!database.Owner.HasValue) || (database.Owner.Value == Guid.Empty); });

				databases = new CatalogDBEntityCollection(links);
			}

			return databases;
		}

		/// <summary>
		/// Applies a new data branch to database.
		/// </summary>
		/// <param name="entity">The database entity.</param>
		/// <remarks>
		/// The underlying database will updated with the corresponding branch-path parameter.  This method 
		/// changes the data directly.  As such, this will immediately take affect.
		/// </remarks>
		public void ChangeBranchInfo(CatalogDBEntity entity)
		{
			if (entity == null)
			{
				throw new ArgumentNullException("entity");
			}

			((SqlCatalogDBRepository)Repository).UpdateBranchDB(entity);
		}

		/// <summary>
		/// Writes the information about an estimating database to storage.
		/// </summary>
		/// <param name="collection">The database information to write.</param>
		/// <exception cref="CatalogDBException">
		/// A general data read error occurred.  See the <see cref="Exception.InnerException"/> for the original error.
		/// </exception>
		/// <exception cref="InvalidOperationException">The instance is not initialized.</exception>
		/// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
		public void WriteDatabases(IEnumerable<CatalogDBEntity> collection)
		{
			this.WriteEntities(collection);
		}

		/// <summary>
		/// Writes basic database management information including branch assignments to the database.
		/// </summary>
		/// <param name="entity">The catalog database management entity.</param>
		public void WriteDB(CatalogDBEntity entity)
		{
			ProcessEntityState(entity);
		}

		public void RemoveDatabase(string database)
		{
			if (string.IsNullOrEmpty(database))
			{
				throw new ArgumentNullException("database");
			}

			var entity = ReadDB(database);

			if (entity == null)
			{
				// An unknown name is ignored instead of raising an error.
				return;
			}

			// Retiring clears active, default and owner together so the database stops counting as
			// the address book and becomes a candidate again; the catalog row itself is kept.
			entity.IsActive = false;
			entity.IsDefault = false;
			entity.Owner = null;

			WriteDB(entity);
		}

		/// <summary>
		/// Associates a known database with an estimate database.
		/// </summary>
		/// <param name="database">The database catalog name without file extensions.</param>
		/// <exception cref="ArgumentException"><paramref name="database"/> cannot be null or empty string.</exception>
		/// <remarks>
		/// This method adds a candidate database to the catalog.  If the database is already registered, the registered entry is returned unchanged.
		/// </remarks>
		public CatalogDBEntity AddCandidateDB(string database)
		{
			if (string.IsNullOrEmpty(database))
			{
				throw new ArgumentNullException("database");
			}

			// Re-adding a registered name returns the existing entry unchanged and touches no
			// database settings.
			var entity = ReadDB(database);

			if (entity != null)
			{
				return entity;
			}

			var databaseId = ReadEstimateDBId();
			// Read before connecting so a second address book can be refused before anything is
			// changed.
			var defaultDatabaseEntity = ReadSystemAddressBookDB();

			using (var connection = this.ConnectionInfo.InstanceConnectionInfo.CreateOpenConnection())
			{
				var dbInfo = SqlUtilities.GetDBInfo(connection, database);

				if (dbInfo.DBType == EstimatingDBKind.Undefined)
				{
					throw new SqlDBNotSupportedException(string.Format(CultureInfo.CurrentCulture, CatalogStrings.AddCandidateDBInvalidDBExceptionMsg, database));
				}

				// Undefined kinds are refused first with a specific message; VerifySupported then
				// checks the remaining kinds.
				dbInfo.VerifySupported(dbInfo.DBType);

				if (((defaultDatabaseEntity != null) && (dbInfo.DBType == EstimatingDBKind.AddressBook)))
				{
					// Only one address book may be registered; the current one must be removed
					// first, as ChangeSystemAddressBook does.
					throw new SqlDBNotSupportedException(string.Format(CultureInfo.CurrentCulture, CatalogStrings.AddCandidateDBSingleAddressBookExceptionMsg, database));
				}

				// Owner and active flag are written inside the target database, so the connection
				// must switch to it first.
				connection.ChangeDatabase(database);

				SqlUtilities.SetDatabaseOwner(connection, databaseId);
				SqlUtilities.SetDatabaseIsActive(connection, true);

				if (dbInfo.DBType == EstimatingDBKind.AddressBook)
				{
					// Permissions are applied on a separate connection from ConnectionInfo, not
					// the instance connection still open here.
					this.PropagateAddressBookDBOnlyPermissions(database);
				}
				else if (dbInfo.DBType == EstimatingDBKind.Standard)
				{
					this.PropagateStandardDBOnlyPermissions(database);
				}
			}

			// Re-read after the changes so the returned entity reflects the catalog as it now
			// stands; failing to find it is reported as a catalog error.
			var finalDatabase = ReadDB(database);

			if (finalDatabase == null)
			{
				throw new CatalogDBException(string.Format(CultureInfo.CurrentCulture, CatalogStrings.AddCandidateDBNotFoundExceptionMsg, database));
			}

			return finalDatabase;
		}

		public void PropagateAddressBookDBOnlyPermissions(string database)
		{
			using (var connection = this.ConnectionInfo.CreateOpenConnection())
			{
				SqlUtilities.PropagateAddressBookDBOnlyPermissions(connection, database);
			}
		}

		public void PropagateStandardDBOnlyPermissions(string database)
		{
			using (var connection = this.ConnectionInfo.CreateOpenConnection())
			{
				SqlUtilities.PropagateStandardDBOnlyPermissions(connection, database);
			}
		}

		/// <summary>
		/// Updates the content pack branch path of the database catalog entry.
		/// </summary>
		/// <param name="database">The database catalog name without file extensions.</param>
		/// <param name="path">The branch path of the content pack to use.</param>
		/// <returns>Returns the <see cref="CatalogDBEntity"/> associated with the path.</returns>
		/// <exception cref="CatalogDBException">The database cannot be located.</exception>
		/// <exception cref="ArgumentException"><paramref name="database"/> cannot be null or empty string.</exception>
		/// <exception cref="ArgumentException"><paramref name="path"/> cannot be null or empty string.</exception>
		/// <remarks>
		/// Sets the path name instead of the identifier.  Small utility for when system address book not assigned and initializing.
		/// </remarks>
		public CatalogDBEntity WriteBranchPath(string database, string path)
		{
			if (string.IsNullOrEmpty(database))
			{
				// The database name is passed as the parameter-name argument, so the exception
				// names the value, not the parameter.
				throw new ArgumentException(CatalogStrings.DatabaseNameNotDefinedMsg, database);
			}

			var entity = ReadDB(database);

			if (entity == null)
			{
				// The message is formatted with the path, not the database name.
				throw new CatalogDBException(String.Format(CultureInfo.CurrentCulture, CatalogStrings.WriteBranchDBNotFoundExceptionMsg, path));
			}

			WriteBranchPath(entity, path);

			return entity;
		}

		/// <summary>
		/// Assigns a current database as the system address book.
		/// </summary>
		/// <param name="database">The database catalog catalog path.</param>
		/// <exception cref="ArgumentException"><paramref name="database"/> cannot be null or empty string.</exception>
		/// <remarks>
		/// The existing system address book, if any, is removed with <see cref="RemoveDatabase(string)"/> before the database is assigned.
		/// </remarks>
		public void ChangeSystemAddressBook(string database)
		{
			// Reading the current address book first lets AddCandidateDB pass its
			// single-address-book check.
			var currentSystem = ReadSystemAddressBookDB();

			// Any user selected database next to system is not considered necessary
			// to keep as an address book database.

			if (currentSystem != null)
			{
				RemoveDatabase(currentSystem.DBConnectionInfo.Name);
			}

			// If adding fails after the old address book was removed, the instance is left with no
			// system address book.
			var entity = AddCandidateDB(database);

			entity.IsDefault = true;
			entity.IsActive = true;
			entity.Owner = ReadEstimateDBId();

			// Default is set after registration because AddCandidateDB only writes owner and
			// active state, and returns a database already in the catalog unchanged, so active
			// state and owner are set here as well.
			WriteDB(entity);
		}

		#region Internal Methods
		private void WriteBranchPath(CatalogDBEntity entity, string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException("path", CatalogStrings.BranchPathBlankArgumentExceptionMsg);
			}

			// Well-known branch names are skipped entirely: the entity is neither changed nor
			// written.
			if (!WellKnownBranches.IsWellKnownBranchName(path))
			{
				var service = new CatalogBranchService(ConnectionInfo);

				var branch = service.WriteBranchPath(CatalogBranchType.Standard, path);

				// A null branch from the branch service leaves the entity unchanged and unsaved.
				if (branch != null)
				{
					entity.SetBranch(branch);

					WriteDB(entity);
				}
			}
		}
		#endregion
	}
	#endregion
}
