namespace DorriVia.Data.SqlClient
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;

    using System.Data.SqlClient;
    using DorriVia.Data.EntityValues;

    /// <summary>
    /// Represents the SQL-database-specific reading of crew and rate table entities, together with
    /// a collection of SQL-database-specific transactional private <see cref="CrewEntity"/>,
    /// <see cref="CrewDetailEntity"/>, <see cref="CrewResourceEntity"/>, <see cref="RateTableEntity"/>,
    /// <see cref="RateTableDetailEntity"/>, and <see cref="RateTableColumnHeadingEntity"/> write
    /// policies.
    /// </summary>
    internal sealed class SqlCrewServiceStrategy : SqlServiceStrategy, ICrewServiceStrategy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCrewServiceStrategy"/> class.
        /// </summary>
        /// <param name="serviceStrategyFactory">The service strategy factory.</param>
        /// <param name="connectionInfo">The connection information.</param>
        /// <param name="readOptions">The entity read options.</param>
        /// <param name="readCache">The entity read cache.</param>
        internal SqlCrewServiceStrategy(
            SqlServiceStrategyFactory serviceStrategyFactory,
            ConnectionInfo connectionInfo,
            EntityReadOptions readOptions,
            EntityReadCacheSet readCache)
            : base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
        {
        }

        /// <summary>
        /// Reads all crews, sorted by name.
        /// </summary>
        /// <returns>The crews.</returns>
        public CrewEntityCollection ReadCrews()
        {
            var parameters = new DbParameter[] { this.Helper.CreateEstimateIdParameter() };
            var crews = new CrewEntityCollection();

            this.Helper.ReadMultipleFromStoredProcedure<CrewEntityCollection, CrewEntity>(
                "[dbo].[est_Crew_Select]",
                parameters,
                crews,
                this.ReadCrewEntity);

            // The crews are sorted in memory with the current culture, ignoring case, so order
            // does not depend on the procedure or on database collation. Names differing only by
            // case compare equal, and List.Sort keeps no guaranteed order between them.
            crews.ItemsList.Sort((x, y) => String.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));
            // The cast picks the batched overload, which reads details for all crews in one query
            // instead of one query per crew.
            this.ReadRelatedEntities((ICollection<CrewEntity>)crews);

            return crews;
        }

        /// <summary>
        /// Reads a crew by name.
        /// </summary>
        /// <param name="name">The crew name.</param>
        /// <returns>The crew, or null if none was found.</returns>
        public CrewEntity ReadCrew(String name)
        {
            // A null or empty name returns null without querying.
            if (String.IsNullOrEmpty(name))
            {
                return null;
            }

            // The name parameter is created with a size of 20, as in the other name lookups in
            // this class.
            var parameters = new DbParameter[]
            {
                this.Helper.CreateEstimateIdParameter(),
                this.Helper.CreateParameter("Name", name, 20)
            };

            var crew = this.Helper.ReadSingleFromStoredProcedure<CrewEntity>(
                "[dbo].[est_Crew_SelectByName]",
                parameters,
                this.ReadCrewEntity);

            // ReadRelatedEntities returns at once for a null crew, so a missing crew costs no
            // further queries.
            this.ReadRelatedEntities(crew);

            return crew;
        }

        /// <summary>
        /// Reads a crew by identity.
        /// </summary>
        /// <param name="crewId">The crew identity.</param>
        /// <returns>The crew, or null if none was found.</returns>
        public CrewEntity ReadCrewById(Int32 crewId)
        {
            // Ids of zero or below return null without querying.
            if (crewId <= 0)
            {
                return null;
            }

            var parameters = new DbParameter[]
            {
                this.Helper.CreateEstimateIdParameter(),
                this.Helper.CreateParameter("CrewId", crewId)
            };

            var crew = this.Helper.ReadSingleFromStoredProcedure<CrewEntity>(
                "[dbo].[est_Crew_SelectById]",
                parameters,
                this.ReadCrewEntity);

            // Nothing more is read when no crew matched.
            this.ReadRelatedEntities(crew);

            return crew;
        }

        /// <summary>
        /// Reads the number of crews.
        /// </summary>
        /// <returns>The crew count.</returns>
        public Int32 ReadCrewCount()
        {
            // "Crew" names the entity whose rows are counted.
            return this.Helper.ReadEntityCount("Crew");
        }

        /// <summary>
        /// Reads the details of a crew.
        /// </summary>
        /// <param name="crewId">The crew identity.</param>
        /// <returns>The crew details.</returns>
        public CrewDetailEntityCollection ReadCrewDetails(Int32 crewId)
        {
            // Ids of zero or below return an empty collection rather than null, so callers can
            // enumerate the result directly.
            if (crewId <= 0)
            {
                return new CrewDetailEntityCollection();
            }

            var parameters = new DbParameter[]
            {
                this.Helper.CreateEstimateIdParameter(),
                this.Helper.CreateParameter("CrewId", crewId)
            };
            var details = new CrewDetailEntityCollection();

            this.Helper.ReadMultipleFromStoredProcedure<CrewDetailEntityCollection, CrewDetailEntity>(
                "[dbo].[est_CrewDetail_SelectByCrewId]",
                parameters,
                details,
                this.ReadCrewDetailEntity);

            // Details get their crew resources according to the read options before being
            // returned.
            this.ReadRelatedEntities((ICollection<CrewDetailEntity>)details);

            return details;
        }

        /// <summary>
        /// Reads all crew resources, sorted by name.
        /// </summary>
        /// <returns>The crew resources.</returns>
        public CrewResourceEntityCollection ReadCrewResources()
        {
            var parameters = new DbParameter[] { this.Helper.CreateEstimateIdParameter() };
            var crewResources = new CrewResourceEntityCollection();

            this.Helper.ReadMultipleFromStoredProcedure<CrewResourceEntityCollection, CrewResourceEntity>(
                "[dbo].[est_CrewResource_Select]",
                parameters,
                crewResources,
                this.ReadCrewResourceEntity);

            // The same culture-aware, case-insensitive sort as for crews is used. Resources
            // differing only in case have no guaranteed relative order.
            crewResources.ItemsList.Sort(
                (x, y) => String.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));
            // The full sorted list goes to the by-name cache. Later crew resource lookups in this
            // class read from that cache through GetAllEntities and Resolve.
            this.ReadCache.CrewResourceByNameCache.AddAll(crewResources);

            return crewResources;
        }

        /// <summary>
        /// Reads the crew resources of a cost category, sorted by name.
        /// </summary>
        /// <param name="category">The cost category.</param>
        /// <returns>The crew resources.</returns>
        public CrewResourceEntityCollection ReadCrewResources(CostCategory category)
        {
            // The estimate database text also filters on EstimateId, while the standard database
            // text filters on category only. Each branch ends with a space so the appended ORDER
            // BY stays a separate clause.
            var commandText = this.ConnectionInfo is EstimateConnectionInfo
                                  ? @"
SELECT
    [CrewResourceId],
    [Category],
    [Name],
    [Description],
    [AlternateName],
    [Note]
FROM
    [dbo].[CrewResource]
WHERE
    [EstimateId] = @EstimateId
    AND [Category] = @Category "
                                  : @"
SELECT
    [CrewResourceId],
    [Category],
    [Name],
    [Description],
    [AlternateName],
    [Note]
FROM
    [dbo].[CrewResource]
WHERE
    [Category] = @Category ";
            // Here the order comes from the SQL ORDER BY and database collation, not from the
            // culture-aware sort in ReadCrewResources(). The results are not added to the by-name
            // cache.
            commandText += " ORDER BY  [Name]";

            var parameters = new DbParameter[]
            {
                this.Helper.CreateEstimateIdParameter(),
                this.Helper.CreateParameter("Category", (Int32)category)
            };
            var crewResources = new CrewResourceEntityCollection();

            this.Helper.ReadMultipleFromCommandText<CrewResourceEntity>(
                commandText,
                parameters,
                crewResources,
                this.ReadCrewResourceEntity);

            return crewResources;
        }

        /// <summary>
        /// Reads a crew resource by name.
        /// </summary>
        /// <param name="crewResourceName">The crew resource name.</param>
        /// <returns>The crew resource, or null if none was found.</returns>
        public CrewResourceEntity ReadCrewResource(String crewResourceName)
        {
            // A null or empty name returns null without querying.
            if (String.IsNullOrEmpty(crewResourceName))
            {
                return null;
            }

            var parameters = new DbParameter[]
            {
                this.Helper.CreateEstimateIdParameter(),
                this.Helper.CreateParameter("Name", crewResourceName, 20)
            };

            // No related entities are read for a single crew resource, and the result is not
            // cached.
            return this.Helper.ReadSingleFromStoredProcedure<CrewResourceEntity>(
                "[dbo].[est_CrewResource_SelectByName]",
                parameters,
                this.ReadCrewResourceEntity);
        }

        /// <summary>
        /// Reads a crew resource by identity.
        /// </summary>
        /// <param name="crewResourceId">The crew resource identity.</param>
        /// <returns>The crew resource, or null if none was found.</returns>
        public CrewResourceEntity ReadCrewResourceById(Int32 crewResourceId)
        {
            // Ids of zero or below return null without querying.
            if (crewResourceId <= 0)
            {
                return null;
            }

            var parameters = new DbParameter[]
            {
                this.Helper.CreateEstimateIdParameter(),
                this.Helper.CreateParameter("CrewResourceId", crewResourceId)
            };

            return this.Helper.ReadSingleFromStoredProcedure<CrewResourceEntity>(
                "[dbo].[est_CrewResource_SelectById]",
                parameters,
                this.ReadCrewResourceEntity);
        }

        /// <summary>
        /// Reads all rate tables, sorted by name.
        /// </summary>
        /// <returns>The rate tables.</returns>
        public RateTableEntityCollection ReadRateTables()
        {
            var parameters = new DbParameter[] { this.Helper.CreateEstimateIdParameter() };
            var rateTables = new RateTableEntityCollection();

            this.Helper.ReadMultipleFromStoredProcedure<RateTableEntityCollection, RateTableEntity>(
                "[dbo].[est_RateTable_Select]",
                parameters,
                rateTables,
                this.ReadRateTableEntity);

            rateTables.ItemsList.Sort(
                (x, y) => String.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));
            this.ReadRelatedEntities((ICollection<RateTableEntity>)rateTables);

            return rateTables;
        }

        /// <summary>
        /// Reads the rate tables of a cost category, sorted by name.
        /// </summary>
        /// <param name="category">The cost category.</param>
        /// <returns>The rate tables.</returns>
        public RateTableEntityCollection ReadRateTables(CostCategory category)
        {
            // The estimate database text filters on EstimateId and category, the standard database
            // text on category only. Both end with a space before the appended ORDER BY.
            var commandText = this.ConnectionInfo is EstimateConnectionInfo
                                  ? @"
SELECT
    [RateTableId],
    [Name],
    [Category],
    [Description],
    [DateChanged],
    [HoursPerDay],
    [HoursPerWeek],
    [HoursPerMonth],
    [Note]
FROM
    [dbo].[RateTable]
WHERE
    [EstimateId] = @EstimateId
    AND [Category] = @Category "
                                  : @"
SELECT
    [RateTableId],
    [Name],
    [Category],
    [Description],
    [DateChanged],
    [HoursPerDay],
    [HoursPerWeek],
    [HoursPerMonth],
    [Note]
FROM
    [dbo].[RateTable]
WHERE
    [Category] = @Category ";
            // The order follows database collation here, not the culture-aware in-memory sort used
            // by ReadRateTables().
            commandText += " ORDER BY  [Name]";

            var parameters = new DbParameter[]
            {
                this.Helper.CreateEstimateIdParameter(),
                this.Helper.CreateParameter("Category", (Int32)category)
            };
            var rateTables = new RateTableEntityCollection();

            this.Helper.ReadMultipleFromCommandText<RateTableEntity>(
                commandText,
                parameters,
                rateTables,
                this.ReadRateTableEntity);

            // Unlike crew resources read by category, rate tables read by category still get
            // details and column headings according to the read options.
            this.ReadRelatedEntities((ICollection<RateTableEntity>)rateTables);

            return rateTables;
        }

        /// <summary>
        /// Reads a rate table by name and cost category.
        /// </summary>
        /// <param name="rateTableName">The rate table name.</param>
        /// <param name="category">The cost category.</param>
        /// <returns>The rate table, or null if none was found.</returns>
        public RateTableEntity ReadRateTable(String rateTableName, CostCategory category)
        {
            // A null or empty name returns null without querying.
            if (String.IsNullOrEmpty(rateTableName))
            {
                return null;
            }

            // Both name and category go to the procedure, so a name alone does not select a rate
            // table.
            var parameters = new DbParameter[]
            {
                this.Helper.CreateEstimateIdParameter(),
                this.Helper.CreateParameter("Name", rateTableName, 20),
                this.Helper.CreateParameter("Category", (Int32)category)
            };

            var rateTable = this.Helper.ReadSingleFromStoredProcedure<RateTableEntity>(
                "[dbo].[est_RateTable_SelectByNameAndCategory]",
                parameters,
                this.ReadRateTableEntity);

            // Nothing more is read when no rate table matched.
            this.ReadRelatedEntities(rateTable);

            return rateTable;
        }

        /// <summary>
        /// Reads the number of rate tables.
        /// </summary>
        /// <returns>The rate table count.</returns>
        public Int32 ReadRateTableCount()
        {
            // "RateTable" names the entity whose rows are counted.
            return this.Helper.ReadEntityCount("RateTable");
        }

        /// <summary>
        /// Reads the details of a rate table.
        /// </summary>
        /// <param name="rateTableId">The rate table identity.</param>
        /// <returns>The rate table details.</returns>
        public RateTableDetailEntityCollection ReadRateTableDetails(Int32 rateTableId)
        {
            // Ids of zero or below return an empty collection rather than null.
            if (rateTableId <= 0)
            {
                return new RateTableDetailEntityCollection();
            }

            // The estimate database text adds the EstimateId filter. The rows come back in no
            // stated order.
            var commandText = this.ConnectionInfo is EstimateConnectionInfo
                                  ? @"
SELECT
    [RateTableDetailId],
    [RateTableId],
    [Name],
    [BenefitNumber],
    [UnitName],
    [Rate],
    [BenefitPercentage]
FROM
    [dbo].[RateTableDetail]
WHERE
    [EstimateId] = @EstimateId
    AND [RateTableId] = @RateTableId "
                                  : @"
SELECT
    [RateTableDetailId],
    [RateTableId],
    [Name],
    [BenefitNumber],
    [UnitName],
    [Rate],
    [BenefitPercentage]
FROM
    [dbo].[RateTableDetail]
WHERE
    [RateTableId] = @RateTableId ";

            var parameters = new DbParameter[]
            {
                this.Helper.CreateEstimateIdParameter(),
                this.Helper.CreateParameter("RateTableId", rateTableId)
            };
            var details = new RateTableDetailEntityCollection();

            this.Helper.ReadMultipleFromCommandText<RateTableDetailEntity>(
                commandText,
                parameters,
                details,
                this.ReadRateTableDetailEntity);

            // Units and crew resources are resolved before the details are returned, so callers
            // get them populated according to the read options.
            this.ReadRelatedEntities((ICollection<RateTableDetailEntity>)details);

            return details;
        }

        /// <summary>
        /// Reads the column headings of a rate table, sorted by display position.
        /// </summary>
        /// <param name="rateTableId">The rate table identity.</param>
        /// <returns>The rate table column headings.</returns>
        public RateTableColumnHeadingEntityCollection ReadRateTableColumnHeadings(Int32 rateTableId)
        {
            // Ids of zero or below return an empty collection rather than null.
            if (rateTableId <= 0)
            {
                return new RateTableColumnHeadingEntityCollection();
            }

            var parameters = new DbParameter[]
            {
                this.Helper.CreateEstimateIdParameter(),
                this.Helper.CreateParameter("RateTableId", rateTableId)
            };
            var columnHeadings = new RateTableColumnHeadingEntityCollection();

            this.Helper.ReadMultipleFromStoredProcedure<RateTableColumnHeadingEntityCollection, RateTableColumnHeadingEntity>(
                "[dbo].[est_RateTableColumnHeading_SelectByRateTableId]",
                parameters,
                columnHeadings,
                this.ReadRateTableColumnHeadingEntity);

            // The headings are sorted in memory by DisplayPosition. Headings with equal positions
            // have no guaranteed relative order, because List.Sort is unstable.
            columnHeadings.ItemsList.Sort((x, y) => x.DisplayPosition.CompareTo(y.DisplayPosition));

            return columnHeadings;
        }

        /// <summary>
        /// Reads a rate table by identity.
        /// </summary>
        /// <param name="rateTableId">The rate table identity.</param>
        /// <returns>The rate table, or null if none was found.</returns>
        public RateTableEntity ReadRateTableById(Int32 rateTableId)
        {
            // Ids of zero or below return null without querying.
            if (rateTableId <= 0)
            {
                return null;
            }

            var parameters = new DbParameter[]
            {
                this.Helper.CreateEstimateIdParameter(),
                this.Helper.CreateParameter("RateTableId", rateTableId)
            };

            var rateTable = this.Helper.ReadSingleFromStoredProcedure<RateTableEntity>(
                "[dbo].[est_RateTable_SelectById]",
                parameters,
                this.ReadRateTableEntity);

            // Nothing more is read when no rate table matched.
            this.ReadRelatedEntities(rateTable);

            return rateTable;
        }

        /// <summary>
        /// Reads the column headings that belong to no rate table, sorted by display position.
        /// </summary>
        /// <returns>The rate table column headings.</returns>
        public RateTableColumnHeadingEntityCollection ReadNoRateTableColumnHeadings()
        {
            // The estimate branch ends in "AND" and the standard branch ends in "WHERE", so the
            // appended IS NULL condition completes either one. Changing one branch's ending must
            // keep that pairing.
            var commandText = this.ConnectionInfo is EstimateConnectionInfo
                                  ? @"
SELECT
    [RateTableColumnHeadingId],
    [RateTableId],
    [DisplayPosition],
    [Heading],
    [BenefitNumber],
    [IsPercent],
    [DefaultHeadingCategory]
FROM
    [dbo].[RateTableColumnHeading]
WHERE
    [EstimateId] = @EstimateId  AND "
                                  : @"
SELECT
    [RateTableColumnHeadingId],
    [RateTableId],
    [DisplayPosition],
    [Heading],
    [BenefitNumber],
    [IsPercent],
    [DefaultHeadingCategory]
FROM
    [dbo].[RateTableColumnHeading]  WHERE ";
            // Only headings attached to no rate table are selected.
            commandText += " [RateTableId] IS NULL ";
            commandText += " ORDER BY  [DisplayPosition]";

            var parameters = new DbParameter[] { this.Helper.CreateEstimateIdParameter() };
            var columnHeadings = new RateTableColumnHeadingEntityCollection();

            this.Helper.ReadMultipleFromCommandText<RateTableColumnHeadingEntity>(
                commandText,
                parameters,
                columnHeadings,
                this.ReadRateTableColumnHeadingEntity);

            return columnHeadings;
        }

        /// <summary>
        /// Reads rate tables by identities.
        /// </summary>
        /// <param name="rateTableIdentities">The rate table identities.</param>
        /// <returns>The rate tables keyed by identity.</returns>
        public IDictionary<Int32, RateTableEntity> ReadRateTables(IEnumerable<Int32> rateTableIdentities)
        {
            // A null sequence returns an empty dictionary, never null.
            if (rateTableIdentities == null)
            {
                return new Dictionary<Int32, RateTableEntity>();
            }

            // A caller's set is used exactly as passed. Any other sequence is reduced to its
            // positive ids with duplicates removed, so { 7, 7, 0, -2 } becomes { 7 } and takes the
            // single-read path below.
            var identities = rateTableIdentities as ISet<Int32>
                             ?? rateTableIdentities.Where(id => id > 0).ToHashSet();

            // This also covers a sequence whose ids were all zero or negative. No query is sent.
            if (identities.Count == 0)
            {
                return new Dictionary<Int32, RateTableEntity>();
            }

            var entities = new Dictionary<Int32, RateTableEntity>();

            // A single identity goes through ReadRateTableById, which also fills details and
            // column headings according to the read options. The result therefore matches the
            // multi-id path without building a table parameter.
            if (identities.Count == 1)
            {
                var rateTable = this.ReadRateTableById(identities.First());

                if (rateTable != null)
                {
                    entities.Add(rateTable.Id, rateTable);
                }

                return entities;
            }

            // Two or more identities are sent together in one table parameter. The lambda fills
            // the entities dictionary and returns it.
            return this.UseIdentityTableParameter(
                identities,
                idsParameter =>
                {
                    var parameters = new DbParameter[] { this.Helper.CreateEstimateIdParameter(), idsParameter };

                    // Rows are keyed by rate table Id, and Dictionary.Add throws ArgumentException
                    // if the procedure returns the same Id twice. The clear callback empties the
                    // dictionary, discarding anything added before it runs.
                    this.Helper.ReadMultipleFromStoredProcedure<Dictionary<Int32, RateTableEntity>, RateTableEntity>(
                        "[dbo].[est_RateTable_SelectByIdentitiesTable]",
                        parameters,
                        entities,
                        this.ReadRateTableEntity,
                        (collection, value) => collection.Add(value.Id, value),
                        collection => collection.Clear());

                    // Details and column headings are read once for the whole set through the
                    // batched overload, not once per table.
                    this.ReadRelatedEntities(entities.Values);

                    return entities;
                });
        }

        /// <summary>
        /// This reads the details of every crew in mainEntities with one procedure call and appends
        /// each one to its crew's Details. Every crew must already have a Details collection, since
        /// Add is called on it directly. An empty dictionary returns before any query.
        /// </summary>
        private void ReadCrewDetails(IDictionary<Int32, CrewEntity> mainEntities)
        {
            if (mainEntities.Count == 0)
            {
                return;
            }

            this.UseIdentityTableParameter(
                mainEntities.Keys.ToHashSet(),
                idsParameter =>
                {
                    var parameters = new DbParameter[] { this.Helper.CreateEstimateIdParameter(), idsParameter };

                    this.Helper.ReadMultipleFromStoredProcedure<IDictionary<Int32, CrewEntity>, CrewDetailEntity>(
                        "[dbo].[est_CrewDetail_SelectByCrewIdentitiesTable]",
                        parameters,
                        mainEntities,
                        this.ReadCrewDetailEntity,
                        (collection, value) =>
                        {
                            CrewEntity crew;

                            // A detail whose CrewId is not among the requested crews is skipped
                            // rather than raising.
                            if (collection.TryGetValue(value.CurrentValues.CrewId, out crew))
                            {
                                crew.Details.Add(value);
                            }
                        },
                        collection =>
                        {
                            foreach (var crew in collection.Values)
                            {
                                crew.Details.Clear();
                            }
                        });

                    // The lambda's result is not used; the details end up on the crews in
                    // mainEntities.
                    return 0;
                });
        }

        /// <summary>
        /// This reads the details of every rate table in mainEntities with one procedure call and
        /// appends each one to its table's Details. Each table must already have a Details
        /// collection. An empty dictionary returns before any query.
        /// </summary>
        private void ReadRateTableDetails(IDictionary<Int32, RateTableEntity> mainEntities)
        {
            if (mainEntities.Count == 0)
            {
                return;
            }

            this.UseIdentityTableParameter(
                mainEntities.Keys.ToHashSet(),
                idsParameter =>
                {
                    var parameters = new DbParameter[] { this.Helper.CreateEstimateIdParameter(), idsParameter };

                    this.Helper.ReadMultipleFromStoredProcedure<IDictionary<Int32, RateTableEntity>, RateTableDetailEntity>(
                        "[dbo].[est_RateTableDetail_SelectByRateTableIdentitiesTable]",
                        parameters,
                        mainEntities,
                        this.ReadRateTableDetailEntity,
                        (collection, value) =>
                        {
                            RateTableEntity rateTable;

                            // A detail whose RateTableId is not among the requested tables is
                            // skipped rather than raising.
                            if (collection.TryGetValue(value.CurrentValues.RateTableId, out rateTable))
                            {
                                rateTable.Details.Add(value);
                            }
                        },
                        collection =>
                        {
                            foreach (var rateTable in collection.Values)
                            {
                                rateTable.Details.Clear();
                            }
                        });

                    return 0;
                });
        }

        /// <summary>
        /// The values reader is chosen by connection type, so the record must come from the
        /// matching database layout. The entity starts Unchanged and carries this strategy's
        /// ConnectionInfo and ReadOptions.
        /// </summary>
        private CrewEntity ReadCrewEntity(IDataRecord reader)
        {
            return new CrewEntity(
                       this.ConnectionInfo is EstimateConnectionInfo
                           ? CrewValues.EstimateDBRead(reader)
                           : CrewValues.StandardDBRead(reader),
                       EntityState.Unchanged)
                   {
                       ConnectionInfo = this.ConnectionInfo,
                       ReadOptions = this.ReadOptions
                   };
        }

        /// <summary>
        /// The reader is chosen by connection type like the other row factories. A freshly read
        /// detail is marked Unchanged.
        /// </summary>
        private CrewDetailEntity ReadCrewDetailEntity(IDataRecord reader)
        {
            return new CrewDetailEntity(
                       this.ConnectionInfo is EstimateConnectionInfo
                           ? CrewDetailValues.EstimateDBRead(reader)
                           : CrewDetailValues.StandardDBRead(reader),
                       EntityState.Unchanged)
                   {
                       ConnectionInfo = this.ConnectionInfo,
                       ReadOptions = this.ReadOptions
                   };
        }

        /// <summary>
        /// The reader is chosen by connection type like the other row factories. A freshly read
        /// crew resource is marked Unchanged.
        /// </summary>
        private CrewResourceEntity ReadCrewResourceEntity(IDataRecord reader)
        {
            return new CrewResourceEntity(
                       this.ConnectionInfo is EstimateConnectionInfo
                           ? CrewResourceValues.EstimateDBRead(reader)
                           : CrewResourceValues.StandardDBRead(reader),
                       EntityState.Unchanged)
                   {
                       ConnectionInfo = this.ConnectionInfo,
                       ReadOptions = this.ReadOptions
                   };
        }

        /// <summary>
        /// Unlike the other batched readers, this query has no rate table filter. It returns every
        /// heading of the estimate, or every heading in the standard database, and the add callback
        /// keeps only those whose RateTableId is a key of mainEntities. Every table in mainEntities
        /// must already have a ColumnHeadings collection, because Add is called on it directly.
        /// </summary>
        private void ReadRateTableColumnHeadings(IDictionary<Int32, RateTableEntity> mainEntities)
        {
            var commandText = this.ConnectionInfo is EstimateConnectionInfo
                                  ? @"
SELECT
    [RateTableColumnHeadingId],
    [RateTableId],
    [DisplayPosition],
    [Heading],
    [BenefitNumber],
    [IsPercent],
    [DefaultHeadingCategory]
FROM
    [dbo].[RateTableColumnHeading]
WHERE
    [EstimateId] = @EstimateId "
                                  : @"
SELECT
    [RateTableColumnHeadingId],
    [RateTableId],
    [DisplayPosition],
    [Heading],
    [BenefitNumber],
    [IsPercent],
    [DefaultHeadingCategory]
FROM
    [dbo].[RateTableColumnHeading] ";
            // Rows arrive ordered by DisplayPosition and are appended in that order. Each table's
            // ColumnHeadings therefore ends in display order without a later sort, whereas the
            // single-table path sorts in memory instead.
            commandText += " ORDER BY  [DisplayPosition]";

            var parameters = new DbParameter[] { this.Helper.CreateEstimateIdParameter() };

            this.Helper.ReadMultipleFromCommandText<IDictionary<Int32, RateTableEntity>, RateTableColumnHeadingEntity>(
                commandText,
                parameters,
                mainEntities,
                this.ReadRateTableColumnHeadingEntity,
                (collection, value) =>
                {
                    RateTableEntity rateTable;

                    // A heading whose RateTableId is not among the requested tables is skipped
                    // rather than raising.
                    if (collection.TryGetValue(value.CurrentValues.RateTableId, out rateTable))
                    {
                        rateTable.ColumnHeadings.Add(value);
                    }
                },
                collection =>
                {
                    foreach (var rateTable in collection.Values)
                    {
                        rateTable.ColumnHeadings.Clear();
                    }
                });
        }

        /// <summary>
        /// This is the batched crew path: one query fills the details of all crews. Crew resources
        /// are then attached to each crew's details.
        /// </summary>
        private void ReadRelatedEntities(ICollection<CrewEntity> entities)
        {
            if (entities.Count == 0)
            {
                return;
            }

            if (CrewEntity.ShouldReadWithDetails(this.ReadOptions))
            {
                var crewsById = new Dictionary<Int32, CrewEntity>(entities.Count);

                // Every crew gets a fresh, empty Details before the batched read. A crew with no
                // detail rows therefore ends with an empty collection rather than null or earlier
                // rows.
                foreach (var crew in entities)
                {
                    crew.Details = new CrewDetailEntityCollection();

                    // Crews sharing an Id are registered once. Only the first one receives detail
                    // rows, and later duplicates keep the empty collection set above.
                    if (!crewsById.ContainsKey(crew.Id))
                    {
                        crewsById.Add(crew.Id, crew);
                    }
                }

                this.ReadCrewDetails(crewsById);

                // This pass runs only after all details are loaded, and it runs separately for
                // each crew.
                foreach (var crew in entities)
                {
                    this.ReadRelatedEntities((ICollection<CrewDetailEntity>)crew.Details);
                }
            }
        }

        private void ReadRelatedEntities(CrewEntity entity)
        {
            if (entity == null)
            {
                return;
            }

            if (CrewEntity.ShouldReadWithDetails(this.ReadOptions))
            {
                // ReadCrewDetails(Int32) already attaches crew resources, so this single-crew path
                // ends in the same state as the batched path.
                entity.Details = this.ReadCrewDetails(entity.Id);
            }
        }

        /// <summary>
        /// Crew details are matched to crew resources by CrewResourceId against every crew resource
        /// the by-name cache holds. Rate table details, by contrast, resolve by name.
        /// </summary>
        private void ReadRelatedEntities(ICollection<CrewDetailEntity> entities)
        {
            if (entities.Count == 0 || !CrewDetailEntity.ShouldReadWithCrewResource(this.ReadOptions))
            {
                return;
            }

            // The full set is fetched and indexed again on every call. On the batched crew path
            // that happens once for each crew.
            var crewResources = this.ReadCache.CrewResourceByNameCache.GetAllEntities(this.ServiceStrategyFactory);
            var crewResourcesById = new Dictionary<Int32, CrewResourceEntity>(crewResources.Count);

            foreach (var crewResource in crewResources)
            {
                // When two crew resources share an Id, the first one wins.
                if (!crewResourcesById.ContainsKey(crewResource.Id))
                {
                    crewResourcesById.Add(crewResource.Id, crewResource);
                }
            }

            foreach (var detail in entities)
            {
                CrewResourceEntity crewResource;
                // TryGetValue leaves crewResource null when the Id is unknown. Such a detail's
                // CrewResource is set to null, replacing any earlier value.
                crewResourcesById.TryGetValue(detail.CrewResourceId, out crewResource);
                detail.CrewResource = crewResource;
            }
        }

        /// <summary>
        /// rateTablesById is shared by both blocks. When details and column headings are both
        /// requested, the second loop finds every Id already present and only resets
        /// ColumnHeadings.
        /// </summary>
        private void ReadRelatedEntities(ICollection<RateTableEntity> entities)
        {
            if (entities.Count == 0)
            {
                return;
            }

            var rateTablesById = new Dictionary<Int32, RateTableEntity>(entities.Count);

            if (RateTableEntity.ShouldReadWithDetails(this.ReadOptions))
            {
                foreach (var rateTable in entities)
                {
                    // A fresh, empty collection ensures a table with no detail rows ends with none
                    // rather than null or earlier rows.
                    rateTable.Details = new RateTableDetailEntityCollection();

                    // Tables sharing an Id are registered once, and only the first receives rows.
                    if (!rateTablesById.ContainsKey(rateTable.Id))
                    {
                        rateTablesById.Add(rateTable.Id, rateTable);
                    }
                }

                this.ReadRateTableDetails(rateTablesById);

                foreach (var rateTable in entities)
                {
                    // Units and crew resources are resolved for each table's details after all
                    // details are loaded.
                    this.ReadRelatedEntities((ICollection<RateTableDetailEntity>)rateTable.Details);
                }
            }

            if (RateTableEntity.ShouldReadWithColumnHeadings(this.ReadOptions))
            {
                foreach (var rateTable in entities)
                {
                    // ColumnHeadings is reset before the read because the add callback appends to
                    // it.
                    rateTable.ColumnHeadings = new RateTableColumnHeadingEntityCollection();

                    if (!rateTablesById.ContainsKey(rateTable.Id))
                    {
                        rateTablesById.Add(rateTable.Id, rateTable);
                    }
                }

                this.ReadRateTableColumnHeadings(rateTablesById);
            }
        }

        private void ReadRelatedEntities(RateTableEntity entity)
        {
            if (entity == null)
            {
                return;
            }

            // The single-table path needs no extra pass. ReadRateTableDetails(Int32) already
            // resolves units and crew resources for the details it returns.
            if (RateTableEntity.ShouldReadWithDetails(this.ReadOptions))
            {
                entity.Details = this.ReadRateTableDetails(entity.Id);
            }

            if (RateTableEntity.ShouldReadWithColumnHeadings(this.ReadOptions))
            {
                // Here headings come from the procedure filtered by this table's id and are sorted
                // in memory. The batched path instead reads all headings and relies on the SQL
                // order.
                entity.ColumnHeadings = this.ReadRateTableColumnHeadings(entity.Id);
            }
        }

        /// <summary>
        /// Rate table details resolve their unit and crew resource by name through the read cache,
        /// with one Resolve call per detail.
        /// </summary>
        private void ReadRelatedEntities(ICollection<RateTableDetailEntity> entities)
        {
            if (entities.Count == 0)
            {
                return;
            }

            if (RateTableDetailEntity.ShouldReadWithUnit(this.ReadOptions))
            {
                foreach (var detail in entities)
                {
                    // The unit is looked up by UnitName, and the result replaces any earlier value
                    // of Unit.
                    detail.Unit = this.ReadCache.UnitByNameCache.Resolve(this.ServiceStrategyFactory, detail.UnitName);
                }
            }

            if (RateTableDetailEntity.ShouldReadWithCrewResource(this.ReadOptions))
            {
                foreach (var detail in entities)
                {
                    // The crew resource is found by CrewResourceName, unlike crew details, which
                    // match on the resource Id.
                    detail.CrewResource = this.ReadCache.CrewResourceByNameCache.Resolve(
                        this.ServiceStrategyFactory,
                        detail.CrewResourceName);
                }
            }
        }

        /// <summary>
        /// The reader is chosen by connection type like the other row factories. A freshly read
        /// rate table is marked Unchanged.
        /// </summary>
        private RateTableEntity ReadRateTableEntity(IDataRecord reader)
        {
            return new RateTableEntity(
                       this.ConnectionInfo is EstimateConnectionInfo
                           ? RateTableValues.EstimateDBRead(reader)
                           : RateTableValues.StandardDBRead(reader),
                       EntityState.Unchanged)
                   {
                       ConnectionInfo = this.ConnectionInfo,
                       ReadOptions = this.ReadOptions
                   };
        }

        /// <summary>
        /// The reader is chosen by connection type like the other row factories. A freshly read
        /// rate table detail is marked Unchanged.
        /// </summary>
        private RateTableDetailEntity ReadRateTableDetailEntity(IDataRecord reader)
        {
            return new RateTableDetailEntity(
                       this.ConnectionInfo is EstimateConnectionInfo
                           ? RateTableDetailValues.EstimateDBRead(reader)
                           : RateTableDetailValues.StandardDBRead(reader),
                       EntityState.Unchanged)
                   {
                       ConnectionInfo = this.ConnectionInfo,
                       ReadOptions = this.ReadOptions
                   };
        }

        /// <summary>
        /// The reader is chosen by connection type like the other row factories. A freshly read
        /// heading is marked Unchanged.
        /// </summary>
        private RateTableColumnHeadingEntity ReadRateTableColumnHeadingEntity(IDataRecord reader)
        {
            return new RateTableColumnHeadingEntity(
                       this.ConnectionInfo is EstimateConnectionInfo
                           ? RateTableColumnHeadingValues.EstimateDBRead(reader)
                           : RateTableColumnHeadingValues.StandardDBRead(reader),
                       EntityState.Unchanged)
                   {
                       ConnectionInfo = this.ConnectionInfo,
                       ReadOptions = this.ReadOptions
                   };
        }

        /// <summary>
        /// <see cref="CrewEntity"/> write policy.
        /// </summary>
        internal sealed class CrewEntityWriterPolicy : SqlEntityWriterPolicy<CrewEntity>
        {
            /// <summary>
            /// Insert or update entities.
            /// </summary>
            /// <param name="context">The entity write context.</param>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entitiesInfo">A collection of entities information.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            public override void InsertOrUpdateEntities(
                EntityWriteContext context,
                SqlCrudHelper helper,
                SqlTransaction transaction,
                ICollection<EntityWriteInfo> entitiesInfo)
            {
                // When two or more entities in this write have a modified name, the base call gets
                // a batch size of 0 and a maximum of int.MaxValue. Otherwise it gets 20 and
                // DefaultMaximumInsertOrUpdateBatchSize. For example, one renamed crew among 50
                // keeps 20, while two renamed crews among three switch to 0 and int.MaxValue.
                var twoOrMoreNamesModified = TwoOrMoreNamesModified(entitiesInfo);
                var batchSize = twoOrMoreNamesModified
                                    ? 0
                                    : 20;
                var maximumBatchSize = twoOrMoreNamesModified ? int.MaxValue : DefaultMaximumInsertOrUpdateBatchSize;

                this.InsertOrUpdateEntities(
                    context,
                    helper,
                    transaction,
                    entitiesInfo,
                    "[dbo].[est_Crew_BulkUpdate]",
                    "[dbo].[est_Crew_BulkInsert]",
                    CrewValues.EstimateDBCreateTableValuedParameterColumns,
                    CrewValues.StandardDBCreateTableValuedParameterColumns,
                    (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                    (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
                    (entity, id) => entity.Id = id,
                    batchSize,
                    maximumBatchSize);
            }

            /// <summary>
            /// Delete entities.
            /// </summary>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entitiesInfo">A collection of entities information.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            public override void DeleteEntities(
                SqlCrudHelper helper,
                SqlTransaction transaction,
                ICollection<EntityWriteInfo> entitiesInfo)
            {
                // Deletes pass a batch size of 5 where inserts and updates pass 20, with the same
                // DefaultMaximumInsertOrUpdateBatchSize limit. Rows are identified only by e.Id.
                this.DeleteEntities(
                    helper,
                    transaction,
                    entitiesInfo,
                    e => e.Id,
                    "[dbo].[est_Crew_BulkDelete]",
                    5,
                    DefaultMaximumInsertOrUpdateBatchSize);
            }

            /// <summary>
            /// Inserts or updates a single <see cref="CrewEntity"/>.
            /// </summary>
            /// <param name="context">The entity write context.</param>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entity">The entity to insert or update.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            internal override void InsertOrUpdate(
                EntityWriteContext context,
                SqlCrudHelper helper,
                SqlTransaction transaction,
                CrewEntity entity)
            {
                // "Crew" names the entity for the single-row path. The id callback stores whatever
                // id it receives in entity.Id.
                this.InsertOrUpdate(
                    context,
                    helper,
                    transaction,
                    id => entity.Id = id,
                    entity,
                    "Crew",
                    entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
                    entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
            }

            /// <summary>
            /// Deletes a single.
            /// </summary>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entity">The entity to update.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, CrewEntity entity)
            {
                // The helper and entity are checked before any parameter is built, so a null fails
                // with ArgumentNullException rather than a NullReferenceException later.
                if (helper == null)
                {
                    throw new ArgumentNullException("helper");
                }

                if (entity == null)
                {
                    throw new ArgumentNullException("entity");
                }
                
                // An Id of zero or below skips the procedure call without raising, so deleting an
                // entity that has no positive Id does nothing.
                if (entity.Id > 0)
                {
                    var parameters = new[]
                    {
                        helper.CreateEstimateIdParameter(),
                        helper.CreateParameter("CrewId", entity.Id)
                    };
                    
                    helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_Crew_Delete]", parameters);
                }
            }

            /// <summary>
            /// Counting stops at the second renamed crew, so the whole collection is scanned only
            /// when there are fewer than two renames. Zero or one rename returns false and leaves
            /// the default batching in place.
            /// </summary>
            private static Boolean TwoOrMoreNamesModified(IEnumerable<EntityWriteInfo> entitiesInfo)
            {
                var namesModifiedCount = 0;

                foreach (var entityInfo in entitiesInfo)
                {
                    // Every Entity in entitiesInfo must be a CrewEntity. Any other type makes this
                    // cast throw InvalidCastException before anything is written.
                    if (((CrewEntity)entityInfo.Entity).IsNameModified)
                    {
                        namesModifiedCount++;

                        if (namesModifiedCount >= 2)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }


        /// <summary>
        /// <see cref="CrewDetailEntity"/> write policy.
        /// </summary>
        internal sealed class CrewDetailEntityWriterPolicy : SqlEntityWriterPolicy<CrewDetailEntity>
        {
            /// <summary>
            /// Insert or update entities.
            /// </summary>
            /// <param name="context">The entity write context.</param>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entitiesInfo">A collection of entities information.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            public override void InsertOrUpdateEntities(
                EntityWriteContext context,
                SqlCrudHelper helper,
                SqlTransaction transaction,
                ICollection<EntityWriteInfo> entitiesInfo)
            {
                // Crew details never change their batch size by content; they always pass 20 and
                // DefaultMaximumInsertOrUpdateBatchSize.
                this.InsertOrUpdateEntities(
                    context,
                    helper,
                    transaction,
                    entitiesInfo,
                    "[dbo].[est_CrewDetail_BulkUpdate]",
                    "[dbo].[est_CrewDetail_BulkInsert]",
                    CrewDetailValues.EstimateDBCreateTableValuedParameterColumns,
                    CrewDetailValues.StandardDBCreateTableValuedParameterColumns,
                    (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                    (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
                    (entity, id) => entity.Id = id,
                    20,
                    DefaultMaximumInsertOrUpdateBatchSize);
            }

            /// <summary>
            /// Delete entities.
            /// </summary>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entitiesInfo">A collection of entities information.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            public override void DeleteEntities(
                SqlCrudHelper helper,
                SqlTransaction transaction,
                ICollection<EntityWriteInfo> entitiesInfo)
            {
                this.DeleteEntities(
                    helper,
                    transaction,
                    entitiesInfo,
                    e => e.Id,
                    "[dbo].[est_CrewDetail_BulkDelete]",
                    5,
                    DefaultMaximumInsertOrUpdateBatchSize);
            }

            /// <summary>
            /// Inserts or updates a single <see cref="CrewDetailEntity"/>.
            /// </summary>
            /// <param name="context">The entity write context.</param>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entity">The entity to insert or update.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            internal override void InsertOrUpdate(
                EntityWriteContext context,
                SqlCrudHelper helper,
                SqlTransaction transaction,
                CrewDetailEntity entity)
            {
                // "CrewDetail" names the entity for the single-row path. The id callback stores
                // the id it receives in entity.Id.
                this.InsertOrUpdate(
                    context,
                    helper,
                    transaction,
                    id => entity.Id = id,
                    entity,
                    "CrewDetail",
                    entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
                    entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
            }

            /// <summary>
            /// Gets entity writable status.
            /// </summary>
            /// <param name="entity">The entity.</param>
            /// <returns>
            /// <value>true</value> if the <paramref name="entity">entity</paramref> is writable;
            /// otherwise, <value>false</value>
            /// </returns>
            internal override Boolean GetIsEntityWritable(CrewDetailEntity entity)
            {
                // A crew detail is writable only when it is non-null and its ParentId is positive.
                // Delete below applies the same test.
                return entity != null && entity.ParentId > 0;
            }
            
            /// <summary>
            /// Deletes a single.
            /// </summary>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entity">The entity to update.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, CrewDetailEntity entity)
            {
                if (helper == null)
                {
                    throw new ArgumentNullException("helper");
                }

                if (entity == null)
                {
                    throw new ArgumentNullException("entity");
                }
                
                // Both conditions must hold before the procedure runs. A detail with Id 12 but
                // ParentId 0 is left in the database and no error is raised.
                if (entity.Id > 0 && this.GetIsEntityWritable(entity))
                {
                    var parameters = new[]
                    {
                        helper.CreateEstimateIdParameter(),
                        helper.CreateParameter("CrewDetailId", entity.Id)
                    };
                    
                    helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_CrewDetail_Delete]", parameters);
                }
            }
        }


        /// <summary>
        /// <see cref="CrewResourceEntity"/> write policy.
        /// </summary>
        internal sealed class CrewResourceEntityWriterPolicy : SqlEntityWriterPolicy<CrewResourceEntity>
        {
            /// <summary>
            /// Insert or update entities.
            /// </summary>
            /// <param name="context">The entity write context.</param>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entitiesInfo">A collection of entities information.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            public override void InsertOrUpdateEntities(
                EntityWriteContext context,
                SqlCrudHelper helper,
                SqlTransaction transaction,
                ICollection<EntityWriteInfo> entitiesInfo)
            {
                // This follows the same rule as crews. Two or more renamed crew resources switch
                // the base call to a batch size of 0 with no upper limit; zero or one rename keeps
                // 20 and DefaultMaximumInsertOrUpdateBatchSize.
                var twoOrMoreNamesModified = TwoOrMoreNamesModified(entitiesInfo);
                var batchSize = twoOrMoreNamesModified
                                    ? 0
                                    : 20;
                var maximumBatchSize = twoOrMoreNamesModified ? int.MaxValue : DefaultMaximumInsertOrUpdateBatchSize;

                this.InsertOrUpdateEntities(
                    context,
                    helper,
                    transaction,
                    entitiesInfo,
                    "[dbo].[est_CrewResource_BulkUpdate]",
                    "[dbo].[est_CrewResource_BulkInsert]",
                    CrewResourceValues.EstimateDBCreateTableValuedParameterColumns,
                    CrewResourceValues.StandardDBCreateTableValuedParameterColumns,
                    (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                    (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
                    (entity, id) => entity.Id = id,
                    batchSize,
                    maximumBatchSize);
            }

            /// <summary>
            /// Delete entities.
            /// </summary>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entitiesInfo">A collection of entities information.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            public override void DeleteEntities(
                SqlCrudHelper helper,
                SqlTransaction transaction,
                ICollection<EntityWriteInfo> entitiesInfo)
            {
                this.DeleteEntities(
                    helper,
                    transaction,
                    entitiesInfo,
                    e => e.Id,
                    "[dbo].[est_CrewResource_BulkDelete]",
                    5,
                    DefaultMaximumInsertOrUpdateBatchSize);
            }

            /// <summary>
            /// Inserts or updates a single <see cref="CrewResourceEntity"/>.
            /// </summary>
            /// <param name="context">The entity write context.</param>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entity">The entity to insert or update.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            internal override void InsertOrUpdate(
                EntityWriteContext context,
                SqlCrudHelper helper,
                SqlTransaction transaction,
                CrewResourceEntity entity)
            {
                this.InsertOrUpdate(
                    context,
                    helper,
                    transaction,
                    id => entity.Id = id,
                    entity,
                    "CrewResource",
                    entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
                    entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
            }

            /// <summary>
            /// Deletes a single.
            /// </summary>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entity">The entity to update.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, CrewResourceEntity entity)
            {
                if (helper == null)
                {
                    throw new ArgumentNullException("helper");
                }

                if (entity == null)
                {
                    throw new ArgumentNullException("entity");
                }
                
                // An Id of zero or below skips the procedure call without raising.
                if (entity.Id > 0)
                {
                    var parameters = new[]
                    {
                        helper.CreateEstimateIdParameter(),
                        helper.CreateParameter("CrewResourceId", entity.Id)
                    };
                    helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_CrewResource_Delete]", parameters);
                }
            }

            /// <summary>
            /// This returns as soon as a second renamed crew resource is found. A collection with
            /// no renames, or only one, is scanned to the end and returns false.
            /// </summary>
            private static Boolean TwoOrMoreNamesModified(IEnumerable<EntityWriteInfo> entitiesInfo)
            {
                var namesModifiedCount = 0;

                foreach (var entityInfo in entitiesInfo)
                {
                    // Every Entity in entitiesInfo must be a CrewResourceEntity, or this cast
                    // throws InvalidCastException.
                    if (((CrewResourceEntity)entityInfo.Entity).IsNameModified)
                    {
                        namesModifiedCount++;

                        if (namesModifiedCount >= 2)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }
        

        /// <summary>
        /// <see cref="RateTableEntity"/> write policy.
        /// </summary>
        internal sealed class RateTableEntityWriterPolicy : SqlEntityWriterPolicy<RateTableEntity>
        {
            /// <summary>
            /// Insert or update entities.
            /// </summary>
            /// <param name="context">The entity write context.</param>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entitiesInfo">A collection of entities information.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            public override void InsertOrUpdateEntities(
                EntityWriteContext context,
                SqlCrudHelper helper,
                SqlTransaction transaction,
                ICollection<EntityWriteInfo> entitiesInfo)
            {
                // For rate tables, a change of either name or category counts toward the
                // threshold. One table renamed plus another moved to a new category already makes
                // two, so batching switches to 0 and int.MaxValue.
                var twoOrMoreNamesOrCategoriesModified = TwoOrMoreNamesOrCategoriesModified(entitiesInfo);
                var batchSize = twoOrMoreNamesOrCategoriesModified
                                    ? 0
                                    : 20;
                var maximumBatchSize = twoOrMoreNamesOrCategoriesModified
                                           ? int.MaxValue
                                           : DefaultMaximumInsertOrUpdateBatchSize;

                this.InsertOrUpdateEntities(
                    context,
                    helper,
                    transaction,
                    entitiesInfo,
                    "[dbo].[est_RateTable_BulkUpdate]",
                    "[dbo].[est_RateTable_BulkInsert]",
                    RateTableValues.EstimateDBCreateTableValuedParameterColumns,
                    RateTableValues.StandardDBCreateTableValuedParameterColumns,
                    (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                    (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
                    (entity, id) => entity.Id = id,
                    batchSize,
                    maximumBatchSize);
            }

            /// <summary>
            /// Delete entities.
            /// </summary>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entitiesInfo">A collection of entities information.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            public override void DeleteEntities(
                SqlCrudHelper helper,
                SqlTransaction transaction,
                ICollection<EntityWriteInfo> entitiesInfo)
            {
                this.DeleteEntities(
                    helper,
                    transaction,
                    entitiesInfo,
                    e => e.Id,
                    "[dbo].[est_RateTable_BulkDelete]",
                    5,
                    DefaultMaximumInsertOrUpdateBatchSize);
            }

            /// <summary>
            /// Inserts or updates a single <see cref="RateTableEntity"/>.
            /// </summary>
            /// <param name="context">The entity write context.</param>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entity">The entity to insert or update.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            internal override void InsertOrUpdate(
                EntityWriteContext context,
                SqlCrudHelper helper,
                SqlTransaction transaction,
                RateTableEntity entity)
            {
                this.InsertOrUpdate(
                    context,
                    helper,
                    transaction,
                    id => entity.Id = id,
                    entity,
                    "RateTable",
                    entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
                    entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
            }

            /// <summary>
            /// Deletes a single.
            /// </summary>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entity">The entity to update.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, RateTableEntity entity)
            {
                if (helper == null)
                {
                    throw new ArgumentNullException("helper");
                }

                if (entity == null)
                {
                    throw new ArgumentNullException("entity");
                }
                
                // An Id of zero or below skips the procedure call without raising.
                if (entity.Id > 0)
                {
                    var parameters = new[]
                    {
                        helper.CreateEstimateIdParameter(),
                        helper.CreateParameter("RateTableId", entity.Id)
                    };
                    helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_RateTable_Delete]", parameters);
                }
            }

            /// <summary>
            /// A single rate table whose name and category both changed counts once, not twice,
            /// because each entity is tested once.
            /// </summary>
            private static Boolean TwoOrMoreNamesOrCategoriesModified(IEnumerable<EntityWriteInfo> entitiesInfo)
            {
                var namesOrCategoriesModifiedCount = 0;

                foreach (var entityInfo in entitiesInfo)
                {
                    // Every Entity in entitiesInfo must be a RateTableEntity, or this cast throws
                    // InvalidCastException.
                    if (((RateTableEntity)entityInfo.Entity).IsNameOrCategoryModified)
                    {
                        namesOrCategoriesModifiedCount++;

                        if (namesOrCategoriesModifiedCount >= 2)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }
        

        /// <summary>
        /// <see cref="RateTableDetailEntity"/> write policy.
        /// </summary>
        internal sealed class RateTableDetailEntityWriterPolicy : SqlEntityWriterPolicy<RateTableDetailEntity>
        {
            /// <summary>
            /// Insert or update entities.
            /// </summary>
            /// <param name="context">The entity write context.</param>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entitiesInfo">A collection of entities information.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            public override void InsertOrUpdateEntities(
                EntityWriteContext context,
                SqlCrudHelper helper,
                SqlTransaction transaction,
                ICollection<EntityWriteInfo> entitiesInfo)
            {
                // Rate table details always pass 20 and DefaultMaximumInsertOrUpdateBatchSize,
                // whatever changed in them.
                this.InsertOrUpdateEntities(
                    context,
                    helper,
                    transaction,
                    entitiesInfo,
                    "[dbo].[est_RateTableDetail_BulkUpdate]",
                    "[dbo].[est_RateTableDetail_BulkInsert]",
                    RateTableDetailValues.EstimateDBCreateTableValuedParameterColumns,
                    RateTableDetailValues.StandardDBCreateTableValuedParameterColumns,
                    (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                    (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
                    (entity, id) => entity.Id = id,
                    20,
                    DefaultMaximumInsertOrUpdateBatchSize);
            }

            /// <summary>
            /// Delete entities.
            /// </summary>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entitiesInfo">A collection of entities information.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            public override void DeleteEntities(
                SqlCrudHelper helper,
                SqlTransaction transaction,
                ICollection<EntityWriteInfo> entitiesInfo)
            {
                this.DeleteEntities(
                    helper,
                    transaction,
                    entitiesInfo,
                    e => e.Id,
                    "[dbo].[est_RateTableDetail_BulkDelete]",
                    5,
                    DefaultMaximumInsertOrUpdateBatchSize);
            }

            /// <summary>
            /// Inserts or updates a single <see cref="RateTableDetailEntity"/>.
            /// </summary>
            /// <param name="context">The entity write context.</param>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entity">The entity to insert or update.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            internal override void InsertOrUpdate(
                EntityWriteContext context,
                SqlCrudHelper helper,
                SqlTransaction transaction,
                RateTableDetailEntity entity)
            {
                this.InsertOrUpdate(
                    context,
                    helper,
                    transaction,
                    id => entity.Id = id,
                    entity,
                    "RateTableDetail",
                    entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
                    entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
            }

            /// <summary>
            /// Gets entity writable status.
            /// </summary>
            /// <param name="entity">The entity.</param>
            /// <returns>
            /// <value>true</value> if the <paramref name="entity">entity</paramref> is writable;
            /// otherwise, <value>false</value>
            /// </returns>
            internal override Boolean GetIsEntityWritable(RateTableDetailEntity entity)
            {
                // A rate table detail is writable only when it is non-null and its ParentId is
                // positive. Delete below applies the same test.
                return entity != null && entity.ParentId > 0;
            }

            /// <summary>
            /// Deletes a single.
            /// </summary>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entity">The entity to update.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            protected override void Delete(
                SqlCrudHelper helper,
                SqlTransaction transaction,
                RateTableDetailEntity entity)
            {
                if (helper == null)
                {
                    throw new ArgumentNullException("helper");
                }

                if (entity == null)
                {
                    throw new ArgumentNullException("entity");
                }
                
                // Both conditions must hold before the procedure runs. A detail with a positive Id
                // but a ParentId of zero or below is skipped without error.
                if (entity.Id > 0 && this.GetIsEntityWritable(entity))
                {
                    var parameters = new[]
                    {
                        helper.CreateEstimateIdParameter(),
                        helper.CreateParameter("RateTableDetailId", entity.Id)
                    };
                    
                    helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_RateTableDetail_Delete]", parameters);
                }
            }
        }
        

        /// <summary>
        /// <see cref="RateTableColumnHeadingEntity"/> write policy.
        /// </summary>
        internal sealed class RateTableColumnHeadingEntityWriterPolicy :
            SqlEntityWriterPolicy<RateTableColumnHeadingEntity>
        {
            /// <summary>
            /// Insert or update entities.
            /// </summary>
            /// <param name="context">The entity write context.</param>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entitiesInfo">A collection of entities information.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            public override void InsertOrUpdateEntities(
                EntityWriteContext context,
                SqlCrudHelper helper,
                SqlTransaction transaction,
                ICollection<EntityWriteInfo> entitiesInfo)
            {
                // For column headings, the trigger is a change of rate table, display position or
                // default heading category. Two or more such headings switch the base call to a
                // batch size of 0 and int.MaxValue; fewer keep 20 and
                // DefaultMaximumInsertOrUpdateBatchSize.
                var twoOrMoreRateTableDisplayPositionOrDefaultHeadingCategoryModified =
                    TwoOrMoreRateTableDisplayPositionOrDefaultHeadingCategoryModified(entitiesInfo);
                var batchSize = twoOrMoreRateTableDisplayPositionOrDefaultHeadingCategoryModified
                                    ? 0
                                    : 20;
                var maximumBatchSize = twoOrMoreRateTableDisplayPositionOrDefaultHeadingCategoryModified
                                           ? int.MaxValue
                                           : DefaultMaximumInsertOrUpdateBatchSize;

                this.InsertOrUpdateEntities(
                    context,
                    helper,
                    transaction,
                    entitiesInfo,
                    "[dbo].[est_RateTableColumnHeading_BulkUpdate]",
                    "[dbo].[est_RateTableColumnHeading_BulkInsert]",
                    RateTableColumnHeadingValues.EstimateDBCreateTableValuedParameterColumns,
                    RateTableColumnHeadingValues.StandardDBCreateTableValuedParameterColumns,
                    (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                    (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
                    (entity, id) => entity.Id = id,
                    batchSize,
                    maximumBatchSize);
            }

            /// <summary>
            /// Delete entities.
            /// </summary>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entitiesInfo">A collection of entities information.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            public override void DeleteEntities(
                SqlCrudHelper helper,
                SqlTransaction transaction,
                ICollection<EntityWriteInfo> entitiesInfo)
            {
                this.DeleteEntities(
                    helper,
                    transaction,
                    entitiesInfo,
                    e => e.Id,
                    "[dbo].[est_RateTableColumnHeading_BulkDelete]",
                    5,
                    DefaultMaximumInsertOrUpdateBatchSize);
            }

            /// <summary>
            /// Inserts or updates a single <see cref="RateTableColumnHeadingEntity"/>.
            /// </summary>
            /// <param name="context">The entity write context.</param>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entity">The entity to insert or update.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            internal override void InsertOrUpdate(
                EntityWriteContext context,
                SqlCrudHelper helper,
                SqlTransaction transaction,
                RateTableColumnHeadingEntity entity)
            {
                this.InsertOrUpdate(
                    context,
                    helper,
                    transaction,
                    id => entity.Id = id,
                    entity,
                    "RateTableColumnHeading",
                    entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
                    entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
            }

            /// <summary>
            /// Deletes a single.
            /// </summary>
            /// <param name="helper">
            /// The <see cref="SqlCrudHelper">SqlCrudHelper</see> for invoking SQL commands.
            /// </param>
            /// <param name="transaction">
            /// The transaction within which to perform the operation.
            /// </param>
            /// <param name="entity">The entity to update.</param>
            /// <exception cref="ArgumentNullException">
            /// An input parameter is null.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The <paramref name="transaction">transaction</paramref> does not have a connection.
            /// </exception>
            protected override void Delete(
                SqlCrudHelper helper,
                SqlTransaction transaction,
                RateTableColumnHeadingEntity entity)
            {
                if (helper == null)
                {
                    throw new ArgumentNullException("helper");
                }

                if (entity == null)
                {
                    throw new ArgumentNullException("entity");
                }
                
                // An Id of zero or below skips the procedure call without raising.
                if (entity.Id > 0)
                {
                    var parameters = new[]
                    {
                        helper.CreateEstimateIdParameter(),
                        helper.CreateParameter("RateTableColumnHeadingId", entity.Id)
                    };
                    helper.ExecuteNonReaderStoredProcedure(
                        transaction,
                        "[dbo].[est_RateTableColumnHeading_Delete]",
                        parameters);
                }
            }

            private static Boolean TwoOrMoreRateTableDisplayPositionOrDefaultHeadingCategoryModified(
                IEnumerable<EntityWriteInfo> entitiesInfo)
            {
                // This counts headings flagged by
                // IsRateTableDisplayPositionOrDefaultHeadingCategoryModified, whatever the
                // variable name says.
                var namesOrCategoriesModifiedCount = 0;

                foreach (var entityInfo in entitiesInfo)
                {
                    // Every Entity in entitiesInfo must be a RateTableColumnHeadingEntity, or this
                    // cast throws InvalidCastException.
                    if (((RateTableColumnHeadingEntity)entityInfo.Entity).IsRateTableDisplayPositionOrDefaultHeadingCategoryModified)
                    {
                        namesOrCategoriesModifiedCount++;

                        if (namesOrCategoriesModifiedCount >= 2)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }
    }
}
