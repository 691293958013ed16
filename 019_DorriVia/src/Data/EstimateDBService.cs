using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DorriVia.Algorithms;
using DorriVia.Licensing;
using Sage.Linq;

namespace DorriVia.Data
{
    /// <summary>
    /// Provides access to services for an estimate database.
    /// </summary>
    public sealed class EstimateDBService : EntityService
    {
        #region Constants

        /// <summary>
        /// The trailing space separates the prefix from whatever the strategy appends to make the
        /// name unique.
        /// </summary>
        private const string DefaultEstimatePrefix = "Estimate ";

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs an instance.
        /// </summary>
        /// <param name="connectionInfo">Connection information used to connect to the database for this instance.</param>
        /// <exception cref="System.ArgumentException">Thrown if the connection information is not completed.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown if <paramref name="connectionInfo"/> is null.</exception>
        public EstimateDBService(EstimateDBConnectionInfo connectionInfo)
            : base(connectionInfo)
        {
            // Throws before the connection info is stored when it is null or incomplete, so a
            // constructed instance always has a validated ConnectionInfo.
            ValidationCache.Validate(connectionInfo);
            ConnectionInfo = connectionInfo;
        }

        #endregion

        #region Properties

        internal EstimateDBConnectionInfo ConnectionInfo
        {
            get;
        }

        #endregion

        /// <summary>
        /// Reads the estimate database identified by the active estimating system info.
        /// </summary>
        /// <returns>The database connection information or null there is no active estimating system info.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static EstimateDBConnectionInfo ReadActiveEstimateDB()
        {
            var activeSystemInfo = EstimatingSystemInfoHelper.ActiveSystemInfo;
            // The null-conditional check makes a missing system info count as empty, so it returns
            // null before EstimatesDatabase is read.
            if (string.IsNullOrEmpty(activeSystemInfo?.ServerInstance) || string.IsNullOrEmpty(activeSystemInfo.EstimatesDatabase))
            {
                return null;
            }
            return new EstimateDBConnectionInfo(InstanceConnectionInfo.FromSystemInfo(activeSystemInfo), activeSystemInfo.EstimatesDatabase);
        }

        /// <summary>
        /// Reads the default address book database connection information.
        /// </summary>
        /// <returns>The connection information for the default address book or null if no default address book exists.</returns>
        public AddressBookDBConnectionInfo ReadDefaultAddressBookDBConnectionInfo()
        {
            return UseStrategy(strategy => strategy.ReadDefaultAddressBookDBConnectionInfo());
        }

        /// <summary>
        /// Reads all builds in the database.
        /// </summary>
        /// <returns>A list of builds.</returns>
        public IList<BuildInfoEntity> ReadBuildsInfo()
        {
            return UseStrategy(strategy => strategy.ReadBuildsInfo());
        }

        /// <summary>
        /// Reads all city cost indexes in the database.
        /// </summary>
        /// <returns>A list of city cost indexes.</returns>
        public IList<CityCostIndexEntity> ReadCityCostIndexes()
        {
            return UseStrategy(strategy => strategy.ReadCityCostIndexes());
        }

        /// <summary>
        /// Reads all cover pages in the database.
        /// </summary>
        /// <returns>A list of cover pages.</returns>
        public IList<CoverPageInfoEntity> ReadCoverPagesInfo()
        {
            return UseStrategy(strategy => strategy.ReadCoverPagesInfo());
        }

        /// <summary>
        /// Reads all crews in the database.
        /// </summary>
        /// <returns>A list of crews.</returns>
        public IList<CrewInfoEntity> ReadCrewsInfo()
        {
            return UseStrategy(strategy => strategy.ReadCrewsInfo());
        }

        /// <summary>
        /// Indicates whether the specified named estimate exists.
        /// </summary>
        /// <param name="estimateId">The unique identifier of the estimate.</param>
        /// <returns><b>true</b> if the named estimate exists; <b>false</b> otherwise.</returns>
        public bool EstimateExists(Guid estimateId)
        {
            return UseStrategy(strategy => strategy.EstimateExists(estimateId));
        }

        /// <summary>
        /// Indicates whether the specified named estimate exists.
        /// </summary>
        /// <param name="estimateName">The name of the estimate.</param>
        /// <returns><b>true</b> if the named estimate exists; <b>false</b> otherwise.</returns>
        public bool EstimateExists(string estimateName)
        {
            return UseStrategy(strategy => strategy.EstimateExists(estimateName));
        }

        /// <summary>
        /// Indicates whether the specified named estimate exists in the specified branch.
        /// </summary>
        /// <param name="estimateName">The name of the estimate.</param>
        /// <param name="branch">The optional branch.</param>
        /// <returns><b>true</b> if the named estimate exists; <b>false</b> otherwise.</returns>
        public bool EstimateExists(string estimateName, BranchEntity branch)
        {
            // A null branch is passed on as Guid.Empty.
            Guid branchId = branch?.Id ?? Guid.Empty;
            return UseStrategy(strategy => strategy.EstimateExistsInBranch(estimateName, branchId));
        }

        /// <summary>
        /// Reads information about the specified estimate in the database.
        /// </summary>
        /// <param name="estimateId">The unique identifier of the estimate to read information about.</param>
        /// <returns>Immutable information about the estimate or <b>null</b> if the specified estimate does not exist in the database.</returns>
        public EstimateInfo ReadEstimateInfo(Guid estimateId)
        {
            return UseStrategy(strategy => strategy.ReadEstimateInfo(estimateId));
        }

        /// <summary>
        /// Reads information about all estimates in the database.
        /// </summary>
        /// <returns>A list of immutable information about the estimates in the database.</returns>
        public IList<EstimateInfo> ReadEstimatesInfo()
        {
            return UseStrategy(strategy => strategy.ReadEstimatesInfo());
        }

        /// <summary>
        /// Reads information about all valid estimates in the database.
        /// </summary>
        /// <returns>A list of immutable information about the estimates in the database.</returns>
        public IList<EstimateInfo> ReadValidEstimatesInfo()
        {
            return UseStrategy(strategy => strategy.ReadValidEstimatesInfo());
        }

        /// <summary>
        /// Reads information about all estimates with the given name in the database.
        /// </summary>
        /// <returns>A list of immutable information about the estimates in the database found by name or an empty list if there are no estimates with the given name.</returns>
        public IList<EstimateInfo> ReadEstimatesInfo(string estimateName)
        {
            return UseStrategy(strategy => strategy.ReadEstimatesInfo(estimateName));
        }

        /// <summary>
        /// Reads information about all estimates in the database for the specified branch.
        /// </summary>
        /// <param name="branch">The optional branch or null to include all branches.</param>
        /// <returns>A list of immutable information about the estimates in the database or an empty list if there are no estimates for the specified branch (or for any branches when the branch is null).</returns>
        public IList<EstimateInfo> ReadEstimatesInfoByBranch(BranchEntity branch)
        {
            // A null branch becomes Guid.Empty, which this method's contract treats as all
            // branches.
            Guid branchId = branch?.Id ?? Guid.Empty;
            return UseStrategy(strategy => strategy.ReadEstimatesInfoByBranchId(branchId));
        }

        /// <summary>
        /// Reads all general settings in the database.
        /// </summary>
        /// <returns>A list of general settings.</returns>
        public IList<GeneralSettingsInfoEntity> ReadGeneralSettingsInfo()
        {
            return UseStrategy(strategy => strategy.ReadGeneralSettingsInfo());
        }

        /// <summary>
        /// Reads all projects in the database.
        /// </summary>
        /// <returns>A list of projects.</returns>
        public IList<ProjectInfoEntity> ReadProjectsInfo()
        {
            return UseStrategy(strategy => strategy.ReadProjectsInfo());
        }

        /// <summary>
        /// Gets the list of user field names that are stored in the database.
        /// </summary>
        /// <returns>A list of the user field names found in the database.</returns>
        /// <remarks>
        /// The list will exclude any user field names for entities that are not present in the database.
        /// In this way, the user field configuration within an estimate database can be used to produce a subset
        /// of user fields.
        /// </remarks>
        public IList<UserFieldNamesEntity> ReadUserFieldNames()
        {
            return UseStrategy(strategy => strategy.ReadUserFieldNames());
        }

        /// <summary>
        /// Reads all totals.
        /// </summary>
        /// <returns>A list of totals.</returns>
        public IList<TotalsInfoEntity> ReadTotalsInfo()
        {
            return UseStrategy(strategy => strategy.ReadTotalsInfo());
        }

        /// <summary>
        /// Reads all unit conversions systems.
        /// </summary>
        /// <returns>A list of <see cref="UnitConversionSystemEntity"/>.</returns>
        public UnitConversionSystemEntityCollection ReadUnitConversionSystems()
        {
            return UseStrategy(strategy => strategy.ReadUnitConversionSystems());
        }

        /// <summary>
        /// Reads all activate standard DB links.
        /// </summary>
        /// <returns>A list of <see cref="StandardDBLinkEntity"/>where IsActive = true and IsOrdered = false.</returns>
        public IList<StandardDBLinkEntity> ReadActivateStandardDBLinksInfo()
        {
            return UseStrategy(strategy => strategy.ReadActivateStandardDBLinksInfo());
        }

        /// <summary>
        /// Read what fields field will be recommended to the user on the Create Estimate Window.
        /// </summary>
        /// <returns> A list of <see cref="EstimateRecommendedFieldEntity"/>.</returns>
        public EstimateRecommendedFieldEntityCollection ReadEstimateRecommendedFields()
        {
            return UseStrategy(strategy => strategy.ReadEstimateRecommendedFields());
        }
        /// <summary>
        /// Reads the next default estimate name for this instance.
        /// </summary>
        /// <returns>The next default estimate name.</returns>
        public string ReadNextDefaultEstimateName()
        {
            return ReadNextDefaultEstimateName(DefaultEstimatePrefix);
        }

        /// <summary>
        /// Reads the next default estimate name for this instance.
        /// </summary>
        /// <param name="namePrefix">The prefix for the name.</param>
        /// <returns>The next default estimate name.</returns>
        public string ReadNextDefaultEstimateName(string namePrefix)
        {
            return UseStrategy(strategy => strategy.ReadNextDefaultEstimateName(namePrefix));
        }

        /// <summary>
        /// Reads the next default estimate name for this instance.
        /// </summary>
        /// <param name="entity">The branch entity </param>
        /// <returns>The next default estimate name.</returns>
        public string ReadNextDefaultEstimateNameByBranch(BranchEntity entity)
        {
            return ReadNextDefaultEstimateNameByBranch(DefaultEstimatePrefix, entity);
        }

        /// <summary>
        /// Reads the next default estimate name for this instance.
        /// </summary>
        /// <param name="namePrefix">The prefix for the name.</param>
        /// <param name="entity">The branch entity </param>
        /// <returns>The next default estimate name.</returns>
        public string ReadNextDefaultEstimateNameByBranch(string namePrefix, BranchEntity entity)
        {
            // A null branch is passed on as Guid.Empty, the same value the other branch lookups
            // use.
            Guid branchId = entity?.Id ?? Guid.Empty;
            return ReadNextDefaultEstimateNameInternal(namePrefix, branchId);
        }

        /// <summary>
        /// Gets a collection of the MRU estimates, with supporting information, that have been opened by the current user.
        /// </summary>
        /// <param name="maximumCount">The maximum number of the user's most recently accessed estimates to return.</param>
        /// <returns>A collection of MRU estimates.</returns>
        public MostRecentUsedEstimateInfoCollection ReadCurrentUserMostRecentUsedEstimatesInfo(int maximumCount)
        {
            return UseStrategy(strategy => strategy.ReadCurrentUserMostRecentUsedEstimatesInfo(maximumCount));
        }

        /// <summary>
        /// Creates an estimate with the specified name.
        /// </summary>
        /// <param name="estimateName">The friendly name for the estimate.</param>
        /// <returns>Connection information for the estimate.</returns>
        public EstimateConnectionInfo CreateEstimate(string estimateName)
        {
            var creationInfo = new EstimateCreationInfo(estimateName);
            return CreateEstimate(creationInfo);
        }

        /// <summary>
        /// Creates an estimate with the specified creation information.
        /// </summary>
        /// <param name="creationInfo">Creation information (including name, source build (optional),
        /// initial region, etc.) for the new estimate.</param>
        /// <returns>Connection information for the estimate.</returns>
        public EstimateConnectionInfo CreateEstimate(EstimateCreationInfo creationInfo)
        {
            using (var serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                return CreateEstimate(serviceStrategyFactory, creationInfo);
            }
        }


        /// <summary>
        /// Deletes the estimate of the specified name in the database.
        /// </summary>
        /// <param name="estimateName">The name of the estimate to delete.</param>
        /// <param name="branch">The optional branch.</param>
        public void DeleteEstimate(string estimateName, BranchEntity branch)
        {
            // A null or empty name returns without error and deletes nothing.
            if (string.IsNullOrEmpty(estimateName))
            {
                return;
            }
            // A null branch becomes Guid.Empty, so the name is searched among the estimates read
            // for that id.
            Guid branchId = branch?.Id ?? Guid.Empty;
            UseStrategy(strategy =>
                        {
                            // Names are compared with ==, which is exact and case-sensitive. If
                            // several estimates in the branch share the name, only the first is
                            // deleted. If none match, null is passed on.
                            var estimateInfo = strategy.ReadEstimatesInfoByBranchId(branchId)
                                                       .FirstOrDefault(i => i.Name == estimateName);
                            // false indicates do not check to see if it is locked.
                            strategy.DeleteEstimateInternal(estimateInfo, false, false);
                            return 0;
                        });
        }

        /// <summary>
        /// Deletes an estimate in the database from a connection info.
        /// </summary>
        /// <param name="estimateId">The unique identifier of the estimate to delete.</param>
        public void DeleteEstimate(Guid estimateId)
        {
            UseStrategy(strategy =>
                {
                    EstimateInfo estimateInfo = strategy.ReadEstimateInfo(estimateId);
                    // false indicates do not check to see if it is locked.
                    strategy.DeleteEstimateInternal(estimateInfo, false, false);
                    return 0;
                });
        }

        /// <summary>
        /// Permanently deletes an estimate in the database from a connection info.
        /// </summary>
        /// <param name="estimateConnectionInfo">The estimate to permanently delete.</param>
        public void PermanentlyDeleteEstimate(EstimateConnectionInfo estimateConnectionInfo)
        {
            // Checked before a strategy factory is opened.
            if (estimateConnectionInfo == null)
            {
                throw new ArgumentNullException(nameof(estimateConnectionInfo));
            }
            UseStrategy(strategy =>
            {
                EstimateInfo estimateInfo = strategy.ReadEstimateInfo(estimateConnectionInfo.Identity);
                // false indicates don't check to see if it is locked.
                strategy.DeleteEstimateInternal(estimateInfo, false, true);
                return 0;
            });
        }

        /// <summary>
        /// Merges the specified estimates.
        /// </summary>
        /// <param name="mergeEstimatesInfo">The merge estimates information.</param>
        /// <returns>Connection information for the target estimate.</returns>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="mergeEstimatesInfo"/> is null.</exception>
        /// <exception cref="ArgumentException">Thrown if something is wrong in the creation information or database.</exception>
        public EstimateConnectionInfo MergeEstimates(MergeEstimatesInfo mergeEstimatesInfo)
        {
            MergeEstimatesInfo info = mergeEstimatesInfo ??
                                      throw new ArgumentNullException(nameof(mergeEstimatesInfo));
            // Validated before the target is created, so invalid merge information throws without
            // leaving a new estimate behind.
            info.Validate();
            // Reset before anything is created, so the catch below deletes only an estimate made
            // by this call. A target id left on a reused info object would otherwise be deleted
            // when this merge fails.
            info.TargetEstimateId = 0;
            // Cleared so only estimates locked by this call end up in the connection map that the
            // merge reads.
            info.EstimateConnections.Clear();
            using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                // The finally block runs after the catch, so a failed merge deletes the target
                // while its temporary lock is still held. Every lock taken is released on success
                // and on failure, and before the factory is disposed.
                try
                {
                    EstimateCreationInfo creationInfo = new EstimateCreationInfo(info.TargetEstimateName);
                    // The target is created with the same factory that takes the locks and runs
                    // the merge. That factory is disposed only after the locks are released.
                    EstimateConnectionInfo targetEstimateConnectionInfo = CreateEstimate(serviceStrategyFactory, creationInfo);
                    // Stored right after creation, before locking or merging, so any later failure
                    // finds a non-zero id and removes the half-built target.
                    info.TargetEstimateId = targetEstimateConnectionInfo.Identity;
                    // Locks are taken after the target exists, because the target's identity is
                    // needed to lock it and to add it to the connection map.
                    LockAllMergeEstimates(serviceStrategyFactory, info, targetEstimateConnectionInfo);
                    IEstimateDBServiceStrategy estimateDBServiceStrategy = serviceStrategyFactory.CreateEstimateDBServiceStrategy(ConnectionInfo, ReadOptions);
                    estimateDBServiceStrategy.MergeEstimates(info);
                    EntityReadOptions readOptions = new EntityReadOptions();
                    EntityReadCacheSet cacheSet = new EntityReadCacheSet(targetEstimateConnectionInfo, readOptions);
                    // Recalculation runs after the merge has filled the target and before factors
                    // are applied, so SetCostIndex reads the recalculated items.
                    serviceStrategyFactory.CreateEstimateServiceStrategy(targetEstimateConnectionInfo, readOptions, cacheSet).Recalculate();
                    if (mergeEstimatesInfo.ApplyFactorsAfterMerge)
                    {
                        SetCostIndex(serviceStrategyFactory, targetEstimateConnectionInfo);
                    }
                    // Returns null when the target cannot be read back. No exception is raised in
                    // that case, so the new estimate is not deleted.
                    return estimateDBServiceStrategy.ReadEstimateInfo(targetEstimateConnectionInfo.Identity)?.ConnectionInfo;
                }
                catch
                {
                    if (info.TargetEstimateId != 0)
                    {
                        try
                        {
                            IEstimateDBServiceStrategy estimateDBServiceStrategy = serviceStrategyFactory.CreateEstimateDBServiceStrategy(ConnectionInfo, null);
                            EstimateInfo estimateInfo = estimateDBServiceStrategy.ReadEstimateInfo(info.TargetEstimateId);
                            // This runs before the finally block has disposed the temporary locks,
                            // so the target is deleted while this merge still holds its lock. Any
                            // failure here is swallowed so the original exception is what
                            // propagates.
                            estimateDBServiceStrategy.DeleteEstimateInternal(estimateInfo, true, false);
                        }
                        catch
                        {
                            // ignore failures - we are already failing with a bigger problem.
                        }
                    }
                    // A bare throw keeps the original exception and stack trace after the cleanup
                    // attempt.
                    throw;
                }
                finally
                {
                    // unlock all the estimates
                    UnlockAllMergeEstimates(info);
                }
            }
        }

        /// <summary>
        /// Writes the branch if it has pending changes.
        /// </summary>
        /// <param name="estimateDBConnectionInfo">The estimate database holding the branch.</param>
        /// <param name="entity">The optional branch.</param>
        internal static void WriteBranchEntityIfPendingWrite(EstimateDBConnectionInfo estimateDBConnectionInfo, BranchEntity entity)
        {
            // A null branch, or one with no pending changes, is not written.
            if (entity != null && Entity.IsWritePendingEntityState(entity.EntityState))
            {
                var branchService = new BranchService(estimateDBConnectionInfo);
                branchService.WriteEntity(entity);
            }
        }

        /// <summary>
        /// Applies the first city cost index of the target estimate to its items and writes them.
        /// </summary>
        /// <param name="serviceStrategyFactory">Object that constructs strategy instances.</param>
        /// <param name="targetEstimateConnectionInfo">The estimate to update.</param>
        internal static void SetCostIndex(IServiceStrategyFactory serviceStrategyFactory, EstimateConnectionInfo targetEstimateConnectionInfo)
        {
            EntityReadOptions readOptions = new EntityReadOptions();
            EntityReadCacheSet cacheSet = new EntityReadCacheSet(targetEstimateConnectionInfo, readOptions);
            // Phases are keyed by PhaseCode so the helper can look up each item's phase.
            Dictionary<string, PhaseEntity> phases = Sage.Linq.Enumerable.ToDictionarySetCapacityIgnoreDuplicates<PhaseEntity, string>(
                serviceStrategyFactory.CreatePhaseServiceStrategy(targetEstimateConnectionInfo, readOptions, cacheSet).ReadGroupPhases(true),
                phase => phase.PhaseCode);
            IEstimateItemServiceStrategy itemServiceStrategy = serviceStrategyFactory.CreateEstimateItemServiceStrategy(targetEstimateConnectionInfo, readOptions, cacheSet);
            EstimateItemEntityCollection items = new EstimateItemEntityCollection();
            // The callback sizes the collection before the items are added to it.
            itemServiceStrategy.ReadItems(items, capacity => { items.Capacity = capacity; });
            CityCostIndexEntityCollection cityCostIndexes = serviceStrategyFactory.CreateCityCostIndexServiceStrategy(targetEstimateConnectionInfo, readOptions, cacheSet).ReadCityCostIndexes();
            // Only the first city cost index is applied. When the estimate has none, null is
            // passed, and all items are still written back on the next line.
            CityCostIndexHelper.SetCityCostIndexFactors(cityCostIndexes.Count > 0 ? cityCostIndexes[0] : null, phases, items, true);
            itemServiceStrategy.WriteEntities<EstimateItemEntity>(items);
        }

        internal IList<CoverPageInfoEntity> ReadCoverPagesInfoByEstimateIdentities(ISet<int> estimateIdentities)
        {
            return UseStrategy(strategy => strategy.ReadCoverPagesInfoByEstimateIdentities(estimateIdentities));
        }

        internal IList<CrewInfoEntity> ReadCrewsInfoByEstimateIdentities(ISet<int> estimateIdentities)
        {
            return UseStrategy(strategy => strategy.ReadCrewsInfoByEstimateIdentities(estimateIdentities));
        }

        internal IList<GeneralSettingsInfoEntity> ReadGeneralSettingsInfoByEstimateIdentities(ISet<int> estimateIdentities)
        {
            return UseStrategy(strategy => strategy.ReadGeneralSettingsInfoByEstimateIdentities(estimateIdentities));
        }

        internal IList<ProjectInfoEntity> ReadProjectsInfoByEstimateIdentities(ISet<int> estimateIdentities)
        {
            return UseStrategy(strategy => strategy.ReadProjectsInfoByEstimateIdentities(estimateIdentities));
        }

        internal IList<UserFieldNamesEntity> ReadUserFieldNamesByEstimateIdentities(ISet<int> estimateIdentities)
        {
            return UseStrategy(strategy => strategy.ReadUserFieldNamesByEstimateIdentities(estimateIdentities));
        }

        internal NamedNoteEntityCollection ReadNamedNotes()
        {
            return UseStrategy(strategy => strategy.ReadNamedNotes());
        }

        internal IList<NamedNoteEntity> ReadNamedNotesByEstimateIdentities(ISet<int> estimateIdentities)
        {
            return UseStrategy(strategy => strategy.ReadNamedNotesByEstimateIdentities(estimateIdentities));
        }

        internal IList<EstimateInfo> ReadEstimatesInfoByEstimateIdentities(ICollection<int> estimateIdentities)
        {
            return UseStrategy(strategy => strategy.ReadEstimatesInfo(estimateIdentities));
        }

        internal IList<EstimateInfo> ReadEstimatesInfoByBranchId(Guid branchId)
        {
            return UseStrategy(strategy => strategy.ReadEstimatesInfoByBranchId(branchId));
        }

        internal IList<SubcontractorEntity> ReadSubcontractors()
        {
            return UseStrategy(strategy => strategy.ReadSubcontractors());
        }

        internal IList<FormattedFieldEntity> ReadFormattedFields()
        {
            return UseStrategy(strategy => strategy.ReadFormattedFields());
        }

        internal IList<FormattedFieldEntity> ReadFormattedFieldsByEstimateIds(ISet<int> estimateIds)
        {
            return UseStrategy(strategy => strategy.ReadFormattedFieldsByEstimateIds(estimateIds));
        }

        internal IList<WbsDefinitionEntity> ReadWbsDefinitions()
        {
            return UseStrategy(strategy => strategy.ReadWbsDefinitions());
        }

        internal IList<WbsDefinitionEntity> ReadWbsDefinitionsByEstimateIds(ISet<int> estimateIdentities)
        {
            return UseStrategy(strategy => strategy.ReadWbsDefinitionsByEstimateIds(estimateIdentities));
        }

        internal ExternalToolEntityCollection ReadSharedAndCurrentUserExternalTools()
        {
            return UseStrategy(strategy => strategy.ReadSharedAndCurrentUserExternalTools());
        }

        internal EstimateSettingsGroupOrderEntityCollection ReadEstimateSettingsGroupsOrder()
        {
            return UseStrategy(strategy => strategy.ReadEstimateSettingsGroupsOrder());
        }

        internal StandardDBSettingsGroupOrderEntityCollection ReadStandardDBSettingsGroupsOrder()
        {
            return UseStrategy(strategy => strategy.ReadStandardDBSettingsGroupsOrder());
        }

        internal SpreadsheetFilterEntityCollection ReadSharedAndCurrentUserSpreadsheetFilters()
        {
            return UseStrategy(strategy => strategy.ReadSharedAndCurrentUserSpreadsheetFilters());
        }

        internal SpreadsheetFilterEntity ReadSpreadsheetFilter(int filterId)
        {
            return UseStrategy(strategy => strategy.ReadSpreadsheetFilter(filterId));
        }

        internal IList<TotalsInfoEntity> ReadTotalsInfoStoredOnly()
        {
            return UseStrategy(strategy => strategy.ReadTotalsInfoStoredOnly());
        }

        internal IList<TotalsInfoEntity> ReadTotalsInfoStoredOnlyByEstimateIdentities(ISet<int> estimateIdentities)
        {
            return UseStrategy(strategy => strategy.ReadTotalsInfoStoredOnlyByEstimateIdentities(estimateIdentities));
        }

        internal DeletedEstimateAuditEntityCollection ReadDeletedEstimateAudits()
        {
            return UseStrategy(strategy => strategy.ReadDeletedEstimateAudits());
        }

        internal void WriteMissingDefaultUnitConversionSystems()
        {
            UseStrategy(strategy => { strategy.WriteMissingDefaultUnitConversionSystems(); });
        }

        /// <summary>
        /// Takes the branch id directly, so callers that hold only an id skip the BranchEntity
        /// lookup.
        /// </summary>
        internal string ReadNextDefaultEstimateNameInternal(string namePrefix, Guid branchId)
        {
            return UseStrategy(strategy => strategy.ReadNextDefaultEstimateNameByBranch(namePrefix, branchId));
        }

        internal EstimateInfo ReadEstimateInfoInternal(int estimateIdentity)
        {
            return UseStrategy(strategy => strategy.ReadEstimateInfo(estimateIdentity));
        }

        /// <summary>
        /// Defaults to performing the lock check and to a deletion that is not permanent.
        /// </summary>
        internal void DeleteEstimateInternal(int estimateIdentity)
        {
            DeleteEstimateInternal(estimateIdentity, false);
        }

        internal void DeleteEstimateInternal(int estimateIdentity, bool bypassLockCheck)
        {
            UseStrategy(strategy =>
            {
                strategy.DeleteEstimateInternal(estimateIdentity, bypassLockCheck, false);
                return 0;
            });
        }

        internal void DeleteEstimateInternal(int estimateIdentity, bool bypassLockCheck, bool permanentlyDeleteEstimate)
        {
            UseStrategy(strategy =>
            {
                strategy.DeleteEstimateInternal(estimateIdentity, bypassLockCheck, permanentlyDeleteEstimate);
                return 0;
            });
        }

        internal EstimateDBSizeInfo ReadSizeInfo()
        {
            return UseStrategy(strategy => strategy.ReadSizeInfo());
        }

        internal IDictionary<int, int> ReadItemCounts()
        {
            return UseStrategy(strategy => strategy.ReadItemCounts());
        }

        internal IDictionary<int, int> ReadItemCountsByEstimateIdentities(ISet<int> estimateIdentities)
        {
            return UseStrategy(strategy => strategy.ReadItemCountsByEstimateIdentities(estimateIdentities));
        }

        /// <summary>
        /// Unlocks all of the specified estimates and then clears the list of connections.
        /// </summary>
        /// <param name="info">Information about the merge.</param>
        private static void UnlockAllMergeEstimates(MergeEstimatesInfo info)
        {
            // The list is cleared after disposing, so a second call does not dispose the same
            // locks again.
            foreach (var temporaryLock in info.EstimateLocks)
            {
                temporaryLock.Dispose();
            }
            info.EstimateLocks.Clear();
        }

        /// <summary>
        /// Creates an estimate using the specified service strategy factory and estimate creation information.
        /// </summary>
        /// <param name="serviceStrategyFactory">Object that constructs strategy instances.</param>
        /// <param name="creationInfo">Creation information (including name, source build (optional),
        /// initial region, etc.) for the new estimate.</param>
        /// <returns>Connection information for the new estimate.</returns>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="creationInfo"/> is null.</exception>
        /// <exception cref="ArgumentException">Thrown if something is wrong in the creation info or the database.</exception>
        private EstimateConnectionInfo CreateEstimate(IServiceStrategyFactory serviceStrategyFactory,
            EstimateCreationInfo creationInfo)
        {
            if (creationInfo == null)
            {
                throw new ArgumentNullException(nameof(creationInfo));
            }
            // Validated before anything is written. An invalid request throws without touching the
            // branch or creating an estimate.
            creationInfo.Validate();
            // The branch is persisted before the estimate is created, so the new estimate is
            // stored against a written branch. A null branch or one with no pending changes is
            // skipped.
            WriteBranchEntityIfPendingWrite(ConnectionInfo, creationInfo.Branch);
            IEstimateDBServiceStrategy estimateDBServiceStrategy = serviceStrategyFactory.CreateEstimateDBServiceStrategy(ConnectionInfo, ReadOptions);
            IList<Entity> entities = creationInfo.GetEntities(serviceStrategyFactory);
            EstimateConnectionInfo estimateConnectionInfo = estimateDBServiceStrategy.CreateEstimate(entities);
            ValidationCache.AddValidated(estimateConnectionInfo);

            // Update generation preferences
            if (creationInfo.GeneralSettingsInfo != null
                && creationInfo.GeneralSettingsInfo.PhaseSuffix != EstimateCreationInfo.PEWindowsPhaseSuffix)
            {
                // Saved to the default preferences only when the suffix differs from
                // PEWindowsPhaseSuffix. This changes the stored preference for later estimates,
                // not just this one.
                Sage.Preferences.EstimatingPreferences.Default.PhaseSuffix = creationInfo.GeneralSettingsInfo.PhaseSuffix;
            }

            // Preserve build global data source linkage by assigning the estimate its build's GlobalDataSourceId
            if (creationInfo.BuildInfo != null)
            {
                // Overwrites the Id returned by the create call with the build's
                // GlobalDataSourceId.
                estimateConnectionInfo.Id = creationInfo.BuildInfo.GlobalDataSourceId;
            }
            // The new estimate comes back from the strategy in a locked state. When the caller did
            // not ask for a lock it is unlocked here, and SessionLockId is cleared so the returned
            // info carries no session lock.
            if (!creationInfo.LockOnCreate)
            {
                EntityReadOptions readOptions = new EntityReadOptions();
                EntityReadCacheSet cacheSet = new EntityReadCacheSet(estimateConnectionInfo, readOptions);
                IEstimateServiceStrategy estimateServiceStrategy = serviceStrategyFactory.CreateEstimateServiceStrategy(estimateConnectionInfo, readOptions, cacheSet);
                estimateServiceStrategy.UnlockEstimate(false, false);
                estimateConnectionInfo.SessionLockId = Guid.Empty;
            }
            // New estimates with Visibility.Public are added to external reports configurations with the AutoAddNewEstimates flag.
            // This will not be done if the CreateEstimate is called by the SDK and SkipAutoAddToExternalReportConfigurations is true.
            if (!creationInfo.SkipAutoAddToExternalReportConfigurations &&
                creationInfo.Visibility == EstimateVisibility.Visible)
            {
                // Every configuration read here is written back, including ones that did not
                // auto-add the estimate. An empty collection leaves nothing to add.
                ExternalReportDBConfigurationEntityCollection externalReportDBConfigurations =
                    ReportingService.ReadExternalReportDBConfigurations(ConnectionInfo);
                foreach (ExternalReportDBConfigurationEntity configuration in externalReportDBConfigurations)
                {
                    if (configuration.AutoAddNewEstimatesForGeneration)
                    {
                        configuration.Estimates.Add(new ExternalReportDBEstimateEntity { EstimateConnectionInfo = estimateConnectionInfo });
                    }
                }
                WriteEntities(externalReportDBConfigurations);
            }
            return estimateConnectionInfo;
        }

        /// <summary>
        /// Each call opens its own strategy factory and disposes it on return. The strategy is only
        /// usable inside func, so func must not keep it or return anything that still needs it
        /// later.
        /// </summary>
        private TResult UseStrategy<TResult>(Func<IEstimateDBServiceStrategy, TResult> func)
        {
            using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                IEstimateDBServiceStrategy estimateDBServiceStrategy = serviceStrategyFactory.CreateEstimateDBServiceStrategy(ConnectionInfo, ReadOptions);
                return func(estimateDBServiceStrategy);
            }
        }

        /// <summary>
        /// Wraps the action so it can reuse the Func overload; the 0 it returns is discarded.
        /// </summary>
        private void UseStrategy(Action<IEstimateDBServiceStrategy> action)
        {
            UseStrategy(strategy =>
            {
                action(strategy);
                return 0;
            });
        }

        /// <summary>
        /// Locks the source, master and target estimates of a merge temporarily while the estimates are being merged.
        /// </summary>
        /// <param name="serviceStrategyFactory">Object that constructs strategy instances.</param>
        /// <param name="info">Information about the merge.</param>
        /// <param name="targetEstimateConnectionInfo">The target estimate of the merge.</param>
        private void LockAllMergeEstimates(IServiceStrategyFactory serviceStrategyFactory,
            MergeEstimatesInfo info, EstimateConnectionInfo targetEstimateConnectionInfo)
        {
            // the target may not be in the source list, so re-create the source list, without the target, and building a master/source list
            List<int> estimatesToMerge = new List<int>(info.SourceEstimateIds);
            estimatesToMerge.Add(info.MasterEstimateId);
            EntityReadOptions readOptions = new EntityReadOptions();
            // Distinct locks an id only once even when the master is also listed as a source. The
            // filter skips ids of zero or below, such as an unset master. Example: sources 5, 7, 5
            // with master 7 lock 5 and 7 once each; master 0 adds nothing.
            foreach (int estimateId in estimatesToMerge.Distinct().Where(e => e > 0))
            {
                EstimateConnectionInfo estimateConnectionInfo = new EstimateConnectionInfo(ConnectionInfo) { Identity = estimateId };
                // The indexer assignment overwrites an existing entry instead of throwing on a
                // repeated id.
                info.EstimateConnections[estimateId] = estimateConnectionInfo;
                EntityReadCacheSet estimateCacheSet = new EntityReadCacheSet(estimateConnectionInfo, readOptions);
                EstimateTemporaryLock estimateTemporaryLock = serviceStrategyFactory.CreateEstimateServiceStrategy(estimateConnectionInfo, readOptions, estimateCacheSet)
                                                                                    .LockEstimateTemporarily(EstimateLockState.LockedToPreventModification);
                // Each lock is recorded as soon as it is taken. If a later lock throws, the locks
                // already in the list are still released by the finally block in MergeEstimates.
                info.EstimateLocks.Add(estimateTemporaryLock);
            }
            // add it to the estimate connection list
            info.EstimateConnections[targetEstimateConnectionInfo.Identity] = targetEstimateConnectionInfo;
            // lock it last
            EntityReadCacheSet cacheSet = new EntityReadCacheSet(targetEstimateConnectionInfo, readOptions);
            // Only the target gets EstimateLockState.Locked; the sources and master get
            // LockedToPreventModification.
            EstimateTemporaryLock temporaryLock = serviceStrategyFactory.CreateEstimateServiceStrategy(targetEstimateConnectionInfo, readOptions, cacheSet)
                                                                       .LockEstimateTemporarily(EstimateLockState.Locked);
            info.EstimateLocks.Add(temporaryLock);
        }
    }
}
