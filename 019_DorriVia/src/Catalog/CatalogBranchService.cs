namespace DorriVia.Catalog
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using DorriVia.Resources;
    using SqlClient;

    /// <summary>
    /// Represents a catalog branch service object instance.
    /// </summary>
    internal sealed class CatalogBranchService : CatalogServiceBase<CatalogBranchEntity>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CatalogBranchService"/> class.
        /// </summary>
        /// <param name="connectionInfo">The instance database connection information.</param>
        internal CatalogBranchService(EstimateDBConnectionInfo connectionInfo)
            : base(new SqlCatalogBranchRepository(connectionInfo))
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the most recently used branch identifier for the specified branch type.
        /// </summary>
        /// <param name="branchType">The branch type.</param>
        /// <returns>The most recently used branch identifier.</returns>
        /// <exception cref="CatalogUserSettingsException">An error occurs reading the most recently used branch
        /// identifier.</exception>
        public Guid? ReadMostRecentBranchId(CatalogBranchType branchType)
        {
            // Settings are read, changed and written as a whole. Holding SyncRoot across each of
            // these steps keeps callers that share this lock from overwriting each other's
            // changes.
            lock (SyncRoot)
            {
                try
                {
                    var settings = CatalogInstanceUserSettingsHelper.Read(ConnectionInfo);
                    var id = WellKnownMostRecentIdentifiers.GetIdByBranchType(branchType);
                    var item = settings.MostRecentItems.GetMostRecentItem(id);
                    return item?.GlobalRowIdentifier;
                }
                catch (Exception exception)
                {
                    // Every failure, whether in reading, looking up or writing, is logged and then
                    // rethrown as CatalogUserSettingsException with the original as the inner
                    // exception.
                    LogSettingsException(exception);
                    throw new CatalogUserSettingsException(CatalogStrings.UserSettingsExceptionMsg, exception);
                }
            }
        }

        /// <summary>
        /// Writes the most recently used branch.
        /// </summary>
        /// <param name="branchType">The branch type.</param>
        /// <param name="globalRowIdentifier">The globally unique row identifier.</param>
        /// <exception cref="CatalogUserSettingsException">An error occurs writing the most recently used branch.
        /// </exception>
        public void WriteMostRecentBranch(CatalogBranchType branchType, Guid? globalRowIdentifier)
        {
            lock (SyncRoot)
            {
                // SetMostRecentItem receives a non-nullable value. Null is therefore recorded as
                // Guid.Empty, and this is what makes .Value below always succeed.
                if (globalRowIdentifier == null)
                {
                    globalRowIdentifier = Guid.Empty;
                }

                try
                {
                    var id = WellKnownMostRecentIdentifiers.GetIdByBranchType(branchType);
                    // The settings are read afresh inside the lock, so the change applies to the
                    // latest saved copy rather than to one read earlier.
                    var settings = CatalogInstanceUserSettingsHelper.Read(ConnectionInfo);
                    settings.MostRecentItems.SetMostRecentItem(id, globalRowIdentifier.Value);
                    CatalogInstanceUserSettingsHelper.Write(ConnectionInfo, settings);
                }
                catch (Exception exception)
                {
                    LogSettingsException(exception);
                    throw new CatalogUserSettingsException(CatalogStrings.UserSettingsExceptionMsg, exception);
                }
            }
        }

        /// <summary>
        /// Clears the most recent branch paths.
        /// </summary>
        /// <param name="branchType">The branch type.</param>
        /// <exception cref="CatalogUserSettingsException">An error occurs clearing the most recent branch paths.
        /// </exception>
        public void ClearMostRecentBranchPaths(CatalogBranchType branchType)
        {
            lock (SyncRoot)
            {
                try
                {
                    var settings = CatalogInstanceUserSettingsHelper.Read(ConnectionInfo);

                    switch (branchType)
                    {
                        case CatalogBranchType.Estimate:
                            settings.MostRecentEstimateBranchPaths.Clear();
                            break;
                        case CatalogBranchType.Report:
                            settings.MostRecentReportManagerPaths.Clear();
                            break;
                        case CatalogBranchType.Standard:
                            settings.MostRecentStandardDBBranchPaths.Clear();
                            break;
                        default:
                            break;
                    }

                    CatalogInstanceUserSettingsHelper.Write(ConnectionInfo, settings);
                }
                catch (Exception exception)
                {
                    LogSettingsException(exception);
                    throw new CatalogUserSettingsException(CatalogStrings.UserSettingsExceptionMsg, exception);
                }
            }
        }

        /// <summary>
        /// Reads the user branch state collection from the branch instance user settings.
        /// </summary>
        /// <param name="branchType">The branch type.</param>
        /// <returns>The catalog branch state collection.</returns>
        public CatalogBranchStateCollection ReadUserBranchStates(CatalogBranchType branchType)
        {
            lock (SyncRoot)
            {
                try
                {
                    var settings = CatalogInstanceUserSettingsHelper.Read(ConnectionInfo);
                    // A new collection is returned, so callers can change it without altering the
                    // settings just read.
                    var branchStates = new CatalogBranchStateCollection();

                    switch (branchType)
                    {
                        case CatalogBranchType.Estimate:
                            branchStates.AddRange(settings.UserEstimateBranchStates);
                            break;
                        case CatalogBranchType.ExternalReport:
                            if (settings.UserExternalReportDBConfigurationBranchStates != null)
                            {
                                branchStates.AddRange(settings.UserExternalReportDBConfigurationBranchStates);
                            }

                            break;
                        case CatalogBranchType.Report:
                            branchStates.AddRange(settings.UserReportManagerBranchStates);
                            break;
                        case CatalogBranchType.Standard:
                            branchStates.AddRange(settings.UserStandardDBBranchStates);
                            break;
                        default:
                            break;
                    }

                    return branchStates;
                }
                catch (Exception exception)
                {
                    LogSettingsException(exception);
                    throw new CatalogUserSettingsException(CatalogStrings.UserSettingsExceptionMsg, exception);
                }
            }
        }

        /// <summary>
        /// Writes the user branch state collection to the branch instance user settings.
        /// </summary>
        /// <param name="branchType">The branch type.</param>
        /// <param name="branchStates">The catalog branch states.</param>
        public void WriteUserBranchStates(CatalogBranchType branchType, IEnumerable<CatalogBranchState> branchStates)
        {
            lock (SyncRoot)
            {
                try
                {
                    var settings = CatalogInstanceUserSettingsHelper.Read(ConnectionInfo);

                    switch (branchType)
                    {
                        case CatalogBranchType.Estimate:
                            // The stored states are replaced rather than merged, so an empty
                            // sequence clears them.
                            settings.UserEstimateBranchStates.Clear();
                            settings.UserEstimateBranchStates.AddRange(branchStates);
                            break;
                        case CatalogBranchType.ExternalReport:
                            // If the settings hold no collection for external report states, these
                            // states are dropped and the settings are written back unchanged.
                            settings.UserExternalReportDBConfigurationBranchStates?.Clear();
                            settings.UserExternalReportDBConfigurationBranchStates?.AddRange(branchStates);
                            break;
                        case CatalogBranchType.Report:
                            settings.UserReportManagerBranchStates.Clear();
                            settings.UserReportManagerBranchStates.AddRange(branchStates);
                            break;
                        case CatalogBranchType.Standard:
                            settings.UserStandardDBBranchStates.Clear();
                            settings.UserStandardDBBranchStates.AddRange(branchStates);
                            break;
                        default:
                            break;
                    }

                    CatalogInstanceUserSettingsHelper.Write(ConnectionInfo, settings);
                }
                catch (Exception exception)
                {
                    LogSettingsException(exception);
                    throw new CatalogUserSettingsException(CatalogStrings.UserSettingsExceptionMsg, exception);
                }
            }
        }

        /// <summary>
        /// Reads the most recent branch paths.
        /// </summary>
        /// <param name="branchType">The branch type.</param>
        /// <returns>The most recent branch paths.</returns>
        public IList<string> ReadMostRecentBranchPaths(CatalogBranchType branchType)
        {
            lock (SyncRoot)
            {
                try
                {
                    var settings = CatalogInstanceUserSettingsHelper.Read(ConnectionInfo);
                    System.Collections.ObjectModel.Collection<string> paths = null;

                    switch (branchType)
                    {
                        case CatalogBranchType.Estimate:
                            paths = settings.MostRecentEstimateBranchPaths;
                            break;
                        case CatalogBranchType.ExternalReport:
                            paths = settings.MostRecentExternalReportDBConfigurationBranchPaths;
                            break;
                        case CatalogBranchType.Report:
                            paths = settings.MostRecentReportManagerPaths;
                            break;
                        case CatalogBranchType.Standard:
                            paths = settings.MostRecentStandardDBBranchPaths;
                            break;
                        default:
                            break;
                    }

                    // The stored list is copied into a new list. A branch type with no list, or a
                    // list absent from the settings, gives an empty result rather than null.
                    var branchPaths = new List<string>();

                    if (paths != null)
                    {
                        branchPaths.AddRange(paths);
                    }

                    return branchPaths;
                }
                catch (Exception exception)
                {
                    LogSettingsException(exception);
                    throw new CatalogUserSettingsException(CatalogStrings.UserSettingsExceptionMsg, exception);
                }
            }
        }

        /// <summary>
        /// Writes the most recent branch paths.
        /// </summary>
        /// <param name="branchType">The branch type.</param>
        /// <param name="names">The collection of branch indexed names.</param>
        /// <param name="mostRecentName">The most recent branch indexed name.</param>
        public void WriteMostRecentBranchNames(CatalogBranchType branchType, IEnumerable<string> names, string mostRecentName)
        {
            // This is checked outside the try block, so a null argument surfaces as
            // ArgumentNullException rather than being wrapped as a settings error.
            if (names == null)
            {
                throw new ArgumentNullException(nameof(names));
            }

            lock (SyncRoot)
            {
                try
                {
                    var settings = CatalogInstanceUserSettingsHelper.Read(ConnectionInfo);
                    System.Collections.ObjectModel.Collection<string> paths = null;

                    switch (branchType)
                    {
                        case CatalogBranchType.Estimate:
                            paths = settings.MostRecentEstimateBranchPaths;
                            break;
                        case CatalogBranchType.ExternalReport:
                            paths = settings.MostRecentExternalReportDBConfigurationBranchPaths;
                            break;
                        case CatalogBranchType.Report:
                            paths = settings.MostRecentReportManagerPaths;
                            break;
                        case CatalogBranchType.Standard:
                            paths = settings.MostRecentStandardDBBranchPaths;
                            break;
                        default:
                            break;
                    }

                    // For a branch type with no list, or a list absent from the settings, nothing
                    // is written.
                    if (paths == null)
                    {
                        return;
                    }

                    // The stored list is rebuilt from scratch. The most recent name goes first,
                    // because ReadMostRecentBranchPath returns entry 0.
                    paths.Clear();

                    if (!string.IsNullOrEmpty(mostRecentName))
                    {
                        paths.Add(mostRecentName);
                    }

                    // Empty names and names already present are skipped, with the comparison
                    // case-sensitive. With mostRecentName "B" and names ["A", "B", "", "C"] the
                    // stored list is ["B", "A", "C"].
                    foreach (var name in names)
                    {
                        if (!string.IsNullOrEmpty(name) && !paths.Contains(name))
                        {
                            paths.Add(name);
                        }

                        // The count includes mostRecentName and is checked after each name, so the
                        // stored list never holds more than 16 entries. Names after the sixteenth
                        // are ignored.
                        if (paths.Count >= 16)
                        {
                            break;
                        }
                    }

                    CatalogInstanceUserSettingsHelper.Write(ConnectionInfo, settings);
                }
                catch (Exception exception)
                {
                    LogSettingsException(exception);
                    throw new CatalogUserSettingsException(CatalogStrings.UserSettingsExceptionMsg, exception);
                }
            }
        }

        /// <summary>
        /// Reads the most recent branch path for the specified branch type.
        /// </summary>
        /// <param name="branchType">The branch type.</param>
        /// <returns>The most recent branch path if one has been used; otherwise an empty string.</returns>
        public string ReadMostRecentBranchPath(CatalogBranchType branchType)
        {
            // This relies on WriteMostRecentBranchNames placing the most recent name first.
            var paths = ReadMostRecentBranchPaths(branchType);

            if (paths.Count > 0)
            {
                return paths[0];
            }

            return string.Empty;
        }

        /// <summary>
        /// Determines whether a branch entity with the specified globally unique identifier exists.
        /// </summary>
        /// <param name="id">The branch entity globally unique identifier.</param>
        public bool Exists(Guid id)
        {
            // The constructor always passes a SqlCatalogBranchRepository, so this cast holds for
            // every instance.
            return ((SqlCatalogBranchRepository)Repository).Exists(id);
        }

        /// <summary>
        /// Reads a catalog branch with the specified branch identifier from the instance database.
        /// </summary>
        /// <param name="id">The unique identifier.</param>
        /// <returns>The catalog branch object instance.</returns>
        public CatalogBranchEntity ReadBranch(Guid id)
        {
            return ((SqlCatalogBranchRepository)Repository).SelectById(id);
        }

        /// <summary>
        /// Reads a collection of branch objects with the specified catalog branch type from the instance database.
        /// </summary>
        /// <param name="branchType">The catalog branch type.</param>
        /// <returns>The catalog branch entity collection.</returns>
        public CatalogBranchEntityCollection ReadBranches(CatalogBranchType branchType)
        {
            var list = new List<CatalogBranchEntity>();
            ReadEntities(list);
            // All branches are loaded and then filtered in memory by type.
            return new CatalogBranchEntityCollection(list.Where(e => e.BranchType.Equals(branchType)));
        }

        /// <summary>
        /// Reads a collection of branch objects from the instance database.
        /// </summary>
        /// <returns>The catalog branch entity collection.</returns>
        public CatalogBranchEntityCollection ReadBranches()
        {
            var entity = new CatalogBranchEntityCollection();
            ReadEntities(entity);
            return entity;
        }

        /// <summary>
        /// Reads a collection of branch objects from the instance database starting at the path source branch
        /// and working down through the path tokens.
        /// </summary>
        /// <param name="branchType">The branch type.</param>
        /// <param name="path">The branch entity object path.</param>
        /// <returns>Catalog branch entity collection for the specified path.</returns>
        /// <exception cref="System.ArgumentNullException">The path parameter is null or empty.</exception>
        public CatalogBranchEntityCollection ReadPathBranches(CatalogBranchType branchType, string path)
        {
            // The default separator is the platform directory separator.
            return ReadPathBranches(branchType, path, Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Reads a collection of branch objects from the instance database starting at the path source branch
        /// and working down through the path tokens.
        /// </summary>
        /// <param name="branchType">The branch type.</param>
        /// <param name="path">The branch entity object path.</param>
        /// <param name="separator">The branch entity path separator.</param>
        /// <returns>Catalog branch entity collection for the specified path.</returns>
        /// <exception cref="System.ArgumentNullException">The path parameter is null or empty.</exception>
        public CatalogBranchEntityCollection ReadPathBranches(CatalogBranchType branchType, string path, char separator)
        {
            // An empty path is rejected here, unlike ReadBranchPath, which returns null, and
            // BranchPathExists, which returns true.
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException(nameof(path), CatalogStrings.BranchPathBlankArgumentExceptionMsg);
            }

            var collection = new CatalogBranchEntityCollection();
            var branches = ReadBranches(branchType);
            // ReadBranches builds a new collection on every call, so appending the well-known
            // branches affects only this lookup. They are added so a path can pass through them as
            // parents.
            branches.AddRange(WellKnownBranches.Branches);

            var separators = new List<string>();

            if (string.IsNullOrEmpty(separator.ToString(CultureInfo.InvariantCulture)))
            {
                separators.Add(Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture));
                separators.Add(Path.AltDirectorySeparatorChar.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                separators.Add(separator.ToString(CultureInfo.InvariantCulture));
            }

            path = CatalogBranchEntity.NormalizeBranchPath(path);
            // Empty entries are dropped, so leading, trailing or doubled separators change
            // nothing. "\A\\B\" gives the tokens "A" and "B".
            var tokens = path.Split(separators.ToArray(), StringSplitOptions.RemoveEmptyEntries);
            var i = 0;
            CatalogBranchEntity parent = null;

            while (i < tokens.Length)
            {
                // The counter is advanced before the check below, so ShouldSaveBranchName receives
                // the one-based position of the token. For "A\B" it is called with 1 for "A" and 2
                // for "B".
                var indexedBranchName = tokens[i++];

                if (string.IsNullOrEmpty(indexedBranchName))
                {
                    continue;
                }

                // A rejected token is skipped without moving the parent, so the next token is
                // still matched under the same parent as before.
                if (!WellKnownBranches.ShouldSaveBranchName(i, indexedBranchName))
                {
                    continue;
                }

                Guid? parentBranchId = null;

                if (parent != null)
                {
                    parentBranchId = parent.Id;
                }

                // A step matches only when type, parent and name all agree. The name test is an
                // ordinal, case-sensitive string comparison, and a first-level branch is one whose
                // ParentBranchId is null.
                var branch = branches.FirstOrDefault(b =>
                    b.BranchType == branchType
                    && b.ParentBranchId == parentBranchId
                    && b.Name == indexedBranchName);

                if (branch == null)
                {
                    // The walk stops at the first token with no match and returns the branches
                    // found so far. If only "A" and "B" exist, "A\B\C" yields [A, B].
                    break;
                }

                parent = branch;
                collection.Add(branch);
            }

            return collection;
        }

        /// <summary>
        /// Writes a collection of branch entity objects to the instance database.
        /// </summary>
        /// <param name="collection">The collection of catalog branch entity objects.</param>
        public void WriteBranches(IEnumerable<CatalogBranchEntity> collection)
        {
            WriteEntities(collection);
        }

        /// <summary>
        /// Writes a branch entity object to the instance database.
        /// </summary>
        /// <param name="entity">The catalog branch entity object.</param>
        public void WriteBranch(CatalogBranchEntity entity)
        {
            ProcessEntityState(entity);
        }

        /// <summary>
        /// Deletes a catalog branch item from the instance database.
        /// </summary>
        /// <param name="entity">The catalog branch object.</param>
        /// <exception cref="System.ArgumentNullException">The entity parameter is null.</exception>
        public void DeleteBranch(CatalogBranchEntity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            entity.Delete();
            ProcessEntityState(entity);
        }

        /// <summary>
        /// Deletes a collection of catalog branch objects from the instance database.
        /// </summary>
        /// <param name="branches">The collection of catalog branch objects.</param>
        /// <exception cref="System.ArgumentNullException">The catalog branch objects collection is null.</exception>
        public void DeleteBranches(IEnumerable<CatalogBranchEntity> branches)
        {
            if (branches == null)
            {
                throw new ArgumentNullException(nameof(branches));
            }

            ((SqlCatalogBranchRepository)Repository).DeleteBulk(branches);
        }

        /// <summary>
        /// Writes a branch path to the instance database.
        /// </summary>
        /// <param name="branchType">The branch type.</param>
        /// <param name="path">The branch entity object path.</param>
        /// <returns>The branch at the destination of the branch path.</returns>
        /// <exception cref="System.ArgumentNullException">The path parameter is null or empty.</exception>
        public CatalogBranchEntity WriteBranchPath(CatalogBranchType branchType, string path)
        {
            // The default separator is the platform directory separator.
            return WriteBranchPath(branchType, path, Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Writes a branch path to the instance database.
        /// </summary>
        /// <param name="branchType">The branch type.</param>
        /// <param name="path">The branch entity object path.</param>
        /// <param name="separator">The branch entity path separator.</param>
        /// <returns>The branch at the destination of the branch path.</returns>
        /// <exception cref="System.ArgumentNullException">The path parameter is null or empty.</exception>
        public CatalogBranchEntity WriteBranchPath(CatalogBranchType branchType, string path, char separator)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException(nameof(path), CatalogStrings.BranchPathBlankArgumentExceptionMsg);
            }

            var collection = ReadBranches(branchType);
            // ReadBranches builds a new collection on every call, so appending the well-known
            // branches affects only this lookup. They are added so a path can pass through them as
            // parents.
            collection.AddRange(WellKnownBranches.Branches);
            var separators = new List<string>();

            if (string.IsNullOrEmpty(separator.ToString(CultureInfo.InvariantCulture)))
            {
                separators.Add(Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture));
                separators.Add(Path.AltDirectorySeparatorChar.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                separators.Add(separator.ToString(CultureInfo.InvariantCulture));
            }

            path = CatalogBranchEntity.NormalizeBranchPath(path);
            var tokens = path.Split(separators.ToArray(), StringSplitOptions.RemoveEmptyEntries);
            var i = 0;
            CatalogBranchEntity parent = null;

            while (i < tokens.Length)
            {
                var indexedBranchName = tokens[i++];

                if (string.IsNullOrEmpty(indexedBranchName))
                {
                    continue;
                }

                // As in ReadPathBranches, the counter passed here is already one-based, and a
                // skipped token leaves the parent where it was.
                if (!WellKnownBranches.ShouldSaveBranchName(i, indexedBranchName))
                {
                    continue;
                }

                Guid? parentBranchId = null;

                if (parent != null)
                {
                    parentBranchId = parent.Id;
                }

                var branch = collection.FirstOrDefault(b =>
                    b.BranchType == branchType
                    && b.ParentBranchId == parentBranchId
                    && b.Name == indexedBranchName);

                // A missing step is created, expanded and under the current parent. Each later
                // token then nests beneath it, so "A\B\C" with only "A" stored creates "B" and
                // then "C" under it.
                if (branch == null)
                {
                    // New branches start expanded.
                    branch = new CatalogBranchEntity()
                    {
                        BranchType = branchType,
                        IsExpanded = true,
                        Name = indexedBranchName,
                        ParentBranchId = parentBranchId
                    };

                    // The new branch is written before the walk goes on. Adding it to the local
                    // collection keeps this collection in step with what is now stored.
                    WriteBranch(branch);
                    collection.Add(branch);
                }

                parent = branch;
            }

            // This is null when the path held no token that passed ShouldSaveBranchName, and the
            // last branch of the path otherwise.
            return parent;
        }

        /// <summary>
        /// Determines whether a specified catalog branch path exists.
        /// </summary>
        /// <param name="branchType">The branch type.</param>
        /// <param name="path">The catalog branch path to test.</param>
        /// <returns><c>true</c> if the path exists otherwise <c>false</c>.</returns>
        public bool BranchPathExists(CatalogBranchType branchType, string path)
        {
            // The default separator is the platform directory separator.
            return BranchPathExists(branchType, path, Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Determines whether a specified catalog branch path exists.
        /// </summary>
        /// <param name="branchType">The branch type.</param>
        /// <param name="path">The catalog branch path to test.</param>
        /// <param name="separator">The catalog branch path separator.</param>
        /// <returns><c>true</c> if the path exists otherwise <c>false</c>.</returns>
        public bool BranchPathExists(CatalogBranchType branchType, string path, char separator)
        {
            if (string.IsNullOrEmpty(path))
            {
                // An empty path counts as existing here, while ReadBranchPath returns null for it
                // and ReadPathBranches and WriteBranchPath throw.
                return true;
            }

            // Check well known branch paths first...
            if (WellKnownBranches.Branches.Any(b => b.BranchType == branchType && b.Name == path))
            {
                return true;
            }

            // The well-known check above compares the whole unsplit path with a branch name. Any
            // other path is walked token by token.
            return ReadBranchPath(branchType, path, separator) != null;
        }

        /// <summary>
        /// Reads a branch path from the instance database.
        /// </summary>
        /// <param name="branchType">The branch type.</param>
        /// <param name="path">The branch entity object path.</param>
        /// <returns>Catalog branch at the specified path, if it exists otherwise <c>null</c>.</returns>
        public CatalogBranchEntity ReadBranchPath(CatalogBranchType branchType, string path)
        {
            // The default separator is the platform directory separator.
            return ReadBranchPath(branchType, path, Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Reads a branch path from the instance database.
        /// </summary>
        /// <param name="branchType">The branch type.</param>
        /// <param name="path">The branch entity object path.</param>
        /// <param name="separator">The branch entity path separator.</param>
        /// <returns>Catalog branch at the specified path, if it exists otherwise <c>null</c>.</returns>
        public CatalogBranchEntity ReadBranchPath(CatalogBranchType branchType, string path, char separator)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            var collection = ReadBranches(branchType);
            // ReadBranches builds a new collection on every call, so appending the well-known
            // branches affects only this lookup. They are added so a path can pass through them as
            // parents.
            collection.AddRange(WellKnownBranches.Branches);
            var separators = new List<string>();

            if (string.IsNullOrEmpty(separator.ToString(CultureInfo.InvariantCulture)))
            {
                separators.Add(Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture));
                separators.Add(Path.AltDirectorySeparatorChar.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                separators.Add(separator.ToString(CultureInfo.InvariantCulture));
            }

            path = CatalogBranchEntity.NormalizeBranchPath(path);
            var tokens = path.Split(separators.ToArray(), StringSplitOptions.RemoveEmptyEntries);
            var i = 0;
            CatalogBranchEntity parent = null;

            while (i < tokens.Length)
            {
                var indexedBranchName = tokens[i++];

                if (string.IsNullOrEmpty(indexedBranchName))
                {
                    continue;
                }

                // As in ReadPathBranches, the counter passed here is already one-based, and a
                // skipped token leaves the parent where it was.
                if (!WellKnownBranches.ShouldSaveBranchName(i, indexedBranchName))
                {
                    continue;
                }

                Guid? parentBranchId = null;

                if (parent != null)
                {
                    parentBranchId = parent.Id;
                }

                var branch = collection.FirstOrDefault(b =>
                    b.BranchType == branchType
                    && b.ParentBranchId == parentBranchId
                    && b.Name == indexedBranchName);

                if (branch == null)
                {
                    return null;
                }

                parent = branch;
            }

            // This is null when no token passed ShouldSaveBranchName, so such a path is reported
            // as not existing.
            return parent;
        }

        #endregion
    }
}
