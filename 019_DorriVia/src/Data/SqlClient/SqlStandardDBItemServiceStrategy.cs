/*
 * Loads item rows from SQL Server into StandardDBItemEntity objects through SQL text, stored
 * procedures or a table-valued parameter, then attaches related data to them. Every read path
 * turns rows into entities through ReadItemEntity, so each entity carries this strategy's
 * connection info and read options. Each path then runs ReadRelatedEntities, which loads the base
 * related entities and, when the read options ask for it, a formula resolved through the shared
 * read cache. Several lookups sort their results by phase code and item code after loading. A
 * nested writer policy saves and deletes items inside a caller-supplied SqlTransaction, either in
 * bulk or one entity at a time.
 */
#pragma warning disable 1591 // Ignore "Missing XML Comment" warning

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data.SqlClient
{
    /// <summary>
    /// Item reader for the standard database; it adds formula loading and the item-specific queries
    /// to the SQL item strategy it extends.
    /// </summary>
    internal sealed class SqlStandardDBItemServiceStrategy : SqlItemServiceStrategy, IStandardDBItemServiceStrategy
    {
        internal SqlStandardDBItemServiceStrategy(
            SqlServiceStrategyFactory serviceStrategyFactory,
            StandardDBConnectionInfo connectionInfo,
            EntityReadOptions readOptions,
            EntityReadCacheSet readCache)
            : base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
        {
        }

        /// <summary>
        /// Rows are first read into a typed StandardDBItemEntity list so that ReadRelatedEntities
        /// can work on it, then each entry is cast to ItemEntity into a new list for the base
        /// signature.
        /// </summary>
        public override IList<ItemEntity> ReadItems(string storedProcedureName, IEnumerable<DbParameter> parameters)
        {
            var entities = new List<StandardDBItemEntity>();
            Helper.ReadMultipleFromStoredProcedure(storedProcedureName, parameters, entities, ReadItemEntity);
            ReadRelatedEntities(entities);

            return entities.Cast<ItemEntity>().ToList();
        }

        public void ReadItems(IList<StandardDBItemEntity> entities, Action<int> setCapacityAction)
        {
            // The batch holds two statements: a count of all item rows, then the full select. The
            // count-aware helper can use the first result to call setCapacityAction before the
            // rows arrive, so the caller can size its list in advance.
            string commandText = "SELECT COUNT(*) FROM [dbo].[Item];";
            // This column list is repeated in ReadItem and ReadItemById, and every row from all
            // three goes through ReadItemEntity, so a column change should be made in all three
            // places.
            commandText +=
@"
SELECT
    [ItemId],
    [PhaseCode],
    [ItemCode],
    [Description],
    [TakeoffUnitName],
    [Formula],
    [WastePercent],
    [CategoryCodes],
    [BomClass],
    [BomPosition],
    [BomDescription],
    [PriceUpdateCode],
    [Wbs01],
    [Wbs02],
    [Wbs03],
    [Wbs04],
    [Wbs05],
    [Wbs06],
    [Wbs07],
    [Wbs08],
    [Wbs09],
    [Wbs10],
    [Wbs11],
    [Wbs12],
    [Wbs13],
    [Wbs14],
    [Wbs15],
    [Wbs16],
    [Wbs17],
    [Wbs18],
    [Wbs19],
    [Wbs20],
    [Wbs21],
    [Wbs22],
    [Wbs23],
    [Wbs24],
    [Wbs25],
    [Wbs26],
    [Wbs27],
    [Wbs28],
    [Wbs29],
    [Wbs30],
    [Wbs31],
    [Wbs32],
    [Wbs33],
    [Wbs34],
    [Wbs35],
    [Wbs36],
    [Wbs37],
    [Wbs38],
    [Wbs39],
    [Wbs40],
    [GroupPhase],
    [Note],
    [LabPriceLink],
    [MatPriceLink],
    [EqpPriceLink],
    [LabUseWaste],
    [LabOrderUnitName],
    [LabConversionFactor],
    [LabMultDiv],
    [LabRoundDirection],
    [LabRoundUnit],
    [LabPrice],
    [LabPriceChangedDate],
    [LabSubcategoryId],
    [LabIsTaxable],
    [LabJcCostCode],
    [LabJcCategory],
    [LabUnitsToJc],
    [MatUseWaste],
    [MatOrderUnitName],
    [MatConversionFactor],
    [MatMultDiv],
    [MatRoundDirection],
    [MatRoundUnit],
    [MatPrice],
    [MatPriceChangedDate],
    [MatSubcategoryId],
    [MatIsTaxable],
    [MatJcCostCode],
    [MatJcCategory],
    [MatUnitsToJc],
    [SubUseWaste],
    [SubOrderUnitName],
    [SubConversionFactor],
    [SubMultDiv],
    [SubRoundDirection],
    [SubRoundUnit],
    [SubPrice],
    [SubPriceChangedDate],
    [SubSubcategoryId],
    [SubIsTaxable],
    [SubJcCostCode],
    [SubJcCategory],
    [SubUnitsToJc],
    [EqpUseWaste],
    [EqpOrderUnitName],
    [EqpConversionFactor],
    [EqpMultDiv],
    [EqpRoundDirection],
    [EqpRoundUnit],
    [EqpPrice],
    [EqpPriceChangedDate],
    [EqpSubcategoryId],
    [EqpIsTaxable],
    [EqpJcCostCode],
    [EqpJcCategory],
    [EqpUnitsToJc],
    [OthUseWaste],
    [OthOrderUnitName],
    [OthConversionFactor],
    [OthMultDiv],
    [OthRoundDirection],
    [OthRoundUnit],
    [OthPrice],
    [OthPriceChangedDate],
    [OthSubcategoryId],
    [OthIsTaxable],
    [OthJcCostCode],
    [OthJcCategory],
    [OthUnitsToJc],
    [CrewId],
    [LinkedUri],
    [SubPriceLink],
    [OthPriceLink]
FROM
    [dbo].[Item]";
            // Hands the combined batch to the private overload, which also attaches related
            // entities.
            ReadItems(entities, setCapacityAction, commandText);
        }

        /// <summary>
        /// Looks up many items by phase code and item code in one round trip. A null or empty input
        /// returns an empty collection without touching the database.
        /// </summary>
        public StandardDBItemEntityCollection ReadItems(IEnumerable<PhaseCodeItemCode> phaseAndItemCodes)
        {
            if (phaseAndItemCodes == null)
            {
                return new StandardDBItemEntityCollection();
            }

            // Pairs that compare equal are sent only once. The set's count also decides whether
            // any query is needed at all.
            var inputTable = phaseAndItemCodes.ToHashSet();
            if (inputTable.Count == 0)
            {
                return new StandardDBItemEntityCollection();
            }

            using (var table = new DataTable())
            {
                // The invariant locale keeps string handling in the table independent of the
                // machine's culture. The maximum lengths 20 and 15 match the parameter sizes used
                // by ReadItem, and MinimumCapacity preallocates one row per distinct pair.
                table.Locale = CultureInfo.InvariantCulture;
                table.Columns.Add("PhaseCode", typeof(string)).MaxLength = 20;
                table.Columns.Add("ItemCode", typeof(string)).MaxLength = 15;
                table.MinimumCapacity = inputTable.Count;

                var rows = table.Rows;
                foreach (var phaseAndItemCode in inputTable)
                {
                    // Values must follow the column order added above, PhaseCode first and
                    // ItemCode second.
                    object[] rowValues = { phaseAndItemCode.PhaseCode, phaseAndItemCode.ItemCode };
                    rows.Add(rowValues);
                }

                // The structured parameter is named InputTable. The lambda builds the collection
                // while the reader is open, and the using block disposes the reader before the
                // collection is returned.
                var result = Helper.ExecuteCommand(
                    "[dbo].[est_Item_SelectByPhaseCodeItemCodeTable]",
                    CommandType.StoredProcedure,
                    new[] { Helper.CreateStructuredParameter("InputTable", table) },
                    (command) =>
                    {
                        var list = new StandardDBItemEntityCollection();
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var entity = ReadItemEntity(reader);
                                list.Add(entity);
                            }
                        }
                        return list;
                    });

                // Related entities are loaded only after the item reader has been disposed, so the
                // related reads do not overlap with an open result set.
                ReadRelatedEntities(result);

                return result;
            }
        }

        /// <summary>
        /// Returns null when either code is null or empty. Otherwise it selects the single row with
        /// that exact phase code and item code.
        /// </summary>
        public StandardDBItemEntity ReadItem(string phaseCode, string itemCode)
        {
            if (string.IsNullOrEmpty(phaseCode) || string.IsNullOrEmpty(itemCode))
            {
                return null;
            }

            // Sizes 20 and 15 match the column lengths used for the table-valued lookup above.
            var parameters = new[]
            {
                Helper.CreateParameter("PhaseCode", phaseCode, 20),
                Helper.CreateParameter("ItemCode", itemCode, 15)
            };

            var entity = Helper.ReadSingleFromCommandText(
                @"
SELECT
    [ItemId],
    [PhaseCode],
    [ItemCode],
    [Description],
    [TakeoffUnitName],
    [Formula],
    [WastePercent],
    [CategoryCodes],
    [BomClass],
    [BomPosition],
    [BomDescription],
    [PriceUpdateCode],
    [Wbs01],
    [Wbs02],
    [Wbs03],
    [Wbs04],
    [Wbs05],
    [Wbs06],
    [Wbs07],
    [Wbs08],
    [Wbs09],
    [Wbs10],
    [Wbs11],
    [Wbs12],
    [Wbs13],
    [Wbs14],
    [Wbs15],
    [Wbs16],
    [Wbs17],
    [Wbs18],
    [Wbs19],
    [Wbs20],
    [Wbs21],
    [Wbs22],
    [Wbs23],
    [Wbs24],
    [Wbs25],
    [Wbs26],
    [Wbs27],
    [Wbs28],
    [Wbs29],
    [Wbs30],
    [Wbs31],
    [Wbs32],
    [Wbs33],
    [Wbs34],
    [Wbs35],
    [Wbs36],
    [Wbs37],
    [Wbs38],
    [Wbs39],
    [Wbs40],
    [GroupPhase],
    [Note],
    [LabPriceLink],
    [MatPriceLink],
    [EqpPriceLink],
    [LabUseWaste],
    [LabOrderUnitName],
    [LabConversionFactor],
    [LabMultDiv],
    [LabRoundDirection],
    [LabRoundUnit],
    [LabPrice],
    [LabPriceChangedDate],
    [LabSubcategoryId],
    [LabIsTaxable],
    [LabJcCostCode],
    [LabJcCategory],
    [LabUnitsToJc],
    [MatUseWaste],
    [MatOrderUnitName],
    [MatConversionFactor],
    [MatMultDiv],
    [MatRoundDirection],
    [MatRoundUnit],
    [MatPrice],
    [MatPriceChangedDate],
    [MatSubcategoryId],
    [MatIsTaxable],
    [MatJcCostCode],
    [MatJcCategory],
    [MatUnitsToJc],
    [SubUseWaste],
    [SubOrderUnitName],
    [SubConversionFactor],
    [SubMultDiv],
    [SubRoundDirection],
    [SubRoundUnit],
    [SubPrice],
    [SubPriceChangedDate],
    [SubSubcategoryId],
    [SubIsTaxable],
    [SubJcCostCode],
    [SubJcCategory],
    [SubUnitsToJc],
    [EqpUseWaste],
    [EqpOrderUnitName],
    [EqpConversionFactor],
    [EqpMultDiv],
    [EqpRoundDirection],
    [EqpRoundUnit],
    [EqpPrice],
    [EqpPriceChangedDate],
    [EqpSubcategoryId],
    [EqpIsTaxable],
    [EqpJcCostCode],
    [EqpJcCategory],
    [EqpUnitsToJc],
    [OthUseWaste],
    [OthOrderUnitName],
    [OthConversionFactor],
    [OthMultDiv],
    [OthRoundDirection],
    [OthRoundUnit],
    [OthPrice],
    [OthPriceChangedDate],
    [OthSubcategoryId],
    [OthIsTaxable],
    [OthJcCostCode],
    [OthJcCategory],
    [OthUnitsToJc],
    [CrewId],
    [LinkedUri],
    [SubPriceLink],
    [OthPriceLink]
FROM
    [dbo].[Item]
WHERE 
    [PhaseCode] = @PhaseCode AND
    [ItemCode] = @ItemCode",
                parameters,
                ReadItemEntity);

            // A null entity passes through unchanged, because the single-entity
            // ReadRelatedEntities returns early on null.
            ReadRelatedEntities(entity);
            return entity;
        }

        /// <summary>
        /// The phase code goes straight to the procedure as a size-20 parameter.
        /// </summary>
        public StandardDBItemEntityCollection ReadItemsByPhase(string phaseCode)
        {
            var parameters = new[]
            {
                    Helper.CreateParameter("PhaseCode", phaseCode, 20)
                };

            var entities = new StandardDBItemEntityCollection();
            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est_Item_SelectByPhaseCode]",
                parameters,
                entities,
                ReadItemEntity);
            ReadRelatedEntities(entities);
            // The list is sorted in place after related data is attached. Callers therefore see
            // the order given by CompareByPhaseCodeItemCode rather than the order the procedure
            // returned the rows in.
            entities.ItemsList.Sort(CompareByPhaseCodeItemCode);
            return entities;
        }

        /// <summary>
        /// Same flow as ReadItemsByPhase, but filtered by the group phase code parameter.
        /// </summary>
        public StandardDBItemEntityCollection ReadItemsByGroupPhase(string groupPhaseCode)
        {
            var parameters = new[]
            {
                    Helper.CreateParameter("GroupPhaseCode", groupPhaseCode, 20)
                };

            var entities = new StandardDBItemEntityCollection();
            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est_Item_SelectByGroupPhaseCode]",
                parameters,
                entities,
                ReadItemEntity);
            ReadRelatedEntities(entities);
            entities.ItemsList.Sort(CompareByPhaseCodeItemCode);
            return entities;
        }

        /// <summary>
        /// An id of zero or less returns null without a query. For example, ReadItemById(0) and
        /// ReadItemById(-5) both return null.
        /// </summary>
        public StandardDBItemEntity ReadItemById(int itemId)
        {
            if (itemId <= 0)
            {
                return null;
            }

            var parameters = new[] { Helper.CreateParameter("ItemId", itemId) };
            // Uses the same column list as the other selects, filtered by ItemId.
            var entity = Helper.ReadSingleFromCommandText(
                            @"
SELECT
    [ItemId],
    [PhaseCode],
    [ItemCode],
    [Description],
    [TakeoffUnitName],
    [Formula],
    [WastePercent],
    [CategoryCodes],
    [BomClass],
    [BomPosition],
    [BomDescription],
    [PriceUpdateCode],
    [Wbs01],
    [Wbs02],
    [Wbs03],
    [Wbs04],
    [Wbs05],
    [Wbs06],
    [Wbs07],
    [Wbs08],
    [Wbs09],
    [Wbs10],
    [Wbs11],
    [Wbs12],
    [Wbs13],
    [Wbs14],
    [Wbs15],
    [Wbs16],
    [Wbs17],
    [Wbs18],
    [Wbs19],
    [Wbs20],
    [Wbs21],
    [Wbs22],
    [Wbs23],
    [Wbs24],
    [Wbs25],
    [Wbs26],
    [Wbs27],
    [Wbs28],
    [Wbs29],
    [Wbs30],
    [Wbs31],
    [Wbs32],
    [Wbs33],
    [Wbs34],
    [Wbs35],
    [Wbs36],
    [Wbs37],
    [Wbs38],
    [Wbs39],
    [Wbs40],
    [GroupPhase],
    [Note],
    [LabPriceLink],
    [MatPriceLink],
    [EqpPriceLink],
    [LabUseWaste],
    [LabOrderUnitName],
    [LabConversionFactor],
    [LabMultDiv],
    [LabRoundDirection],
    [LabRoundUnit],
    [LabPrice],
    [LabPriceChangedDate],
    [LabSubcategoryId],
    [LabIsTaxable],
    [LabJcCostCode],
    [LabJcCategory],
    [LabUnitsToJc],
    [MatUseWaste],
    [MatOrderUnitName],
    [MatConversionFactor],
    [MatMultDiv],
    [MatRoundDirection],
    [MatRoundUnit],
    [MatPrice],
    [MatPriceChangedDate],
    [MatSubcategoryId],
    [MatIsTaxable],
    [MatJcCostCode],
    [MatJcCategory],
    [MatUnitsToJc],
    [SubUseWaste],
    [SubOrderUnitName],
    [SubConversionFactor],
    [SubMultDiv],
    [SubRoundDirection],
    [SubRoundUnit],
    [SubPrice],
    [SubPriceChangedDate],
    [SubSubcategoryId],
    [SubIsTaxable],
    [SubJcCostCode],
    [SubJcCategory],
    [SubUnitsToJc],
    [EqpUseWaste],
    [EqpOrderUnitName],
    [EqpConversionFactor],
    [EqpMultDiv],
    [EqpRoundDirection],
    [EqpRoundUnit],
    [EqpPrice],
    [EqpPriceChangedDate],
    [EqpSubcategoryId],
    [EqpIsTaxable],
    [EqpJcCostCode],
    [EqpJcCategory],
    [EqpUnitsToJc],
    [OthUseWaste],
    [OthOrderUnitName],
    [OthConversionFactor],
    [OthMultDiv],
    [OthRoundDirection],
    [OthRoundUnit],
    [OthPrice],
    [OthPriceChangedDate],
    [OthSubcategoryId],
    [OthIsTaxable],
    [OthJcCostCode],
    [OthJcCategory],
    [OthUnitsToJc],
    [CrewId],
    [LinkedUri],
    [SubPriceLink],
    [OthPriceLink]
FROM
    [dbo].[Item]
 WHERE
    [ItemId] = @ItemId",
                        parameters,
                        ReadItemEntity);

            ReadRelatedEntities(entity);
            return entity;
        }

        /// <summary>
        /// The procedure takes no parameters, so null is passed. Results keep the procedure's row
        /// order because no sort is applied.
        /// </summary>
        public StandardDBItemEntityCollection ReadNonAssemblyItems()
        {
            var entities = new StandardDBItemEntityCollection();
            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est_Item_SelectNonAssemblyItems]",
                null,
                entities,
                ReadItemEntity);
            ReadRelatedEntities(entities);
            return entities;
        }

        /// <summary>
        /// Same shape as ReadNonAssemblyItems, using the assembly-items procedure; the result is
        /// likewise left unsorted.
        /// </summary>
        public StandardDBItemEntityCollection ReadItemsForAssemblies()
        {
            var entities = new StandardDBItemEntityCollection();
            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est_Item_SelectAssemblyItems]",
                null,
                entities,
                ReadItemEntity);
            ReadRelatedEntities(entities);
            return entities;
        }

        /// <summary>
        /// Unlike ReadItemById, a non-positive id returns an empty collection rather than null, so
        /// callers can enumerate the result without a null check.
        /// </summary>
        public StandardDBItemEntityCollection ReadItemsByAssemblyId(int assemblyId)
        {
            var entities = new StandardDBItemEntityCollection();
            if (assemblyId <= 0)
            {
                return entities;
            }

            var parameters = new[] { Helper.CreateParameter("AssemblyId", assemblyId) };
            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est_Item_SelectByAssemblyId]",
                parameters,
                entities,
                ReadItemEntity);
            ReadRelatedEntities(entities);
            return entities;
        }

        public StandardDBItemEntityCollection ReadItemsByPriceLink(CostCategory costCategory, int priceLink)
        {
            // Both the cost category and the price link go to the procedure. The matches are
            // sorted by phase code and item code after loading.
            var parameters = new[] { Helper.CreateParameter("Category", costCategory), Helper.CreateParameter("PriceLink", priceLink) };

            var entities = new StandardDBItemEntityCollection();
            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est_Item_SelectByPriceLink]",
                parameters,
                entities,
                ReadItemEntity);
            ReadRelatedEntities(entities);
            entities.ItemsList.Sort(CompareByPhaseCodeItemCode);
            return entities;
        }

        public MaximumPriceLinks ReadMaximumPriceLinks()
        {
            // If the helper yields null, a default MaximumPriceLinks is returned, so this method
            // never returns null.
            return Helper.ReadSingleFromStoredProcedure("[dbo].[est_Item_SelectMaximumPriceLinks]", null, ReadMaximumPriceLinksValues) ?? new MaximumPriceLinks();
        }

        /// <summary>
        /// Collects the item ids named in the first column of each row. Building a HashSet
        /// collapses any duplicate ids the procedure returns.
        /// </summary>
        public ISet<int> ReadReferencedItems()
        {
            var itemIds = new List<int>();
            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est_Item_SelectReferencedBy]",
                null,
                itemIds,
                (reader) => { return reader.GetInt32(0); });

            return new HashSet<int>(itemIds);
        }

        /// <summary>
        /// Identity lookup used by the base class. ToDictionary throws ArgumentException if two
        /// returned rows share an Id, so the procedure must return each identity at most once.
        /// </summary>
        protected override IDictionary<int, ItemEntity> ReadItems(ICollection<int> identities)
        {
            var entities = new StandardDBItemEntityCollection();
            Helper.ReadMultipleFromStoredProcedureByIdentities(
                "[dbo].[est_Item_SelectByIdentitiesTable]",
                identities,
                entities,
                ReadItemEntity);
            ReadRelatedEntities(entities);

            return entities.ToDictionary(e => e.Id, e => (ItemEntity)e);
        }

        /// <summary>
        /// Single row-to-entity mapping shared by every read path. The entity starts in the
        /// Unchanged state, and the constructor received a StandardDBConnectionInfo, which the cast
        /// here expects back.
        /// </summary>
        private StandardDBItemEntity ReadItemEntity(IDataRecord reader)
        {
            return new StandardDBItemEntity(StandardDBItemValues.Read(reader), EntityState.Unchanged)
            {
                ConnectionInfo = (StandardDBConnectionInfo)ConnectionInfo,
                ReadOptions = ReadOptions
            };
        }

        /// <summary>
        /// Columns are read by position, so the procedure must return them in this order: labor,
        /// material, equipment, subcontract, other.
        /// </summary>
        private MaximumPriceLinks ReadMaximumPriceLinksValues(IDataRecord reader)
        {
            return new MaximumPriceLinks()
            {
                Labor = reader.GetInt32(0),
                Material = reader.GetInt32(1),
                Equipment = reader.GetInt32(2),
                Subcontract = reader.GetInt32(3),
                Other = reader.GetInt32(4)
            };
        }

        /// <summary>
        /// Base related entities are loaded first, then each entity's formula is resolved by
        /// FormulaName through the shared FormulaCache. The formula is resolved only when
        /// ShouldReadWithFormula accepts the current read options.
        /// </summary>
        private void ReadRelatedEntities(ICollection<StandardDBItemEntity> entities)
        {
            ReadBaseRelatedEntities(entities);

            if (StandardDBItemEntity.ShouldReadWithFormula(ReadOptions))
            {
                foreach (var entity in entities)
                {
                    entity.Formula = ReadCache.FormulaCache.Resolve(ServiceStrategyFactory, entity.FormulaName);
                }
            }
        }

        /// <summary>
        /// Single-entity version of the method above; it returns early on null so that lookups
        /// finding no row can pass their result straight through.
        /// </summary>
        private void ReadRelatedEntities(StandardDBItemEntity entity)
        {
            if (entity == null)
            {
                return;
            }

            ReadBaseRelatedEntities(entity);
            if (StandardDBItemEntity.ShouldReadWithFormula(ReadOptions))
            {
                entity.Formula = ReadCache.FormulaCache.Resolve(ServiceStrategyFactory, entity.FormulaName);
            }
        }

        /// <summary>
        /// Shared path for command-text batches that begin with a row count; no parameters are
        /// sent.
        /// </summary>
        private void ReadItems(ICollection<StandardDBItemEntity> entities, Action<int> setCapacityAction, string commandText)
        {
            Helper.ReadMultipleFromCommandTextWithCount(
                commandText,
                null,
                entities,
                setCapacityAction,
                ReadItemEntity);
            ReadRelatedEntities(entities);
        }

        /// <summary>
        /// Writes items within a caller-supplied SqlTransaction, through bulk table-valued
        /// procedures or through single-row insert, update and delete procedures.
        /// </summary>
        internal sealed class StandardDBItemEntityWriterPolicy : SqlEntityWriterPolicy<StandardDBItemEntity>
        {
            /// <summary>
            /// Group phases are set before the entities are split, so both batches see the same
            /// group-phase values. The split uses IsPhaseCodeItemCodeModified. Entities whose key
            /// pair changed go through the phase-code/item-code update procedure with bounds
            /// int.MinValue and int.MaxValue. The rest go through the by-identity update with 20
            /// and DefaultMaximumInsertOrUpdateBatchSize. Both batches share the insert procedure,
            /// the column definitions, the row builder and the callback that stores each generated
            /// id.
            /// </summary>
            public override void InsertOrUpdateEntities(
                EntityWriteContext context,
                SqlCrudHelper helper,
                SqlTransaction transaction, 
                ICollection<EntityWriteInfo> entitiesInfo)
            {
                if (entitiesInfo == null)
                {
                    throw new ArgumentNullException(nameof(entitiesInfo));
                }

                SetGroupPhasesIfNeeded(helper, transaction, entitiesInfo);

                GetUpdateBatchCollections(
                    (e) => e.IsPhaseCodeItemCodeModified,
                    entitiesInfo,
                    out var updateByPhaseCodeItemCodeEntities,
                    out var updateByIdentityEntities);

                InsertOrUpdateEntities(
                    context,
                    helper,
                    transaction,
                    updateByPhaseCodeItemCodeEntities,
                    "[dbo].[est_Item_BulkUpdatePhaseCodeItemCode]",
                    "[dbo].[est_Item_BulkInsert]",
                    null,
                    StandardDBItemValues.CreateTableValuedParameterColumns,
                    null,
                    (entity, rowId, rows) => { entity.CurrentValues.AddTableValuedParameterRow(rowId, rows); },
                    (entity, id) => { entity.Id = id; },
                    int.MinValue,
                    int.MaxValue);
                InsertOrUpdateEntities(
                    context,
                    helper,
                    transaction,
                    updateByIdentityEntities,
                    "[dbo].[est_Item_BulkUpdate]",
                    "[dbo].[est_Item_BulkInsert]",
                    null,
                    StandardDBItemValues.CreateTableValuedParameterColumns,
                    null,
                    (entity, rowId, rows) => { entity.CurrentValues.AddTableValuedParameterRow(rowId, rows); },
                    (entity, id) => { entity.Id = id; },
                    20,
                    DefaultMaximumInsertOrUpdateBatchSize);
            }

            /// <summary>
            /// Deletes are sent in bulk, keyed by each entity's Id, with the numeric arguments 5
            /// and DefaultMaximumInsertOrUpdateBatchSize.
            /// </summary>
            public override void DeleteEntities(
                SqlCrudHelper helper,
                SqlTransaction transaction,
                ICollection<EntityWriteInfo> entitiesInfo)
            {
                DeleteEntities(
                    helper,
                    transaction,
                    entitiesInfo,
                    (e) => e.Id,
                    "[dbo].[est_Item_BulkDelete]",
                    5,
                    DefaultMaximumInsertOrUpdateBatchSize);
            }

            /// <summary>
            /// Saves one entity. BeforeInsertOrUpdate runs before the state is checked and before
            /// the parameters are built.
            /// </summary>
            internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, StandardDBItemEntity entity)
            {
                if (helper == null)
                {
                    throw new ArgumentNullException(nameof(helper));
                }

                if (entity == null)
                {
                    throw new ArgumentNullException(nameof(entity));
                }

                entity.BeforeInsertOrUpdate(context);

                // The procedure is chosen from the state. An AddPending entity is inserted.
                // Otherwise it is updated, using the phase-code/item-code procedure when that pair
                // changed, for example an Unchanged entity whose ItemCode was edited.
                var insert = entity.EntityStateNoUpdate == EntityState.AddPending;
                var commandText = insert ? "[dbo].[est_Item_Insert]" : "[dbo].[est_Item_Update]";
                if (!insert && entity.IsPhaseCodeItemCodeModified)
                {
                    commandText = "[dbo].[est_Item_UpdatePhaseCodeItemCode]";
                }

                // The insert flag is passed along so the parameter set matches the procedure
                // chosen above.
                var parameters = entity.CurrentValues.CreateInsertUpdateParameters(insert);
                // An insert reads the new id with ExecuteScalar. An update returns its
                // affected-row count from ExecuteNonQuery, boxed to object so both branches share
                // one result type.
                var result = helper.ExecuteCommand(
                    transaction,
                    commandText,
                    CommandType.StoredProcedure,
                    parameters,
                    (command) => { return insert ? command.ExecuteScalar() : (object)command.ExecuteNonQuery(); });

                // && binds tighter than ||, so this reads as (insert with a null result) or
                // (update with fewer than one affected row). For example, an update that affects 0
                // rows raises the deleted-entity exception.
                if (insert && result == null || !insert && (int)result < 1)
                {
                    throw CreateEntityDeletedException(entity);
                }

                if (insert)
                {
                    // The scalar returned by the insert procedure must be an int, or this cast
                    // throws.
                    entity.Id = (int)result;
                }
            }

            /// <summary>
            /// Only entities with a positive Id are deleted. An entity that was never saved, with
            /// an Id of zero or less, is skipped without any call to the database.
            /// </summary>
            protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, StandardDBItemEntity entity)
            {
                if (helper == null)
                {
                    throw new ArgumentNullException(nameof(helper));
                }

                if (entity == null)
                {
                    throw new ArgumentNullException(nameof(entity));
                }

                if (entity.Id > 0)
                {
                    var parameters = new DbParameter[] { helper.CreateParameter("ItemId", entity.Id) };
                    helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_Item_Delete]", parameters);
                }
            }
        }
    }
}
