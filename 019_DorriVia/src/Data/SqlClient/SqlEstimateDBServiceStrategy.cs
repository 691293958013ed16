/*
 * Reads and maintains an estimate database: the list of estimates, per-estimate data read across
 * all estimates at once, and shared lookup tables such as unit conversion systems, external tools
 * and spreadsheet filters. It also creates, deletes and merges estimates. Most bulk readers call a
 * stored procedure through the inherited Helper and turn each row into an entity, building a
 * per-row EstimateConnectionInfo from this strategy's connection so each entity records which
 * estimate it came from. The ByEstimateIdentities readers share one shape: an empty result for an
 * empty set, a strategy bound to that one estimate for a single identity, and a
 * dbo.est_IdTableType table-valued parameter for two or more. Estimate info readers finish by
 * attaching branches. The nested writer policies tell the generic entity writer which bulk and
 * single-row procedures persist each lookup entity.
 */
using Sage;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using DorriVia.Catalog;
using DorriVia.Catalog.SqlClient;
using DorriVia.Data.EntityValues;
using Sage.Linq;
// ReSharper disable PossibleMultipleEnumeration

namespace DorriVia.Data.SqlClient
{
    /// <summary>
    /// Strategy bound to one estimate database. Helper, ServiceStrategyFactory, ReadOptions,
    /// ReadCache and ValidationCache come from the base class or its surroundings, and every read
    /// below goes through them rather than opening raw connections, except the log shrink and the
    /// merge, which open their own.
    /// </summary>
    internal sealed class SqlEstimateDBServiceStrategy 
        : SqlServiceStrategy, IEstimateDBServiceStrategy
    {
        /// <summary>
        /// The read cache set given to the base is built with a new EntityReadOptions rather than
        /// with the readOptions argument, so the cache is not configured by the caller's options.
        /// </summary>
        internal SqlEstimateDBServiceStrategy(
               SqlServiceStrategyFactory serviceStrategyFactory,
               EstimateDBConnectionInfo connectionInfo, EntityReadOptions readOptions)
                : base(serviceStrategyFactory, connectionInfo, readOptions,
                       new EntityReadCacheSet(connectionInfo, new EntityReadOptions()))
        {
        }

        /// <summary>
        /// Narrows the base connection info to the estimate database type. The constructor only
        /// accepts an EstimateDBConnectionInfo, so for instances built through it the cast holds.
        /// </summary>
        public EstimateDBConnectionInfo ConnectionInfo
        {
            get
            {
                return (EstimateDBConnectionInfo) base.ConnectionInfo;
            }
        }

        /// <summary>
        /// Finds the instance's default address-book database and returns its connection info. It
        /// returns null when no qualifying row exists, when that name is not among the instance's
        /// databases, when the database is reported as unsupported, or when its connection info is
        /// not an AddressBookDBConnectionInfo, since the final step uses an "as" cast.
        /// </summary>
        public AddressBookDBConnectionInfo ReadDefaultAddressBookDBConnectionInfo()
        {
            // ReadDefaultAddressBookDBName consumes the procedure's rows directly and yields
            // either a trimmed name or an empty string. Null is passed as the parameter list
            // because the procedure takes none.
            string defaultDBName = Helper.ExecuteStoredProcedureCommand(
                                         "[Security].[DatabaseWithBranchInfo_SELECT]",
                                         null,
                                         ReadDefaultAddressBookDBName);

            if (string.IsNullOrEmpty(defaultDBName))
            {
                return null;
            }

            IDBServiceStrategy dbServiceStrategy =
                    ServiceStrategyFactory.CreateDBServiceStrategy(ConnectionInfo.InstanceConnectionInfo);

            // Names are matched ignoring case, so a default named "Book" matches a database listed
            // as "BOOK". Only the first match is examined, because every path inside the loop
            // after the name check returns.
            foreach (string dbName in dbServiceStrategy.ReadDBNames())
            {
                if (String.Compare(defaultDBName, dbName, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    continue;
                }

                DBInfo dbInfo = dbServiceStrategy.ReadDBInfo(dbName);

                // An unsupported database ends the search with null instead of moving on to later
                // names.
                if (!dbInfo.IsSupported)
                {
                    return null;
                }

                return dbInfo.ConnectionInfo as AddressBookDBConnectionInfo;
            }

            return null;
        }

        /// <summary>
        /// Each row of the all-estimates procedure carries the columns that identify its estimate,
        /// so the lambda first builds that estimate's connection info and then hands it to the
        /// shared row reader. Entities read this way get null read options.
        /// </summary>
        public IList<BuildInfoEntity> ReadBuildsInfo()
        {
            List<BuildInfoEntity> entities = new List<BuildInfoEntity>();

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est__BuildInfo_SELECT_AllEstimates]",
                null,
                entities,
                (reader, ordinalMap) =>
                {
                    EstimateConnectionInfo estimateConnectionInfo = ReadEstimateConnectionInfo(reader, ordinalMap);

                    BuildInfoEntity entity =
                        SqlDBServiceStrategyBase.ReadBuildInfoEntity(estimateConnectionInfo, null, reader);

                    return entity;
                });

            return entities;
        }

        /// <summary>
        /// City cost indexes for every estimate, read row by row and then reduced so each estimate
        /// identity appears once.
        /// </summary>
        public IList<CityCostIndexEntity> ReadCityCostIndexes()
        {
            List<CityCostIndexEntity> entities = new List<CityCostIndexEntity>();

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est_CityCostIndex_SELECT_AllEstimates]",
                null,
                entities,
                (reader, ordinalMap) =>
                {
                    EstimateConnectionInfo estimateConnectionInfo = ReadEstimateConnectionInfo(reader, ordinalMap);

                    CityCostIndexEntity entity = SqlCityCostIndexServiceStrategy
                        .ReadCityCostIndexEntity(estimateConnectionInfo, null, reader);

                    return entity;
                });

            // Rows are walked from the end so RemoveAt never shifts an index still to be visited.
            // The first identity met from the end wins, so the last row per estimate survives.
            // Example: identities [5, 7, 5] are visited as 5 (kept), 7 (kept), 5 (removed),
            // leaving [7, 5].
            HashSet<int> addedCityCostIndexIdentities = new HashSet<int>();
            for (int i = entities.Count - 1; i >= 0; i--)
            {
                EstimateConnectionInfo connectionInfo = (EstimateConnectionInfo) entities[i].ConnectionInfo;
                if (!addedCityCostIndexIdentities.Add(connectionInfo.Identity))
                {
                    entities.RemoveAt(i);
                }
            }

            return entities;
        }

        /// <summary>
        /// Rows pass through the private ReadCoverPageInfoEntity, which besides the cover page
        /// itself builds JobUnit and DurationUnit from the row's unit columns.
        /// </summary>
        public IList<CoverPageInfoEntity> ReadCoverPagesInfo()
        {
            List<CoverPageInfoEntity> entities = new List<CoverPageInfoEntity>();

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est__CoverPage_SELECT_AllEstimates]",
                null,
                entities,
                ReadCoverPageInfoEntity);

            return entities;
        }

        /// <summary>
        /// A null or empty set returns an empty list without touching the database.
        /// </summary>
        public IList<CoverPageInfoEntity> ReadCoverPagesInfoByEstimateIdentities(
                   ISet<int> estimateIdentities)
        {
            if (estimateIdentities == null || estimateIdentities.Count == 0)
            {
                return new List<CoverPageInfoEntity>();
            }

            // A single identity is served by a strategy bound to that one estimate, created with
            // its own new read options and its own cache, so nothing from this strategy's cache or
            // options is shared with it. A null cover page becomes an empty list rather than a
            // list holding null.
            if (estimateIdentities.Count == 1)
            {
                EstimateConnectionInfo estimateConnectionInfo =
                           new EstimateConnectionInfo(ConnectionInfo)
                           {
                               Identity = estimateIdentities.First()
                           };

                EntityReadOptions readOptions = new EntityReadOptions();
                EntityReadCacheSet readCacheSet = new EntityReadCacheSet(estimateConnectionInfo, readOptions);

                IEstimateServiceStrategy estimateSs =
                       ServiceStrategyFactory
                           .CreateEstimateServiceStrategy(estimateConnectionInfo, readOptions, readCacheSet);

                CoverPageInfoEntity coverPage = estimateSs.ReadCoverPageInfo();

                if (coverPage == null)
                {
                    return new List<CoverPageInfoEntity>();
                }

                return new List<CoverPageInfoEntity> { coverPage };
            }

            List<CoverPageInfoEntity> entities = new List<CoverPageInfoEntity>();

            // The DataTable feeds the table-valued parameter: one int column named Id and one row
            // per identity. MinimumCapacity is preset to the set size, and the table is disposed
            // once the read inside the using block completes.
            using (DataTable identities = new DataTable())
            {
                identities.Locale = CultureInfo.InvariantCulture;
                identities.Columns.Add("Id", typeof(int));
                identities.MinimumCapacity = estimateIdentities.Count;
                foreach (int estimateIdentity in estimateIdentities)
                {
                    identities.Rows.Add(estimateIdentity);
                }

                SqlParameter idsParameter =
                        (SqlParameter) Helper.CreateStructuredParameter("InputTable", identities);

                // Names the SQL Server table type the structured parameter is sent as.
                idsParameter.TypeName = "dbo.est_IdTableType";

                SqlParameter[] parameters = { idsParameter };

                // Batch rows go straight to SqlEstimateServiceStrategy.ReadCoverPageInfoEntity and
                // not through the private ReadCoverPageInfoEntity, so this method builds no
                // JobUnit or DurationUnit for them, unlike ReadCoverPagesInfo.
                Helper.ReadMultipleFromStoredProcedure(
                    "[dbo].[est__CoverPage_SelectByEstimateIds]",
                    parameters,
                    entities,
                    (reader, ordinalMap) =>
                    {
                        EstimateConnectionInfo estimateConnectionInfo =
                                   ReadEstimateConnectionInfo(reader, ordinalMap);

                        CoverPageInfoEntity entity =
                                   SqlEstimateServiceStrategy.ReadCoverPageInfoEntity(estimateConnectionInfo,
                                                                                      null, reader);

                        return entity;
                    });
            }

            return entities;
        }

        /// <summary>
        /// Crews from every estimate, each carrying its labor and equipment rate tables read from
        /// the same row.
        /// </summary>
        public IList<CrewInfoEntity> ReadCrewsInfo()
        {
            List<CrewInfoEntity> entities = new List<CrewInfoEntity>();

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est__CrewCalc_SELECT_AllEstimates]",
                null,
                entities,
                (reader, ordinalMap) =>
                {
                    EstimateConnectionInfo estimateConnectionInfo = ReadEstimateConnectionInfo(reader, ordinalMap);

                    CrewInfoEntity entity =
                        SqlDBServiceStrategyBase.ReadCrewInfoEntity(estimateConnectionInfo, null, reader);

                    // Each crew row holds both rate tables as prefixed column groups.
                    // ReadRateTable returns null when the crew's table id is below 1, so a crew
                    // with no labor table still gets its equipment table when that id is set.
                    entity.LaborRateTable = ReadRateTable(reader, ordinalMap, estimateConnectionInfo,
                                                          entity.LaborRateTableId, "LaborRT");
                    entity.EquipmentRateTable = ReadRateTable(reader, ordinalMap, estimateConnectionInfo,
                                                              entity.EquipmentRateTableId, "EquipmentRT");

                    return entity;
                });

            return entities;
        }

        /// <summary>
        /// Same three-way split as the cover page reader: empty result for null or empty input, a
        /// per-estimate strategy for a single identity, or the identity table parameter for more.
        /// </summary>
        public IList<CrewInfoEntity> ReadCrewsInfoByEstimateIdentities(
                   ISet<int> estimateIdentities)
        {
            if (estimateIdentities == null || estimateIdentities.Count == 0)
            {
                return new List<CrewInfoEntity>();
            }

            if (estimateIdentities.Count == 1)
            {
                EstimateConnectionInfo estimateConnectionInfo =
                           new EstimateConnectionInfo(ConnectionInfo)
                           {
                               Identity = estimateIdentities.First()
                           };

                EntityReadOptions readOptions = new EntityReadOptions();
                EntityReadCacheSet readCacheSet = new EntityReadCacheSet(estimateConnectionInfo, readOptions);

                IEstimateServiceStrategy estimateSs =
                       ServiceStrategyFactory
                           .CreateEstimateServiceStrategy(estimateConnectionInfo, readOptions, readCacheSet);

                CrewInfoEntity crew = estimateSs.ReadCrewInfo();

                if (crew == null)
                {
                    return new List<CrewInfoEntity>();
                }

                return new List<CrewInfoEntity> { crew };
            }

            List<CrewInfoEntity> entities = new List<CrewInfoEntity>();

            using (DataTable identities = new DataTable())
            {
                identities.Locale = CultureInfo.InvariantCulture;
                identities.Columns.Add("Id", typeof(int));
                identities.MinimumCapacity = estimateIdentities.Count;
                foreach (int estimateIdentity in estimateIdentities)
                {
                    identities.Rows.Add(estimateIdentity);
                }

                SqlParameter idsParameter =
                        (SqlParameter) Helper.CreateStructuredParameter("InputTable", identities);

                idsParameter.TypeName = "dbo.est_IdTableType";

                SqlParameter[] parameters = { idsParameter };

                Helper.ReadMultipleFromStoredProcedure(
                    "[dbo].[est__CrewCalc_SelectByEstimateIds]",
                    parameters,
                    entities,
                    (reader, ordinalMap) =>
                    {
                        EstimateConnectionInfo estimateConnectionInfo =
                                   ReadEstimateConnectionInfo(reader, ordinalMap);

                        CrewInfoEntity entity =
                                   SqlDBServiceStrategyBase.ReadCrewInfoEntity(estimateConnectionInfo, null, reader);

                        // Batch rows carry the same LaborRT and EquipmentRT column groups as the
                        // all-estimates procedure, so ReadRateTable is reused unchanged.
                        entity.LaborRateTable = ReadRateTable(reader, ordinalMap, estimateConnectionInfo,
                                                              entity.LaborRateTableId, "LaborRT");
                        entity.EquipmentRateTable = ReadRateTable(reader, ordinalMap, estimateConnectionInfo,
                                                                  entity.EquipmentRateTableId, "EquipmentRT");

                        return entity;
                    });
            }

            return entities;
        }

        /// <summary>
        /// Subcontractors from every estimate in one pass. No deduplication is applied, so each row
        /// of the procedure yields one entity.
        /// </summary>
        public IList<SubcontractorEntity> ReadSubcontractors()
        {
            List<SubcontractorEntity> entities = new List<SubcontractorEntity>();

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est_AddressBookCompany_SELECT_AllEstimates]",
                null,
                entities,
                (reader, ordinalMap) =>
                {
                    EstimateConnectionInfo estimateConnectionInfo =
                               ReadEstimateConnectionInfo(reader, ordinalMap);

                    SubcontractorEntity entity = SqlSubcontractorServiceStrategy
                        .ReadEntity(estimateConnectionInfo, null, reader);

                    return entity;
                });

            return entities;
        }

        /// <summary>
        /// Reads fields and, when ReadOptions asks for them, their list items from every estimate
        /// through the private ReadFormattedFields. Null parameters select the parameterless
        /// all-estimates procedures.
        /// </summary>
        public IList<FormattedFieldEntity> ReadFormattedFields()
        {
            List<FormattedFieldEntity> entities = new List<FormattedFieldEntity>();

            ReadFormattedFields(entities,
                                null,
                                "[dbo].[est_FormattedField_SELECT_AllEstimates]",
                                "[dbo].[est_FormattedFieldListItem_SELECT_AllEstimates]");

            return entities;
        }

        public IList<FormattedFieldEntity> ReadFormattedFieldsByEstimateIds(
                   ISet<int> estimateIds)
        {
            List<FormattedFieldEntity> entities = new List<FormattedFieldEntity>();

            // The identity parameter is built by the inherited UseIdentityTableParameter, and both
            // reads run inside its callback so each can use that parameter. The callback returns 0
            // only because the delegate needs a result; the outer call's result is not used.
            UseIdentityTableParameter(
                  estimateIds,
                  delegate (DbParameter idsParameter)
                  {
                      DbParameter[] parameters =
                      {
                          idsParameter
                      };

                      ReadFormattedFields(entities,
                                          parameters,
                                          "[dbo].[est_FormattedField_SelectByEstimateIds]",
                                          "[dbo].[est_FormattedFieldListItem_SelectByEstimateIds]");

                      return 0;
                  });

            return entities;
        }

        /// <summary>
        /// WBS definitions are built by the local static ReadWbsDefinitionEntity with null read
        /// options.
        /// </summary>
        public IList<WbsDefinitionEntity> ReadWbsDefinitions()
        {
            List<WbsDefinitionEntity> entities = new List<WbsDefinitionEntity>();

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est_WbsDefinition_SELECT_AllEstimates]",
                null,
                entities,
                (reader, ordinalMap) =>
                {
                    EstimateConnectionInfo estimateConnectionInfo =
                               ReadEstimateConnectionInfo(reader, ordinalMap);

                    WbsDefinitionEntity entity =
                               ReadWbsDefinitionEntity(estimateConnectionInfo, null,
                                                       reader);

                    return entity;
                });

            return entities;
        }

        public IList<WbsDefinitionEntity> ReadWbsDefinitionsByEstimateIds(
                   ISet<int> estimateIdentities)
        {
            if (estimateIdentities == null || estimateIdentities.Count == 0)
            {
                return new List<WbsDefinitionEntity>();
            }

            if (estimateIdentities.Count == 1)
            {
                EstimateConnectionInfo estimateConnectionInfo =
                           new EstimateConnectionInfo(ConnectionInfo)
                           {
                               Identity = estimateIdentities.First()
                           };

                EntityReadOptions readOptions = new EntityReadOptions();
                EntityReadCacheSet readCacheSet = new EntityReadCacheSet(estimateConnectionInfo, readOptions);

                IWbsServiceStrategy wbsSs =
                       ServiceStrategyFactory
                           .CreateWbsServiceStrategy(estimateConnectionInfo, readOptions, readCacheSet);

                // The single-identity path returns the WBS strategy's own result directly, while
                // the multi-identity path below builds a new List.
                return wbsSs.ReadWbsDefinitions();
            }

            // Unlike the other batch readers, the result list is created and returned inside the
            // using block; the DataTable is still disposed when the method returns.
            using (DataTable identities = new DataTable())
            {
                identities.Locale = CultureInfo.InvariantCulture;
                identities.Columns.Add("Id", typeof(int));
                identities.MinimumCapacity = estimateIdentities.Count;
                foreach (int estimateIdentity in estimateIdentities)
                {
                    identities.Rows.Add(estimateIdentity);
                }

                SqlParameter idsParameter =
                        (SqlParameter) Helper.CreateStructuredParameter("InputTable", identities);

                idsParameter.TypeName = "dbo.est_IdTableType";

                SqlParameter[] parameters = { idsParameter };

                List<WbsDefinitionEntity> entities = new List<WbsDefinitionEntity>();

                Helper.ReadMultipleFromStoredProcedure(
                    "[dbo].[est_WbsDefinition_SelectByEstimateIds]",
                    parameters,
                    entities,
                    (reader, ordinalMap) =>
                    {
                        EstimateConnectionInfo estimateConnectionInfo =
                                   ReadEstimateConnectionInfo(reader, ordinalMap);

                        WbsDefinitionEntity entity =
                                   ReadWbsDefinitionEntity(estimateConnectionInfo, null,
                                                           reader);

                        return entity;
                    });

                return entities;
            }
        }

        /// <summary>
        /// Reads the tools the procedure selects for sharing and for the current user into one
        /// collection.
        /// </summary>
        public ExternalToolEntityCollection ReadSharedAndCurrentUserExternalTools()
        {
            ExternalToolEntityCollection entity = new ExternalToolEntityCollection();

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est_ExternalTool_SelectSharedAndCurrentUser]",
                null,
                entity,
                ReadExternalToolEntity);

            // Tools are sorted by Title ignoring case under the current culture, so the order can
            // differ between cultures.
            entity.ItemsList.Sort(
                   delegate (ExternalToolEntity x, ExternalToolEntity y)
                   {
                       return String.Compare(x.Title, y.Title, StringComparison.CurrentCultureIgnoreCase);
                   });

            return entity;
        }

        /// <summary>
        /// Rows are kept in the order the procedure returns them; no sorting is applied, unlike the
        /// tool and filter readers.
        /// </summary>
        public EstimateSettingsGroupOrderEntityCollection ReadEstimateSettingsGroupsOrder()
        {
            EstimateSettingsGroupOrderEntityCollection entity = new EstimateSettingsGroupOrderEntityCollection();

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est_EstimateSettingsGroupOrder_Select]",
                null,
                entity,
                ReadEstimateSettingsGroupPropertyEntity);

            return entity;
        }

        /// <summary>
        /// Same shape as ReadEstimateSettingsGroupsOrder, for the standard DB settings groups.
        /// </summary>
        public StandardDBSettingsGroupOrderEntityCollection ReadStandardDBSettingsGroupsOrder()
        {
            StandardDBSettingsGroupOrderEntityCollection entity = new StandardDBSettingsGroupOrderEntityCollection();

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est_StandardDBSettingsGroupOrder_Select]",
                null,
                entity,
                ReadStandardDBSettingsGroupPropertyEntity);

            return entity;
        }

        /// <summary>
        /// Reads recommended fields in procedure order through ReadEstimateRecommendedFieldEntity.
        /// </summary>
        public EstimateRecommendedFieldEntityCollection ReadEstimateRecommendedFields()
        {
            EstimateRecommendedFieldEntityCollection entity = new EstimateRecommendedFieldEntityCollection();

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est_EstimateRecommendedField_Select]",
                null,
                entity,
                ReadEstimateRecommendedFieldEntity);

            return entity;
        }

        /// <summary>
        /// Identities of zero or below return null without a query. A found estimate gets its
        /// Branch from SetBranch, which reads every branch just to resolve this one estimate.
        /// </summary>
        public EstimateInfo ReadEstimateInfo(int estimateIdentity)
        {
            if (estimateIdentity <= 0)
            {
                return null;
            }

            DbParameter[] parameters =
            {
                Helper.CreateParameter("EstimateId", estimateIdentity)
            };

            EstimateInfo estimateInfo =
                Helper.ReadSingleFromCommandText(
                    "EXECUTE [dbo].[EstimateInfo_SelectByEstimateId]@EstimateId",
                    parameters,
                    ReadEstimateInfo);

            SetBranch(estimateInfo);

            return estimateInfo;
        }

        /// <summary>
        /// Looks the estimate up by its GlobalDataSourceId; Guid.Empty returns null without a
        /// query. Branch resolution matches the identity overload.
        /// </summary>
        public EstimateInfo ReadEstimateInfo(Guid estimateId)
        {
            if (estimateId == Guid.Empty)
            {
                return null;
            }

            DbParameter[] parameters =
            {
                Helper.CreateParameter("GlobalDataSourceId", estimateId)
            };

            EstimateInfo estimateInfo =
                Helper.ReadSingleFromCommandText(
                    "EXECUTE [dbo].[EstimateInfo_SelectByBuildInfoGlobalDataSourceId] @GlobalDataSourceId",
                    parameters,
                    ReadEstimateInfo);

            SetBranch(estimateInfo);

            return estimateInfo;
        }

        /// <summary>
        /// All estimates the Security procedure returns, each with Branch filled from a single
        /// shared branch read in SetBranches.
        /// </summary>
        public IList<EstimateInfo> ReadEstimatesInfo()
        {
            List<EstimateInfo> infos = new List<EstimateInfo>();

            Helper.ReadMultipleFromStoredProcedure(
                "[Security].[EstimateInfo_SELECT]",
                null,
                infos,
                ReadEstimateInfo);

            SetBranches(infos);

            return infos;
        }

        /// <summary>
        /// Same as ReadEstimatesInfo but through the procedure restricted to valid estimates.
        /// </summary>
        public IList<EstimateInfo> ReadValidEstimatesInfo()
        {
            List<EstimateInfo> infos = new List<EstimateInfo>();

            Helper.ReadMultipleFromStoredProcedure(
                "[Security].[EstimateInfo_SELECT_ValidOnly]",
                null,
                infos,
                ReadEstimateInfo);

            SetBranches(infos);

            return infos;
        }

        /// <summary>
        /// Null or empty names return an empty list. The name parameter has size 100, the same size
        /// EstimateExists uses for names.
        /// </summary>
        public IList<EstimateInfo> ReadEstimatesInfo(string estimateName)
        {
            if (string.IsNullOrEmpty(estimateName))
            {
                return new List<EstimateInfo>();
            }

            List<EstimateInfo> infos = new List<EstimateInfo>();

            DbParameter[] parameters =
            {
                Helper.CreateParameter(
                    "Name",
                    estimateName,
                    100)
            };

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[EstimateInfo_SelectByEstimateName]",
                parameters,
                infos,
                ReadEstimateInfo);

            SetBranches(infos);

            return infos;
        }

        /// <summary>
        /// Returns all estimates from the branch that has the specified branch identifier.
        /// </summary>
        /// <param name="branchId">
        /// The identifier of the branch whose estimates are to be read.
        /// </param>
        /// <returns>
        /// A generic collection of estimates from the specified branch.
        /// </returns>
        public IList<EstimateInfo> ReadEstimatesInfoByBranchId(Guid branchId)
        {
            // The branch id goes through CreateNullableParameter here, while
            // ReadNextDefaultEstimateNameByBranch passes its branch id through CreateParameter.
            DbParameter[] parameters =
            {
                Helper.CreateNullableParameter("BranchId", branchId)
            };

            List<EstimateInfo> entities = new List<EstimateInfo>();

            Helper.ReadMultipleFromStoredProcedure(
                "[Security].[Estimate_SELECT_ByBranchId]",
                parameters,
                entities,
                ReadEstimateInfo);

            SetBranches(entities);

            return entities;
        }

        /// <summary>
        /// Null or empty input gives an empty list. A single identity is delegated to
        /// ReadEstimateInfo(int), so an identity of zero or below yields an empty list there, and
        /// its Branch is set by SetBranch rather than SetBranches.
        /// </summary>
        public IList<EstimateInfo> ReadEstimatesInfo(ICollection<int> estimateIdentities)
        {
            if (estimateIdentities == null || estimateIdentities.Count == 0)
            {
                return new List<EstimateInfo>();
            }

            if (estimateIdentities.Count == 1)
            {
                EstimateInfo estimateInfo = ReadEstimateInfo(estimateIdentities.First());
                if (estimateInfo != null)
                {
                    return new List<EstimateInfo>(new[] { estimateInfo });
                }

                return new List<EstimateInfo>();
            }

            List<EstimateInfo> infos = new List<EstimateInfo>();

            // Two or more identities travel in one table-valued parameter. The procedure is
            // invoked through command text that binds @InputTable by name rather than as a stored
            // procedure call.
            using (DataTable identities = new DataTable())
            {
                identities.Locale = CultureInfo.InvariantCulture;
                identities.Columns.Add("Id", typeof(int));
                identities.MinimumCapacity = estimateIdentities.Count;
                foreach (int estimateIdentity in estimateIdentities)
                {
                    identities.Rows.Add(estimateIdentity);
                }

                SqlParameter idsParameter =
                    (SqlParameter) Helper.CreateStructuredParameter("InputTable", identities);

                idsParameter.TypeName = "dbo.est_IdTableType";

                DbParameter[] parameters = new DbParameter[] { idsParameter };

                Helper.ReadMultipleFromCommandText(
                    "EXECUTE [Security].[EstimateInfo_SELECT_ByEstimateIds] @InputTable = @InputTable;",
                    parameters,
                    infos,
                    ReadEstimateInfo);
            }

            // Branches are attached once for the whole batch, after the table is disposed.
            SetBranches(infos);

            return infos;
        }

        /// <summary>
        /// General settings from every estimate, each tagged with its estimate's connection info.
        /// </summary>
        public IList<GeneralSettingsInfoEntity> ReadGeneralSettingsInfo()
        {
            List<GeneralSettingsInfoEntity> entities = new List<GeneralSettingsInfoEntity>();

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est__GeneralSettings_SELECT_AllEstimates]",
                null,
                entities,
                (reader, ordinalMap) =>
                {
                    EstimateConnectionInfo estimateConnectionInfo =
                           ReadEstimateConnectionInfo(reader, ordinalMap);

                    GeneralSettingsInfoEntity entity =
                           SqlDBServiceStrategyBase.ReadGeneralSettingsInfoEntity(estimateConnectionInfo, null,
                                                                                  reader);

                    return entity;
                });

            return entities;
        }

        public IList<GeneralSettingsInfoEntity> ReadGeneralSettingsInfoByEstimateIdentities(
                   ISet<int> estimateIdentities)
        {
            if (estimateIdentities == null || estimateIdentities.Count == 0)
            {
                return new List<GeneralSettingsInfoEntity>();
            }

            // A single identity is read through a per-estimate strategy with its own options and
            // cache; a null result maps to an empty list.
            if (estimateIdentities.Count == 1)
            {
                EstimateConnectionInfo estimateConnectionInfo =
                           new EstimateConnectionInfo(ConnectionInfo)
                           {
                               Identity = estimateIdentities.First()
                           };

                EntityReadOptions readOptions = new EntityReadOptions();
                EntityReadCacheSet readCacheSet = new EntityReadCacheSet(estimateConnectionInfo, readOptions);

                IEstimateServiceStrategy estimateSs =
                       ServiceStrategyFactory
                           .CreateEstimateServiceStrategy(estimateConnectionInfo, readOptions, readCacheSet);

                GeneralSettingsInfoEntity generalSettings = estimateSs.ReadGeneralSettingsInfo();

                if (generalSettings == null)
                {
                    return new List<GeneralSettingsInfoEntity>();
                }

                return new List<GeneralSettingsInfoEntity> { generalSettings };
            }

            List<GeneralSettingsInfoEntity> entities = new List<GeneralSettingsInfoEntity>();

            using (DataTable identities = new DataTable())
            {
                identities.Locale = CultureInfo.InvariantCulture;
                identities.Columns.Add("Id", typeof(int));
                identities.MinimumCapacity = estimateIdentities.Count;
                foreach (int estimateIdentity in estimateIdentities)
                {
                    identities.Rows.Add(estimateIdentity);
                }

                SqlParameter idsParameter =
                        (SqlParameter) Helper.CreateStructuredParameter("InputTable", identities);

                idsParameter.TypeName = "dbo.est_IdTableType";

                SqlParameter[] parameters = { idsParameter };

                Helper.ReadMultipleFromStoredProcedure(
                    "[dbo].[est__GeneralSettings_SelectByEstimateIds]",
                    parameters,
                    entities,
                    (reader, ordinalMap) =>
                    {
                        EstimateConnectionInfo estimateConnectionInfo =
                                   ReadEstimateConnectionInfo(reader, ordinalMap);

                        GeneralSettingsInfoEntity entity =
                                   SqlDBServiceStrategyBase.ReadGeneralSettingsInfoEntity(estimateConnectionInfo, null,
                                                                                          reader);

                        return entity;
                    });
            }

            return entities;
        }

        /// <summary>
        /// Project info from every estimate through
        /// SqlEstimateServiceStrategy.ReadProjectInfoEntity.
        /// </summary>
        public IList<ProjectInfoEntity> ReadProjectsInfo()
        {
            List<ProjectInfoEntity> entities = new List<ProjectInfoEntity>();

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est__ProjectInfo_SELECT_AllEstimates]",
                null,
                entities,
                (reader, ordinalMap) =>
                {
                    EstimateConnectionInfo estimateConnectionInfo = ReadEstimateConnectionInfo(reader, ordinalMap);

                    ProjectInfoEntity entity =
                        SqlEstimateServiceStrategy.ReadProjectInfoEntity(estimateConnectionInfo, null, reader);

                    return entity;
                });

            return entities;
        }

        /// <summary>
        /// Empty input returns an empty list, one identity uses a per-estimate strategy, and more
        /// use the identity table parameter.
        /// </summary>
        public IList<ProjectInfoEntity> ReadProjectsInfoByEstimateIdentities(ISet<int> estimateIdentities)
        {
            if (estimateIdentities == null || estimateIdentities.Count == 0)
            {
                return new List<ProjectInfoEntity>();
            }

            if (estimateIdentities.Count == 1)
            {
                EstimateConnectionInfo estimateConnectionInfo =
                           new EstimateConnectionInfo(ConnectionInfo)
                           {
                               Identity = estimateIdentities.First()
                           };

                EntityReadOptions readOptions = new EntityReadOptions();
                EntityReadCacheSet readCacheSet = new EntityReadCacheSet(estimateConnectionInfo, readOptions);

                IEstimateServiceStrategy estimateSs =
                       ServiceStrategyFactory
                           .CreateEstimateServiceStrategy(estimateConnectionInfo, readOptions, readCacheSet);

                ProjectInfoEntity project = estimateSs.ReadProjectInfo();

                if (project == null)
                {
                    return new List<ProjectInfoEntity>();
                }

                return new List<ProjectInfoEntity> { project };
            }

            List<ProjectInfoEntity> entities = new List<ProjectInfoEntity>();

            using (DataTable identities = new DataTable())
            {
                identities.Locale = CultureInfo.InvariantCulture;
                identities.Columns.Add("Id", typeof(int));
                identities.MinimumCapacity = estimateIdentities.Count;
                foreach (int estimateIdentity in estimateIdentities)
                {
                    identities.Rows.Add(estimateIdentity);
                }

                SqlParameter idsParameter =
                        (SqlParameter) Helper.CreateStructuredParameter("InputTable", identities);

                idsParameter.TypeName = "dbo.est_IdTableType";

                SqlParameter[] parameters = { idsParameter };

                Helper.ReadMultipleFromStoredProcedure(
                    "[dbo].[est__ProjectInfo_SelectByEstimateIds]",
                    parameters,
                    entities,
                    (reader, ordinalMap) =>
                    {
                        EstimateConnectionInfo estimateConnectionInfo =
                                   ReadEstimateConnectionInfo(reader, ordinalMap);

                        ProjectInfoEntity entity =
                                   SqlEstimateServiceStrategy.ReadProjectInfoEntity(estimateConnectionInfo,
                                                                                    null, reader);

                        return entity;
                    });
            }

            return entities;
        }

        /// <summary>
        /// User field names from every estimate, one entity per procedure row.
        /// </summary>
        public IList<UserFieldNamesEntity> ReadUserFieldNames()
        {
            List<UserFieldNamesEntity> entities = new List<UserFieldNamesEntity>();

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est__UserFieldNames_SELECT_AllEstimates]",
                null,
                entities,
                (reader, ordinalMap) =>
                {
                    EstimateConnectionInfo estimateConnectionInfo =
                               ReadEstimateConnectionInfo(reader, ordinalMap);

                    UserFieldNamesEntity entity =
                               SqlEstimateServiceStrategy.ReadUserFieldNameEntity(estimateConnectionInfo, null,
                                                                                  reader);

                    return entity;
                });

            return entities;
        }

        /// <summary>
        /// Follows the same empty, single and batch split as the other ByEstimateIdentities
        /// readers.
        /// </summary>
        public IList<UserFieldNamesEntity> ReadUserFieldNamesByEstimateIdentities(
                   ISet<int> estimateIdentities)
        {
            if (estimateIdentities == null || estimateIdentities.Count == 0)
            {
                return new List<UserFieldNamesEntity>();
            }

            if (estimateIdentities.Count == 1)
            {
                EstimateConnectionInfo estimateConnectionInfo =
                           new EstimateConnectionInfo(ConnectionInfo)
                           {
                               Identity = estimateIdentities.First()
                           };

                EntityReadOptions readOptions = new EntityReadOptions();
                EntityReadCacheSet readCacheSet = new EntityReadCacheSet(estimateConnectionInfo, readOptions);

                IEstimateServiceStrategy estimateSs =
                       ServiceStrategyFactory
                           .CreateEstimateServiceStrategy(estimateConnectionInfo, readOptions, readCacheSet);

                UserFieldNamesEntity userFieldNames = estimateSs.ReadUserFieldNames();

                if (userFieldNames == null)
                {
                    return new List<UserFieldNamesEntity>();
                }

                return new List<UserFieldNamesEntity> { userFieldNames };
            }

            List<UserFieldNamesEntity> entities = new List<UserFieldNamesEntity>();

            using (DataTable identities = new DataTable())
            {
                identities.Locale = CultureInfo.InvariantCulture;
                identities.Columns.Add("Id", typeof(int));
                identities.MinimumCapacity = estimateIdentities.Count;
                foreach (int estimateIdentity in estimateIdentities)
                {
                    identities.Rows.Add(estimateIdentity);
                }

                SqlParameter idsParameter =
                        (SqlParameter) Helper.CreateStructuredParameter("InputTable", identities);

                idsParameter.TypeName = "dbo.est_IdTableType";

                SqlParameter[] parameters = { idsParameter };

                Helper.ReadMultipleFromStoredProcedure(
                    "[dbo].[est__UserFieldNames_SelectByEstimateIds]",
                    parameters,
                    entities,
                    (reader, ordinalMap) =>
                    {
                        EstimateConnectionInfo estimateConnectionInfo =
                                   ReadEstimateConnectionInfo(reader, ordinalMap);

                        UserFieldNamesEntity entity =
                                   SqlEstimateServiceStrategy.ReadUserFieldNameEntity(estimateConnectionInfo, null,
                                                                                      reader);

                        return entity;
                    });
            }

            return entities;
        }

        /// <summary>
        /// Totals come from the view-based procedure and are read by ReadTotalsInfoEntity.
        /// </summary>
        public IList<TotalsInfoEntity> ReadTotalsInfo()
        {
            List<TotalsInfoEntity> entities = new List<TotalsInfoEntity>();

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est__TotalsView_SELECT_AllEstimates]",
                null,
                entities,
                (reader, ordinalMap) =>
                {
                    EstimateConnectionInfo estimateConnectionInfo = ReadEstimateConnectionInfo(reader, ordinalMap);

                    TotalsInfoEntity entity =
                        SqlEstimateServiceStrategy.ReadTotalsInfoEntity(estimateConnectionInfo, null, reader);

                    return entity;
                });

            return entities;
        }

        /// <summary>
        /// Reads the stored totals through the table procedure and the StoredOnly row reader, as
        /// opposed to the view that ReadTotalsInfo uses.
        /// </summary>
        public IList<TotalsInfoEntity> ReadTotalsInfoStoredOnly()
        {
            List<TotalsInfoEntity> entities = new List<TotalsInfoEntity>();

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est__Totals_SELECT_AllEstimates]",
                null,
                entities,
                (reader, ordinalMap) =>
                {
                    EstimateConnectionInfo estimateConnectionInfo = ReadEstimateConnectionInfo(reader, ordinalMap);

                    TotalsInfoEntity entity =
                        SqlEstimateServiceStrategy.ReadTotalsInfoStoredOnlyEntity(estimateConnectionInfo, null, reader);

                    return entity;
                });

            return entities;
        }

        /// <summary>
        /// The batch path uses the same StoredOnly row reader as ReadTotalsInfoStoredOnly, so both
        /// paths map identical columns.
        /// </summary>
        public IList<TotalsInfoEntity> ReadTotalsInfoStoredOnlyByEstimateIdentities(
                   ISet<int> estimateIdentities)
        {
            if (estimateIdentities == null || estimateIdentities.Count == 0)
            {
                return new List<TotalsInfoEntity>();
            }

            if (estimateIdentities.Count == 1)
            {
                EstimateConnectionInfo estimateConnectionInfo =
                           new EstimateConnectionInfo(ConnectionInfo)
                           {
                               Identity = estimateIdentities.First()
                           };

                EntityReadOptions readOptions = new EntityReadOptions();
                EntityReadCacheSet readCacheSet = new EntityReadCacheSet(estimateConnectionInfo, readOptions);

                IEstimateServiceStrategy estimateSs =
                       ServiceStrategyFactory
                           .CreateEstimateServiceStrategy(estimateConnectionInfo, readOptions, readCacheSet);

                TotalsInfoEntity totalsInfo = estimateSs.ReadTotalsInfoStoredOnly();

                if (totalsInfo == null)
                {
                    return new List<TotalsInfoEntity>();
                }

                return new List<TotalsInfoEntity> { totalsInfo };
            }

            List<TotalsInfoEntity> entities = new List<TotalsInfoEntity>();

            using (DataTable identities = new DataTable())
            {
                identities.Locale = CultureInfo.InvariantCulture;
                identities.Columns.Add("Id", typeof(int));
                identities.MinimumCapacity = estimateIdentities.Count;
                foreach (int estimateIdentity in estimateIdentities)
                {
                    identities.Rows.Add(estimateIdentity);
                }

                SqlParameter idsParameter =
                        (SqlParameter) Helper.CreateStructuredParameter("InputTable", identities);

                idsParameter.TypeName = "dbo.est_IdTableType";

                SqlParameter[] parameters = { idsParameter };

                Helper.ReadMultipleFromStoredProcedure(
                    "[dbo].[est__Totals_SelectByEstimateIds]",
                    parameters,
                    entities,
                    (reader, ordinalMap) =>
                    {
                        EstimateConnectionInfo estimateConnectionInfo =
                                   ReadEstimateConnectionInfo(reader, ordinalMap);

                        TotalsInfoEntity entity =
                                   SqlEstimateServiceStrategy.ReadTotalsInfoStoredOnlyEntity(estimateConnectionInfo, null,
                                                                                             reader);

                        return entity;
                    });
            }

            return entities;
        }

        /// <summary>
        /// Named notes from every estimate, collected into a NamedNoteEntityCollection rather than
        /// a List.
        /// </summary>
        public NamedNoteEntityCollection ReadNamedNotes()
        {
            NamedNoteEntityCollection entity = new NamedNoteEntityCollection();

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est_NamedNote_SELECT_AllEstimates]",
                null,
                entity,
                (reader, ordinalMap) =>
                {
                    EstimateConnectionInfo estimateConnectionInfo = ReadEstimateConnectionInfo(reader, ordinalMap);

                    NamedNoteEntity catalogEntity =
                        SqlEstimateServiceStrategy.ReadNamedNote(estimateConnectionInfo, null, reader);
                    return catalogEntity;
                });

            return entity;
        }

        public IList<NamedNoteEntity> ReadNamedNotesByEstimateIdentities(
                   ISet<int> estimateIdentities)
        {
            if (estimateIdentities == null || estimateIdentities.Count == 0)
            {
                return new List<NamedNoteEntity>();
            }

            if (estimateIdentities.Count == 1)
            {
                EstimateConnectionInfo estimateConnectionInfo =
                           new EstimateConnectionInfo(ConnectionInfo)
                           {
                               Identity = estimateIdentities.First()
                           };

                EntityReadOptions readOptions = new EntityReadOptions();
                EntityReadCacheSet readCacheSet = new EntityReadCacheSet(estimateConnectionInfo, readOptions);

                IEstimateServiceStrategy estimateSs =
                       ServiceStrategyFactory
                           .CreateEstimateServiceStrategy(estimateConnectionInfo, readOptions, readCacheSet);

                // A single identity returns the estimate strategy's ReadNamedNotes result as it
                // is.
                return estimateSs.ReadNamedNotes();
            }

            List<NamedNoteEntity> entities = new List<NamedNoteEntity>();

            using (DataTable identities = new DataTable())
            {
                identities.Locale = CultureInfo.InvariantCulture;
                identities.Columns.Add("Id", typeof(int));
                identities.MinimumCapacity = estimateIdentities.Count;
                foreach (int estimateIdentity in estimateIdentities)
                {
                    identities.Rows.Add(estimateIdentity);
                }

                SqlParameter idsParameter =
                        (SqlParameter) Helper.CreateStructuredParameter("InputTable", identities);

                idsParameter.TypeName = "dbo.est_IdTableType";

                SqlParameter[] parameters = { idsParameter };

                Helper.ReadMultipleFromStoredProcedure(
                    "[dbo].[est_NamedNote_SelectByEstimateIds]",
                    parameters,
                    entities,
                    (reader, ordinalMap) =>
                    {
                        EstimateConnectionInfo estimateConnectionInfo =
                                   ReadEstimateConnectionInfo(reader, ordinalMap);

                        NamedNoteEntity entity =
                                   SqlEstimateServiceStrategy.ReadNamedNote(estimateConnectionInfo, null,
                                                                            reader);

                        return entity;
                    });
            }

            return entities;
        }

        /// <summary>
        /// Retrieves a collection of the active standard DB links from all estimates.
        /// </summary>
        /// <returns>
        /// A collection of standard DB links.
        /// </returns>
        public IList<StandardDBLinkEntity> ReadActivateStandardDBLinksInfo()
        {
            // Standard DB links from every estimate, read as they are marked active, then reduced
            // to one per global data source identity.
            List<StandardDBLinkEntity> entities = new List<StandardDBLinkEntity>();

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est_DataSource_SELECT_IsActiveAllEstimates]",
                null,
                entities,
                (reader, ordinalMap) =>
                {
                    EstimateConnectionInfo estimateConnectionInfo = ReadEstimateConnectionInfo(reader, ordinalMap);
                    StandardDBLinkEntity entity = SqlStandardDBLinkServiceStrategy.ReadEntity(estimateConnectionInfo, null, reader);
                    return entity;
                });

            // Remove duplicate link entities.
            HashSet<int> addedGlobalDataSourceIdentities = new HashSet<int>();
            // Same backward walk as ReadCityCostIndexes, keyed by link.ConnectionInfo.Identity, so
            // the row nearest the end survives for each identity. Example: identities [3, 3, 4]
            // leave [3, 4], keeping the second 3.
            for (int i = entities.Count - 1; i >= 0; i--)
            {
                StandardDBLinkEntity link = entities[i];
                if (!addedGlobalDataSourceIdentities.Add(link.ConnectionInfo.Identity))
                {
                    entities.RemoveAt(i);
                }
            }

            return entities;
        }

        /// <summary>
        /// Reads all unit conversion systems, sorts them, then optionally attaches their
        /// conversions.
        /// </summary>
        public UnitConversionSystemEntityCollection ReadUnitConversionSystems()
        {
            UnitConversionSystemEntityCollection entities =
                       new UnitConversionSystemEntityCollection();

            Helper.ReadMultipleFromStoredProcedure(
                  "[dbo].[est_UnitConversionSystem_Select]",
                  null,
                  entities,
                  ReadUnitConversionSystemEntity);

            // Systems sort by Name ignoring case in the current culture before related conversions
            // are attached.
            entities.ItemsList.Sort(
                   delegate (UnitConversionSystemEntity x, UnitConversionSystemEntity y)
                   {
                       return String.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase);
                   });

            // Conversions are attached only when ReadOptions asks for them; an empty collection
            // skips the read.
            ReadRelatedEntities(entities);

            return entities;
        }

        public SpreadsheetFilterEntityCollection ReadSharedAndCurrentUserSpreadsheetFilters()
        {
            SpreadsheetFilterEntityCollection entities = new SpreadsheetFilterEntityCollection();

            Helper.ReadMultipleFromStoredProcedure(
                  "[dbo].[est_SpreadsheetFilter_Select]",
                  null,
                  entities,
                  ReadSpreadsheetFilter);

            // CompareFilters puts filters that have a user name before those without one, then
            // orders by Name.
            entities.ItemsList.Sort(CompareFilters);

            // Resolves each filter's User when the options call for it and sets CurrentUser on
            // every filter.
            ReadRelatedEntities(entities);

            return entities;
        }

        /// <summary>
        /// Identities of zero or below return null. The single filter gets no User or CurrentUser,
        /// since ReadRelatedEntities is not called here.
        /// </summary>
        public SpreadsheetFilterEntity ReadSpreadsheetFilter(int filterId)
        {
            if (filterId <= 0)
            {
                return null;
            }

            DbParameter[] parameters =
            {
                Helper.CreateParameter("Id", filterId)
            };

            SpreadsheetFilterEntity entity =
                Helper.ReadSingleFromStoredProcedure(
                    "[dbo].[est_SpreadsheetFilter_SelectById]",
                    parameters,
                    ReadSpreadsheetFilter);

            return entity;
        }

        /// <summary>
        /// Audit entries in procedure order, each tied to this database's connection info.
        /// </summary>
        public DeletedEstimateAuditEntityCollection ReadDeletedEstimateAudits()
        {
            DeletedEstimateAuditEntityCollection entity = new DeletedEstimateAuditEntityCollection();

            Helper.ReadMultipleFromStoredProcedure(
                  "[dbo].[est_DeletedEstimateAudit_Select]",
                  null,
                  entity,
                  ReadDeletedEstimateAudit);

            return entity;
        }

        /// <summary>
        /// Builds the current user's most recently used list. A non-positive maximumCount or a
        /// missing current user returns an empty collection; otherwise the catalog repository is
        /// asked for recent estimates, with maximumCount passed on, and each is paired with its
        /// EstimateInfo.
        /// </summary>
        public MostRecentUsedEstimateInfoCollection ReadCurrentUserMostRecentUsedEstimatesInfo(int maximumCount)
        {
            if (maximumCount <= 0)
            {
                return new MostRecentUsedEstimateInfoCollection();
            }

            // A SecurityService is created on this database's connection to find the current user;
            // no user means no list.
            SecurityUserEntity currentUser = (new SecurityService(ConnectionInfo)).ReadCurrentUser();

            if (currentUser == null)
            {
                return new MostRecentUsedEstimateInfoCollection();
            }

            SqlCatalogEstimateRepository estimateRepository = new SqlCatalogEstimateRepository(ConnectionInfo);
            CatalogEstimateEntityCollection mruEstimates =
                       estimateRepository.SelectMostRecentEstimates(maximumCount);

            // All estimate infos are read in one batch and keyed by identity, so the loop below
            // does a single dictionary lookup per recent entry.
            Dictionary<int, EstimateInfo> estimateInfos =
                   ReadEstimatesInfo(mruEstimates.Select(c => c.EstimateConnectionInfo.Identity).ToList())
                       .ToDictionarySetCapacityIgnoreDuplicates(i => i.ConnectionInfo.Identity);

            MostRecentUsedEstimateInfoCollection mruEstimateInfos = new MostRecentUsedEstimateInfoCollection();
            foreach (CatalogEstimateEntity mruEstimate in mruEstimates)
            {
                EstimateInfo estimateInfo;
                // Entries without a last-modified time by the current user, or whose identity is
                // missing from the batch read, are skipped; the result keeps the repository's
                // order.
                if (!mruEstimate.LastModifiedByCurrentUser.HasValue ||
                    !estimateInfos.TryGetValue(mruEstimate.EstimateConnectionInfo.Identity, out estimateInfo))
                {
                    continue;
                }

                MostRecentUsedEstimateInfo mruEstimateInfo =
                           new MostRecentUsedEstimateInfo(currentUser, estimateInfo, mruEstimate.LastModifiedByCurrentUser.Value);

                mruEstimateInfos.Add(mruEstimateInfo);
            }

            return mruEstimateInfos;
        }

        /// <summary>
        /// The command text is only the procedure name; in SQL Server a batch whose first statement
        /// is a procedure name runs that procedure without EXECUTE.
        /// </summary>
        public void WriteMissingDefaultUnitConversionSystems()
        {
            Helper.ExecuteNonReaderCommandText(
                      "[dbo].[est_UnitConversionSystem_InsertMissingDefaults]");
        }

        /// <summary>
        /// Null or empty names return null without a query.
        /// </summary>
        public UnitConversionSystemEntity ReadUnitConversionSystemByName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            DbParameter[] parameters =
            {
                Helper.CreateParameter("Name", name)
            };

            UnitConversionSystemEntity entity =
                   Helper.ReadSingleFromStoredProcedure(
                         "[dbo].[est_UnitConversionSystem_SelectByName]",
                         parameters,
                         ReadUnitConversionSystemEntity);

            // ReadRelatedEntities accepts a null entity, so an unknown name returns null without
            // further reads; a found system reads its conversions by system id.
            ReadRelatedEntities(entity);

            return entity;
        }

        public UnitConversionEntityCollection ReadUnitConversions()
        {
            UnitConversionEntityCollection entities = new UnitConversionEntityCollection();

            Helper.ReadMultipleFromStoredProcedure(
                  "[dbo].[est_UnitConversion_Select]",
                  null,
                  entities,
                  ReadUnitConversionEntity);

            // Sorted by parent system, then native unit name, then alternate unit name.
            OrderUnitConversions(entities);

            return entities;
        }

        /// <summary>
        /// Non-positive system ids return an empty collection without a query.
        /// </summary>
        public UnitConversionEntityCollection ReadUnitConversionsBySystemId(int unitConversionSystemId)
        {
            if (unitConversionSystemId <= 0)
            {
                return new UnitConversionEntityCollection();
            }

            DbParameter[] parameters =
            {
                Helper.CreateParameter("UnitConversionSystemId", unitConversionSystemId)
            };

            UnitConversionEntityCollection entities = new UnitConversionEntityCollection();

            Helper.ReadMultipleFromStoredProcedure(
                  "[dbo].[est_UnitConversion_SelectByUnitConversionSystemId]",
                  parameters,
                  entities,
                  ReadUnitConversionEntity);

            OrderUnitConversions(entities);

            return entities;
        }

        /// <summary>
        /// A null prefix is sent as an empty string with size 90. The scalar is converted with the
        /// invariant culture, and a null or DBNull result becomes an empty string.
        /// </summary>
        public string ReadNextDefaultEstimateName(string namePrefix)
        {
            DbParameter[] parameters =
            {
                Helper.CreateParameter(
                    "NamePrefix", namePrefix ?? string.Empty, 90)
            };

            string proposedName =
                Convert.ToString(
                    Helper.ReadScalarFromStoredProcedure(
                        "[dbo].[est_Estimate_NextDefaultName]",
                        parameters),
                    CultureInfo.InvariantCulture);

            return proposedName;
        }

        /// <summary>
        /// Same as ReadNextDefaultEstimateName, except the procedure also receives the branch id.
        /// </summary>
        public string ReadNextDefaultEstimateNameByBranch(string namePrefix, Guid branchId)
        {
            DbParameter[] parameters =
            {
                Helper.CreateParameter(
                    "NamePrefix", namePrefix ?? string.Empty, 90),
                Helper.CreateParameter(
                    "BranchId", branchId)
            };

            string proposedName =
                Convert.ToString(
                    Helper.ReadScalarFromStoredProcedure(
                        "[dbo].[est_Estimate_NextDefaultNameByBranchId]",
                        parameters),
                    CultureInfo.InvariantCulture);

            return proposedName;
        }

        /// <summary>
        /// Space is validated first, so when ReadSizeInfo reports SQL Express without available
        /// space an InsufficientEstimateSpaceException is thrown before anything is written.
        /// </summary>
        public EstimateConnectionInfo CreateEstimate(IList<Entity> entities)
        {
            ValidateSpaceForNewEstimate();

            // The new connection info is built from this database's info without an identity
            // assigned here; the same instance is handed to the writer and returned.
            EstimateConnectionInfo newEstimateConInfo = new EstimateConnectionInfo(ConnectionInfo);

            SqlEntityWriter.WriteEntities(ServiceStrategyFactory, newEstimateConInfo, entities, true, false);

            return newEstimateConInfo;
        }

        /// <summary>
        /// A non-permanent delete calls the soft-delete procedure and returns; no estimate info
        /// read and no external report cleanup happen on that path.
        /// </summary>
        public void DeleteEstimate(int identity, bool permanentlyDeleteEstimate)
        {
            DbParameter[] parameters =
            {
                Helper.CreateParameter("EstimateId", identity)
            };

            if (!permanentlyDeleteEstimate)
            {
                Helper.ExecuteNonReaderStoredProcedure(
                    "[dbo].[est_Estimate_SoftDelete]",
                    parameters);
                return;
            }

            // For a permanent delete the estimate info is read first, and an unknown identity ends
            // the call with nothing deleted.
            EstimateInfo estimateInfo = ReadEstimateInfo(identity);
            if (estimateInfo == null)
            {
                return;
            }

            // Both the external report configurations and estimateInfo are captured before
            // est_Estimate_Delete runs; the cleanup below works only from these captured values.
            ExternalReportDBConfigurationEntityCollection externalReportDBConfigurations =
                    ReportingService.ReadExternalReportDBConfigurationsInternal(
                        ConnectionInfo, true, true);

            Helper.ExecuteNonReaderStoredProcedure(
                    "[dbo].[est_Estimate_Delete]",
                    parameters);

            // With no configurations there is nothing to clean, so the method returns right after
            // the delete.
            if (externalReportDBConfigurations.Count == 0)
            {
                return;
            }

            // cleanup staged data in external databases.

            DBService allDBsService = new DBService(ConnectionInfo.InstanceConnectionInfo);
            // Database names on the instance are gathered once and compared ignoring case, so a
            // configured name differing only in case still counts as present.
            HashSet<string> allDBNames = new HashSet<string>(
                allDBsService.ReadDBNames(),
                StringComparer.OrdinalIgnoreCase);

            foreach (ExternalReportDBConfigurationEntity externalReportDBConfiguration in externalReportDBConfigurations)
            {
                if (!allDBNames.Contains(externalReportDBConfiguration.ExternalReportDBName))
                {
                    // The external DB does not exist in this instance. Do not attempt.
                    continue;
                }

                // True when no estimate listed on the configuration has the deleted identity. Such
                // configurations are skipped, so staged data is removed only from external
                // databases whose configuration lists this estimate.
                bool isUsedByMoreThanOneEstimate = externalReportDBConfiguration.Estimates
                    .All(e => e.CurrentValues.EstimateId != identity);
                if (isUsedByMoreThanOneEstimate)
                {
                    continue;
                }

                // Staged data is located by the estimate's GlobalDataSourceId, ConnectionInfo.Id,
                // not by its int identity.
                StagedEstimateReportInfoCollection stagedEstimateInfos = ReportingService
                    .ReadStagedEstimateDataInfoByEstimateGlobalDataSourceId(
                        externalReportDBConfiguration.ExternalReportDBConnectionInfo,
                        estimateInfo.ConnectionInfo.Id);

                foreach (StagedEstimateReportInfo stagedEstimateInfo in stagedEstimateInfos)
                {
                    // Exceptions that ExceptionHelper treats as catchable are swallowed per staged
                    // set, so one failing set does not stop the rest; the estimate itself is
                    // already deleted at this point.
                    try
                    {
                        ReportingService.DeleteExternalReportEstimateStagedData(
                            ConnectionInfo,
                            externalReportDBConfiguration.ExternalReportDBConnectionInfo,
                            stagedEstimateInfo.Id);
                    }
                    catch (Exception ex) when (ExceptionHelper.IsCatchableExceptionType(ex))
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the info and delegates; an unknown identity gives null, and the overload then
        /// returns without action.
        /// </summary>
        public void DeleteEstimateInternal(
                       int estimateIdentity, bool bypassLockCheck, bool permanentlyDeleteEstimate)
        {
            EstimateInfo estimateInfo = ReadEstimateInfo(estimateIdentity);

            DeleteEstimateInternal(estimateInfo, bypassLockCheck, permanentlyDeleteEstimate);
        }

        public void DeleteEstimateInternal(
                       EstimateInfo estimateInfo, bool bypassLockCheck, bool permanentlyDeleteEstimate)
        {
            if (estimateInfo == null)
            {
                return;
            }

            // Without bypass, a locked estimate throws EstimateLockException, with a message
            // naming the server instance as ConnectionInfoRenderer displays it.
            if (!bypassLockCheck && estimateInfo.LockState == EstimateLockState.Locked)
            {
                string serverInstanceName =
                           ConnectionInfoRenderer.BuildDisplayString(ConnectionInfo);

                string errMsg = string.Format(CultureInfo.CurrentCulture, Resources.Strings.DeleteEstimateLockedMsg,
                                              serverInstanceName);

                throw new EstimateLockException(estimateInfo, errMsg);
            }

            // This instance may currently have the estimate loaded, so we need to undo that, otherwise SQL Server will
            //  fail the attempt with the error: "Cannot drop database 'DorriViaTemplate' because it is currently 
            //  in use." Note that we must do this regardless of whether the estimate is currently locked. For example, 
            //  a mobile estimate which is currently open has no lock, but it is still loaded and the estimate delete 
            //  will still fail unless we clean up the in use resources.
            EntityReadOptions readOptions = new EntityReadOptions();
            EntityReadCacheSet readCacheSet = new EntityReadCacheSet(estimateInfo.ConnectionInfo, readOptions);
            IEstimateServiceStrategy estimateSs = ServiceStrategyFactory.CreateEstimateServiceStrategy(
                estimateInfo.ConnectionInfo, readOptions, readCacheSet);

            // Only an estimate that is locked and bypassed is force-unlocked first. If the unlock
            // reports the estimate as not found, its connection is removed from ValidationCache
            // and the method returns without deleting.
            if (bypassLockCheck && estimateInfo.LockState == EstimateLockState.Locked)
            {
                try
                {
                    estimateSs.UnlockEstimate(true, false);
                }

                // There's an estimate info but no estimate to unlock, so it has already been deleted,
                //  and SQL Server apparently still has it cached in a different database.
                catch (EstimateNotFoundException)
                {
                    // Remove the connection from the cache so we don't have more issues the next time it is connected.
                    ValidationCache.Remove(estimateInfo.ConnectionInfo);
                    return;
                }
            }

            // The estimate is then locked through its own strategy before DeleteEstimate runs,
            // whatever its earlier state.
            estimateSs.LockEstimate(EstimateLockState.Locked);

            DeleteEstimate(estimateInfo.ConnectionInfo.Identity, permanentlyDeleteEstimate);

            // After deletion the connection is removed from ValidationCache so no cached
            // validation for it remains.
            ValidationCache.Remove(estimateInfo.ConnectionInfo);
        }

        /// <summary>
        /// Deletes report-staging estimates in batches of 20 identities, shrinking log files after
        /// each batch. Example: 45 ids run three batches of 20, 20 and 5 rows. Returns
        /// identifiers.Count, the number requested, not a count reported by the server. The list
        /// must not be null, since Count is read directly.
        /// </summary>
        public int DeleteReportStagingEstimates(IList<int> identifiers)
        {
            DbParameter[] parameters = new DbParameter[1];

            for (int i = 0; i < identifiers.Count; i += 20)
            {
                using (DataTable identities = new DataTable())
                {
                    identities.Locale = CultureInfo.InvariantCulture;
                    identities.Columns.Add("Id", typeof(int));
                    identities.MinimumCapacity = 20;

                    // The second bound stops at the end of the list, which keeps the last batch
                    // short.
                    for (int j = 0; (j < 20) && (i + j < identifiers.Count); j++)
                    {
                        identities.Rows.Add(identifiers[i + j]);
                    }

                    // parameters[0] is replaced each batch with a parameter over the new table; no
                    // TypeName is set here, unlike in the estimate identity readers.
                    parameters[0] = Helper.CreateStructuredParameter("InputTable", identities);

                    Helper.ExecuteNonReaderStoredProcedure(
                        "[ReportStaging].[ReportStaging_DeleteEstimates]",
                        parameters);
                }

                // Log shrinking runs after every batch, not once at the end, so a long list
                // shrinks the log repeatedly while deleting.
                ShrinkLogFilesIfSimpleRecovery();
            }

            return identifiers.Count;
        }

        /// <summary>
        /// Opens its own connection, reads the recovery model of the database named by
        /// Helper.ConnectionInfo and truncates its log files only under the simple model; any other
        /// model leaves the logs untouched.
        /// </summary>
        public void ShrinkLogFilesIfSimpleRecovery()
        {
            using (SqlConnection connection = Helper.ConnectionInfo.CreateOpenConnection())
            {
                DBConnectionInfo dbConnectionInfo =
                    ConnectionInfoNavigator.GetDBConnectionInfo(Helper.ConnectionInfo);

                Sage.Database.SqlClient.SqlDBRecoveryModel dbRecoveryModel =
                    Sage.Database.SqlClient.SqlCommands.ReadRecoveryModel(connection, dbConnectionInfo.Name);

                if (dbRecoveryModel == Sage.Database.SqlClient.SqlDBRecoveryModel.Simple)
                {
                    Sage.Database.SqlClient.SqlCommands.TruncateLogFiles(connection, dbConnectionInfo.Name);
                }
            }
        }

        /// <summary>
        /// Returns identities of estimates whose _BuildInfo row has a nonzero Invalid flag. The
        /// existence test on dbo.Estimate as a table or view means a database without it produces
        /// no result set instead of an error.
        /// </summary>
        public IEnumerable<int> GetInvalidEstimateIdentifiers()
        {
            List<int> invalidEstimateIdentifiers = new List<int>();

            Helper.ReadMultipleFromCommandText(
                @"
IF
    EXISTS
    (
        SELECT
            [TABLE_NAME]
        FROM
            [INFORMATION_SCHEMA].[TABLES]
        WHERE
            [TABLE_SCHEMA] = 'dbo' AND
            [TABLE_NAME] = 'Estimate' AND
            [TABLE_TYPE] in ('BASE TABLE','VIEW')
    )
    SELECT 
        e.[EstimateId]
    FROM 
        [dbo].[Estimate] e
    INNER JOIN
        [dbo].[_BuildInfo] b
    ON
        e.[EstimateId] = b.[EstimateId] AND
        b.[Invalid] <> 0
",
                null,
                invalidEstimateIdentifiers,
                (reader) => reader.GetInt32(0));

            return invalidEstimateIdentifiers;
        }

        /// <summary>
        /// Returns identities of estimates with HideFromUser set to 1. A positive daysOld appends
        /// an AND clause limiting them by creation time; zero or negative means no age limit and no
        /// parameter.
        /// </summary>
        public IEnumerable<int> GetOldEstimateCopyIdentifiers(int daysOld)
        {
            string getOldEstimateIdentifiers = @"
IF
    EXISTS
    (
        SELECT
            [TABLE_NAME]
        FROM
            [INFORMATION_SCHEMA].[TABLES]
        WHERE
            [TABLE_SCHEMA] = 'dbo' AND
            [TABLE_NAME] = 'Estimate' AND
            [TABLE_TYPE] in ('BASE TABLE','VIEW')
    )
    SELECT 
        e.[EstimateId]
    FROM 
        [dbo].[Estimate] e
    WHERE
        e.[HideFromUser] = 1
";

            if (daysOld > 0)
            {
                getOldEstimateIdentifiers +=
                    @"AND
        e.[UtcDateCreated] < DATEADD(dd, @daysOld, GETUTCDATE());
";
            }

            List<DbParameter> parameters = new List<DbParameter>();
            if (daysOld > 0)
            {
                // The value is negated so DATEADD moves back in time. Example: daysOld 30 sends
                // -30, so only estimates created before now minus 30 days match.
                parameters.Add(Helper.CreateParameter("daysOld", -daysOld));
            }

            List<int> oldEstimateCopyIdentifiers = new List<int>();

            Helper.ReadMultipleFromCommandText(
                getOldEstimateIdentifiers,
                parameters,
                oldEstimateCopyIdentifiers,
                (reader) => reader.GetInt32(0));

            return oldEstimateCopyIdentifiers;
        }

        /// <summary>
        /// Same pattern against SecuredReportStaging.Estimate. Here the age filter is the only
        /// condition, so it is appended as a WHERE clause rather than AND.
        /// </summary>
        public IList<int> GetOldReportEstimateIdentifiers(int daysOld)
        {
            string getOldReportEstimateIdentifiers = @"
IF
    EXISTS
    (
        SELECT
            [TABLE_NAME]
        FROM
            [INFORMATION_SCHEMA].[TABLES]
        WHERE
            [TABLE_SCHEMA] = 'SecuredReportStaging' AND
            [TABLE_NAME] = 'Estimate' AND
            [TABLE_TYPE] in ('BASE TABLE','VIEW')
    )
    SELECT 
        e.[EstimateId]
    FROM 
        [SecuredReportStaging].[Estimate] e
";

            if (daysOld > 0)
            {
                getOldReportEstimateIdentifiers +=
                    @"    WHERE
        e.[UtcDateCreated] < DATEADD(dd, @daysOld, GETUTCDATE())
";
            }

            List<DbParameter> parameters = new List<DbParameter>();
            if (daysOld > 0)
            {
                parameters.Add(Helper.CreateParameter("daysOld", -daysOld));
            }

            List<int> oldReportEstimateIdentifiers = new List<int>();

            Helper.ReadMultipleFromCommandText(
                getOldReportEstimateIdentifiers,
                parameters,
                oldReportEstimateIdentifiers,
                (reader) => reader.GetInt32(0));

            return oldReportEstimateIdentifiers;
        }

        /// <summary>
        /// Merging runs in three steps: units and WBS definitions are reconciled through services
        /// first, then on one open target connection the per-source merge runs, then item
        /// combining. When the first step declines, the per-source procedure is told to merge units
        /// and WBS definitions itself.
        /// </summary>
        public void MergeEstimates(MergeEstimatesInfo info)
        {
            bool unitsAndWbsDefinitionsMerged = MergeUnitsAndWbsDefinitions(info);

            using (SqlConnection connection = GetTargetEstimateConnectionInfo(info).CreateOpenConnection())
            {
                MergeEstimatesNoItemCombine(connection, info, !unitsAndWbsDefinitionsMerged);
                MergeEstimatesItemCombine(connection, info);
            }
        }

        /// <summary>
        /// Reports server edition, version, data file size, space used and estimate count.
        /// sys.database_files stores size in 8 KB pages and type 0 is the data file, so each page
        /// count is multiplied by 8192. Example: 1280 pages give 10,485,760 bytes.
        /// </summary>
        public EstimateDBSizeInfo ReadSizeInfo()
        {
            return Helper.ReadSingleFromCommandText(
                       @"
SELECT
    SERVERPROPERTY(N'Edition') AS Edition,
    SERVERPROPERTY(N'ProductVersion') AS ProductVersion,
    (SELECT (CONVERT(float, [size]) * 8192) FROM sys.database_files WHERE [type]=0) AS DBSize,
    (SELECT (CONVERT(float, FILEPROPERTY(name, 'SpaceUsed')) * 8192) FROM sys.database_files WHERE [type]=0) DBSpaceUsed,
    (SELECT COUNT([EstimateId]) FROM [dbo].[Estimate]) TotalEstimates
",
                       null,
                       delegate (IDataRecord record)
                       {
                           string edition = record.GetString(0).TrimEnd();
                           string productVersion = record.GetString(1).TrimEnd();
                           double dbSize = record.GetDouble(2);
                           double dbSpaceUsed = record.GetDouble(3);
                           int totalEstimates = record.GetInt32(4);

                           string expressEdition = Resources.Strings.SqlExpressEdition;
                           // Express is detected when the edition text starts or ends with the
                           // localized SqlExpressEdition resource, ignoring case.
                           bool isSqlExpress = edition.StartsWith(
                                                   expressEdition, true, CultureInfo.CurrentCulture) ||
                                               edition.EndsWith(
                                                   expressEdition, true, CultureInfo.CurrentCulture);

                           // new Version throws if the product version text is not a valid dotted
                           // version, so an unexpected server string fails the whole read.
                           return new EstimateDBSizeInfo
                           {
                               ConnectionInfo = ConnectionInfo,
                               ServerEdition = edition,
                               ServerVersion = new Version(productVersion),
                               CurrentDBSize = Convert.ToUInt64(dbSize),
                               CurrentDBSpaceUsed = Convert.ToUInt64(dbSpaceUsed),
                               TotalEstimates = Convert.ToUInt32(totalEstimates),
                               IsSqlExpress = isSqlExpress
                           };
                       });
        }

        /// <summary>
        /// Builds a map of estimate identity to item count.
        /// </summary>
        public IDictionary<int, int> ReadItemCounts()
        {
            List<Tuple<int, int>> estimateIdsWithItemCounts = new List<Tuple<int, int>>();

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est_Item_SELECT_COUNT_AllEstimates]",
                null,
                estimateIdsWithItemCounts,
                r => new Tuple<int, int>(r.GetInt32(0), r.GetInt32(1)));

            // If the procedure returns an identity twice, the first count is kept and later ones
            // are ignored.
            Dictionary<int, int> dictionary = new Dictionary<int, int>(estimateIdsWithItemCounts.Count);
            foreach (var estimateIdWithItemCount in estimateIdsWithItemCounts)
            {
                if (!dictionary.ContainsKey(estimateIdWithItemCount.Item1))
                {
                    dictionary.Add(estimateIdWithItemCount.Item1, estimateIdWithItemCount.Item2);
                }
            }

            return dictionary;
        }

        public IDictionary<int, int> ReadItemCountsByEstimateIdentities(ISet<int> estimateIdentities)
        {
            if (estimateIdentities == null || estimateIdentities.Count == 0)
            {
                return new Dictionary<int, int>();
            }

            // Avoid overhead of creating strategies for a single lookup request.
            if (estimateIdentities.Count == 1)
            {
                // A single identity is counted by EstimateItemService and returned as a one-entry
                // map.
                EstimateConnectionInfo connectionInfo = new EstimateConnectionInfo(ConnectionInfo)
                                                        {
                                                            Identity = estimateIdentities.First()
                                                        };

                EstimateItemService itemService = new EstimateItemService(connectionInfo);
                int itemCount = itemService.ReadItemCount();

                return new Dictionary<int, int>()
                       {
                           {connectionInfo.Identity, itemCount}
                       };
            }

            Dictionary<int, int> dictionary = new Dictionary<int, int>(estimateIdentities.Count);

            using (DataTable identities = new DataTable())
            {
                identities.Locale = CultureInfo.InvariantCulture;
                identities.Columns.Add("Id", typeof (int));
                identities.MinimumCapacity = estimateIdentities.Count;
                foreach (int estimateIdentity in estimateIdentities)
                {
                    identities.Rows.Add(estimateIdentity);
                }

                SqlParameter idsParameter = (SqlParameter) Helper.CreateStructuredParameter("InputTable", identities);
                idsParameter.TypeName = "dbo.est_IdTableType";

                SqlParameter[] parameters = {idsParameter};

                // Each row is added as a key and value pair straight into the dictionary.
                Helper.ReadMultipleFromStoredProcedure(
                    "[dbo].[est_Item_SelectCountByEstimateIds]",
                    parameters,
                    dictionary,
                    reader => new KeyValuePair<int, int>(reader.GetInt32(0), reader.GetInt32(1)));
            }

            return dictionary;
        }

        /// <summary>
        /// A null or empty name returns false without a query; otherwise the Security scalar
        /// function's result is unboxed to bool.
        /// </summary>
        public bool EstimateExists(string estimateName)
        {
            if (string.IsNullOrEmpty(estimateName))
            {
                return false;
            }

            DbParameter[] parameters =
            {
                Helper.CreateParameter(
                    "EstimateName",
                    estimateName,
                    100)
            };

            return (bool)
                   Helper.ReadScalarFromCommandText(
                       "SELECT [Security].[est_EstimateNameExists](@EstimateName);",
                       parameters);
        }

        /// <summary>
        /// Determines whether an estimate exists with the specified name in the specified branch.
        /// </summary>
        /// <param name="estimateName">The name to check.</param>
        /// <param name="branchId">The branch identifier to check.</param>
        /// <returns>True if an estimate exists with the specified name in the branch, otherwise false.</returns>
        public bool EstimateExistsInBranch(string estimateName, Guid branchId)
        {
            if (string.IsNullOrEmpty(estimateName))
            {
                return false;
            }

            DbParameter[] parameters =
            {
                Helper.CreateParameter(
                    "EstimateName",
                    estimateName,
                    100),
                Helper.CreateParameter("BranchId", branchId)
            };

            return (bool)
                   Helper.ReadScalarFromCommandText(
                       "SELECT [Security].[est_EstimateNameExistsInBranch](@EstimateName, @BranchId);",
                       parameters);
        }

        /// <summary>
        /// Guid.Empty returns false without a query; other ids are checked by the Security scalar
        /// function.
        /// </summary>
        public bool EstimateExists(Guid estimateId)
        {
            if (estimateId == Guid.Empty)
            {
                return false;
            }

            DbParameter[] parameters =
            {
                Helper.CreateParameter(
                    "GlobalDataSourceId",
                    estimateId)
            };

            return (bool)
                   Helper.ReadScalarFromCommandText(
                       "SELECT [Security].[EstimateGuidExists](@GlobalDataSourceId);",
                       parameters);
        }

        /// <summary>
        /// Groups list items by ParentId, then gives every field a collection sorted by Ordinality.
        /// Fields without items receive an empty collection rather than keeping an earlier value.
        /// Example: items (parent 4, ordinality 2) and (parent 4, ordinality 1) give field 4 the
        /// order 1, 2, and field 9 gets an empty collection.
        /// </summary>
        private static void SetListItems(
                   ICollection<FormattedFieldEntity> fields,
                   ICollection<FormattedFieldListItemEntity> listItems)
        {
            // Connect the list items to their parent field entities.

            Dictionary<int, List<FormattedFieldListItemEntity>> itemsByParentField
                   = new Dictionary<int, List<FormattedFieldListItemEntity>>();

            foreach (FormattedFieldListItemEntity item in listItems)
            {
                List<FormattedFieldListItemEntity> parentItems;
                if (!itemsByParentField.TryGetValue(item.ParentId, out parentItems))
                {
                    parentItems = new List<FormattedFieldListItemEntity>();
                    itemsByParentField.Add(item.ParentId, parentItems);
                }

                parentItems.Add(item);
            }

            foreach (FormattedFieldEntity field in fields)
            {
                List<FormattedFieldListItemEntity> parentItems;
                if (!itemsByParentField.TryGetValue(field.Id, out parentItems))
                {
                    parentItems = new List<FormattedFieldListItemEntity>();
                }

                parentItems.Sort(delegate (FormattedFieldListItemEntity x, FormattedFieldListItemEntity y)
                                 {
                                     return x.Ordinality.CompareTo(y.Ordinality);
                                 });

                FormattedFieldListItemEntityCollection parentItemsCollection
                    = new FormattedFieldListItemEntityCollection();

                parentItemsCollection.AddRange(parentItems);

                field.ListItems = parentItemsCollection;
            }
        }

        /// <summary>
        /// Wraps the values from WbsDefinitionValues.EstimateDBRead in an Unchanged entity tied to
        /// the given connection info and read options.
        /// </summary>
        private static WbsDefinitionEntity ReadWbsDefinitionEntity(
            EstimateConnectionInfo connectionInfo,
            EntityReadOptions readOptions,
            IDataRecord reader)
        {
            WbsDefinitionEntity entity =
                new WbsDefinitionEntity(Data.EntityValues.WbsDefinitionValues.EstimateDBRead(reader),
                                        EntityState.Unchanged)
                {
                    ConnectionInfo = connectionInfo,
                    ReadOptions = readOptions
                };

            return entity;
        }

        /// <summary>
        /// Scans the rows for the first that is an address-book database, has a non-null Owner and
        /// is flagged default, and returns its trimmed Name. The ordinal map is built from the
        /// first row read, so an empty result returns String.Empty without building it.
        /// </summary>
        private static string ReadDefaultAddressBookDBName(DbCommand command)
        {
            using (DbDataReader reader = command.ExecuteReader())
            {
                IDictionary<string, int> ordinalMap = null;

                while (reader.Read())
                {
                    if (ordinalMap == null)
                    {
                        ordinalMap = SqlCrudHelper.BuildOrdinalMap(reader);
                    }

                    // Type is compared as an int with the AddressBook member of EstimatingDBKind.
                    if (reader.GetInt32(ordinalMap["Type"]) != (int) EstimatingDBKind.AddressBook)
                    {
                        continue;
                    }

                    if (reader.IsDBNull(ordinalMap["Owner"]))
                    {
                        continue;
                    }

                    if (!reader.GetBoolean(ordinalMap["IsDefault"]))
                    {
                        continue;
                    }

                    return reader.GetString(ordinalMap["Name"]).TrimEnd();
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Reads a rate table stored in a crew row under a column prefix. Example: prefix LaborRT
        /// reads LaborRTRateTableId, LaborRTName and so on. An id below 1 means no table and
        /// returns null; the entity's Id comes from the prefixed column, not from id. Text columns
        /// are trimmed at the end.
        /// </summary>
        private static RateTableEntity ReadRateTable(
               IDataRecord reader,
               IDictionary<string, int> ordinalMap,
               ConnectionInfo estimateConnectionInfo,
               int id, string prefix)
        {
            if (id < 1)
            {
                return null;
            }

            return new RateTableEntity(
                       new RateTableValues
                       {
                           Id = reader.GetInt32(ordinalMap[prefix + "RateTableId"]),
                           Name =
                               reader.GetString(ordinalMap[prefix + "Name"])
                               .TrimEnd(),
                           Category =
                               reader.GetInt32(ordinalMap[prefix + "Category"]),
                           Description =
                               reader.GetString(ordinalMap[prefix + "Description"])
                               .TrimEnd(),
                           DateChanged =
                               reader.GetDateTime(ordinalMap[prefix + "DateChanged"]),
                           HoursPerDay =
                               reader.GetDouble(ordinalMap[prefix + "HoursPerDay"]),
                           HoursPerWeek =
                               reader.GetDouble(ordinalMap[prefix + "HoursPerWeek"]),
                           HoursPerMonth =
                               reader.GetDouble(ordinalMap[prefix + "HoursPerMonth"]),
                           Note =
                               reader.GetString(ordinalMap[prefix + "Note"])
                               .TrimEnd()
                       },
                       EntityState.Unchanged)
                   {
                       ConnectionInfo = estimateConnectionInfo
                   };
        }

        /// <summary>
        /// Runs est_Estimate_Merge once per estimate, reusing one command and changing only
        /// OldEstimateId, Multiplier and IsFirst between runs. With a master, it runs first with
        /// multiplier 1. Example: master 10, sources [11, 12], multipliers [2, 1] run (10, 1,
        /// true), (11, 2, false), (12, 1, false). Multipliers needs at least as many entries as
        /// SourceEstimateIds.
        /// </summary>
        private static void MergeEstimatesNoItemCombine(
                   SqlConnection connection, MergeEstimatesInfo info, bool mergeUnitsAndWbsDefinitions)
        {
            // ReSharper disable ArrangeRedundantParentheses
            bool usingMaster = (info.MasterEstimateId != 0);
            // ReSharper restore ArrangeRedundantParentheses

            EstimateConnectionInfo newEstimateConInfo = GetTargetEstimateConnectionInfo(info);

            SqlCrudHelper helper = new SqlCrudHelper(newEstimateConInfo);

            using (SqlCommand command = newEstimateConInfo.CreateCommand(connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                // A CommandTimeout of 0 means no time limit in ADO.NET.
                command.CommandTimeout = 0;
                command.CommandText = "[dbo].[est_Estimate_Merge]";

                DbParameter oldEstimateIdParameter = helper.CreateParameter("OldEstimateId",
                                                                            info.MasterEstimateId);
                DbParameter multiplierParameter = helper.CreateParameter("Multiplier", 1);
                DbParameter isFirstParameter = helper.CreateParameter("IsFirst", true);
                command.Parameters.AddRange(new DbParameter[]
                                            {
                                                oldEstimateIdParameter,
                                                helper.CreateParameter("NewEstimateId",
                                                                       info.TargetEstimateId),
                                                multiplierParameter,
                                                isFirstParameter,
                                                helper.CreateParameter("UsingMaster", usingMaster),
                                                helper.CreateParameter("MergeAudit", info.MergeAudit),
                                                helper.CreateParameter(
                                                    "CombineItems", info.CombineItems),
                                                helper.CreateParameter(
                                                    "ClearUnitIfBlank", info.ClearUnitIfBlank),
                                                helper.CreateParameter(
                                                    "ClearAllQuantities", info.ClearAllQuantities),
                                                helper.CreateParameter(
                                                    "ClearQuantityIfBlank", info.ClearQuantityIfBlank),
                                                helper.CreateParameter(
                                                    "ApplyCityCostIndex", info.ApplyFactorsAfterMerge),
                                                helper.CreateParameter(
                                                    "MergeUnitsAndWbsDefinitions",
                                                    mergeUnitsAndWbsDefinitions)
                                            });

                // usingMaster is true for any nonzero MasterEstimateId; IsFirst is cleared after
                // the master run so the first source is not also sent as first.
                if (usingMaster)
                {
                    command.ExecuteNonQuery();

                    isFirstParameter.Value = false;
                }

                // Without a master, the first source runs with IsFirst true and every later one
                // with false.
                for (int i = 0; i < info.SourceEstimateIds.Count; i++)
                {
                    oldEstimateIdParameter.Value = info.SourceEstimateIds[i];
                    multiplierParameter.Value = info.Multipliers[i];
                    command.ExecuteNonQuery();

                    isFirstParameter.Value = false;
                }
            }
        }

        /// <summary>
        /// Runs only when CombineItems is set, making a single call that combines items in the
        /// target, with location and note flags and the WBS descriptions from
        /// CombineWbsDefinitionNames.
        /// </summary>
        private static void MergeEstimatesItemCombine(
                   SqlConnection connection, MergeEstimatesInfo info)
        {
            if (!info.CombineItems)
            {
                return;
            }

            EstimateConnectionInfo newEstimateConInfo = GetTargetEstimateConnectionInfo(info);

            SqlCrudHelper helper = new SqlCrudHelper(newEstimateConInfo);

            using (SqlCommand command = newEstimateConInfo.CreateCommand(connection))
            using (DataTable parameterTable = new DataTable())
            {
                parameterTable.Locale = CultureInfo.InvariantCulture;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = 0;
                command.CommandText = "[dbo].[est_Estimate_Merge_Item_Combine]";
                command.Parameters.AddRange(new DbParameter[]
                                            {
                                                helper.CreateParameter(
                                                    "EstimateId", info.TargetEstimateId),
                                                helper.CreateParameter(
                                                    "CombineItemLocations", info.CombineLocations),
                                                helper.CreateParameter(
                                                    "CombineItemNotes", info.CombineNotes),
                                                CreateCombineWbsDescriptionsParameter(
                                                    helper, parameterTable, info.CombineWbsDefinitionNames)
                                            });

                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The target's connection info must be in EstimateConnections; the dictionary indexer
        /// throws KeyNotFoundException otherwise.
        /// </summary>
        private static EstimateConnectionInfo GetTargetEstimateConnectionInfo(MergeEstimatesInfo info)
        {
            return info.EstimateConnections[info.TargetEstimateId];
        }

        /// <summary>
        /// Fills the given table with one Description column of at most 20 characters that
        /// disallows nulls, one row per name, and wraps it in a structured parameter.
        /// </summary>
        private static DbParameter CreateCombineWbsDescriptionsParameter(
                   SqlCrudHelper helper, DataTable table, IList<string> descriptionsToCombine)
        {
            DataColumn descriptionColumn = table.Columns.Add("Description", typeof(string));
            descriptionColumn.MaxLength = 20;
            descriptionColumn.AllowDBNull = false;
            table.MinimumCapacity = descriptionsToCombine.Count;

            foreach (string description in descriptionsToCombine)
            {
                table.Rows.Add(description);
            }

            return helper.CreateStructuredParameter("CombineWbsDescriptions", table);
        }

        /// <summary>
        /// Sort order: ParentId ascending, then NativeUnitName, then AlternateUnitName, both
        /// ignoring case in the current culture. Example: within parent 3, (ft, in) comes before
        /// (m, cm), and (m, cm) before (m, mm).
        /// </summary>
        private static void OrderUnitConversions(UnitConversionEntityCollection entities)
        {
            entities.ItemsList.Sort(
                   delegate (UnitConversionEntity x, UnitConversionEntity y)
                   {
                       int comparison = x.ParentId.CompareTo(y.ParentId);
                       if (comparison != 0)
                       {
                           return comparison;
                       }

                       comparison =
                              String.Compare(x.NativeUnitName, y.NativeUnitName,
                                             StringComparison.CurrentCultureIgnoreCase);

                       if (comparison == 0)
                       {
                           comparison =
                               String.Compare(x.AlternateUnitName,
                                              y.AlternateUnitName, StringComparison.CurrentCultureIgnoreCase);
                       }

                       return comparison;
                   });
        }

        /// <summary>
        /// Returns false and leaves the target untouched when GetMatchingSourceWbsDefinitions
        /// reports a conflict. Otherwise overwrites every target WBS definition with the merged one
        /// at its WbsIndex, or with defaults from a new WbsDefinitionEntity when none exists, and
        /// replaces the target's units with the merged set.
        /// </summary>
        private static bool MergeUnitsAndWbsDefinitions(MergeEstimatesInfo info)
        {
            // If any of thes estimates have WBS Definition differences that conflict with each other (i.e. more than
            //  just WbsType), then we won't try to merge them, instead using the ones in the target Estimate itself.

            IDictionary<string, UnitEntity> resultUnits;
            IDictionary<int, WbsDefinitionEntity> resultWbsDefinitions;
            if (!GetMatchingSourceWbsDefinitions(info, out resultUnits, out resultWbsDefinitions))
            {
                return false;
            }

            // First, erase all of the units and WBS Definitions in the target Estimate.

            EstimateConnectionInfo targetEstimateConInfo = GetTargetEstimateConnectionInfo(info);
            WbsService targetWbsService = new WbsService(targetEstimateConInfo);

            WbsDefinitionEntityCollection targetWbsDefinitions = targetWbsService.ReadWbsDefinitions();

            WbsDefinitionEntity emptyWbsDefinition = new WbsDefinitionEntity();
            foreach (WbsDefinitionEntity wbsDefinition in targetWbsDefinitions)
            {
                WbsDefinitionEntity wbsDefinitionToUse;
                if (!resultWbsDefinitions.TryGetValue(wbsDefinition.WbsIndex, out wbsDefinitionToUse))
                {
                    wbsDefinitionToUse = emptyWbsDefinition;
                }

                wbsDefinition.Description = wbsDefinitionToUse.Description;
                wbsDefinition.FormattedWbsValueLength = wbsDefinitionToUse.FormattedWbsValueLength;
                wbsDefinition.WbsType = wbsDefinitionToUse.WbsType;
                wbsDefinition.Unit = wbsDefinitionToUse.Unit;
            }

            // Merged units come from other estimates, so each is detached, marked AddPending and
            // given an invalid identity, making it a new unit for the target rather than a
            // reference to its source row.
            foreach (UnitEntity unit in resultUnits.Values)
            {
                unit.ConnectionInfo = null;
                unit.EntityState = EntityState.AddPending;
                unit.SetInvalidIdentity();
            }

            UnitService targetUnitService = new UnitService(targetEstimateConInfo);
            UnitEntityCollection targetUnits = targetUnitService.ReadUnits();
            // Existing target units are marked for deletion and written in the same call as the
            // new units and updated definitions.
            targetUnits.DeleteAll();

            // The list holds the deleted target units, then the merged units, then the WBS
            // definitions, whose Unit may refer to merged units.
            List<Entity> mergedEntities = new List<Entity>(
                targetUnits.Count + resultUnits.Count + targetWbsDefinitions.Count);

            mergedEntities.AddRange(targetUnits);
            mergedEntities.AddRange(resultUnits.Values);
            mergedEntities.AddRange(targetWbsDefinitions);

            targetWbsService.WriteEntities(mergedEntities);

            return true;
        }

        /// <summary>
        /// Walks the master and each source in order, collecting units by name, where the first
        /// name seen wins, and WBS definitions by WbsIndex. Identities missing from
        /// EstimateConnections are skipped, which includes a master id of 0 when no such entry
        /// exists.
        /// </summary>
        private static bool GetMatchingSourceWbsDefinitions(
                   MergeEstimatesInfo info,
                   out IDictionary<string, UnitEntity> resultUnits,
                   out IDictionary<int, WbsDefinitionEntity> resultWbsDefinitions)
        {
            List<int> estimateIdentities = new List<int> { info.MasterEstimateId };
            estimateIdentities.AddRange(info.SourceEstimateIds);

            resultUnits = new Dictionary<string, UnitEntity>();
            resultWbsDefinitions = new Dictionary<int, WbsDefinitionEntity>();

            // Shared across all estimates, so one description may belong to only one WbsIndex over
            // the whole merge.
            HashSet<string> descriptionSet = new HashSet<string>();

            foreach (int estimateIdentity in estimateIdentities)
            {
                EstimateConnectionInfo estimateConInfo;
                if (!info.EstimateConnections.TryGetValue(estimateIdentity, out estimateConInfo))
                {
                    continue;
                }

                UnitService sourceUnitService = new UnitService(estimateConInfo);
                UnitEntityCollection sourceUnits = sourceUnitService.ReadUnits();

                foreach (UnitEntity unit in sourceUnits)
                {
                    if (!resultUnits.ContainsKey(unit.Name))
                    {
                        resultUnits.Add(unit.Name, unit);
                    }
                }

                WbsService sourceWbsService = new WbsService(estimateConInfo);

                foreach (WbsDefinitionEntity sourceWbsDefinition in sourceWbsService.ReadWbsDefinitions())
                {
                    // Definitions with an empty description are ignored and never reach the
                    // result.
                    if (string.IsNullOrEmpty(sourceWbsDefinition.Description))
                    {
                        continue;
                    }

                    WbsDefinitionEntity resultWbsDefinition;
                    if (!resultWbsDefinitions.TryGetValue(sourceWbsDefinition.WbsIndex, out resultWbsDefinition))
                    {
                        if (!descriptionSet.Add(sourceWbsDefinition.Description))
                        {
                            // This source Estimate has the same description for more than one WBS index,
                            //  and we don't allow that.
                            return false;
                        }

                        // The unit is looked up among units gathered so far, including this
                        // estimate's own; an unknown name sets Unit to null.
                        if (!string.IsNullOrEmpty(sourceWbsDefinition.UnitName))
                        {
                            UnitEntity unit;
                            resultUnits.TryGetValue(sourceWbsDefinition.UnitName, out unit);
                            sourceWbsDefinition.Unit = unit;
                        }

                        resultWbsDefinitions.Add(sourceWbsDefinition.WbsIndex, sourceWbsDefinition);
                        continue;
                    }

                    if (resultWbsDefinition.Description != sourceWbsDefinition.Description)
                    {
                        // This source Estimate would result in a target Estimate with the same description for
                        //  more than one WBS index, and we don't allow that. 
                        return false;
                    }

                    // If the settings aren't the same, then we will use the max values.
                    resultWbsDefinition.FormattedWbsValueLength =
                            Math.Max(resultWbsDefinition.FormattedWbsValueLength,
                                     sourceWbsDefinition.FormattedWbsValueLength);

                    // Differing types at the same index collapse to Detail. Example: index 1
                    // "Phase" with length 4 in one estimate and length 6 with another type in the
                    // next becomes length 6, type Detail.
                    if (resultWbsDefinition.WbsType != sourceWbsDefinition.WbsType)
                    {
                        resultWbsDefinition.WbsType = WbsType.Detail;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Example: a filter with no UserName against one with a user gives 1 - 0 = 1, so the
        /// nameless filter sorts after; two filters in the same group compare by Name ignoring
        /// case.
        /// </summary>
        private static int CompareFilters(SpreadsheetFilterEntity filter1, SpreadsheetFilterEntity filter2)
        {
            // First compare as ints so all filters without a user name appear last
            int filter1Private = String.IsNullOrEmpty(filter1.UserName) ? 1 : 0;
            int filter2Private = String.IsNullOrEmpty(filter2.UserName) ? 1 : 0;
            if (filter1Private != filter2Private)
            {
                return filter1Private - filter2Private;
            }

            return string.Compare(filter1.Name, filter2.Name, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Reads fields with this strategy's ReadOptions, where the other all-estimates readers
        /// pass null, then reads list items with the same parameters and attaches them.
        /// </summary>
        private void ReadFormattedFields(
                   ICollection<FormattedFieldEntity> destination,
                   ICollection<DbParameter> parameters,
                   string readFormattedFieldStoredProcedureName,
                   string readFormattedFieldListItemStoredProcedureName)
        {
            Helper.ReadMultipleFromStoredProcedure(
                readFormattedFieldStoredProcedureName,
                parameters,
                destination,
                (reader, ordinalMap) =>
                {
                    EstimateConnectionInfo estimateConnectionInfo =
                               ReadEstimateConnectionInfo(reader, ordinalMap);

                    FormattedFieldEntity entity =
                               SqlDBServiceStrategyBase.ReadFormattedFieldEntity(estimateConnectionInfo,
                                                                                 ReadOptions, reader);

                    return entity;
                });

            // List items are read only when ShouldReadWithListItems allows; otherwise fields keep
            // whatever ListItems the row reader gave them.
            if (FormattedFieldEntity.ShouldReadWithListItems(ReadOptions))
            {
                List<FormattedFieldListItemEntity> listItems = new List<FormattedFieldListItemEntity>();

                Helper.ReadMultipleFromStoredProcedure(
                    readFormattedFieldListItemStoredProcedureName,
                    parameters,
                    listItems,
                    (reader, ordinalMap) =>
                    {
                        EstimateConnectionInfo estimateConnectionInfo =
                                   ReadEstimateConnectionInfo(reader, ordinalMap);

                        FormattedFieldListItemEntity entity =
                                   SqlDBServiceStrategyBase.ReadFormattedFieldListItemEntity(estimateConnectionInfo,
                                                                                             ReadOptions, reader);

                        return entity;
                    });

                SetListItems(destination, listItems);
            }
        }

        /// <summary>
        /// One branch read serves all infos. An empty list returns before the branch strategy is
        /// created, and infos with an empty BranchId or an unknown branch keep whatever Branch they
        /// had.
        /// </summary>
        private void SetBranches(ICollection<EstimateInfo> infos)
        {
            if (infos.Count == 0)
            {
                return;
            }

            IBranchServiceStrategy branchServiceStrategy =
                ServiceStrategyFactory.CreateBranchServiceStrategy(ConnectionInfo);
            IDictionary<Guid, BranchEntity> branchesById = branchServiceStrategy.ReadBranches();

            foreach (EstimateInfo info in infos)
            {
                BranchEntity branch;
                if (info.BranchId == Guid.Empty || !branchesById.TryGetValue(info.BranchId, out branch))
                {
                    continue;
                }

                info.Branch = branch;
            }
        }

        /// <summary>
        /// Reads every branch to resolve one info; an unknown BranchId sets Branch to null, since
        /// TryGetValue yields null for a missing key.
        /// </summary>
        private void SetBranch(EstimateInfo info)
        {
            if (info == null || info.BranchId == Guid.Empty)
            {
                return;
            }

            IBranchServiceStrategy branchServiceStrategy =
                ServiceStrategyFactory.CreateBranchServiceStrategy(ConnectionInfo);
            IDictionary<Guid, BranchEntity> branchesById = branchServiceStrategy.ReadBranches();

            BranchEntity branch;
            branchesById.TryGetValue(info.BranchId, out branch);
            info.Branch = branch;
        }

        /// <summary>
        /// Validates that space will be available to new estimate based on have
        /// available large enough and being a SQL express database instance.
        /// </summary>
        private void ValidateSpaceForNewEstimate()
        {
            EstimateDBSizeInfo estimateDBSizeInfo =
                ReadSizeInfo();

            // Only SQL Express databases without available space fail; any other edition returns
            // at once. The thrown message nests the size message, with formatted current and
            // maximum sizes, inside the general message with instance and database names.
            if (!estimateDBSizeInfo.IsSqlExpress ||
                estimateDBSizeInfo.HasAvailableDBSpace)
            {
                return;
            }

            // Convert byte counts to user understandable string values.
            string currentDBSize =
                MemoryStringFormatter.FormatByteString(
                estimateDBSizeInfo.CurrentDBSize);

            string maxDBSize =
                MemoryStringFormatter.FormatByteString(
                estimateDBSizeInfo.MaxDatabaseSize);

            string databaseSizeErr =
                String.Format(
                CultureInfo.CurrentCulture,
                Resources.Strings.InsufficientEstimateSpaceMsg,
                currentDBSize,
                maxDBSize);

            string generalErr =
                String.Format(
                CultureInfo.CurrentCulture,
                Resources.Strings.CreateEstimateGeneralMsg,
                ConnectionInfo.InstanceConnectionInfo.Name,
                ConnectionInfo.Name,
                databaseSizeErr);

            throw new InsufficientEstimateSpaceException(generalErr);
        }

        /// <summary>
        /// Maps an estimate info row. The first ten columns are read by fixed position, from name
        /// and lock state through BranchId, and the rest by name through ordinalMap. Columns looked
        /// up with TryGetValue are read only when present, so procedures returning fewer columns
        /// still map.
        /// </summary>
        private EstimateInfo ReadEstimateInfo(
                   IDataRecord reader,
                   IDictionary<string, int> ordinalMap)
        {
            EstimateValues estimateInfoValues =
                new EstimateValues
                {
                    Name = reader.GetString(0).TrimEnd(),
                    LockState = reader.GetByte(1),
                    LastLockedBy = reader.GetString(2).TrimEnd()
                };

            if (!reader.IsDBNull(3))
            {
                estimateInfoValues.LastLockedAt = reader.GetDateTime(3);
            }

            estimateInfoValues.LastLockedMachineName = reader.GetString(4).TrimEnd();
            estimateInfoValues.NextItemSequenceNumber = reader.GetInt32(5);

            if (!reader.IsDBNull(6))
            {
                estimateInfoValues.SessionLockId = reader.GetGuid(6);
            }

            estimateInfoValues.HideFromUser = reader.GetBoolean(7);
            // The stored creation time is marked as UTC without converting its value.
            estimateInfoValues.UtcDateCreated = DateTime.SpecifyKind(reader.GetDateTime(8), DateTimeKind.Utc);

            if (!reader.IsDBNull(9))
            {
                estimateInfoValues.BranchId = reader.GetGuid(9);
            }

            int id = reader.GetInt32(ordinalMap["EstimateId"]);

            // Invalid defaults to true when the column is absent or null, so an estimate counts as
            // invalid unless its row says otherwise.
            bool invalid = true;
            int invalidOrdinal;
            if (ordinalMap.TryGetValue("Invalid", out invalidOrdinal) && !reader.IsDBNull(invalidOrdinal))
            {
                invalid = reader.GetBoolean(invalidOrdinal);
            }

            Guid globalDataSourceId;
            int globalDataSourceOrdinal;
            // A missing or null GlobalDataSourceId leaves Guid.Empty on the connection info.
            if (ordinalMap.TryGetValue("GlobalDataSourceId", out globalDataSourceOrdinal)
                    && !reader.IsDBNull(globalDataSourceOrdinal))
            {
                globalDataSourceId = reader.GetGuid(globalDataSourceOrdinal);
            }
            else
            {
                globalDataSourceId = Guid.Empty;
            }

            bool editAllowed = reader.GetBoolean(ordinalMap["EditAllowed"]);

            string userName = reader.GetString(ordinalMap["LoginName"]).TrimEnd();

            bool tempLocked = reader.GetBoolean(ordinalMap["IsTempLock"]);

            int isReadOnlyOrdinal;
            if (ordinalMap.TryGetValue("IsReadOnly", out isReadOnlyOrdinal))
            {
                estimateInfoValues.IsReadOnly = reader.GetBoolean(isReadOnlyOrdinal);
            }

            int nameWhenSoftDeletedOrdinal;
            if (ordinalMap.TryGetValue("NameWhenSoftDeleted", out nameWhenSoftDeletedOrdinal))
            {
                estimateInfoValues.NameWhenSoftDeleted = reader.GetString(nameWhenSoftDeletedOrdinal).TrimEnd();
            }

            int softDeletedByOrdinal;
            if (ordinalMap.TryGetValue("SoftDeletedBy", out softDeletedByOrdinal))
            {
                estimateInfoValues.SoftDeletedBy = reader.GetString(softDeletedByOrdinal).TrimEnd();
            }

            int utcDateTimeSoftDeletedOrdinal;
            if (ordinalMap.TryGetValue("UtcDateTimeSoftDeleted", out utcDateTimeSoftDeletedOrdinal)
                    && !reader.IsDBNull(utcDateTimeSoftDeletedOrdinal))
            {
                estimateInfoValues.UtcDateTimeSoftDeleted = reader.GetDateTime(utcDateTimeSoftDeletedOrdinal);
            }

            DataReasonInvalid dataReasonInvalid = DataReasonInvalid.None;
            int reasonInvalidOrdinal;
            if (ordinalMap.TryGetValue("ReasonInvalid", out reasonInvalidOrdinal))
            {
                dataReasonInvalid = (DataReasonInvalid)reader.GetInt32(reasonInvalidOrdinal);
            }

            int branchPathWhenBranchDeletedOrdinal;
            if (ordinalMap.TryGetValue("BranchPathWhenBranchDeleted", out branchPathWhenBranchDeletedOrdinal))
            {
                estimateInfoValues.BranchPathWhenBranchDeleted = reader.GetString(branchPathWhenBranchDeletedOrdinal);
            }

            // ViewAllowed is always true for rows read here; the new connection info carries the
            // int identity, the GlobalDataSourceId and the name.
            EstimateInfo estimateInfo = new EstimateInfo(estimateInfoValues)
                                        {
                                            Invalid = invalid,
                                            LoginName = userName,
                                            EditAllowed = editAllowed,
                                            ViewAllowed = true,
                                            IsLockedTemporarily = tempLocked,
                                            ReasonInvalid = dataReasonInvalid,
                                            ConnectionInfo = new EstimateConnectionInfo(ConnectionInfo)
                                                             {
                                                                 Id = globalDataSourceId,
                                                                 Identity = id,
                                                                 Name = estimateInfoValues.Name
                                                             }
                                        };

            return estimateInfo;
        }

        /// <summary>
        /// Passes this strategy's connection info to the inherited overload, so each row's
        /// connection is derived from this database.
        /// </summary>
        private EstimateConnectionInfo ReadEstimateConnectionInfo(IDataRecord reader, IDictionary<string, int> ordinalMap)
        {
            return ReadEstimateConnectionInfo(ConnectionInfo, reader, ordinalMap);
        }

        /// <summary>
        /// Builds a cover page and its units from the row. JobUnit is built only for a non-empty
        /// JobUnitName, and a DurationUnitName equal to it reuses the same UnitEntity instead of
        /// reading the duration columns. Example: job HR and duration HR share one object; duration
        /// DAY reads DurationUnitId and its sibling columns.
        /// </summary>
        private CoverPageInfoEntity ReadCoverPageInfoEntity(
            IDataRecord reader, IDictionary<string, int> ordinalMap)
        {
            CoverPageInfoEntity entity =
                SqlEstimateServiceStrategy.ReadCoverPageInfoEntity(ReadEstimateConnectionInfo(reader, ordinalMap), null,
                                                                   reader);

            if (!string.IsNullOrEmpty(entity.JobUnitName))
            {
                UnitValues values = new UnitValues
                {
                    Id = reader.GetInt32(ordinalMap["JobUnitId"]),
                    Name = entity.JobUnitName,
                    UnitType = reader.GetInt32(ordinalMap["JobUnitType"]),
                    Description = reader.GetString(ordinalMap["JobUnitDescription"])
                };

                entity.JobUnit = new UnitEntity(values, EntityState.Unchanged)
                                 {
                                     ConnectionInfo = entity.ConnectionInfo,
                                     ReadOptions = entity.ReadOptions
                                 };
            }

            if (!string.IsNullOrEmpty(entity.DurationUnitName))
            {
                if (entity.DurationUnitName == entity.JobUnitName)
                {
                    // no need to read two copies of the same unit;
                    entity.DurationUnit = entity.JobUnit;
                }
                else
                {
                    UnitValues values = new UnitValues
                    {
                        Id = reader.GetInt32(ordinalMap["DurationUnitId"]),
                        Name = entity.DurationUnitName,
                        UnitType = reader.GetInt32(ordinalMap["DurationUnitType"]),
                        Description = reader.GetString(ordinalMap["DurationUnitDescription"])
                    };

                    entity.DurationUnit = new UnitEntity(values, EntityState.Unchanged)
                    {
                        ConnectionInfo = entity.ConnectionInfo,
                        ReadOptions = entity.ReadOptions
                    };
                }
            }

            return entity;
        }

        /// <summary>
        /// Empty collections return before any read. Otherwise every conversion is read in one
        /// query and grouped by ParentId.
        /// </summary>
        private void ReadRelatedEntities(ICollection<UnitConversionSystemEntity> entities)
        {
            if (entities.Count == 0)
            {
                return;
            }

            if (UnitConversionSystemEntity.ShouldReadWithConversions(ReadOptions))
            {
                UnitConversionEntityCollection conversions = ReadUnitConversions();

                Dictionary<int, UnitConversionEntityCollection> conversionsBySystem =
                    new Dictionary<int, UnitConversionEntityCollection>();

                // The foreach evaluated the full collection once, so reusing the conversions
                // variable as the per-system bucket does not change what is enumerated.
                foreach (UnitConversionEntity conversion in conversions)
                {
                    if (!conversionsBySystem.TryGetValue(conversion.ParentId, out conversions))
                    {
                        conversions = new UnitConversionEntityCollection();
                        conversionsBySystem.Add(conversion.ParentId, conversions);
                    }

                    conversions.Add(conversion);
                }

                // Each system with conversions gets its group, sorted again; systems without any
                // keep their current Conversions.
                foreach (UnitConversionSystemEntity entity in entities)
                {
                    if (conversionsBySystem.TryGetValue(entity.Id, out conversions))
                    {
                        OrderUnitConversions(conversions);
                        entity.Conversions = conversions;
                    }
                }
            }
        }

        private void ReadRelatedEntities(UnitConversionSystemEntity entity)
        {
            if (entity == null)
            {
                return;
            }

            if (UnitConversionSystemEntity.ShouldReadWithConversions(ReadOptions))
            {
                entity.Conversions = ReadUnitConversionsBySystemId(entity.Id);
            }
        }

        /// <summary>
        /// Resolves users through the cache when ShouldReadWithUser allows, before the empty check.
        /// Then it reads the current user and, if a filter with a resolved user has that user's
        /// name ignoring case, uses that filter's User object so CurrentUser and User are the same
        /// instance.
        /// </summary>
        private void ReadRelatedEntities(ICollection<SpreadsheetFilterEntity> entities)
        {
            if (SpreadsheetFilterEntity.ShouldReadWithUser(ReadOptions))
            {
                foreach (SpreadsheetFilterEntity entity in entities)
                {
                    entity.User = ReadCache.SecurityUserByNameCache.Resolve(
                        ServiceStrategyFactory, entity.UserName);
                }
            }

            if (entities.Count == 0)
            {
                return;
            }

            SecurityService securityService = new SecurityService(ConnectionInfo);
            SecurityUserEntity currentUser = securityService.ReadCurrentUser();

            SpreadsheetFilterEntity matchingFilter =
                entities.FirstOrDefault(e => !e.IsUserReadPending &&
                                             string.Compare(
                                                 e.UserName,
                                                 currentUser.Name,
                                                 StringComparison.OrdinalIgnoreCase) == 0);

            currentUser = matchingFilter?.User ?? currentUser;

            foreach (SpreadsheetFilterEntity entity in entities)
            {
                entity.CurrentUser = currentUser;
            }
        }

        /// <summary>
        /// This and the following row readers wrap values read by the matching Values type in an
        /// entity tied to this database's connection info and ReadOptions.
        /// </summary>
        private UnitConversionSystemEntity ReadUnitConversionSystemEntity(
                   IDataRecord reader)
        {
            return new UnitConversionSystemEntity(
                   UnitConversionSystemValues.EstimateDBRead(reader), EntityState.Unchanged)
                   {
                       ConnectionInfo = ConnectionInfo,
                       ReadOptions = ReadOptions
                   };
        }

        private SpreadsheetFilterEntity ReadSpreadsheetFilter(
                   IDataRecord reader)
        {
            return new SpreadsheetFilterEntity(
                   SpreadsheetFilterValues.EstimateDBRead(reader), EntityState.Unchanged)
                   {
                       ConnectionInfo = ConnectionInfo,
                       ReadOptions = ReadOptions
                   };
        }

        private DeletedEstimateAuditEntity ReadDeletedEstimateAudit(
                   IDataRecord reader)
        {
            return new DeletedEstimateAuditEntity(
                   DeletedEstimateAuditValues.EstimateDBRead(reader), EntityState.Unchanged)
                   {
                       ConnectionInfo = ConnectionInfo,
                       ReadOptions = ReadOptions
                   };
        }

        private UnitConversionEntity ReadUnitConversionEntity(IDataRecord reader)
        {
            return new UnitConversionEntity(UnitConversionValues.EstimateDBRead(reader), EntityState.Unchanged)
                   {
                       ConnectionInfo = ConnectionInfo,
                       ReadOptions = ReadOptions
                   };
        }

        private ExternalToolEntity ReadExternalToolEntity(
            IDataRecord reader)
        {
            return new ExternalToolEntity(
                ExternalToolValues.EstimateDBRead(reader), EntityState.Unchanged)
            {
                ConnectionInfo = ConnectionInfo,
                ReadOptions = ReadOptions
            };
        }

        private EstimateSettingsGroupOrderEntity ReadEstimateSettingsGroupPropertyEntity(
                   IDataRecord reader)
        {
            return new EstimateSettingsGroupOrderEntity(
                   EstimateSettingsGroupOrderValues.EstimateDBRead(reader))
                   {
                       ConnectionInfo = ConnectionInfo,
                       ReadOptions = ReadOptions
                   };
        }

        private StandardDBSettingsGroupOrderEntity ReadStandardDBSettingsGroupPropertyEntity(
                   IDataRecord reader)
        {
            return new StandardDBSettingsGroupOrderEntity(
                   StandardDBSettingsGroupOrderValues.EstimateDBRead(reader))
                   {
                       ConnectionInfo = ConnectionInfo,
                       ReadOptions = ReadOptions
                   };
        }

        private EstimateRecommendedFieldEntity ReadEstimateRecommendedFieldEntity(
                   IDataRecord reader)
        {
            return new EstimateRecommendedFieldEntity(
                   EstimateRecommendedFieldValues.EstimateDBRead(reader))
                   {
                       ConnectionInfo = ConnectionInfo,
                       ReadOptions = ReadOptions
                   };
        }

        /// <summary>
        /// Writer policy for estimate settings group order: bulk update and insert procedures, one
        /// column factory for both, and batch bounds 0 and int.MaxValue. Single deletes throw
        /// NotSupportedException.
        /// </summary>
        internal sealed class EstimateSettingsGroupOrderEntityWriterPolicy
            : SqlEntityWriterPolicy<EstimateSettingsGroupOrderEntity>
        {
            public override void InsertOrUpdateEntities(
                   EntityWriteContext context,
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   ICollection<EntityWriteInfo> entitiesInfo)
            {
                InsertOrUpdateEntities(
                    context,
                    helper,
                    transaction,
                    entitiesInfo,
                    "[dbo].[est_EstimateSettingsGroupOrder_BulkUpdate]",
                    "[dbo].[est_EstimateSettingsGroupOrder_BulkInsert]",
                    EstimateSettingsGroupOrderValues.EstimateDBCreateTableValuedParameterColumns,
                    EstimateSettingsGroupOrderValues.EstimateDBCreateTableValuedParameterColumns,
                    null,
                    (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                    (EstimateSettingsGroupOrderEntity entity, int id) => entity.Id = (EstimateSettingsGroupId) id, 0, int.MaxValue);
            }

            internal override void InsertOrUpdate(
                   EntityWriteContext context,
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   EstimateSettingsGroupOrderEntity entity)
            {
                // The id setter casts the database int to EstimateSettingsGroupId.
                InsertOrUpdate(context, helper, transaction, (int id) => entity.Id = (EstimateSettingsGroupId) id, entity,
                               "EstimateSettingsGroupOrder",
                               null, entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
            }

            protected override void Delete(
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   EstimateSettingsGroupOrderEntity entity)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Mirrors the estimate settings policy for standard DB settings groups, casting ids to
        /// StandardDBSettingsGroupId.
        /// </summary>
        internal sealed class StandardDBSettingsGroupOrderEntityWriterPolicy
            : SqlEntityWriterPolicy<StandardDBSettingsGroupOrderEntity>
        {
            public override void InsertOrUpdateEntities(
                   EntityWriteContext context,
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   ICollection<EntityWriteInfo> entitiesInfo)
            {
                InsertOrUpdateEntities(
                    context,
                    helper,
                    transaction,
                    entitiesInfo,
                    "[dbo].[est_StandardDBSettingsGroupOrder_BulkUpdate]",
                    "[dbo].[est_StandardDBSettingsGroupOrder_BulkInsert]",
                    Data.EntityValues.StandardDBSettingsGroupOrderValues.EstimateDBCreateTableValuedParameterColumns,
                    Data.EntityValues.StandardDBSettingsGroupOrderValues.EstimateDBCreateTableValuedParameterColumns,
                    null,
                    (entity, rowId, rows)
                        => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                    (StandardDBSettingsGroupOrderEntity entity, int id) =>
                    entity.Id = (StandardDBSettingsGroupId) id, 0, int.MaxValue);
            }

            internal override void InsertOrUpdate(
                   EntityWriteContext context,
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   StandardDBSettingsGroupOrderEntity entity)
            {
                InsertOrUpdate(context, helper, transaction, (int id) => entity.Id = (StandardDBSettingsGroupId) id, entity,
                               "StandardDBSettingsGroupOrder",
                               null, entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
            }

            protected override void Delete(
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   StandardDBSettingsGroupOrderEntity entity)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Recommended fields use batch bounds 20 and DefaultMaximumInsertOrUpdateBatchSize; single
        /// deletes throw NotSupportedException.
        /// </summary>
        internal sealed class EstimateRecommendedFieldEntityWriterPolicy
            : SqlEntityWriterPolicy<EstimateRecommendedFieldEntity>
        {
            public override void InsertOrUpdateEntities(
                   EntityWriteContext context,
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   ICollection<EntityWriteInfo> entitiesInfo)
            {
                InsertOrUpdateEntities(
                    context,
                    helper,
                    transaction,
                    entitiesInfo,
                    "[dbo].[est_EstimateRecommendedField_BulkUpdate]",
                    "[dbo].[est_EstimateRecommendedField_BulkInsert]",
                    EstimateRecommendedFieldValues.EstimateDBCreateTableValuedParameterColumns,
                    EstimateRecommendedFieldValues.EstimateDBCreateTableValuedParameterColumns,
                    null,
                    (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                    (EstimateRecommendedFieldEntity entity, int id) => entity.Id = (EstimateRecommendedFieldId)id,
                    20, DefaultMaximumInsertOrUpdateBatchSize);
            }

            internal override void InsertOrUpdate(
                   EntityWriteContext context,
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   EstimateRecommendedFieldEntity entity)
            {
                InsertOrUpdate(context, helper, transaction, (int id) => entity.Id = (EstimateRecommendedFieldId)id, entity,
                               "EstimateRecommendedField",
                               null, entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
            }

            protected override void Delete(
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   EstimateRecommendedFieldEntity entity)
            {
                throw new NotSupportedException();
            }
        }

        internal sealed class UnitConversionSystemEntityWriterPolicy
            : SqlEntityWriterPolicy<UnitConversionSystemEntity>
        {
            /// <summary>
            /// Writer policy for unit conversion systems, with bulk and single-row insert, update
            /// and delete.
            /// </summary>
            public override void InsertOrUpdateEntities(
                   EntityWriteContext context,
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   ICollection<EntityWriteInfo> entitiesInfo)
            {
                // When two or more entities have modified names, the batch bounds become 0 and
                // int.MaxValue; otherwise they are 20 and DefaultMaximumInsertOrUpdateBatchSize.
                bool updateIndividually = TwoOrMoreNamesModified(entitiesInfo);

                int minInsertOrUpdateBatchSize = updateIndividually ? 0 : 20;
                int maxInsertOrUpdateBatchSize = updateIndividually ? int.MaxValue : DefaultMaximumInsertOrUpdateBatchSize;

                InsertOrUpdateEntities(
                    context,
                    helper,
                    transaction,
                    entitiesInfo,
                    "[dbo].[est_UnitConversionSystem_BulkUpdate]",
                    "[dbo].[est_UnitConversionSystem_BulkInsert]",
                    null,
                    UnitConversionSystemValues.EstimateDBCreateTableValuedParameterColumns,
                    null,
                    (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                    (entity, id) => entity.Id = id,
                    minInsertOrUpdateBatchSize, maxInsertOrUpdateBatchSize);
            }

            public override void DeleteEntities(
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   ICollection<EntityWriteInfo> entitiesInfo)
            {
                // Bulk deletes pass each entity's id, with bounds 5 and
                // DefaultMaximumInsertOrUpdateBatchSize.
                DeleteEntities(helper, transaction, entitiesInfo,
                               entity =>
                               entity.Id,
                               "[dbo].[est_UnitConversionSystem_BulkDelete]",
                               5,
                               DefaultMaximumInsertOrUpdateBatchSize);
            }

            internal override void InsertOrUpdate(
                   EntityWriteContext context,
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   UnitConversionSystemEntity entity)
            {
                InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity,
                               "UnitConversionSystem",
                               null, entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
            }

            /// <summary>
            /// Throws on a null helper or entity. An id of zero or below means no row to remove, so
            /// nothing is deleted.
            /// </summary>
            protected override void Delete(
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   UnitConversionSystemEntity entity)
            {
                if (helper == null)
                {
                    throw new ArgumentNullException(nameof(helper));
                }

                if (entity == null)
                {
                    throw new ArgumentNullException(nameof(entity));
                }

                if (entity.Id <= 0)
                {
                    return;
                }

                DbParameter[] parameters =
                {
                    helper.CreateParameter("Id", entity.Id)
                };

                helper.ExecuteNonReaderStoredProcedure(
                    transaction, "[dbo].[est_UnitConversionSystem_Delete]", parameters);
            }

            /// <summary>
            /// Stops at the second modified name. Example: IsNameModified flags false, true, true
            /// return true at the third entry. Every entity info must hold a
            /// UnitConversionSystemEntity, since the cast throws otherwise.
            /// </summary>
            private static bool TwoOrMoreNamesModified(IEnumerable<EntityWriteInfo> entitiesInfo)
            {
                int count = 0;
                foreach (EntityWriteInfo entityInfo in entitiesInfo)
                {
                    UnitConversionSystemEntity entity = (UnitConversionSystemEntity) entityInfo.Entity;
                    if (entity.IsNameModified)
                    {
                        count++;
                        if (count >= 2)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        internal sealed class UnitConversionEntityWriterPolicy
            : SqlEntityWriterPolicy<UnitConversionEntity>
        {
            public override void InsertOrUpdateEntities(
                   EntityWriteContext context,
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   ICollection<EntityWriteInfo> entitiesInfo)
            {
                InsertOrUpdateEntities(
                    context,
                    helper,
                    transaction,
                    entitiesInfo,
                    "[dbo].[est_UnitConversion_BulkUpdate]",
                    "[dbo].[est_UnitConversion_BulkInsert]",
                    null,
                    UnitConversionValues.EstimateDBCreateTableValuedParameterColumns,
                    null,
                    (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                    (entity, id) => entity.Id = id,
                    20, DefaultMaximumInsertOrUpdateBatchSize);
            }

            public override void DeleteEntities(
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   ICollection<EntityWriteInfo> entitiesInfo)
            {
                DeleteEntities(helper, transaction, entitiesInfo,
                               entity =>
                               entity.Id,
                               "[dbo].[est_UnitConversion_BulkDelete]",
                               5,
                               DefaultMaximumInsertOrUpdateBatchSize);
            }

            internal override void InsertOrUpdate(
                   EntityWriteContext context,
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   UnitConversionEntity entity)
            {
                InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity,
                               "UnitConversion",
                               null, entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
            }

            /// <summary>
            /// Only conversions with a positive ParentId are writable.
            /// </summary>
            internal override bool GetIsEntityWritable(UnitConversionEntity entity)
            {
                return entity != null && entity.ParentId > 0;
            }

            protected override void Delete(
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   UnitConversionEntity entity)
            {
                if (helper == null)
                {
                    throw new ArgumentNullException(nameof(helper));
                }

                if (entity == null)
                {
                    throw new ArgumentNullException(nameof(entity));
                }

                // Skips conversions without a positive id or without a positive ParentId.
                if (entity.Id <= 0 || !GetIsEntityWritable(entity))
                {
                    return;
                }

                DbParameter[] parameters =
                {
                    helper.CreateParameter("Id", entity.Id)
                };

                helper.ExecuteNonReaderStoredProcedure(
                    transaction, "[dbo].[est_UnitConversion_Delete]", parameters);
            }
        }

        /// <summary>
        /// External tools: bulk procedures for insert, update and delete, with insert and update
        /// bounds 20 and DefaultMaximumInsertOrUpdateBatchSize.
        /// </summary>
        internal sealed class ExternalToolEntityWriterPolicy
            : SqlEntityWriterPolicy<ExternalToolEntity>
        {
            public override void InsertOrUpdateEntities(
                EntityWriteContext context,
                SqlCrudHelper helper,
                SqlTransaction transaction,
                ICollection<EntityWriteInfo> entitiesInfo)
            {
                InsertOrUpdateEntities(
                    context,
                    helper,
                    transaction,
                    entitiesInfo,
                    "[dbo].[est_ExternalTool_BulkUpdate]",
                    "[dbo].[est_ExternalTool_BulkInsert]",
                    ExternalToolValues.EstimateDBCreateTableValuedParameterColumns,
                    ExternalToolValues.EstimateDBCreateTableValuedParameterColumns,
                    null,
                    (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                    (entity, id) => entity.Id = id,
                    20, DefaultMaximumInsertOrUpdateBatchSize);
            }

            public override void DeleteEntities(
                SqlCrudHelper helper,
                SqlTransaction transaction,
                ICollection<EntityWriteInfo> entitiesInfo)
            {
                DeleteEntities(helper, transaction, entitiesInfo,
                               entity => entity.Id,
                               "[dbo].[est_ExternalTool_BulkDelete]",
                               5,
                               DefaultMaximumInsertOrUpdateBatchSize);
            }

            internal override void InsertOrUpdate(
                EntityWriteContext context,
                SqlCrudHelper helper,
                SqlTransaction transaction,
                ExternalToolEntity entity)
            {
                InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity,
                               "ExternalTool",
                               null, entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
            }

            protected override void Delete(
                SqlCrudHelper helper,
                SqlTransaction transaction,
                ExternalToolEntity entity)
            {
                if (helper == null)
                {
                    throw new ArgumentNullException(nameof(helper));
                }

                if (entity == null)
                {
                    throw new ArgumentNullException(nameof(entity));
                }

                if (entity.Id <= 0)
                {
                    return;
                }

                // The single delete sends the estimate id alongside the tool id.
                DbParameter[] parameters =
                {
                    helper.CreateEstimateIdParameter(),
                    helper.CreateParameter("Id", entity.Id)
                };

                helper.ExecuteNonReaderStoredProcedure(
                    transaction,
                    "[dbo].[est_ExternalTool_Delete]",
                    parameters);
            }
        }

        /// <summary>
        /// Spreadsheet filters behave like external tools, but with insert and update bounds 0 and
        /// int.MaxValue.
        /// </summary>
        internal sealed class SpreadsheetFilterEntityWriterPolicy
            : SqlEntityWriterPolicy<SpreadsheetFilterEntity>
        {
            public override void InsertOrUpdateEntities(
                   EntityWriteContext context,
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   ICollection<EntityWriteInfo> entitiesInfo)
            {
                InsertOrUpdateEntities(
                    context,
                    helper,
                    transaction,
                    entitiesInfo,
                    "[dbo].[est_SpreadsheetFilter_BulkUpdate]",
                    "[dbo].[est_SpreadsheetFilter_BulkInsert]",
                    null,
                    SpreadsheetFilterValues.EstimateDBCreateTableValuedParameterColumns,
                    null,
                    (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                    (entity, id) => entity.Id = id,
                    0, int.MaxValue);
            }

            public override void DeleteEntities(
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   ICollection<EntityWriteInfo> entitiesInfo)
            {
                DeleteEntities(helper, transaction, entitiesInfo,
                               entity =>
                               entity.Id,
                               "[dbo].[est_SpreadsheetFilter_BulkDelete]",
                               5,
                               DefaultMaximumInsertOrUpdateBatchSize);
            }

            internal override void InsertOrUpdate(
                   EntityWriteContext context,
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   SpreadsheetFilterEntity entity)
            {
                InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity,
                               "SpreadsheetFilter",
                               null, entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
            }

            protected override void Delete(
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   SpreadsheetFilterEntity entity)
            {
                if (helper == null)
                {
                    throw new ArgumentNullException(nameof(helper));
                }

                if (entity == null)
                {
                    throw new ArgumentNullException(nameof(entity));
                }

                if (entity.Id <= 0)
                {
                    return;
                }

                DbParameter[] parameters =
                {
                    helper.CreateEstimateIdParameter(),
                    helper.CreateParameter("Id", entity.Id)
                };

                helper.ExecuteNonReaderStoredProcedure(
                    transaction,
                    "[dbo].[est_SpreadsheetFilter_Delete]",
                    parameters);
            }
        }

        /// <summary>
        /// Audit rows can only be deleted; InsertOrUpdate throws NotSupportedException.
        /// </summary>
        internal sealed class DeletedEstimateAuditEntityWriterPolicy
            : SqlEntityWriterPolicy<DeletedEstimateAuditEntity>
        {
            public override void DeleteEntities(
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   ICollection<EntityWriteInfo> entitiesInfo)
            {
                DeleteEntities(helper, transaction, entitiesInfo,
                               entity =>
                               entity.Id,
                               "[dbo].[est_DeletedEstimateAudit_BulkDelete]",
                               5,
                               DefaultMaximumInsertOrUpdateBatchSize);
            }

            internal override void InsertOrUpdate(
                   EntityWriteContext context,
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   DeletedEstimateAuditEntity entity)
            {
                throw new NotSupportedException();
            }

            protected override void Delete(
                   SqlCrudHelper helper,
                   SqlTransaction transaction,
                   DeletedEstimateAuditEntity entity)
            {
                if (helper == null)
                {
                    throw new ArgumentNullException(nameof(helper));
                }

                if (entity == null)
                {
                    throw new ArgumentNullException(nameof(entity));
                }

                // Uses the base GetIsEntityWritable, which is not overridden here, together with
                // the id check.
                if (entity.Id <= 0 || !GetIsEntityWritable(entity))
                {
                    return;
                }

                DbParameter[] parameters =
                {
                    helper.CreateParameter("Id", entity.Id)
                };

                helper.ExecuteNonReaderStoredProcedure(
                    transaction,
                    "[dbo].[est_DeletedEstimateAudit_Delete]",
                    parameters);
            }
        }
    }
}
