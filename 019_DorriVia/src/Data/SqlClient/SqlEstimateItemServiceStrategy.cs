/*
 * Reads estimate items, currency conversions and takeoff audits (with their actions, dimensions
 * and audit items) from a SQL database, scoped to one estimate, and writes them back through
 * nested writer policies. Each read runs a query or stored procedure through Helper and turns
 * every row into an Unchanged entity that carries this strategy's ConnectionInfo and ReadOptions.
 * It then attaches related data as ReadOptions allow, mostly from the shared ReadCache. Item reads
 * that may attach assemblies end with ResolveUniqueItems, so each item Id maps to one instance
 * across the result and its assembly details. Takeoff audit reads fill children top-down: audits,
 * then actions, then dimensions and audit items, then the estimate items those audit items name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DorriVia.Data.EntityValues;
using Sage.Linq;

namespace DorriVia.Data.SqlClient
{
	/// <summary>Represents a thread-safe class that handles operations for EstimateItemEntity objects on a SQL-derived server.</summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	internal sealed class SqlEstimateItemServiceStrategy : SqlItemServiceStrategy, IEstimateItemServiceStrategy
	{
		#region Constructors

		/// <summary>
		/// Hands every argument to the base strategy. The connection info is typed
		/// EstimateConnectionInfo here, and that type is what the ConnectionInfo property below
		/// relies on when it casts back.
		/// </summary>
		internal SqlEstimateItemServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
			: base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Hides the base property with a narrower type, so code in this class gets the
		/// estimate-specific connection info without casting at each use.
		/// </summary>
		internal new EstimateConnectionInfo ConnectionInfo
		{
			// The cast holds because the constructor only accepts an EstimateConnectionInfo and
			// hands that same object to the base.
			get { return (EstimateConnectionInfo)base.ConnectionInfo; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Runs the named stored procedure with the caller's parameters and attaches related data,
		/// assemblies included when ReadOptions ask for them. Unlike the collection-returning
		/// reads, it does not call ResolveUniqueItems.
		/// </summary>
		public override IList<ItemEntity> ReadItems(string storedProcedureName, IEnumerable<DbParameter> parameters)
		{
			// A typed list is used so ReadItemEntity can add EstimateItemEntity objects and
			// ReadRelatedEntities can take them as an ICollection<EstimateItemEntity>.
			List<EstimateItemEntity> entities = new List<EstimateItemEntity>();
			Helper.ReadMultipleFromStoredProcedure(storedProcedureName, parameters, entities, ReadItemEntity);
			// skipAssembly is false, so the assembly of each item is resolved from the cache
			// whenever ReadOptions call for it.
			ReadRelatedEntities(entities, false);
			// List<EstimateItemEntity> cannot be returned as IList<ItemEntity> because generic
			// lists are invariant. Cast plus ToList builds a new list that holds the same entity
			// references under the base type.
			return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Cast<ItemEntity>(entities));
		}

		/// <summary>
		/// The batch returns two result sets: first the row count for the estimate, then the rows
		/// from est_Item_Select. The count is handed to setCapacityAction so the caller can size
		/// the collection before any rows arrive.
		/// </summary>
		public void ReadItems(EstimateItemEntityCollection entities, Action<int> setCapacityAction)
		{
			// HACK: Return list count by adding it to the command as part of the WHERE clause select.
			const string commandText =
                @"SELECT COUNT(*) FROM [dbo].[Item] WHERE [EstimateId] = @EstimateId;" +
                @"EXECUTE [dbo].[est_Item_Select] @EstimateId = @EstimateId;";

			// Hands off to the private overload, which adds the estimate id parameter, reads with
			// the count, attaches related data and resolves unique items.
			ReadItems(entities, setCapacityAction, commandText);
		}

		/// <summary>
		/// Finds the items in the current estimate that have a given phase code and item code. It
		/// returns a new, possibly empty, collection that has had related data attached and unique
		/// items resolved.
		/// </summary>
		public EstimateItemEntityCollection ReadItems(string phaseCode, string itemCode)
		{
			// A null or empty code on either side cannot match, so an empty collection comes back
			// without any database call.
			if (String.IsNullOrEmpty(phaseCode) || (String.IsNullOrEmpty(itemCode)))
				return new EstimateItemEntityCollection();

			// Three filters: the estimate id that Helper supplies, plus the two codes as string
			// parameters. The sizes match those used for the same codes elsewhere in this class.
			DbParameter[] parameters = 
                { 
                    Helper.CreateEstimateIdParameter(),
                    Helper.CreateParameter("PhaseCode", phaseCode, 20),
                    Helper.CreateParameter("ItemCode", itemCode, 15) 
                };
			// The SELECT lists the same Item columns as every other item query in this class.
			// ReadItemEntity reads each row through EstimateItemValues.Read, so this column list
			// and that reader must change together.
			EstimateItemEntityCollection entities = new EstimateItemEntityCollection();
			Helper.ReadMultipleFromCommandText(@"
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
    [LabAmount],
    [LabIncluded],
    [LabLump],
    [LabSubcategoryId],
    [LabIsTaxable],
    [LabJcCostCode],
    [LabJcCategory],
    [LabUnitsToJc],
    [LabAdjustmentType],
    [LabOriginalPrice],
    [LabOriginalAmount],
    [LabOriginalConversion],
    [LabUnroundedPrice],
    [LabFactor],
    [MatUseWaste],
    [MatOrderUnitName],
    [MatConversionFactor],
    [MatMultDiv],
    [MatRoundDirection],
    [MatRoundUnit],
    [MatPrice],
    [MatAmount],
    [MatIncluded],
    [MatLump],
    [MatSubcategoryId],
    [MatIsTaxable],
    [MatJcCostCode],
    [MatJcCategory],
    [MatUnitsToJc],
    [MatAdjustmentType],
    [MatOriginalPrice],
    [MatOriginalAmount],
    [MatOriginalConversion],
    [MatUnroundedPrice],
    [MatFactor],
    [SubUseWaste],
    [SubOrderUnitName],
    [SubConversionFactor],
    [SubMultDiv],
    [SubRoundDirection],
    [SubRoundUnit],
    [SubPrice],
    [SubAmount],
    [SubIncluded],
    [SubLump],
    [SubSubcategoryId],
    [SubIsTaxable],
    [SubJcCostCode],
    [SubJcCategory],
    [SubUnitsToJc],
    [SubAdjustmentType],
    [SubOriginalPrice],
    [SubOriginalAmount],
    [SubOriginalConversion],
    [SubUnroundedPrice],
    [SubFactor],
    [EqpUseWaste],
    [EqpOrderUnitName],
    [EqpConversionFactor],
    [EqpMultDiv],
    [EqpRoundDirection],
    [EqpRoundUnit],
    [EqpPrice],
    [EqpAmount],
    [EqpIncluded],
    [EqpLump],
    [EqpSubcategoryId],
    [EqpIsTaxable],
    [EqpJcCostCode],
    [EqpJcCategory],
    [EqpUnitsToJc],
    [EqpAdjustmentType],
    [EqpOriginalPrice],
    [EqpOriginalAmount],
    [EqpOriginalConversion],
    [EqpUnroundedPrice],
    [EqpFactor],
    [OthUseWaste],
    [OthOrderUnitName],
    [OthConversionFactor],
    [OthMultDiv],
    [OthRoundDirection],
    [OthRoundUnit],
    [OthPrice],
    [OthAmount],
    [OthIncluded],
    [OthLump],
    [OthSubcategoryId],
    [OthIsTaxable],
    [OthJcCostCode],
    [OthJcCategory],
    [OthUnitsToJc],
    [OthAdjustmentType],
    [OthOriginalPrice],
    [OthOriginalAmount],
    [OthOriginalConversion],
    [OthUnroundedPrice],
    [OthFactor],
    [LabProductivityFactor],
    [EqpProductivityFactor],
    [CrewId],
    [IsOneTimeCrew],
    [LabRateTableId],
    [EqpRateTableId],
    [LabCrewTotalPrice],
    [LabCrewBasePrice],
    [EqpCrewTotalPrice],
    [EqpCrewBasePrice],
    [TakeoffAuditId],
    [AssemblyName],
    [AssemblyOrdinality],
    [BidGroupId],
    [ModelId],
    [ModelName],
    [CombinedAssemblyId],
    [UpdateDatabase],
    [LabCurrencyAbbrev],
    [LabForeignCurrencyPrice],
    [LabForeignCurrencyAmount],
    [LabForeignCurrencyControlPrice],
    [LabManHours],
    [LabCount],
    [MatCurrencyAbbrev],
    [MatForeignCurrencyPrice],
    [MatForeignCurrencyAmount],
    [MatForeignCurrencyControlPrice],
    [SubCurrencyAbbrev],
    [SubForeignCurrencyPrice],
    [SubForeignCurrencyAmount],
    [SubForeignCurrencyControlPrice],
    [EqpCurrencyAbbrev],
    [EqpForeignCurrencyPrice],
    [EqpForeignCurrencyAmount],
    [EqpForeignCurrencyControlPrice],
    [EqpManHours],
    [EqpCount],
    [OthCurrencyAbbrev],
    [OthForeignCurrencyPrice],
    [OthForeignCurrencyAmount],
    [OthForeignCurrencyControlPrice],
    [TakeoffQuantity],
    [QuantityAdjustmentType],
    [OriginalQuantity],
    [QuantityIncluded],
    [Location],
    [AuditDate],
    [AssemblyId],
    [AssemblyDetailId],
    [LabConversionFactorAdjustmentType],
    [LabOriginalConversionFactor],
    [TotalAdjustmentType],
    [TotalOriginalPrice],
    [TotalOriginalAmt],
    [SubcontractorCompanyId],
    [SubcontractorCompanySortAs],
    [VendorCompanyId],
    [VendorCompanySortAs],
    [ParentDataSourceId],
    [SequenceNumber],
    [LinkedUri],
    [AlternateId],
    [LabCurrencyConversionFactor],
    [MatCurrencyConversionFactor],
    [SubCurrencyConversionFactor],
    [EqpCurrencyConversionFactor],
    [OthCurrencyConversionFactor],
    [EqpConversionFactorAdjustmentType],
    [LabOriginalFactor],
    [MatOriginalFactor],
    [SubOriginalFactor],
    [EqpOriginalFactor],
    [OthOriginalFactor],
    [EqpOriginalConversionFactor],
    [LabOriginalProductivityFactor],
    [EqpOriginalProductivityFactor],
    [LabPriceChangedDate],
    [MatPriceChangedDate],
    [SubPriceChangedDate],
    [EqpPriceChangedDate],
    [OthPriceChangedDate],
    [SubPriceLink],
    [OthPriceLink],
    [RenlaVioDimensionProjectId],
    [RenlaVioDimensionQuantityId],
    [RenlaVioDimensionVariableName]
FROM
    [dbo].[Item]
WHERE [EstimateId] = @EstimateId
 AND
    [PhaseCode] = @PhaseCode AND
    [ItemCode] = @ItemCode", 
                parameters, entities, ReadItemEntity);

			// Assemblies are included here (skipAssembly false), so the next step has assembly
			// details to merge.
			ReadRelatedEntities(entities, false);
			// Must follow ReadRelatedEntities. ResolveUniqueItems only walks items whose Assembly
			// has already been set, and it is set in that step.
			ResolveUniqueItems(entities);
			return entities;
		}

		/// <summary>
		/// Unlike the phase-and-item-code read, there is no early return for an empty code.
		/// Whatever phaseCode holds is passed to CreateParameter and then to the stored procedure.
		/// </summary>
		public EstimateItemEntityCollection ReadItemsByPhase(string phaseCode)
		{
			DbParameter[] parameters = 
                {
                    Helper.CreateEstimateIdParameter(), 
                    Helper.CreateParameter("PhaseCode", phaseCode, 20) 
                };
			EstimateItemEntityCollection entities = new EstimateItemEntityCollection();
			// Row order from the stored procedure does not matter here, because the list is sorted
			// further down.
			Helper.ReadMultipleFromStoredProcedure("[dbo].[est_Item_SelectByPhaseCode]", parameters, entities, ReadItemEntity);
			ReadRelatedEntities(entities, false);

			// By-phase and By-group-phase item entity collections must possess an item collection that has had its unique entities resolved.
			ResolveUniqueItems(entities);

			// By-phase and By-group-phase item entity collections must also be sorted by phase code and then item code.
			entities.ItemsList.Sort(CompareByPhaseCodeItemCode);

			// The returned collection is sorted by phase code and then item code, and its shared
			// item instances are already merged.
			return entities;
		}

		/// <summary>
		/// Same flow as ReadItemsByPhase, with the group phase code as the filter. There is no
		/// empty-input guard, and the result is resolved and sorted the same way.
		/// </summary>
		public EstimateItemEntityCollection ReadItemsByGroupPhase(string groupPhaseCode)
		{
			DbParameter[] parameters = 
                {
                    Helper.CreateEstimateIdParameter(), 
                    Helper.CreateParameter("GroupPhaseCode", groupPhaseCode, 20) 
                };
			EstimateItemEntityCollection entities = new EstimateItemEntityCollection();
			Helper.ReadMultipleFromStoredProcedure("[dbo].[est_Item_SelectByGroupPhaseCode]", parameters, entities, ReadItemEntity);
			ReadRelatedEntities(entities, false);

			// By-phase and By-group-phase item entity collections must possess an item collection that has had its unique entities resolved.
			ResolveUniqueItems(entities);

			// By-phase and By-group-phase item entity collections must also be sorted by phase code and then item code.
			entities.ItemsList.Sort(CompareByPhaseCodeItemCode);

			return entities;
		}

		/// <summary>
		/// Identities are deduplicated and filtered in ReadItemsByUniqueValues before they are sent
		/// as a table-valued parameter to the by-identities procedure.
		/// </summary>
		public EstimateItemEntityCollection ReadItemsById(IEnumerable<Int32> identities)
		{
			return ReadItemsByUniqueValues(identities, "[dbo].[est_Item_SelectByIdentitiesTable]");
		}

		/// <summary>
		/// Returns the single item with this id in the current estimate, or null for a non-positive
		/// id or no row.
		/// </summary>
		public EstimateItemEntity ReadItemById(Int32 itemId)
		{
			// Ids of zero or below are never stored keys, so null is returned without a query.
			if (itemId <= 0)
				return null;

			DbParameter[] parameters = 
                { 
                    Helper.CreateEstimateIdParameter(),
                    Helper.CreateParameter("ItemId", itemId) 
                };
			// The same column list as the collection reads, narrowed to one ItemId.
			// ReadSingleFromCommandText maps the row with ReadItemEntity.
			EstimateItemEntity entity = Helper.ReadSingleFromCommandText(@"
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
    [LabAmount],
    [LabIncluded],
    [LabLump],
    [LabSubcategoryId],
    [LabIsTaxable],
    [LabJcCostCode],
    [LabJcCategory],
    [LabUnitsToJc],
    [LabAdjustmentType],
    [LabOriginalPrice],
    [LabOriginalAmount],
    [LabOriginalConversion],
    [LabUnroundedPrice],
    [LabFactor],
    [MatUseWaste],
    [MatOrderUnitName],
    [MatConversionFactor],
    [MatMultDiv],
    [MatRoundDirection],
    [MatRoundUnit],
    [MatPrice],
    [MatAmount],
    [MatIncluded],
    [MatLump],
    [MatSubcategoryId],
    [MatIsTaxable],
    [MatJcCostCode],
    [MatJcCategory],
    [MatUnitsToJc],
    [MatAdjustmentType],
    [MatOriginalPrice],
    [MatOriginalAmount],
    [MatOriginalConversion],
    [MatUnroundedPrice],
    [MatFactor],
    [SubUseWaste],
    [SubOrderUnitName],
    [SubConversionFactor],
    [SubMultDiv],
    [SubRoundDirection],
    [SubRoundUnit],
    [SubPrice],
    [SubAmount],
    [SubIncluded],
    [SubLump],
    [SubSubcategoryId],
    [SubIsTaxable],
    [SubJcCostCode],
    [SubJcCategory],
    [SubUnitsToJc],
    [SubAdjustmentType],
    [SubOriginalPrice],
    [SubOriginalAmount],
    [SubOriginalConversion],
    [SubUnroundedPrice],
    [SubFactor],
    [EqpUseWaste],
    [EqpOrderUnitName],
    [EqpConversionFactor],
    [EqpMultDiv],
    [EqpRoundDirection],
    [EqpRoundUnit],
    [EqpPrice],
    [EqpAmount],
    [EqpIncluded],
    [EqpLump],
    [EqpSubcategoryId],
    [EqpIsTaxable],
    [EqpJcCostCode],
    [EqpJcCategory],
    [EqpUnitsToJc],
    [EqpAdjustmentType],
    [EqpOriginalPrice],
    [EqpOriginalAmount],
    [EqpOriginalConversion],
    [EqpUnroundedPrice],
    [EqpFactor],
    [OthUseWaste],
    [OthOrderUnitName],
    [OthConversionFactor],
    [OthMultDiv],
    [OthRoundDirection],
    [OthRoundUnit],
    [OthPrice],
    [OthAmount],
    [OthIncluded],
    [OthLump],
    [OthSubcategoryId],
    [OthIsTaxable],
    [OthJcCostCode],
    [OthJcCategory],
    [OthUnitsToJc],
    [OthAdjustmentType],
    [OthOriginalPrice],
    [OthOriginalAmount],
    [OthOriginalConversion],
    [OthUnroundedPrice],
    [OthFactor],
    [LabProductivityFactor],
    [EqpProductivityFactor],
    [CrewId],
    [IsOneTimeCrew],
    [LabRateTableId],
    [EqpRateTableId],
    [LabCrewTotalPrice],
    [LabCrewBasePrice],
    [EqpCrewTotalPrice],
    [EqpCrewBasePrice],
    [TakeoffAuditId],
    [AssemblyName],
    [AssemblyOrdinality],
    [BidGroupId],
    [ModelId],
    [ModelName],
    [CombinedAssemblyId],
    [UpdateDatabase],
    [LabCurrencyAbbrev],
    [LabForeignCurrencyPrice],
    [LabForeignCurrencyAmount],
    [LabForeignCurrencyControlPrice],
    [LabManHours],
    [LabCount],
    [MatCurrencyAbbrev],
    [MatForeignCurrencyPrice],
    [MatForeignCurrencyAmount],
    [MatForeignCurrencyControlPrice],
    [SubCurrencyAbbrev],
    [SubForeignCurrencyPrice],
    [SubForeignCurrencyAmount],
    [SubForeignCurrencyControlPrice],
    [EqpCurrencyAbbrev],
    [EqpForeignCurrencyPrice],
    [EqpForeignCurrencyAmount],
    [EqpForeignCurrencyControlPrice],
    [EqpManHours],
    [EqpCount],
    [OthCurrencyAbbrev],
    [OthForeignCurrencyPrice],
    [OthForeignCurrencyAmount],
    [OthForeignCurrencyControlPrice],
    [TakeoffQuantity],
    [QuantityAdjustmentType],
    [OriginalQuantity],
    [QuantityIncluded],
    [Location],
    [AuditDate],
    [AssemblyId],
    [AssemblyDetailId],
    [LabConversionFactorAdjustmentType],
    [LabOriginalConversionFactor],
    [TotalAdjustmentType],
    [TotalOriginalPrice],
    [TotalOriginalAmt],
    [SubcontractorCompanyId],
    [SubcontractorCompanySortAs],
    [VendorCompanyId],
    [VendorCompanySortAs],
    [ParentDataSourceId],
    [SequenceNumber],
    [LinkedUri],
    [AlternateId],
    [LabCurrencyConversionFactor],
    [MatCurrencyConversionFactor],
    [SubCurrencyConversionFactor],
    [EqpCurrencyConversionFactor],
    [OthCurrencyConversionFactor],
    [EqpConversionFactorAdjustmentType],
    [LabOriginalFactor],
    [MatOriginalFactor],
    [SubOriginalFactor],
    [EqpOriginalFactor],
    [OthOriginalFactor],
    [EqpOriginalConversionFactor],
    [LabOriginalProductivityFactor],
    [EqpOriginalProductivityFactor],
    [LabPriceChangedDate],
    [MatPriceChangedDate],
    [SubPriceChangedDate],
    [EqpPriceChangedDate],
    [OthPriceChangedDate],
    [SubPriceLink],
    [OthPriceLink],
    [RenlaVioDimensionProjectId],
    [RenlaVioDimensionQuantityId],
    [RenlaVioDimensionVariableName]
FROM
    [dbo].[Item]
WHERE [EstimateId] = @EstimateId
 AND
    [ItemId] = @ItemId", 
                parameters, ReadItemEntity);

			// The single-entity overload of ReadRelatedEntities returns at once for null. It reads
			// the assembly through the assembly service rather than the cache, and loads rate
			// tables through the crew service.
			ReadRelatedEntities(entity);
			// A one-element array seeds the dictionary with this item. Any detail in its assembly
			// that carries the same Id is then swapped for this very instance.
			if (entity != null)
				ResolveUniqueItems(new [] {entity});
			return entity;
		}

		/// <summary>
		/// Reads one item by sequence number through a stored procedure. It returns null for a
		/// non-positive number, and otherwise whatever the helper yields for the row.
		/// </summary>
		public EstimateItemEntity ReadItemBySequenceNumber(Int32 sequenceNumber)
		{
			if (sequenceNumber <= 0)
				return null;

			DbParameter[] parameters = 
                { 
                    Helper.CreateEstimateIdParameter(),
                    Helper.CreateParameter("SequenceNumber", sequenceNumber)
                };
			EstimateItemEntity entity = Helper.ReadSingleFromStoredProcedure("[dbo].[est_Item_SelectBySequenceNumber]", parameters, ReadItemEntity);

			// Attaches related data as in ReadItemById. No ResolveUniqueItems call follows, so the
			// assembly details keep the item instances the assembly read produced.
			ReadRelatedEntities(entity);
			
			return entity;
		}

		/// <summary>
		/// Shares ReadItemsByUniqueValues with ReadItemsById. Only the stored procedure differs,
		/// and that procedure reads the same single Id column as sequence numbers.
		/// </summary>
		public EstimateItemEntityCollection ReadItemsBySequenceNumber(IEnumerable<Int32> sequenceNumbers)
		{
			return ReadItemsByUniqueValues(sequenceNumbers, "[dbo].[est_Item_SelectBySequenceNumberTable]");
		}

		/// <summary>
		/// Returns every item in the estimate that belongs to one assembly. A non-positive assembly
		/// id gives an empty collection without a query.
		/// </summary>
		public EstimateItemEntityCollection ReadItemsForAssembly(Int32 assemblyId)
		{
			if (assemblyId <= 0)
				return new EstimateItemEntityCollection();

			DbParameter[] parameters = 
                { 
                    Helper.CreateEstimateIdParameter(),
                    Helper.CreateParameter("AssemblyId", assemblyId)
                };
			EstimateItemEntityCollection entities = new EstimateItemEntityCollection();
			Helper.ReadMultipleFromCommandText(@"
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
    [LabAmount],
    [LabIncluded],
    [LabLump],
    [LabSubcategoryId],
    [LabIsTaxable],
    [LabJcCostCode],
    [LabJcCategory],
    [LabUnitsToJc],
    [LabAdjustmentType],
    [LabOriginalPrice],
    [LabOriginalAmount],
    [LabOriginalConversion],
    [LabUnroundedPrice],
    [LabFactor],
    [MatUseWaste],
    [MatOrderUnitName],
    [MatConversionFactor],
    [MatMultDiv],
    [MatRoundDirection],
    [MatRoundUnit],
    [MatPrice],
    [MatAmount],
    [MatIncluded],
    [MatLump],
    [MatSubcategoryId],
    [MatIsTaxable],
    [MatJcCostCode],
    [MatJcCategory],
    [MatUnitsToJc],
    [MatAdjustmentType],
    [MatOriginalPrice],
    [MatOriginalAmount],
    [MatOriginalConversion],
    [MatUnroundedPrice],
    [MatFactor],
    [SubUseWaste],
    [SubOrderUnitName],
    [SubConversionFactor],
    [SubMultDiv],
    [SubRoundDirection],
    [SubRoundUnit],
    [SubPrice],
    [SubAmount],
    [SubIncluded],
    [SubLump],
    [SubSubcategoryId],
    [SubIsTaxable],
    [SubJcCostCode],
    [SubJcCategory],
    [SubUnitsToJc],
    [SubAdjustmentType],
    [SubOriginalPrice],
    [SubOriginalAmount],
    [SubOriginalConversion],
    [SubUnroundedPrice],
    [SubFactor],
    [EqpUseWaste],
    [EqpOrderUnitName],
    [EqpConversionFactor],
    [EqpMultDiv],
    [EqpRoundDirection],
    [EqpRoundUnit],
    [EqpPrice],
    [EqpAmount],
    [EqpIncluded],
    [EqpLump],
    [EqpSubcategoryId],
    [EqpIsTaxable],
    [EqpJcCostCode],
    [EqpJcCategory],
    [EqpUnitsToJc],
    [EqpAdjustmentType],
    [EqpOriginalPrice],
    [EqpOriginalAmount],
    [EqpOriginalConversion],
    [EqpUnroundedPrice],
    [EqpFactor],
    [OthUseWaste],
    [OthOrderUnitName],
    [OthConversionFactor],
    [OthMultDiv],
    [OthRoundDirection],
    [OthRoundUnit],
    [OthPrice],
    [OthAmount],
    [OthIncluded],
    [OthLump],
    [OthSubcategoryId],
    [OthIsTaxable],
    [OthJcCostCode],
    [OthJcCategory],
    [OthUnitsToJc],
    [OthAdjustmentType],
    [OthOriginalPrice],
    [OthOriginalAmount],
    [OthOriginalConversion],
    [OthUnroundedPrice],
    [OthFactor],
    [LabProductivityFactor],
    [EqpProductivityFactor],
    [CrewId],
    [IsOneTimeCrew],
    [LabRateTableId],
    [EqpRateTableId],
    [LabCrewTotalPrice],
    [LabCrewBasePrice],
    [EqpCrewTotalPrice],
    [EqpCrewBasePrice],
    [TakeoffAuditId],
    [AssemblyName],
    [AssemblyOrdinality],
    [BidGroupId],
    [ModelId],
    [ModelName],
    [CombinedAssemblyId],
    [UpdateDatabase],
    [LabCurrencyAbbrev],
    [LabForeignCurrencyPrice],
    [LabForeignCurrencyAmount],
    [LabForeignCurrencyControlPrice],
    [LabManHours],
    [LabCount],
    [MatCurrencyAbbrev],
    [MatForeignCurrencyPrice],
    [MatForeignCurrencyAmount],
    [MatForeignCurrencyControlPrice],
    [SubCurrencyAbbrev],
    [SubForeignCurrencyPrice],
    [SubForeignCurrencyAmount],
    [SubForeignCurrencyControlPrice],
    [EqpCurrencyAbbrev],
    [EqpForeignCurrencyPrice],
    [EqpForeignCurrencyAmount],
    [EqpForeignCurrencyControlPrice],
    [EqpManHours],
    [EqpCount],
    [OthCurrencyAbbrev],
    [OthForeignCurrencyPrice],
    [OthForeignCurrencyAmount],
    [OthForeignCurrencyControlPrice],
    [TakeoffQuantity],
    [QuantityAdjustmentType],
    [OriginalQuantity],
    [QuantityIncluded],
    [Location],
    [AuditDate],
    [AssemblyId],
    [AssemblyDetailId],
    [LabConversionFactorAdjustmentType],
    [LabOriginalConversionFactor],
    [TotalAdjustmentType],
    [TotalOriginalPrice],
    [TotalOriginalAmt],
    [SubcontractorCompanyId],
    [SubcontractorCompanySortAs],
    [VendorCompanyId],
    [VendorCompanySortAs],
    [ParentDataSourceId],
    [SequenceNumber],
    [LinkedUri],
    [AlternateId],
    [LabCurrencyConversionFactor],
    [MatCurrencyConversionFactor],
    [SubCurrencyConversionFactor],
    [EqpCurrencyConversionFactor],
    [OthCurrencyConversionFactor],
    [EqpConversionFactorAdjustmentType],
    [LabOriginalFactor],
    [MatOriginalFactor],
    [SubOriginalFactor],
    [EqpOriginalFactor],
    [OthOriginalFactor],
    [EqpOriginalConversionFactor],
    [LabOriginalProductivityFactor],
    [EqpOriginalProductivityFactor],
    [LabPriceChangedDate],
    [MatPriceChangedDate],
    [SubPriceChangedDate],
    [EqpPriceChangedDate],
    [OthPriceChangedDate],
    [SubPriceLink],
    [OthPriceLink],
    [RenlaVioDimensionProjectId],
    [RenlaVioDimensionQuantityId],
    [RenlaVioDimensionVariableName]
FROM
    [dbo].[Item]
WHERE [EstimateId] = @EstimateId
 AND
    [AssemblyId] = @AssemblyId", 
                parameters, entities, ReadItemEntity);

			// skipAssembly is true, so no assembly is resolved from the cache for these items. The
			// result is returned without ResolveUniqueItems.
			ReadRelatedEntities(entities, true);
			return entities;
		}

		/// <summary>
		/// Returns the items tied to one assembly detail. A non-positive id gives an empty
		/// collection without a query.
		/// </summary>
		public EstimateItemEntityCollection ReadItemsByAssemblyDetailId(Int32 assemblyDetailId)
		{
			if (assemblyDetailId <= 0)
				return new EstimateItemEntityCollection();

			DbParameter[] parameters = 
                { 
                    Helper.CreateEstimateIdParameter(),
                    Helper.CreateParameter("AssemblyDetailId", assemblyDetailId)
                };
			EstimateItemEntityCollection entities = new EstimateItemEntityCollection();
			Helper.ReadMultipleFromCommandText(@"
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
    [LabAmount],
    [LabIncluded],
    [LabLump],
    [LabSubcategoryId],
    [LabIsTaxable],
    [LabJcCostCode],
    [LabJcCategory],
    [LabUnitsToJc],
    [LabAdjustmentType],
    [LabOriginalPrice],
    [LabOriginalAmount],
    [LabOriginalConversion],
    [LabUnroundedPrice],
    [LabFactor],
    [MatUseWaste],
    [MatOrderUnitName],
    [MatConversionFactor],
    [MatMultDiv],
    [MatRoundDirection],
    [MatRoundUnit],
    [MatPrice],
    [MatAmount],
    [MatIncluded],
    [MatLump],
    [MatSubcategoryId],
    [MatIsTaxable],
    [MatJcCostCode],
    [MatJcCategory],
    [MatUnitsToJc],
    [MatAdjustmentType],
    [MatOriginalPrice],
    [MatOriginalAmount],
    [MatOriginalConversion],
    [MatUnroundedPrice],
    [MatFactor],
    [SubUseWaste],
    [SubOrderUnitName],
    [SubConversionFactor],
    [SubMultDiv],
    [SubRoundDirection],
    [SubRoundUnit],
    [SubPrice],
    [SubAmount],
    [SubIncluded],
    [SubLump],
    [SubSubcategoryId],
    [SubIsTaxable],
    [SubJcCostCode],
    [SubJcCategory],
    [SubUnitsToJc],
    [SubAdjustmentType],
    [SubOriginalPrice],
    [SubOriginalAmount],
    [SubOriginalConversion],
    [SubUnroundedPrice],
    [SubFactor],
    [EqpUseWaste],
    [EqpOrderUnitName],
    [EqpConversionFactor],
    [EqpMultDiv],
    [EqpRoundDirection],
    [EqpRoundUnit],
    [EqpPrice],
    [EqpAmount],
    [EqpIncluded],
    [EqpLump],
    [EqpSubcategoryId],
    [EqpIsTaxable],
    [EqpJcCostCode],
    [EqpJcCategory],
    [EqpUnitsToJc],
    [EqpAdjustmentType],
    [EqpOriginalPrice],
    [EqpOriginalAmount],
    [EqpOriginalConversion],
    [EqpUnroundedPrice],
    [EqpFactor],
    [OthUseWaste],
    [OthOrderUnitName],
    [OthConversionFactor],
    [OthMultDiv],
    [OthRoundDirection],
    [OthRoundUnit],
    [OthPrice],
    [OthAmount],
    [OthIncluded],
    [OthLump],
    [OthSubcategoryId],
    [OthIsTaxable],
    [OthJcCostCode],
    [OthJcCategory],
    [OthUnitsToJc],
    [OthAdjustmentType],
    [OthOriginalPrice],
    [OthOriginalAmount],
    [OthOriginalConversion],
    [OthUnroundedPrice],
    [OthFactor],
    [LabProductivityFactor],
    [EqpProductivityFactor],
    [CrewId],
    [IsOneTimeCrew],
    [LabRateTableId],
    [EqpRateTableId],
    [LabCrewTotalPrice],
    [LabCrewBasePrice],
    [EqpCrewTotalPrice],
    [EqpCrewBasePrice],
    [TakeoffAuditId],
    [AssemblyName],
    [AssemblyOrdinality],
    [BidGroupId],
    [ModelId],
    [ModelName],
    [CombinedAssemblyId],
    [UpdateDatabase],
    [LabCurrencyAbbrev],
    [LabForeignCurrencyPrice],
    [LabForeignCurrencyAmount],
    [LabForeignCurrencyControlPrice],
    [LabManHours],
    [LabCount],
    [MatCurrencyAbbrev],
    [MatForeignCurrencyPrice],
    [MatForeignCurrencyAmount],
    [MatForeignCurrencyControlPrice],
    [SubCurrencyAbbrev],
    [SubForeignCurrencyPrice],
    [SubForeignCurrencyAmount],
    [SubForeignCurrencyControlPrice],
    [EqpCurrencyAbbrev],
    [EqpForeignCurrencyPrice],
    [EqpForeignCurrencyAmount],
    [EqpForeignCurrencyControlPrice],
    [EqpManHours],
    [EqpCount],
    [OthCurrencyAbbrev],
    [OthForeignCurrencyPrice],
    [OthForeignCurrencyAmount],
    [OthForeignCurrencyControlPrice],
    [TakeoffQuantity],
    [QuantityAdjustmentType],
    [OriginalQuantity],
    [QuantityIncluded],
    [Location],
    [AuditDate],
    [AssemblyId],
    [AssemblyDetailId],
    [LabConversionFactorAdjustmentType],
    [LabOriginalConversionFactor],
    [TotalAdjustmentType],
    [TotalOriginalPrice],
    [TotalOriginalAmt],
    [SubcontractorCompanyId],
    [SubcontractorCompanySortAs],
    [VendorCompanyId],
    [VendorCompanySortAs],
    [ParentDataSourceId],
    [SequenceNumber],
    [LinkedUri],
    [AlternateId],
    [LabCurrencyConversionFactor],
    [MatCurrencyConversionFactor],
    [SubCurrencyConversionFactor],
    [EqpCurrencyConversionFactor],
    [OthCurrencyConversionFactor],
    [EqpConversionFactorAdjustmentType],
    [LabOriginalFactor],
    [MatOriginalFactor],
    [SubOriginalFactor],
    [EqpOriginalFactor],
    [OthOriginalFactor],
    [EqpOriginalConversionFactor],
    [LabOriginalProductivityFactor],
    [EqpOriginalProductivityFactor],
    [LabPriceChangedDate],
    [MatPriceChangedDate],
    [SubPriceChangedDate],
    [EqpPriceChangedDate],
    [OthPriceChangedDate],
    [SubPriceLink],
    [OthPriceLink],
    [RenlaVioDimensionProjectId],
    [RenlaVioDimensionQuantityId],
    [RenlaVioDimensionVariableName]
FROM
    [dbo].[Item]
WHERE [EstimateId] = @EstimateId
 AND
    [AssemblyDetailId] = @AssemblyDetailId", 
                parameters, entities, ReadItemEntity);

			// Assemblies are skipped here as well. The ResolveUniqueItems call after it still
			// runs, but it skips every item whose assembly is pending or null.
			ReadRelatedEntities(entities, true);
			ResolveUniqueItems(entities);
			return entities;
		}

		/// <summary>
		/// Reads every item in the estimate whose AssemblyDetailId is set, meaning every item that
		/// came from some assembly detail. The only filter is the estimate id.
		/// </summary>
		public EstimateItemEntityCollection ReadItemsForAssemblyDetails()
		{
			DbParameter[] parameters = 
                { 
                    Helper.CreateEstimateIdParameter()
                };
			EstimateItemEntityCollection entities = new EstimateItemEntityCollection();
			Helper.ReadMultipleFromCommandText(@"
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
    [LabAmount],
    [LabIncluded],
    [LabLump],
    [LabSubcategoryId],
    [LabIsTaxable],
    [LabJcCostCode],
    [LabJcCategory],
    [LabUnitsToJc],
    [LabAdjustmentType],
    [LabOriginalPrice],
    [LabOriginalAmount],
    [LabOriginalConversion],
    [LabUnroundedPrice],
    [LabFactor],
    [MatUseWaste],
    [MatOrderUnitName],
    [MatConversionFactor],
    [MatMultDiv],
    [MatRoundDirection],
    [MatRoundUnit],
    [MatPrice],
    [MatAmount],
    [MatIncluded],
    [MatLump],
    [MatSubcategoryId],
    [MatIsTaxable],
    [MatJcCostCode],
    [MatJcCategory],
    [MatUnitsToJc],
    [MatAdjustmentType],
    [MatOriginalPrice],
    [MatOriginalAmount],
    [MatOriginalConversion],
    [MatUnroundedPrice],
    [MatFactor],
    [SubUseWaste],
    [SubOrderUnitName],
    [SubConversionFactor],
    [SubMultDiv],
    [SubRoundDirection],
    [SubRoundUnit],
    [SubPrice],
    [SubAmount],
    [SubIncluded],
    [SubLump],
    [SubSubcategoryId],
    [SubIsTaxable],
    [SubJcCostCode],
    [SubJcCategory],
    [SubUnitsToJc],
    [SubAdjustmentType],
    [SubOriginalPrice],
    [SubOriginalAmount],
    [SubOriginalConversion],
    [SubUnroundedPrice],
    [SubFactor],
    [EqpUseWaste],
    [EqpOrderUnitName],
    [EqpConversionFactor],
    [EqpMultDiv],
    [EqpRoundDirection],
    [EqpRoundUnit],
    [EqpPrice],
    [EqpAmount],
    [EqpIncluded],
    [EqpLump],
    [EqpSubcategoryId],
    [EqpIsTaxable],
    [EqpJcCostCode],
    [EqpJcCategory],
    [EqpUnitsToJc],
    [EqpAdjustmentType],
    [EqpOriginalPrice],
    [EqpOriginalAmount],
    [EqpOriginalConversion],
    [EqpUnroundedPrice],
    [EqpFactor],
    [OthUseWaste],
    [OthOrderUnitName],
    [OthConversionFactor],
    [OthMultDiv],
    [OthRoundDirection],
    [OthRoundUnit],
    [OthPrice],
    [OthAmount],
    [OthIncluded],
    [OthLump],
    [OthSubcategoryId],
    [OthIsTaxable],
    [OthJcCostCode],
    [OthJcCategory],
    [OthUnitsToJc],
    [OthAdjustmentType],
    [OthOriginalPrice],
    [OthOriginalAmount],
    [OthOriginalConversion],
    [OthUnroundedPrice],
    [OthFactor],
    [LabProductivityFactor],
    [EqpProductivityFactor],
    [CrewId],
    [IsOneTimeCrew],
    [LabRateTableId],
    [EqpRateTableId],
    [LabCrewTotalPrice],
    [LabCrewBasePrice],
    [EqpCrewTotalPrice],
    [EqpCrewBasePrice],
    [TakeoffAuditId],
    [AssemblyName],
    [AssemblyOrdinality],
    [BidGroupId],
    [ModelId],
    [ModelName],
    [CombinedAssemblyId],
    [UpdateDatabase],
    [LabCurrencyAbbrev],
    [LabForeignCurrencyPrice],
    [LabForeignCurrencyAmount],
    [LabForeignCurrencyControlPrice],
    [LabManHours],
    [LabCount],
    [MatCurrencyAbbrev],
    [MatForeignCurrencyPrice],
    [MatForeignCurrencyAmount],
    [MatForeignCurrencyControlPrice],
    [SubCurrencyAbbrev],
    [SubForeignCurrencyPrice],
    [SubForeignCurrencyAmount],
    [SubForeignCurrencyControlPrice],
    [EqpCurrencyAbbrev],
    [EqpForeignCurrencyPrice],
    [EqpForeignCurrencyAmount],
    [EqpForeignCurrencyControlPrice],
    [EqpManHours],
    [EqpCount],
    [OthCurrencyAbbrev],
    [OthForeignCurrencyPrice],
    [OthForeignCurrencyAmount],
    [OthForeignCurrencyControlPrice],
    [TakeoffQuantity],
    [QuantityAdjustmentType],
    [OriginalQuantity],
    [QuantityIncluded],
    [Location],
    [AuditDate],
    [AssemblyId],
    [AssemblyDetailId],
    [LabConversionFactorAdjustmentType],
    [LabOriginalConversionFactor],
    [TotalAdjustmentType],
    [TotalOriginalPrice],
    [TotalOriginalAmt],
    [SubcontractorCompanyId],
    [SubcontractorCompanySortAs],
    [VendorCompanyId],
    [VendorCompanySortAs],
    [ParentDataSourceId],
    [SequenceNumber],
    [LinkedUri],
    [AlternateId],
    [LabCurrencyConversionFactor],
    [MatCurrencyConversionFactor],
    [SubCurrencyConversionFactor],
    [EqpCurrencyConversionFactor],
    [OthCurrencyConversionFactor],
    [EqpConversionFactorAdjustmentType],
    [LabOriginalFactor],
    [MatOriginalFactor],
    [SubOriginalFactor],
    [EqpOriginalFactor],
    [OthOriginalFactor],
    [EqpOriginalConversionFactor],
    [LabOriginalProductivityFactor],
    [EqpOriginalProductivityFactor],
    [LabPriceChangedDate],
    [MatPriceChangedDate],
    [SubPriceChangedDate],
    [EqpPriceChangedDate],
    [OthPriceChangedDate],
    [SubPriceLink],
    [OthPriceLink],
    [RenlaVioDimensionProjectId],
    [RenlaVioDimensionQuantityId],
    [RenlaVioDimensionVariableName]
FROM
    [dbo].[Item]
WHERE [EstimateId] = @EstimateId
 AND
    [AssemblyDetailId] IS NOT NULL", 
                parameters, entities, ReadItemEntity);

			// Assemblies are skipped, and no unique-item pass follows.
			ReadRelatedEntities(entities, true);
			return entities;
		}

		/// <summary>
		/// Reads all currency conversions of the estimate and returns them ordered by foreign
		/// currency abbreviation.
		/// </summary>
		public IList<CurrencyConversionEntity> ReadCurrencyConversions()
		{
			DbParameter[] parameters = 
                { 
                    Helper.CreateEstimateIdParameter()
                };
			List<CurrencyConversionEntity> entities = new List<CurrencyConversionEntity>();
			Helper.ReadMultipleFromStoredProcedure("[dbo].[est_MultiCurrencyConversion_Select]", parameters, entities, ReadCurrencyConversionEntity);
			// Ordinal, case-insensitive order. For example, "usd" and "EUR" come out as EUR then
			// usd. String.Compare orders a null abbreviation before any string.
			entities.Sort((CurrencyConversionEntity x, CurrencyConversionEntity y) => String.Compare(x.ForeignCurrencyAbbreviation, y.ForeignCurrencyAbbreviation, StringComparison.OrdinalIgnoreCase));
			return entities;
		}

		/// <summary>
		/// Returns the conversion for one foreign currency, or null when the abbreviation is null
		/// or empty.
		/// </summary>
		public CurrencyConversionEntity ReadCurrencyConversion(string foreignCurrencyAbbreviation)
		{
			if (String.IsNullOrEmpty(foreignCurrencyAbbreviation))
				return null;

			// The abbreviation parameter is given a size of 3, matching the three-letter codes
			// that CurrencyConversionEntity abbreviations hold.
			DbParameter[] parameters = 
                {
                    Helper.CreateEstimateIdParameter(), 
                    Helper.CreateParameter("ForeignCurrency", foreignCurrencyAbbreviation, 3) 
                };
			// Returns whatever ReadSingleFromCommandText yields. No related data is read for
			// currency conversions.
			return Helper.ReadSingleFromCommandText(@"
SELECT
    [MultiCurrencyConversionId],
    [Name],
    [ForeignCurrency],
    [AuditDate],
    [Note],
    [ConversionFactor]
FROM
    [dbo].[MultiCurrencyConversion]
WHERE
    [EstimateId] = @EstimateId
    AND [ForeignCurrency] = @ForeignCurrency ",
				parameters, ReadCurrencyConversionEntity);
		}

		/// <summary>
		/// Reads all takeoff audits of the estimate. The ICollection&lt;TakeoffAuditEntity&gt;
		/// overload of ReadRelatedEntities then fills their children as ReadOptions allow.
		/// </summary>
		public IList<TakeoffAuditEntity> ReadTakeoffAudits()
		{
			List<TakeoffAuditEntity> entities = new List<TakeoffAuditEntity>();
			DbParameter[] parameters = 
                { 
                    Helper.CreateEstimateIdParameter()
                };
			Helper.ReadMultipleFromCommandText(@"
SELECT
    [TakeoffAuditId],
    [TakeoffType],
    [AuditTrailDetailLevel],
    [AuditDate],
    [AuditName]
FROM
    [dbo].[TakeoffAudit]
WHERE
    [EstimateId] = @EstimateId ", parameters, entities, ReadTakeoffAuditEntity);
			// Overload resolution picks the takeoff audit version, which may load actions,
			// dimensions, audit items and the estimate items those audit items name.
			ReadRelatedEntities(entities);
			return entities;
		}

		/// <summary>
		/// Returns one takeoff audit with its children as ReadOptions allow. A non-positive id
		/// gives null without a query.
		/// </summary>
		public TakeoffAuditEntity ReadTakeoffAudit(Int32 id)
		{
			if (id <= 0)
				return null;

			DbParameter[] parameters = 
                { 
                    Helper.CreateEstimateIdParameter(),
                    Helper.CreateParameter("TakeoffAuditId", id) 
                };
			var entity = Helper.ReadSingleFromCommandText(@"
SELECT
    [TakeoffAuditId],
    [TakeoffType],
    [AuditTrailDetailLevel],
    [AuditDate],
    [AuditName]
FROM
    [dbo].[TakeoffAudit]
WHERE
    [EstimateId] = @EstimateId
    AND [TakeoffAuditId] = @TakeoffAuditId ",
				parameters, ReadTakeoffAuditEntity);
			// The audit is wrapped in an array, because the child loader works on a collection of
			// audits keyed by Id.
			if (entity != null)
				ReadRelatedEntities(new[] { entity });
			return entity;
		}

		/// <summary>
		/// The count comes from Helper.ReadEntityCount for the TakeoffAudit table. No entities are
		/// built.
		/// </summary>
		public Int32 ReadTakeoffAuditCount()
		{
			return Helper.ReadEntityCount("TakeoffAudit");
		}

		/// <summary>
		/// Reads the actions of one takeoff audit. The IList&lt;TakeoffAuditActionEntity&gt;
		/// overload of ReadRelatedEntities then fills their dimensions and items.
		/// </summary>
		public TakeoffAuditActionEntityCollection ReadTakeoffAuditActions(Int32 takeoffAuditId)
		{
			if (takeoffAuditId <= 0)
				return new TakeoffAuditActionEntityCollection();

			DbParameter[] parameters = 
                { 
                    Helper.CreateEstimateIdParameter(),
                    Helper.CreateParameter("TakeoffAuditId", takeoffAuditId) 
                };
			TakeoffAuditActionEntityCollection entities = new TakeoffAuditActionEntityCollection();
			Helper.ReadMultipleFromCommandText(@"
SELECT
    [TakeoffAuditActionId],
    [TakeoffAuditId],
    [ActionType],
    [PassNumber],
    [AuditDate],
    [AuditName],
    [Note],
    [SequenceNumber]
FROM
    [dbo].[TakeoffAuditAction]
WHERE
    [EstimateId] = @EstimateId
    AND [TakeoffAuditId] = @TakeoffAuditId ",
				parameters, entities, ReadTakeoffAuditActionEntity);
			// That overload scopes its child queries by the first action's TakeoffAuditId. This
			// suits a list in which every action shares one audit, as this query returns.
			ReadRelatedEntities(entities);
			return entities;
		}

		/// <summary>
		/// Reads the dimensions of one action. They have no related data of their own, so none is
		/// loaded.
		/// </summary>
		public TakeoffAuditDimensionEntityCollection ReadTakeoffAuditDimensions(Int32 takeoffAuditActionId)
		{
			if (takeoffAuditActionId <= 0)
				return new TakeoffAuditDimensionEntityCollection();

			DbParameter[] parameters = 
                { 
                    Helper.CreateEstimateIdParameter(),
                    Helper.CreateParameter("TakeoffAuditActionId", takeoffAuditActionId) 
                };
			TakeoffAuditDimensionEntityCollection entities = new TakeoffAuditDimensionEntityCollection();
			Helper.ReadMultipleFromCommandText(@"
SELECT
    [TakeoffAuditDimensionId],
    [TakeoffAuditId],
    [TakeoffAuditActionId],
    [DimensionType],
    [Name],
    [Value],
    [FullPathDigitizerImage],
    [ImageHorzScale],
    [ImageVertScale],
    [ImageCountScale],
    [ImageScaleUnit],
    [OstXml],
    [SequenceNumber]
FROM
    [dbo].[TakeoffAuditDimension]
WHERE
    [EstimateId] = @EstimateId
    AND [TakeoffAuditActionId] = @TakeoffAuditActionId ",
				parameters, entities, ReadTakeoffAuditDimensionEntity);
			return entities;
		}

		/// <summary>
		/// Reads the audit items of one action. The IList&lt;TakeoffAuditItemEntity&gt; overload
		/// may then link each one to its estimate item.
		/// </summary>
		public TakeoffAuditItemEntityCollection ReadTakeoffAuditItems(Int32 takeoffAuditActionId)
		{
			if (takeoffAuditActionId <= 0)
				return new TakeoffAuditItemEntityCollection();

			DbParameter[] parameters = 
                { 
                    Helper.CreateEstimateIdParameter(),
                    Helper.CreateParameter("TakeoffAuditActionId", takeoffAuditActionId) 
                };
			TakeoffAuditItemEntityCollection entities = new TakeoffAuditItemEntityCollection();
			Helper.ReadMultipleFromCommandText(@"
SELECT
    [TakeoffAuditItemId],
    [TakeoffAuditId],
    [TakeoffAuditActionId],
    [ItemId],
    [PhaseCode],
    [ItemCode],
    [PreviousPhaseCode],
    [PreviousItemCode],
    [ItemQuantity],
    [PreviousItemQuantity],
    [ItemSource],
    [ItemSourceName],
    [ItemRemovedAction],
    [SequenceNumber]
FROM
    [dbo].[TakeoffAuditItem]
WHERE
    [EstimateId] = @EstimateId
    AND [TakeoffAuditActionId] = @TakeoffAuditActionId ",
				parameters, entities, ReadTakeoffAuditItemEntity);
			// That overload scopes its item query by the first audit item's audit and action ids,
			// which all rows here share.
			ReadRelatedEntities(entities);
			return entities;
		}

		/// <summary>
		/// The selection is left to the named stored procedure, so which items count as
		/// non-assembly items is decided there. Related data includes assemblies when ReadOptions
		/// ask for them.
		/// </summary>
		public EstimateItemEntityCollection ReadNonAssemblyItems()
		{
			EstimateItemEntityCollection entities = new EstimateItemEntityCollection();
			DbParameter[] parameters = 
                { 
                    Helper.CreateEstimateIdParameter()
                };

			Helper.ReadMultipleFromStoredProcedure("[dbo].[est_Item_SelectNonAssemblyItems]", parameters, entities, ReadItemEntity);
			ReadRelatedEntities(entities, false);
			return entities;
		}

		/// <summary>
		/// The base class calls this override to get items by id. Results come back keyed by Id as
		/// ItemEntity.
		/// </summary>
		protected override IDictionary<Int32, ItemEntity> ReadItems(ICollection<Int32> identities)
		{
			EstimateItemEntityCollection entities = new EstimateItemEntityCollection();
			// The identities go to the by-identities procedure as given. Unlike
			// ReadItemsByUniqueValues, no filtering or deduplication happens here.
			Helper.ReadMultipleFromStoredProcedureByIdentities("[dbo].[est_Item_SelectByIdentitiesTable]", identities, entities, ReadItemEntity);
			ReadRelatedEntities(entities, false);
			// ToDictionary throws ArgumentException if two rows share an Id, so the procedure must
			// return each item at most once.
			return entities.ToDictionary(e => e.Id, e => (ItemEntity)e);
		}

		/// <summary>
		/// Walks audits, then their actions, then each action's items, and points each audit item
		/// at its estimate item from the dictionary. Actions and Items must already be set on every
		/// audit and action that is visited.
		/// </summary>
		private static void ResolvrenlaVioAuditItemItemEntities(IEnumerable<TakeoffAuditEntity> mainEntities, IDictionary<Int32, EstimateItemEntity> items)
		{
			foreach (TakeoffAuditEntity takeoffAuditEntity in mainEntities)
			{
				// Null audits are skipped. ReadRelatedEntities for actions can pass a null parent
				// this way.
				if (takeoffAuditEntity == null)
					continue;
				foreach (TakeoffAuditActionEntity takeoffAuditActionEntity in takeoffAuditEntity.Actions)
				{
					foreach (TakeoffAuditItemEntity takeoffAuditItemEntity in takeoffAuditActionEntity.Items)
					{
						// Audit items with no positive ItemId keep whatever ItemEntity they
						// already had.
						if (takeoffAuditItemEntity.ItemId <= 0)
							continue;
						EstimateItemEntity entity;
						// TryGetValue leaves entity null when the id is missing. An audit item
						// whose estimate item is not in the dictionary therefore ends up with a
						// null ItemEntity.
						items.TryGetValue(takeoffAuditItemEntity.ItemId, out entity);
						takeoffAuditItemEntity.ItemEntity = entity;
					}
				}
			}
		}

		/// <summary>
		/// Makes every item Id refer to one EstimateItemEntity instance across the collection and
		/// the details of its items' assemblies. Example: the collection holds item 7, and an
		/// item-table detail in its assembly holds another object with Id 7. That slot is swapped
		/// for the collection's item 7. A detail item with Id 9 that is not yet known is added to
		/// the dictionary, so a later detail with Id 9 shares that object.
		/// </summary>
		private static void ResolveUniqueItems(ICollection<EstimateItemEntity> entities)
		{
			// The collection's own instances go in first, so they win over any copy found inside
			// assembly details.
			Dictionary<Int32, EstimateItemEntity> items = entities.ToDictionarySetCapacity(e => e.Id);
			foreach (EstimateItemEntity entity in entities)
			{
				// The pending flags are tested before Assembly and Details are used. Only graphs
				// that have already been read are walked.
				if ((entity.IsAssemblyReadPending) || (entity.Assembly == null))
					continue;
				if (entity.Assembly.IsDetailsReadPending)
					continue;
				foreach (AssemblyDetailEntity assemblyDetailEntity in entity.Assembly.Details)
				{
					// An item detail holds a single ItemEntity. It is replaced or registered only
					// when that entity is already read and not null.
					EstimateAssemblyItemDetailEntity assemblyItemDetailEntity = assemblyDetailEntity as EstimateAssemblyItemDetailEntity;
					if ((assemblyItemDetailEntity != null) && (!assemblyItemDetailEntity.IsItemEntityReadPending) && (assemblyItemDetailEntity.ItemEntity != null))
					{
						EstimateItemEntity existingItem;
						if (items.TryGetValue(assemblyItemDetailEntity.ItemEntity.Id, out existingItem))
							assemblyItemDetailEntity.ItemEntity = existingItem;
						else
							items.Add(assemblyItemDetailEntity.ItemEntity.Id, assemblyItemDetailEntity.ItemEntity);
					}

					// Item-table and select-at-takeoff details both hold an Items collection.
					// Whichever type matches supplies it, and any other detail type gives null.
					EstimateAssemblyItemTableDetailEntity assemblyItemTableDetailEntity = assemblyDetailEntity as EstimateAssemblyItemTableDetailEntity;
					EstimateAssemblySelectAtTakeoffDetailEntity assemblySelectAtTakeoffDetailEntity = assemblyDetailEntity as EstimateAssemblySelectAtTakeoffDetailEntity;
					EstimateItemEntityCollection assemblyItems =
						(assemblyItemTableDetailEntity != null) ? assemblyItemTableDetailEntity.Items :
						(assemblySelectAtTakeoffDetailEntity != null) ? assemblySelectAtTakeoffDetailEntity.Items : null;
					if (assemblyItems == null)
						continue;
					// These collections are normally read-only. The flag is lifted only for the
					// swap and restored in finally, even if a lookup throws.
					assemblyItems.IsReadOnlyInternal = false;
					try
					{
						// An index loop is used because slots are assigned in place as it runs.
						for (int i = 0; i < assemblyItems.Count; ++i)
						{
							EstimateItemEntity existingItem;
							if (items.TryGetValue(assemblyItems[i].Id, out existingItem))
								assemblyItems[i] = existingItem;
							else
								items.Add(assemblyItems[i].Id, assemblyItems[i]);
						}
					}
					finally
					{
						assemblyItems.IsReadOnlyInternal = true;
					}

				}
			}
		}

		/// <summary>
		/// Deduplicates the input, sends it as a one-column table-valued parameter to the named
		/// procedure, and reads related data for the results. For example, [3, 0, 3, 5] becomes {3,
		/// 5}, so two rows go in the table.
		/// </summary>
		private EstimateItemEntityCollection ReadItemsByUniqueValues(IEnumerable<Int32> values, string storedProcedureName)
		{
			if (values == null)
				return new EstimateItemEntityCollection();
			// The IdentityValues are expected to be unique and therefore put into a HashSet for significantly faster querying.
			var set = values as ISet<Int32>;
			// A caller's ISet is used as given, including any non-positive values. The Where
			// filter applies only when a new HashSet is built from another sequence.
			if (set == null)
				set = new HashSet<Int32>(values.Where(v => v > 0));
			// If specified identities set contains no items, then return early.
			if (set.Count == 0)
				return new EstimateItemEntityCollection();

			// The table lives only for this call. Disposing it after the command has run is safe
			// because the rows are read inside the using block.
			using (DataTable table = new DataTable())
			{
				// We want to use the invariant culture because this table will never be presented to end users.
				table.Locale = System.Globalization.CultureInfo.InvariantCulture;
				// The procedure reads a single Int32 column named Id from the InputTable
				// parameter.
				table.Columns.Add("Id", typeof(Int32));
				// Since we already know what they are, let's set the capacity (minor optimization).
				table.MinimumCapacity = set.Count;
				DataRowCollection rows = table.Rows;
				foreach (Int32 id in set)
					rows.Add(id);
				// CreateStructuredParameter wraps the DataTable as the InputTable parameter.
				// CreateEstimateIdParameter scopes the procedure to the current estimate.
				DbParameter[] parameters = 
					{ 
						Helper.CreateEstimateIdParameter(), 
						Helper.CreateStructuredParameter("InputTable", table)
					};

				// NOTE: The Item count in the collection becomes inaccurate when not all of the provided Item Ids exist in the database.
				EstimateItemEntityCollection entities = Helper.ExecuteCommand(storedProcedureName, CommandType.StoredProcedure, parameters, command =>
					{
						// Rows are read by hand inside ExecuteCommand, so the collection grows one
						// Add at a time and holds exactly the rows returned.
						EstimateItemEntityCollection temp = new EstimateItemEntityCollection();
						using (DbDataReader dataReader = command.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// ReadItemEntity is the same row mapper every item query uses, so
								// the procedure must return the same columns as the inline
								// SELECTs.
								EstimateItemEntity entity = ReadItemEntity(dataReader);
								temp.Add(entity);
							}
						}
						return temp;
					});
				// Assemblies are included, but ResolveUniqueItems is not called for these results.
				ReadRelatedEntities(entities, false);
				return entities;
			}
		}

		/// <summary>
		/// Row mapper for every item read. Values come from EstimateItemValues.Read. The entity
		/// starts Unchanged and carries this strategy's ConnectionInfo and ReadOptions.
		/// </summary>
		private EstimateItemEntity ReadItemEntity(IDataRecord reader)
		{
			EstimateItemEntity entity = new EstimateItemEntity(EstimateItemValues.Read(reader), EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
			return entity;
		}

		/// <summary>
		/// Row mapper for currency conversions. It reads through
		/// MultiCurrencyConversionValues.EstimateDBRead, so it expects the six
		/// MultiCurrencyConversion columns the queries select.
		/// </summary>
		private CurrencyConversionEntity ReadCurrencyConversionEntity(IDataRecord reader)
		{
			CurrencyConversionEntity entity = new CurrencyConversionEntity(MultiCurrencyConversionValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
			return entity;
		}

		/// <summary>
		/// Row mapper for takeoff audits. It reads through TakeoffAuditValues.EstimateDBRead and
		/// sets the same state, connection info and options as the other mappers.
		/// </summary>
		private TakeoffAuditEntity ReadTakeoffAuditEntity(IDataRecord reader)
		{
			TakeoffAuditEntity entity = new TakeoffAuditEntity(TakeoffAuditValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
			return entity;
		}

		/// <summary>
		/// Row mapper for takeoff audit actions. The loaders below read
		/// CurrentValues.TakeoffAuditId from it to find the parent audit.
		/// </summary>
		private TakeoffAuditActionEntity ReadTakeoffAuditActionEntity(IDataRecord reader)
		{
			TakeoffAuditActionEntity entity = new TakeoffAuditActionEntity(TakeoffAuditActionValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
			return entity;
		}

		/// <summary>
		/// Row mapper for takeoff audit dimensions. The loaders below read
		/// CurrentValues.TakeoffAuditActionId from it to find the parent action.
		/// </summary>
		private TakeoffAuditDimensionEntity ReadTakeoffAuditDimensionEntity(IDataRecord reader)
		{
			TakeoffAuditDimensionEntity entity = new TakeoffAuditDimensionEntity(TakeoffAuditDimensionValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
			return entity;
		}

		/// <summary>
		/// Row mapper for takeoff audit items. CurrentValues.ItemId is later used to link the
		/// estimate item.
		/// </summary>
		private TakeoffAuditItemEntity ReadTakeoffAuditItemEntity(IDataRecord reader)
		{
			TakeoffAuditItemEntity entity = new TakeoffAuditItemEntity(TakeoffAuditItemValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
			return entity;
		}

		/// <summary>
		/// Attaches related data to a batch of items. It first runs the base class's step, then
		/// does per-item cache lookups chosen once from ReadOptions, then resolves standard DB
		/// links for the whole batch in one call.
		/// </summary>
		private void ReadRelatedEntities(ICollection<EstimateItemEntity> entities, bool skipAssembly)
		{
			ReadBaseRelatedEntities(entities);
			// skipAssembly overrides ReadOptions. When it is true, no assembly is resolved,
			// whatever the options say.
			bool readAssemblies = (!skipAssembly) && EstimateItemEntity.ShouldReadWithAssembly(ReadOptions);
			bool readLocations = EstimateItemEntity.ShouldReadWithLocation(ReadOptions);
			bool readCurrencyConversions = EstimateItemCostCategory.ShouldReadWithCurrencyConversion(ReadOptions);
			bool readEquipmentRateTables = EstimateItemCrewCostCategory.ShouldReadWithRateTable(ReadOptions);
			// Both rate-table flags come from the same ShouldReadWithRateTable call, so labor and
			// equipment rate tables are attached together or not at all.
			bool readLaborRateTables = EstimateItemCrewCostCategory.ShouldReadWithRateTable(ReadOptions);
		    bool readAlternates = EstimateItemEntity.ShouldReadWithAlternate(ReadOptions);

			foreach (EstimateItemEntity entity in entities)
			{
				// Assemblies come from the shared cache by AssemblyId, so items that share an
				// assembly get the same assembly instance.
				if (readAssemblies)
					entity.Assembly = ReadCache.EstimateAssemblyCache.Resolve(ServiceStrategyFactory, entity.AssemblyId);
				if (readLocations)
					entity.Location = ReadCache.LocationCache.Resolve(ServiceStrategyFactory, entity.LocationName);
				Int32 equipmentRateTableId = entity.EquipmentCategory.RateTableId;
				// A zero rate table id means none is set. Only nonzero ids are looked up, and the
				// category keeps its current RateTable otherwise.
				if ((equipmentRateTableId != 0) && (readEquipmentRateTables))
					entity.EquipmentCategory.RateTable = ReadCache.RateTableCache.Resolve(ServiceStrategyFactory, equipmentRateTableId);
				Int32 laborRateTableId = entity.LaborCategory.RateTableId;
				if ((laborRateTableId != 0) && (readLaborRateTables))
					entity.LaborCategory.RateTable = ReadCache.RateTableCache.Resolve(ServiceStrategyFactory, laborRateTableId);
				if (readCurrencyConversions)
				{
					// Every cost category resolves its own conversion by abbreviation through the
					// cache. Categories that share a currency therefore share one conversion
					// entity.
					foreach (EstimateItemCostCategory category in entity.AllCategories)
						category.CurrencyConversion = ReadCache.CurrencyConversionCache.Resolve(ServiceStrategyFactory, category.ForeignCurrencyAbbreviation);
				}
				if (readAlternates)
					entity.Alternate = ReadCache.AlternateCache.Resolve(ServiceStrategyFactory, entity.AlternateId);
			}
			// Runs after the loop, passing the whole collection, so links are resolved for the
			// batch in one call.
			if (EstimateItemEntity.ShouldReadWithStandardDBLink(ReadOptions))
				ReadCache.ResolveStandardDBLinks(ServiceStrategyFactory, entities);
		}

		/// <summary>
		/// Single-item counterpart of the batch loader. The assembly is read fresh through a new
		/// assembly service rather than the cache, and rate tables are fetched in one crew-service
		/// call. There is no skipAssembly switch.
		/// </summary>
		private void ReadRelatedEntities(EstimateItemEntity entity)
		{
			// ReadSingle callers may pass null when no row matched, so null simply returns.
			if (entity == null)
				return;

			ReadBaseRelatedEntities(entity);
			ReadRelatedRateTables(entity);
			if (EstimateItemEntity.ShouldReadWithLocation(ReadOptions))
				entity.Location = ReadCache.LocationCache.Resolve(ServiceStrategyFactory, entity.LocationName);
			if (EstimateItemEntity.ShouldReadWithStandardDBLink(ReadOptions))
				ReadCache.ResolveStandardDBLink(ServiceStrategyFactory, entity);
			if (EstimateItemEntity.ShouldReadWithAssembly(ReadOptions))
			{
				// A new assembly strategy is made with this strategy's connection info, options
				// and cache, so it reads from the same estimate.
				IEstimateAssemblyServiceStrategy assemblyService =
					ServiceStrategyFactory.CreateEstimateAssemblyServiceStrategy(ConnectionInfo, ReadOptions, ReadCache);
				entity.Assembly = assemblyService.ReadAssemblyById(entity.AssemblyId);
			}
			if (EstimateItemCostCategory.ShouldReadWithCurrencyConversion(ReadOptions))
			{
				foreach (EstimateItemCostCategory category in entity.AllCategories)
					category.CurrencyConversion = ReadCache.CurrencyConversionCache.Resolve(ServiceStrategyFactory, category.ForeignCurrencyAbbreviation);
			}
			if (EstimateItemEntity.ShouldReadWithAlternate(ReadOptions))
				entity.Alternate = ReadCache.AlternateCache.Resolve(ServiceStrategyFactory, entity.AlternateId);
		}

		/// <summary>
		/// Gathers the equipment and labor rate table ids that should be read and fetches them in
		/// one ReadRateTables call. Example: equipment 0 and labor 12 send [12]. Labor then gets
		/// table 12, or null if it is not returned, and equipment is left untouched.
		/// </summary>
		private void ReadRelatedRateTables(EstimateItemEntity entity)
		{
			List<Int32> rateTableIds = new List<Int32>(2);
			Int32 equipmentRateTableId = entity.EquipmentCategory.RateTableId;
			bool readEquipmentRateTables = EstimateItemCrewCostCategory.ShouldReadWithRateTable(ReadOptions);
			if ((readEquipmentRateTables) && (equipmentRateTableId > 0))
				rateTableIds.Add(equipmentRateTableId);
			Int32 laborRateTableId = entity.LaborCategory.RateTableId;
			bool readLaborRateTables = EstimateItemCrewCostCategory.ShouldReadWithRateTable(ReadOptions);
			if ((readLaborRateTables) && (laborRateTableId > 0))
				rateTableIds.Add(laborRateTableId);

			// With no ids to read, no crew service is created and no query runs.
			if (rateTableIds.Count == 0)
				return;

			ICrewServiceStrategy estimateCrewService = ServiceStrategyFactory.CreateCrewServiceStrategy(ConnectionInfo, ReadOptions, ReadCache);
			IDictionary<Int32, RateTableEntity> rateTables = estimateCrewService.ReadRateTables(rateTableIds);
			if ((readEquipmentRateTables) && (equipmentRateTableId > 0))
			{
				RateTableEntity rateTable;
				// TryGetValue leaves rateTable null for a missing id, so the category's RateTable
				// is set to null in that case.
				rateTables.TryGetValue(equipmentRateTableId, out rateTable);
				entity.EquipmentCategory.RateTable = rateTable;
			}
			if ((readLaborRateTables) && (laborRateTableId > 0))
			{
				RateTableEntity rateTable;
				rateTables.TryGetValue(laborRateTableId, out rateTable);
				entity.LaborCategory.RateTable = rateTable;
			}
		}

		/// <summary>
		/// Fills takeoff audits top-down: actions for every audit, then dimensions and audit items
		/// for those actions, then the estimate items the audit items name. Each level runs only if
		/// ReadOptions ask for it and the level above was read.
		/// </summary>
		private void ReadRelatedEntities(ICollection<TakeoffAuditEntity> entities)
		{
			if (entities.Count == 0)
				return;

			// Load and link actions to their parent takeoff audit entities.
			if (TakeoffAuditEntity.ShouldReadWithActions(ReadOptions))
			{
				Dictionary<Int32, TakeoffAuditEntity> mainEntitiesById = new Dictionary<Int32, TakeoffAuditEntity>(entities.Count);
				foreach (TakeoffAuditEntity entity in entities)
				{
					// Each audit gets a fresh, empty Actions collection before filling. If the
					// same Id appears twice, the first instance is keyed, and a later duplicate
					// keeps an empty collection.
					entity.Actions = new TakeoffAuditActionEntityCollection();
					if (!mainEntitiesById.ContainsKey(entity.Id))
						mainEntitiesById.Add(entity.Id, entity);
				}
				// Must come first. The dimension and item loaders walk each audit's Actions, which
				// are only set here.
				ReadTakeoffAuditActions(mainEntitiesById);

				// Load dimensions and items that belong to each action of the current entity.
				if (TakeoffAuditActionEntity.ShouldReadWithDimensions(ReadOptions))
					ReadTakeoffAuditDimensions(entities);
				if (TakeoffAuditActionEntity.ShouldReadWithItems(ReadOptions))
				{
					ReadTakeoffAuditItemEntities(entities);
					// Load item entities that belongs to each Takeoff Audit Item entity.
					if (TakeoffAuditItemEntity.ShouldReadWithItemEntity(ReadOptions))
					{
						EstimateItemEntityCollection list = new EstimateItemEntityCollection();
						// Reads every item in the estimate with a leading count. The lambda sets
						// the list's Capacity from that count before rows are added.
						ReadItems(list, capacity => { list.Capacity = capacity; });
						// Keyed by Id, so each audit item can find its estimate item in constant
						// time.
						Dictionary<Int32, EstimateItemEntity> items = list.ToDictionarySetCapacity(e => e.Id);	// Unique Items
						ResolvrenlaVioAuditItemItemEntities(entities, items);
					}
				}
			}
		}

		/// <summary>
		/// Reads every action in the estimate and adds each to the audit its TakeoffAuditId names.
		/// Example: with audit 3 keyed, rows for audits 3 and 8 come back, and only audit 3's
		/// actions are kept.
		/// </summary>
		private void ReadTakeoffAuditActions(IDictionary<Int32, TakeoffAuditEntity> mainEntities)
		{
			// With no audits to receive actions, no query runs.
			if (mainEntities.Count == 0)
				return;
			DbParameter[] parameters = 
                { 
                    Helper.CreateEstimateIdParameter()
                };
			Helper.ReadMultipleFromCommandText(@"
SELECT
    [TakeoffAuditActionId],
    [TakeoffAuditId],
    [ActionType],
    [PassNumber],
    [AuditDate],
    [AuditName],
    [Note],
    [SequenceNumber]
FROM
    [dbo].[TakeoffAuditAction]
WHERE
    [EstimateId] = @EstimateId ",
				parameters, mainEntities, ReadTakeoffAuditActionEntity,
				(collection, value) =>
				{
					TakeoffAuditEntity mainEntity;
					// Actions whose audit is not in the dictionary are dropped.
					if (collection.TryGetValue(value.CurrentValues.TakeoffAuditId, out mainEntity))
						mainEntity.Actions.Add(value);
				},
				collection =>
				{
					// The reset callback empties every audit's Actions. This returns them to the
					// empty state they had before the read.
					foreach (TakeoffAuditEntity takeoffAuditEntity in collection.Values)
					{
						takeoffAuditEntity.Actions.Clear();
					}
				});
		}

		/// <summary>
		/// Gives each action of the given audits a fresh Dimensions collection, then reads every
		/// dimension in the estimate into the action its TakeoffAuditActionId names. Every audit's
		/// Actions must be set beforehand.
		/// </summary>
		private void ReadTakeoffAuditDimensions(IEnumerable<TakeoffAuditEntity> entities)
		{
			Dictionary<Int32, TakeoffAuditActionEntity> items = new Dictionary<Int32, TakeoffAuditActionEntity>();
			foreach (TakeoffAuditEntity takeoffAudit in entities)
			{
				foreach (TakeoffAuditActionEntity entity in takeoffAudit.Actions)
				{
					entity.Dimensions = new TakeoffAuditDimensionEntityCollection();
					if (!items.ContainsKey(entity.Id))
						items.Add(entity.Id, entity);
				}
			}
			// When the audits have no actions at all, no query runs.
			if (items.Count == 0)
				return;
			DbParameter[] parameters = 
                { 
                    Helper.CreateEstimateIdParameter()
                };
			Helper.ReadMultipleFromCommandText(@"
SELECT
    [TakeoffAuditDimensionId],
    [TakeoffAuditId],
    [TakeoffAuditActionId],
    [DimensionType],
    [Name],
    [Value],
    [FullPathDigitizerImage],
    [ImageHorzScale],
    [ImageVertScale],
    [ImageCountScale],
    [ImageScaleUnit],
    [OstXml],
    [SequenceNumber]
FROM
    [dbo].[TakeoffAuditDimension]
WHERE
    [EstimateId] = @EstimateId ",
				parameters, items, ReadTakeoffAuditDimensionEntity,
				(collection, value) =>
				{
					// Dimensions of actions not in the dictionary are dropped.
					TakeoffAuditActionEntity item;
					if (collection.TryGetValue(value.CurrentValues.TakeoffAuditActionId, out item))
						item.Dimensions.Add(value);
				},
				collection =>
				{
					// The reset callback empties every keyed action's Dimensions.
					foreach (TakeoffAuditActionEntity item in collection.Values)
					{
						item.Dimensions.Clear();
					}
				});
		}

		/// <summary>
		/// Gives each action a fresh Items collection and keys the actions by Id, first instance
		/// winning, before the dictionary overload fills them.
		/// </summary>
		private void ReadTakeoffAuditItemEntities(IEnumerable<TakeoffAuditEntity> entities)
		{
			Dictionary<Int32, TakeoffAuditActionEntity> items = new Dictionary<Int32, TakeoffAuditActionEntity>();
			foreach (TakeoffAuditEntity takeoffAudit in entities)
			{
				foreach (TakeoffAuditActionEntity entity in takeoffAudit.Actions)
				{
					entity.Items = new TakeoffAuditItemEntityCollection();
					if (!items.ContainsKey(entity.Id))
						items.Add(entity.Id, entity);
				}
			}
			ReadTakeoffAuditItemEntities(items);
		}

		/// <summary>
		/// Reads every audit item in the estimate and adds each to the action its
		/// TakeoffAuditActionId names. Rows for actions not in the dictionary are dropped.
		/// </summary>
		private void ReadTakeoffAuditItemEntities(IDictionary<Int32, TakeoffAuditActionEntity> mainEntities)
		{
			// With no actions, no query runs.
			if (mainEntities.Count == 0)
				return;
			DbParameter[] parameters = 
                { 
                    Helper.CreateEstimateIdParameter()
                };
			Helper.ReadMultipleFromCommandText(@"
SELECT
    [TakeoffAuditItemId],
    [TakeoffAuditId],
    [TakeoffAuditActionId],
    [ItemId],
    [PhaseCode],
    [ItemCode],
    [PreviousPhaseCode],
    [PreviousItemCode],
    [ItemQuantity],
    [PreviousItemQuantity],
    [ItemSource],
    [ItemSourceName],
    [ItemRemovedAction],
    [SequenceNumber]
FROM
    [dbo].[TakeoffAuditItem]
WHERE
    [EstimateId] = @EstimateId ",
				parameters, mainEntities, ReadTakeoffAuditItemEntity,
				(collection, value) =>
				{
					TakeoffAuditActionEntity item;
					if (collection.TryGetValue(value.CurrentValues.TakeoffAuditActionId, out item))
						item.Items.Add(value);
				},
				collection =>
				{
					// The reset callback empties every keyed action's Items.
					foreach (TakeoffAuditActionEntity item in collection.Values)
					{
						item.Items.Clear();
					}
				});
		}

		/// <summary>
		/// Fills dimensions and items for a list of actions. Both queries are filtered by the first
		/// action's TakeoffAuditId, so only actions of that audit receive children.
		/// </summary>
		private void ReadRelatedEntities(IList<TakeoffAuditActionEntity> entities)
		{
			if (entities.Count == 0)
				return;
			bool readDimensions = TakeoffAuditActionEntity.ShouldReadWithDimensions(ReadOptions);
			bool readItems = TakeoffAuditActionEntity.ShouldReadWithItems(ReadOptions);
			// If neither dimensions nor items are wanted, the actions are left as they are,
			// without fresh collections.
			if (!readDimensions && !readItems)
				return;
			// Taken from the first action only. The list is expected to hold actions of a single
			// audit.
			Int32 takeoffAuditId = entities[0].CurrentValues.TakeoffAuditId;
			// Initialize the additional collections that are about to receive related children.
			Dictionary<Int32, TakeoffAuditActionEntity> mainEntitiesById = new Dictionary<Int32, TakeoffAuditActionEntity>();
			// Fresh collections are set only for the kinds that will be read. Actions are keyed by
			// Id, first instance winning.
			foreach (TakeoffAuditActionEntity entity in entities)
			{
				if (readDimensions)
					entity.Dimensions = new TakeoffAuditDimensionEntityCollection();
				if (readItems)
					entity.Items = new TakeoffAuditItemEntityCollection();
				if (!mainEntitiesById.ContainsKey(entity.Id))
					mainEntitiesById.Add(entity.Id, entity);
			}

			if (readDimensions)
			{
				DbParameter[] parameters = 
					{ 
						Helper.CreateEstimateIdParameter(),
						Helper.CreateParameter("TakeoffAuditId", takeoffAuditId)
					};
				Helper.ReadMultipleFromCommandText(@"
SELECT
    [TakeoffAuditDimensionId],
    [TakeoffAuditId],
    [TakeoffAuditActionId],
    [DimensionType],
    [Name],
    [Value],
    [FullPathDigitizerImage],
    [ImageHorzScale],
    [ImageVertScale],
    [ImageCountScale],
    [ImageScaleUnit],
    [OstXml],
    [SequenceNumber]
FROM
    [dbo].[TakeoffAuditDimension]
WHERE
    [EstimateId] = @EstimateId
    AND [TakeoffAuditId] = @TakeoffAuditId ",
					parameters, mainEntitiesById, ReadTakeoffAuditDimensionEntity,
					(collection, value) =>
					{
						TakeoffAuditActionEntity action;
						// Rows are routed by action id. A row whose action is not in the list is
						// dropped.
						if (collection.TryGetValue(value.CurrentValues.TakeoffAuditActionId, out action))
							action.Dimensions.Add(value);
					},
					collection =>
					{
						foreach (TakeoffAuditActionEntity takeoffAuditAction in collection.Values)
						{
							takeoffAuditAction.Dimensions.Clear();
						}
					});
			}

			if (readItems)
			{
				DbParameter[] parameters = 
					{ 
						Helper.CreateEstimateIdParameter(),
						Helper.CreateParameter("TakeoffAuditId", takeoffAuditId)
					};
				Helper.ReadMultipleFromCommandText(@"
SELECT
    [TakeoffAuditItemId],
    [TakeoffAuditId],
    [TakeoffAuditActionId],
    [ItemId],
    [PhaseCode],
    [ItemCode],
    [PreviousPhaseCode],
    [PreviousItemCode],
    [ItemQuantity],
    [PreviousItemQuantity],
    [ItemSource],
    [ItemSourceName],
    [ItemRemovedAction],
    [SequenceNumber]
FROM
    [dbo].[TakeoffAuditItem]
WHERE
    [EstimateId] = @EstimateId
    AND [TakeoffAuditId] = @TakeoffAuditId ",
					parameters, mainEntitiesById, ReadTakeoffAuditItemEntity,
					(collection, value) =>
					{
						TakeoffAuditActionEntity action;
						// Same routing for audit items, by TakeoffAuditActionId.
						if (collection.TryGetValue(value.CurrentValues.TakeoffAuditActionId, out action))
							action.Items.Add(value);
					},
					collection =>
					{
						foreach (TakeoffAuditActionEntity takeoffAuditAction in collection.Values)
						{
							takeoffAuditAction.Items.Clear();
						}
					});
				// Load item entities that belongs to each Takeoff Audit Item entity.
				if (TakeoffAuditItemEntity.ShouldReadWithItemEntity(ReadOptions))
				{
					// HACK: Get around the fact our Entity model doesn't have a reference to the TakeoffAuditEntity and hence its Actions.
					// This allows the Items to incorporate their appropriate Item Entities.
					// Read all the Items within the Estimate which were referenced by the Takeoff Audit of the current entities.
					IDictionary<Int32, EstimateItemEntity> items = ReadItemsInTakeoffAudit(takeoffAuditId);
					// Supply a single-element collection containing the parent takeoff audit of the actions.
					ResolvrenlaVioAuditItemItemEntities(new[] { entities[0].ParentEntity }, items);
				}
			}
		}

		/// <summary>
		/// Links each audit item to its estimate item. One query is scoped by the first entity's
		/// audit and action ids, so the list is expected to hold the items of one action.
		/// </summary>
		private void ReadRelatedEntities(IList<TakeoffAuditItemEntity> entities)
		{
			if (entities.Count == 0)
				return;
			bool readItemEntity = TakeoffAuditItemEntity.ShouldReadWithItemEntity(ReadOptions);
			bool readParentEntity = TakeoffAuditItemEntity.ShouldReadWithParentEntity(ReadOptions);
			if ((!readItemEntity) && (!readParentEntity))
				return;
			if (readItemEntity)
			{
				// These two ids scope the item query for the whole list.
				Int32 takeoffAuditId = entities[0].CurrentValues.TakeoffAuditId;
				Int32 takeoffAuditActionId = entities[0].CurrentValues.TakeoffAuditActionId;
				// Read all the Items within the Estimate which were referenced by the current item
				IDictionary<Int32, EstimateItemEntity> items = ReadItemsInTakeoffAuditAction(takeoffAuditId, takeoffAuditActionId);
				foreach (TakeoffAuditItemEntity entity in entities)
				{
					// Audit items without a positive ItemId are left unlinked.
					if (entity.CurrentValues.ItemId <= 0)
						continue;
					EstimateItemEntity item;
					// A missing id leaves item null, so the audit item's ItemEntity is set to
					// null.
					items.TryGetValue(entity.CurrentValues.ItemId, out item);
					entity.ItemEntity = item;
				}
			}
		}

		/// <summary>
		/// Reads the estimate items that the given takeoff audit refers to, keyed by Id, with
		/// related data attached.
		/// </summary>
		private IDictionary<Int32, EstimateItemEntity> ReadItemsInTakeoffAudit(Int32 takeoffAuditId)
		{
			DbParameter[] parameters =
				{
					Helper.CreateEstimateIdParameter(),
					Helper.CreateParameter("TakeoffAuditId", takeoffAuditId)
				};
			Dictionary<Int32, EstimateItemEntity> entities = new Dictionary<Int32, EstimateItemEntity>();
			// The add callback uses Dictionary.Add, so a second row with the same Id throws
			// ArgumentException. The reset callback empties the dictionary.
			Helper.ReadMultipleFromStoredProcedure("[dbo].[est_Item_SelectByTakeoffAuditId]", parameters, entities, ReadItemEntity,
				(collection, entity) => collection.Add(entity.Id, entity),
				collection => collection.Clear());
			// Values is passed as an ICollection<EstimateItemEntity>, and assemblies are included.
			// The dictionary keeps the same instances, so they come back with related data
			// attached.
			ReadRelatedEntities(entities.Values, false);
			return entities;
		}

		/// <summary>
		/// Same as ReadItemsInTakeoffAudit, narrowed to one action. A duplicate Id in the rows also
		/// throws here.
		/// </summary>
		private IDictionary<Int32, EstimateItemEntity> ReadItemsInTakeoffAuditAction(Int32 takeoffAuditId, Int32 takeoffAuditActionId)
		{
			DbParameter[] parameters =
				{
					Helper.CreateEstimateIdParameter(),
					Helper.CreateParameter("TakeoffAuditId", takeoffAuditId),
					Helper.CreateParameter("TakeoffAuditActionId", takeoffAuditActionId)
				};
			Dictionary<Int32, EstimateItemEntity> entities = new Dictionary<Int32, EstimateItemEntity>();
			Helper.ReadMultipleFromStoredProcedure("[dbo].[est_Item_SelectByTakeoffAuditActionId]", parameters, entities, ReadItemEntity,
				(collection, entity) => collection.Add(entity.Id, entity),
				collection => collection.Clear());
			ReadRelatedEntities(entities.Values, false);
			return entities;
		}

		/// <summary>
		/// Get the items returned by the specified command text, preceded by their count.
		/// </summary>
		/// <param name="entities">EstimateItemEntityCollection of items to be read or similar.</param>
		/// <param name="setCapacityAction">Action capable of setting the capacity of the entities collection.</param>
		/// <param name="commandText">Command Text for retrieving the filtered Items from the database.</param>
		private void ReadItems(EstimateItemEntityCollection entities, Action<Int32> setCapacityAction, string commandText)
		{
			// Only the estimate id is bound, so the command text must use @EstimateId and no other
			// parameter.
			DbParameter[] parameters = 
                { 
                    Helper.CreateEstimateIdParameter(),
                };
			// The count result comes first. setCapacityAction receives it, and then ReadItemEntity
			// maps each row.
			Helper.ReadMultipleFromCommandTextWithCount(commandText, parameters, entities, setCapacityAction, ReadItemEntity);
			ReadRelatedEntities(entities, false);
			// Must come after ReadRelatedEntities, which is where each item's assembly is
			// attached. Without it there would be no details to merge.
			ResolveUniqueItems(entities);
		}
		#endregion

		/// <summary>
		/// Writes items in batches through the bulk update and bulk insert procedures. Each item's
		/// CurrentValues supplies the table-valued rows, and the new id is written back to the
		/// entity.
		/// </summary>
		internal sealed class EstimateItemEntityWriterPolicy : SqlEntityWriterPolicy<EstimateItemEntity>
		{
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				// Runs before the bulk write is assembled, so any change it makes to the entities
				// is in place when the rows are built from CurrentValues.
				SetGroupPhasesIfNeeded(helper, transaction, entitiesInfo);
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
					"[dbo].[est_Item_BulkUpdate]",
					"[dbo].[est_Item_BulkInsert]",
					EstimateItemValues.CreateTableValuedParameterColumns, null,
					(entity, rowId, rows) => entity.CurrentValues.AddTableValuedParameterRow(rowId, rows), null,
					(entity, id) => entity.Id = id, 20, DefaultMaximumInsertOrUpdateBatchSize);
			}

			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				// Items are deleted in bulk, selected by Id through the bulk delete procedure.
				DeleteEntities(helper, transaction, entitiesInfo, e => e.Id, "[dbo].[est_Item_BulkDelete]", 5, DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, EstimateItemEntity entity)
			{
				// Single-entity path. The "Item" name and the isInsert flag pick the insert or
				// update parameters built by CurrentValues, and the returned id is assigned to the
				// entity.
				InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "Item",
					isInsert => entity.CurrentValues.CreateInsertUpdateParameters(isInsert));
			}

			/// <summary>
			/// Deletes one item by id within the transaction. A null helper or entity throws
			/// ArgumentNullException.
			/// </summary>
			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, EstimateItemEntity entity)
			{
				if (helper == null)
					throw new ArgumentNullException("helper");
				if (entity == null)
					throw new ArgumentNullException("entity");
				// An item with no positive Id has not been saved, so there is nothing to delete
				// and the call returns quietly.
				if (entity.Id <= 0)
					return;
				DbParameter[] parameters = 
                    { 
                        helper.CreateEstimateIdParameter(),
                        helper.CreateParameter("ItemId", entity.Id)
                    };
				helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_Item_Delete]", parameters);
			}
		}

		/// <summary>
		/// Same write pattern as items, for currency conversions. Rows and parameters come from the
		/// EstimateDB methods of MultiCurrencyConversionValues.
		/// </summary>
		internal sealed class CurrencyConversionEntityWriterPolicy : SqlEntityWriterPolicy<CurrencyConversionEntity>
		{
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
					"[dbo].[est_MultiCurrencyConversion_BulkUpdate]",
					"[dbo].[est_MultiCurrencyConversion_BulkInsert]",
					MultiCurrencyConversionValues.EstimateDBCreateTableValuedParameterColumns, null,
					(entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows), null,
					(entity, id) => entity.Id = id, 20, DefaultMaximumInsertOrUpdateBatchSize);
			}

			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				DeleteEntities(helper, transaction, entitiesInfo, e => e.Id, "[dbo].[est_MultiCurrencyConversion_BulkDelete]", 5, DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, CurrencyConversionEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "MultiCurrencyConversion", entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
			}

			/// <summary>
			/// Deletes one conversion by its MultiCurrencyConversionId. A null helper or entity
			/// throws, and a non-positive Id returns without a call.
			/// </summary>
			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, CurrencyConversionEntity entity)
			{
				if (helper == null)
					throw new ArgumentNullException("helper");
				if (entity == null)
					throw new ArgumentNullException("entity");
				if (entity.Id <= 0)
					return;
				DbParameter[] parameters = 
                    { 
                        helper.CreateEstimateIdParameter(),
                        helper.CreateParameter("MultiCurrencyConversionId", entity.Id)
                    };
				helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_MultiCurrencyConversion_Delete]", parameters);
			}
		}

		/// <summary>
		/// Takeoff audits can be inserted or updated, in bulk or singly, but single deletes throw
		/// NotSupportedException.
		/// </summary>
		internal sealed class TakeoffAuditEntityWriterPolicy : SqlEntityWriterPolicy<TakeoffAuditEntity>
		{
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
					"[dbo].[est_TakeoffAudit_BulkUpdate]",
					"[dbo].[est_TakeoffAudit_BulkInsert]",
					TakeoffAuditValues.EstimateDBCreateTableValuedParameterColumns, null,
					(entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows), null,
					(entity, id) => entity.Id = id, 20, DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, TakeoffAuditEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "TakeoffAudit", entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, TakeoffAuditEntity entity)
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Same write pattern for actions. Single deletes are not supported.
		/// </summary>
		internal sealed class TakeoffAuditActionEntityWriterPolicy : SqlEntityWriterPolicy<TakeoffAuditActionEntity>
		{
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
					"[dbo].[est_TakeoffAuditAction_BulkUpdate]",
					"[dbo].[est_TakeoffAuditAction_BulkInsert]",
					TakeoffAuditActionValues.EstimateDBCreateTableValuedParameterColumns, null,
					(entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows), null,
					(entity, id) => entity.Id = id, 20, DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override bool GetIsEntityWritable(TakeoffAuditActionEntity entity)
			{
				// An action is writable only when it is not null and its parent has a positive id.
				// An action under an unsaved audit is therefore held back.
				return ((entity != null) && (entity.ParentId > 0));
			}

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, TakeoffAuditActionEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "TakeoffAuditAction", entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, TakeoffAuditActionEntity entity)
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Dimension ids are long, as the typed lambdas show. Single deletes are not supported.
		/// </summary>
		internal sealed class TakeoffAuditDimensionEntityWriterPolicy : SqlEntityWriterPolicy<TakeoffAuditDimensionEntity>
		{
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
					"[dbo].[est_TakeoffAuditDimension_BulkUpdate]",
					"[dbo].[est_TakeoffAuditDimension_BulkInsert]",
					TakeoffAuditDimensionValues.EstimateDBCreateTableValuedParameterColumns, null,
					(entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows), null,
					(TakeoffAuditDimensionEntity entity, long id) => entity.Id = id, 20, DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, TakeoffAuditDimensionEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, (long id) => entity.Id = id, entity, "TakeoffAuditDimension", entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
			}

			internal override bool GetIsEntityWritable(TakeoffAuditDimensionEntity entity)
			{
				// A dimension is writable only when both its parent action and its takeoff audit
				// already have positive ids.
				return ((entity != null) && (entity.ParentId > 0) && (entity.TakeoffAuditId > 0));
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, TakeoffAuditDimensionEntity entity)
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Audit item ids are also long, and single deletes are not supported.
		/// </summary>
		internal sealed class TakeoffAuditItemEntityWriterPolicy : SqlEntityWriterPolicy<TakeoffAuditItemEntity>
		{
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
					"[dbo].[est_TakeoffAuditItem_BulkUpdate]",
					"[dbo].[est_TakeoffAuditItem_BulkInsert]",
					TakeoffAuditItemValues.EstimateDBCreateTableValuedParameterColumns, null,
					(entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows), null,
					(TakeoffAuditItemEntity entity, long id) => entity.Id = id, 20, DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, TakeoffAuditItemEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, (long id) => entity.Id = id, entity, "TakeoffAuditItem", entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
			}

			internal override bool GetIsEntityWritable(TakeoffAuditItemEntity entity)
			{
				// Same rule as dimensions: both the parent action and the takeoff audit must
				// already have positive ids.
				return ((entity != null) && (entity.ParentId > 0) && (entity.TakeoffAuditId > 0));
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, TakeoffAuditItemEntity entity)
			{
				throw new NotSupportedException();
			}
		}
	}
}
