/*
 * Reads and writes item-related data (material classes, item attachments and item job cost
 * categories) against either an estimate database or a standard database, choosing SQL text and
 * row readers by whether ConnectionInfo is an EstimateConnectionInfo. Query methods build
 * parameters and hand them to the shared Helper together with a row-reader delegate. They then
 * attach related entities as ReadOptions request, either through ReadCache or through other
 * strategies made by ServiceStrategyFactory. Item reads themselves come from subclasses through
 * the two abstract ReadItems members, which the attachment-parent lookup relies on. Nested writer
 * policies send attachment and material class inserts, updates and deletes through bulk or single
 * stored procedures on a caller's transaction.
 */
namespace DorriVia.Data.SqlClient
{
   using Sage;
   using System;
   using System.Collections.Generic;
   using System.Data;
   using System.Data.Common;
   using System.Data.SqlClient;
   using System.Linq;
   using DorriVia.Algorithms;
   using DorriVia.Data.EntityValues;

   /// <summary>
   /// Subclasses supply the two item reads; everything else here is shared and branches on the
   /// connection type at call time.
   /// </summary>
   internal abstract class SqlItemServiceStrategy : SqlServiceStrategy, IItemServiceStrategy
   {
      /// <summary>
      /// Passes its arguments straight to the base; the connection info given here decides, in
      /// every query below, which SQL text and row reader are used.
      /// </summary>
      internal SqlItemServiceStrategy(
         SqlServiceStrategyFactory serviceStrategyFactory,
         ConnectionInfo connectionInfo,
         EntityReadOptions readOptions,
         EntityReadCacheSet readCache)
         : base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
      {
      }

      #region Function Definitions

      #region IEntityServiceStrategy Implementation

      /// <summary>
      /// Delegates to the helper's count for the Item entity; the material class and attachment
      /// counts below follow the same pattern.
      /// </summary>
      public int ReadItemCount()
      {
         return this.Helper.ReadEntityCount("Item");
      }

      #endregion

      #region IItemServiceStrategy Implementation

      /// <summary>
      /// Implemented by subclasses: runs the named stored procedure with the given parameters and
      /// returns the items it yields.
      /// </summary>
      public abstract IList<ItemEntity> ReadItems(
         string storedProcedureName,
         IEnumerable<DbParameter> parameters);

      public MaterialClassEntityCollection ReadMaterialClasses()
      {
         // Only the estimate id parameter is passed, and the same stored procedure is used for
         // both connection kinds.
         var parameters = new[] { this.Helper.CreateEstimateIdParameter() };
         var entities = new MaterialClassEntityCollection();

         this.Helper.ReadMultipleFromStoredProcedure(
            "[dbo].[est_MaterialClass_Select]",
            parameters,
            entities,
            this.ReadMaterialClassEntity);

         // Sorting happens after loading, by name in the current culture ignoring case, so rows
         // named "beta" and "Alpha" come back as Alpha then beta whatever order the procedure
         // returns.
         entities.ItemsList.Sort(
            delegate(MaterialClassEntity x, MaterialClassEntity y)
            {
               return string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase);
            });

         return entities;
      }

      public MaterialClassEntity ReadMaterialClass(string materialClassName)
      {
         // A null or empty name returns null without querying the database.
         if (string.IsNullOrEmpty(materialClassName))
         {
            return null;
         }

         // The estimate query also filters by EstimateId, while the standard query matches on Name
         // alone; both select the same five columns, which ReadMaterialClassEntity reads with the
         // matching estimate or standard reader.
         string commandText = this.ConnectionInfo is EstimateConnectionInfo
            ? @"
SELECT
    [MaterialClassId],
    [Name],
    [VendorCompanyId],
    [VendorName],
    [Note]
FROM
    [dbo].[MaterialClass]
WHERE
    [EstimateId] = @EstimateId
    AND [Name] = @Name "
            : @"
SELECT
    [MaterialClassId],
    [Name],
    [VendorCompanyId],
    [VendorName],
    [Note]
FROM
    [dbo].[MaterialClass]
WHERE
    [Name] = @Name ";

         // The estimate id parameter is supplied in both cases even though only the estimate text
         // references it; the name parameter is sized 50.
         var parameters = new[]
         {
            this.Helper.CreateEstimateIdParameter(),
            this.Helper.CreateParameter("Name", materialClassName, 50)
         };

         // Returns whatever the helper's single-row read gives back; no related entities are
         // loaded for a material class.
         return
            this.Helper.ReadSingleFromCommandText(
               commandText,
               parameters,
               this.ReadMaterialClassEntity);
      }

      public int ReadMaterialClassCount()
      {
         return this.Helper.ReadEntityCount("MaterialClass");
      }

      public ItemAttachmentEntityCollection ReadItemAttachments()
      {
         // Evaluated once because it selects both statements of the batch.
         bool isEstimateServiceStrategy = this.ConnectionInfo is EstimateConnectionInfo;

         // The batch starts with a COUNT over the same filter as the row query, so the count
         // matches the number of rows that follow.
         string commandText = isEstimateServiceStrategy
            ? "SELECT COUNT(*) FROM [dbo].[ItemAttachment] WHERE [EstimateId] = @EstimateId"
            : "SELECT COUNT(*) FROM [dbo].[ItemAttachment]";

         // The semicolon separates the COUNT statement from the row SELECT appended next.
         commandText += ";";

         // The estimate variant adds ParentDataSourceId, matching the column set
         // ItemAttachmentValues.EstimateDBRead reads; the standard variant omits it.
         commandText +=
            isEstimateServiceStrategy
            ? @"
SELECT
    [ItemAttachmentId],
    [ItemId],
    [Name],
    [Data],
    [ParentDataSourceId]
FROM
    [dbo].[ItemAttachment]
WHERE
    [EstimateId] = @EstimateId "
            : @"
SELECT
    [ItemAttachmentId],
    [ItemId],
    [Name],
    [Data]
FROM
    [dbo].[ItemAttachment] ";

         // Appended after the whole batch, so it applies to the row SELECT only; both SELECT texts
         // end in a space, keeping the joined SQL valid.
         commandText += " ORDER BY  [Name]";

         var parameters = new[] { this.Helper.CreateEstimateIdParameter() };

         var entities = new ItemAttachmentEntityCollection();
         // The capacity callback is handed to the helper so the collection can be presized from
         // the count before rows are added through ReadItemAttachmentEntity.
         this.Helper.ReadMultipleFromCommandTextWithCount(
            commandText,
            parameters,
            entities,
            (int capacity) => entities.Capacity = capacity,
            this.ReadItemAttachmentEntity);

         // Parent items are attached afterwards in one batch read when ReadOptions ask for them.
         this.ReadRelatedEntities(entities);

         return entities;
      }

      public ItemAttachmentEntityCollection ReadItemAttachmentsByItemId(int itemId)
      {
         // Same column choice as ReadItemAttachments but filtered to one item; unlike that method,
         // no COUNT is run and no parent items are attached.
         string commandText = this.ConnectionInfo is EstimateConnectionInfo
            ? @"
SELECT
    [ItemAttachmentId],
    [ItemId],
    [Name],
    [Data],
    [ParentDataSourceId]
FROM
    [dbo].[ItemAttachment]
WHERE
    [EstimateId] = @EstimateId
    AND [ItemId] = @ItemId "
            : @"
SELECT
    [ItemAttachmentId],
    [ItemId],
    [Name],
    [Data]
FROM
    [dbo].[ItemAttachment]
WHERE
    [ItemId] = @ItemId ";

         commandText += " ORDER BY  [Name]";

         var parameters = new[]
         {
            this.Helper.CreateEstimateIdParameter(),
            this.Helper.CreateParameter(
               "ItemId",
               itemId)
         };

         var entities = new ItemAttachmentEntityCollection();

         this.Helper.ReadMultipleFromCommandText(
            commandText,
            parameters,
            entities,
            this.ReadItemAttachmentEntity);

         return entities;
      }

      public ItemAttachmentEntity ReadItemAttachmentByItemIdAndName(int itemId, string name)
      {
         // A null or empty name returns null without querying.
         if (string.IsNullOrEmpty(name))
         {
            return null;
         }

         // The name lookup is scoped to the item, and for estimates also to the estimate; the name
         // parameter is sized 100, twice the material class name size.
         string commandText = this.ConnectionInfo is EstimateConnectionInfo
            ? @"
SELECT
    [ItemAttachmentId],
    [ItemId],
    [Name],
    [Data],
    [ParentDataSourceId]
FROM
    [dbo].[ItemAttachment]
WHERE
    [EstimateId] = @EstimateId
    AND [ItemId] = @ItemId
    AND [Name] = @Name "
            : @"
SELECT
    [ItemAttachmentId],
    [ItemId],
    [Name],
    [Data]
FROM
    [dbo].[ItemAttachment]
WHERE
    [ItemId] = @ItemId
    AND [Name] = @Name ";

         var parameters = new[]
         {
            this.Helper.CreateEstimateIdParameter(),
            this.Helper.CreateParameter("ItemId", itemId),
            this.Helper.CreateParameter("Name", name, 100)
         };

         ItemAttachmentEntity entity =
            this.Helper.ReadSingleFromCommandText(
               commandText,
               parameters,
               this.ReadItemAttachmentEntity);

         // When no row matches, entity is null and ReadRelatedEntities returns at once, so the
         // method returns null.
         this.ReadRelatedEntities(entity);

         return entity;
      }

      public int ReadItemAttachmentCount()
      {
         return this.Helper.ReadEntityCount("ItemAttachment");
      }

      public void UpdateJobCostCategories(ItemEntity entity)
      {
         // Throws for a null entity; each of the five cost categories is then dereferenced, so
         // they must also be non-null.
         if (entity == null)
         {
            throw new ArgumentNullException("entity");
         }

         // Each job cost category is sent as a 12-character parameter in labor, material,
         // subcontract, equipment, other order, followed by the estimate id.
         var parameters = new[]
         {
            this.Helper.CreateParameter("LabJcCategory", entity.LaborCategory.JobCostCategory, 12),
            this.Helper.CreateParameter("MatJcCategory", entity.MaterialCategory.JobCostCategory, 12),
            this.Helper.CreateParameter("SubJcCategory", entity.SubcontractCategory.JobCostCategory, 12),
            this.Helper.CreateParameter("EqpJcCategory", entity.EquipmentCategory.JobCostCategory, 12),
            this.Helper.CreateParameter("OthJcCategory", entity.OtherCategory.JobCostCategory, 12),
            this.Helper.CreateEstimateIdParameter()
         };

         this.Helper.ExecuteNonReaderStoredProcedure("[dbo].[est_Item_UpdateJobCost]", parameters);
      }

      #endregion

      /// <summary>
      /// Orders items by phase code, then by item code, both case-insensitive in the current
      /// culture. Example: ("01","b") against ("01","A") has equal phases, so the item codes decide
      /// and A sorts first; string.Compare puts a null code before any non-null code.
      /// </summary>
      internal static int CompareByPhaseCodeItemCode(ItemEntity entity1, ItemEntity entity2)
      {
         int phaseComparison = string.Compare(entity1.PhaseCode, entity2.PhaseCode, StringComparison.CurrentCultureIgnoreCase);
         return phaseComparison != 0
            ? phaseComparison
            : string.Compare(entity1.ItemCode, entity2.ItemCode, StringComparison.CurrentCultureIgnoreCase);
      }

      /// <summary>
      /// Fills group phases only for items flagged SetGroupPhaseBeforeInsertOrUpdate; every entity
      /// in entitiesInfo is cast to ItemEntity, so the batch must hold only items.
      /// </summary>
      protected static void SetGroupPhasesIfNeeded(
         SqlCrudHelper helper,
         SqlTransaction transaction,
         ICollection<EntityWriteInfo> entitiesInfo)
      {
         var itemWriteInfos =
            entitiesInfo.Select(i => (ItemEntity)i.Entity).Where(e => e.SetGroupPhaseBeforeInsertOrUpdate).ToList();
         // With no flagged items it returns before reading phases, so unflagged batches cost no
         // extra query.
         if (itemWriteInfos.Count == 0)
            return;

         // Phases are read on the caller's transaction through ReadPhases and then applied to the
         // flagged items.
         var phases = ReadPhases(helper, transaction, entitiesInfo);
         PhaseHelper.SetGroupPhases(phases, itemWriteInfos);
      }

      /// <summary>
      /// Implemented by subclasses: returns items keyed by id for the given ids; callers use
      /// TryGetValue, so ids with no item may be absent.
      /// </summary>
      protected abstract IDictionary<int, ItemEntity> ReadItems(ICollection<int> identities);

      /// <summary>
      /// Batch form used for item lists: every option flag is computed once before the loop, and
      /// each related entity is resolved through ReadCache rather than by a per-item query.
      /// </summary>
      protected void ReadBaseRelatedEntities(IEnumerable<ItemEntity> entities)
      {
         bool readWithPhase = ItemEntity.ShouldReadWithPhase(ReadOptions);
         bool readWithGroupPhase = ItemEntity.ShouldReadWithGroupPhase(ReadOptions);
         bool readWithCrew = ItemEntity.ShouldReadWithCrew(ReadOptions);
         bool readWithTakeoffUnit = ItemEntity.ShouldReadWithTakeoffUnit(ReadOptions);
         bool readWithMaterialClass = ItemEntity.ShouldReadWithMaterialClass(ReadOptions);
         bool readWithOrderUnit = ItemCostCategory.ShouldReadWithOrderUnit(ReadOptions);
         bool readWithSubcategory = ItemCostCategory.ShouldReadWithSubcategory(ReadOptions);
         bool readWithWbsValues = ItemEntity.ShouldReadWithWbsValues(ReadOptions);
         // Starts empty so that, when attachments are not requested, no query is made and the
         // lookup is never consulted.
         IDictionary<int, ItemAttachmentEntityCollection> attachmentsByItemId =
            new Dictionary<int, ItemAttachmentEntityCollection>();
         bool readWithAttachments = ItemEntity.ShouldReadWithAttachments(ReadOptions);
         if (readWithAttachments)
         {
            // All attachments for the connection are read once and grouped by item id, instead of
            // one query per item.
            attachmentsByItemId = this.ReadAttachmentsByItemId();
         }

         foreach (ItemEntity entity in entities)
         {
            if (readWithPhase)
            {
               entity.Phase = this.ReadCache.PhaseCache.Resolve(this.ServiceStrategyFactory, entity.PhaseCode);
            }

            if (readWithGroupPhase)
            {
               entity.GroupPhase = this.ReadCache.PhaseCache.Resolve(this.ServiceStrategyFactory, entity.GroupPhaseCode);
            }

            if (readWithCrew)
            {
               entity.Crew = this.ReadCache.CrewCache.Resolve(this.ServiceStrategyFactory, entity.CrewId);
            }

            if (readWithTakeoffUnit)
            {
               entity.TakeoffUnit = this.ReadCache.UnitByNameCache.Resolve(this.ServiceStrategyFactory, entity.TakeoffUnitName);
            }

            if (readWithMaterialClass)
            {
               entity.MaterialClass = this.ReadCache.MaterialClassCache.Resolve(this.ServiceStrategyFactory, entity.MaterialClassName);
            }

            if (readWithWbsValues)
            {
               entity.WbsValues = this.ReadCache.GetWbsValuePerWbsIndex(this.ServiceStrategyFactory, entity.CurrentValues.Wbs);
            }

            if (readWithAttachments)
            {
               ItemAttachmentEntityCollection attachments;
               // Items with no attachments get an empty collection rather than null. Example: with
               // attachments only for items 7 and 9, item 8 receives a new empty collection.
               if (!attachmentsByItemId.TryGetValue(entity.Id, out attachments))
               {
                  attachments = new ItemAttachmentEntityCollection();
               }

               entity.Attachments = attachments;
            }

            // Order unit and subcategory are resolved for every cost category of every item, each
            // through its own cache.
            foreach (ItemCostCategory category in entity.AllCategories)
            {
               if (readWithOrderUnit)
               {
                  category.OrderUnit = this.ReadCache.UnitByNameCache.Resolve(this.ServiceStrategyFactory, category.OrderUnitName);
               }

               if (readWithSubcategory)
               {
                  category.Subcategory = this.ReadCache.SubcategoryCache.Resolve(this.ServiceStrategyFactory, category.SubcategoryId);
               }
            }
         }
      }

      /// <summary>
      /// Single-item form: where the batch form uses caches, this one reads phase, crew and
      /// material class through newly created strategies and queries the item's attachments
      /// directly; takeoff unit, WBS values, order unit and subcategory still go through ReadCache.
      /// </summary>
      protected void ReadBaseRelatedEntities(ItemEntity entity)
      {
         if (entity == null)
         {
            return;
         }

         bool readWithPhase = ItemEntity.ShouldReadWithPhase(ReadOptions);
         bool readWithGroupPhase = ItemEntity.ShouldReadWithGroupPhase(ReadOptions);
         // The phase strategy is created only when at least one of the two phase reads is
         // requested, and is shared by both.
         if (readWithPhase || readWithGroupPhase)
         {
            IPhaseServiceStrategy phaseServiceStrategy =
               this.ServiceStrategyFactory.CreatePhaseServiceStrategy(this.ConnectionInfo, ReadOptions, ReadCache);
            if (readWithPhase)
            {
               entity.Phase = phaseServiceStrategy.ReadPhase(entity.PhaseCode);
            }

            if (readWithGroupPhase)
            {
               entity.GroupPhase = phaseServiceStrategy.ReadPhase(entity.GroupPhaseCode);
            }
         }

         if (ItemEntity.ShouldReadWithCrew(ReadOptions))
         {
            ICrewServiceStrategy crewServiceStrategy =
               this.ServiceStrategyFactory.CreateCrewServiceStrategy(this.ConnectionInfo, ReadOptions, ReadCache);
            entity.Crew = crewServiceStrategy.ReadCrewById(entity.CrewId);
         }

         if (ItemEntity.ShouldReadWithTakeoffUnit(ReadOptions))
         {
            entity.TakeoffUnit = ReadCache.UnitByNameCache.Resolve(ServiceStrategyFactory, entity.TakeoffUnitName);
         }

         if (ItemEntity.ShouldReadWithAttachments(ReadOptions))
         {
            // Runs one query for this item's attachments; that query attaches no parent items.
            entity.Attachments =
               this.ReadItemAttachmentsByItemId(
                  entity.Id);
         }

         if (ItemEntity.ShouldReadWithMaterialClass(ReadOptions))
         {
            IItemServiceStrategy strategy;
            // An estimate connection gets the estimate strategy; any other connection is cast to
            // StandardDBConnectionInfo, which throws InvalidCastException if it is neither.
            var estimateConnection = this.ConnectionInfo as EstimateConnectionInfo;
            if (estimateConnection != null)
            {
               strategy =
                  this.ServiceStrategyFactory.CreateEstimateItemServiceStrategy(estimateConnection, ReadOptions, ReadCache);
            }
            else
            {
               strategy =
                  this.ServiceStrategyFactory.CreateStandardDBItemServiceStrategy(
                     (StandardDBConnectionInfo)this.ConnectionInfo,
                     ReadOptions,
                     ReadCache);
            }

            // ReadMaterialClass returns null for a null or empty name without querying.
            entity.MaterialClass =
               strategy.ReadMaterialClass(entity.MaterialClassName);
         }

         if (ItemEntity.ShouldReadWithWbsValues(ReadOptions))
         {
            entity.WbsValues = ReadCache.GetWbsValuePerWbsIndex(ServiceStrategyFactory, entity.CurrentValues.Wbs);
         }

         {
            // The braces only limit the scope of these two flags; the loop matches the batch
            // form's per-category resolution.
            bool readWithOrderUnit = ItemCostCategory.ShouldReadWithOrderUnit(this.ReadOptions);
            bool readWithSubcategory = ItemCostCategory.ShouldReadWithSubcategory(this.ReadOptions);
            foreach (ItemCostCategory category in entity.AllCategories)
            {
               if (readWithOrderUnit)
                  category.OrderUnit = this.ReadCache.UnitByNameCache.Resolve(this.ServiceStrategyFactory, category.OrderUnitName);
               if (readWithSubcategory)
                  category.Subcategory = this.ReadCache.SubcategoryCache.Resolve(this.ServiceStrategyFactory, category.SubcategoryId);
            }
         }
      }

      /// <summary>
      /// Reads all phases through a short-lived strategy factory that reuses the caller's
      /// connection and transaction, so the read runs inside the ongoing write.
      /// </summary>
      private static ICollection<PhaseEntity> ReadPhases(
         SqlCrudHelper helper,
         SqlTransaction transaction,
         IEnumerable<EntityWriteInfo> entitiesInfo)
      {
         // The two usings unwind in reverse, so the AutoCleanup action, which re-registers the
         // connection info with a null connection and transaction, runs before the factory itself
         // is disposed.
         using (SqlServiceStrategyFactory strategyFactory =
            (SqlServiceStrategyFactory)helper.ConnectionInfo.CreateServiceStrategyFactory())
         using (
            new AutoCleanup(
               () => strategyFactory.AddReplaceConnection(helper.ConnectionInfo, null, null)))
         {
            // Registers the transaction's own connection and transaction for this connection info
            // before any strategy is created from the factory.
            strategyFactory.AddReplaceConnection(helper.ConnectionInfo, transaction.Connection, transaction);

            // Read options and cache are built from the entities being written, because the method
            // is static and has no strategy options of its own.
            EntityReadOptions readOptions = ComputeReadOptions(entitiesInfo);
            EntityReadCacheSet readCache = new EntityReadCacheSet(helper.ConnectionInfo, readOptions);
            var strategy =
               strategyFactory.CreatePhaseServiceStrategy(
                  helper.ConnectionInfo,
                  readOptions,
                  readCache);

            // Returns every phase; matching them to the items is left to
            // PhaseHelper.SetGroupPhases.
            return strategy.ReadPhases();
         }
      }

      /// <summary>
      /// Merges the entities' read options into one set for the phase read. Entities without
      /// options are skipped; the first with ReadWithAll sets ReadWithAll and ends the scan.
      /// Otherwise any entity whose options would read a phase's Unit adds UnitEntity. Example:
      /// null options followed by options requesting Unit from Phase yields options reading
      /// UnitEntity only; an empty input yields default options.
      /// </summary>
      private static EntityReadOptions ComputeReadOptions(IEnumerable<EntityWriteInfo> entitiesInfo)
      {
         var readOptions = new EntityReadOptions();
         foreach (EntityWriteInfo entityInfo in entitiesInfo)
         {
            if (entityInfo.Entity.ReadOptions != null)
            {
               if (entityInfo.Entity.ReadOptions.ReadWithAll)
               {
                  readOptions.ReadWithAll = true;
                  break;
               }

               if (entityInfo.Entity.ReadOptions.ShouldReadWith(typeof(PhaseEntity), typeof(UnitEntity), "Unit"))
               {
                  readOptions.ReadWithType(typeof(UnitEntity));
               }
            }
         }

         return readOptions;
      }

      /// <summary>
      /// Attaches parent items to a batch of attachments with a single ReadItems call over the
      /// distinct item ids. Example: attachments on items 7, 7 and 9 request {7, 9}.
      /// </summary>
      private void ReadRelatedEntities(ItemAttachmentEntityCollection entities)
      {
         // Returns without reading when the options do not ask for parent entities.
         if (!ItemAttachmentEntity.ShouldReadWithParentEntity(ReadOptions))
         {
            return;
         }

         HashSet<int> itemIds = new HashSet<int>();
         foreach (ItemAttachmentEntity entity in entities)
         {
            itemIds.Add(entity.ItemId);
         }

         IDictionary<int, ItemEntity> itemsById = this.ReadItems(itemIds);
         foreach (ItemAttachmentEntity entity in entities)
         {
            ItemEntity item;
            // TryGetValue leaves item null when an id was not returned, so such an attachment gets
            // a null ParentEntity.
            itemsById.TryGetValue(entity.ItemId, out item);

            entity.ParentEntity = item;
         }
      }

      /// <summary>
      /// Single-attachment form: reads the parent item by id through a newly created estimate or
      /// standard item strategy that shares this strategy's ReadOptions and ReadCache.
      /// </summary>
      private void ReadRelatedEntities(ItemAttachmentEntity entity)
      {
         if (entity == null)
         {
            return;
         }

         if (!ItemAttachmentEntity.ShouldReadWithParentEntity(ReadOptions))
         {
            return;
         }

         var estimateConnection = this.ConnectionInfo as EstimateConnectionInfo;
         if (estimateConnection != null)
         {
            IEstimateItemServiceStrategy parentStrategyEstimate =
               this.ServiceStrategyFactory.CreateEstimateItemServiceStrategy(
                  estimateConnection,
                  ReadOptions,
                  ReadCache);

            entity.ParentEntity = parentStrategyEstimate.ReadItemById(entity.ItemId);
         }
         else
         {
            // A non-estimate connection is cast to StandardDBConnectionInfo, which throws if it is
            // some other type.
            var standardConnection = (StandardDBConnectionInfo)this.ConnectionInfo;
            IStandardDBItemServiceStrategy parentStrategyStandard =
               this.ServiceStrategyFactory.CreateStandardDBItemServiceStrategy(
                  standardConnection,
                  ReadOptions,
                  ReadCache);

            entity.ParentEntity = parentStrategyStandard.ReadItemById(entity.ItemId);
         }
      }

      #region Cache Strategies

      /// <summary>
      /// Reads every attachment for this connection through a separate item strategy built with new
      /// default read options and its own cache, so that nested read follows those options instead
      /// of this strategy's.
      /// </summary>
      private IDictionary<int, ItemAttachmentEntityCollection> ReadAttachmentsByItemId()
      {
         EntityReadOptions options = new EntityReadOptions();
         EntityReadCacheSet cache = new EntityReadCacheSet(this.ConnectionInfo, options);
         IItemServiceStrategy itemServiceStrategy;
         var estimateConnection = this.ConnectionInfo as EstimateConnectionInfo;
         if (estimateConnection != null)
         {
            itemServiceStrategy = this.ServiceStrategyFactory.CreateEstimateItemServiceStrategy(
               estimateConnection,
               options,
               cache);
         }
         else
         {
            itemServiceStrategy = this.ServiceStrategyFactory.CreateStandardDBItemServiceStrategy(
               (StandardDBConnectionInfo)this.ConnectionInfo,
               options,
               cache);
         }

         var attachments = itemServiceStrategy.ReadItemAttachments();
         // The attachments are also added to this strategy's ReadCache attachment cache.
         this.ReadCache.ItemAttachmentCache.AddAll(attachments);

         // Groups attachments by ItemId. Example: (item 7, "a"), (item 7, "b"), (item 9, "c")
         // becomes {7: [a, b], 9: [c]}, each group keeping the query's name order.
         var result = new Dictionary<int, ItemAttachmentEntityCollection>();
         foreach (ItemAttachmentEntity attachment in attachments)
         {
            ItemAttachmentEntityCollection itemAttachments;
            if (!result.TryGetValue(attachment.ItemId, out itemAttachments))
            {
               itemAttachments = new ItemAttachmentEntityCollection();
               result.Add(attachment.ItemId, itemAttachments);
            }

            itemAttachments.Add(attachment);
         }

         return result;
      }
      #endregion

      /// <summary>
      /// Row reader for attachment queries; the estimate reader matches the estimate column set
      /// that includes ParentDataSourceId. Entities come back Unchanged and carry this strategy's
      /// connection and read options.
      /// </summary>
      private ItemAttachmentEntity ReadItemAttachmentEntity(IDataRecord reader)
      {
         var values =
            this.ConnectionInfo is EstimateConnectionInfo
               ? ItemAttachmentValues.EstimateDBRead(reader)
               : ItemAttachmentValues.StandardDBRead(reader);

         var entity =
            new ItemAttachmentEntity(values, EntityState.Unchanged)
            {
               ConnectionInfo = this.ConnectionInfo,
               ReadOptions = this.ReadOptions
            };

         return entity;
      }

      /// <summary>
      /// Row reader for material class queries, choosing the estimate or standard reader by
      /// connection type; entities start Unchanged with this strategy's connection and read
      /// options.
      /// </summary>
      private MaterialClassEntity ReadMaterialClassEntity(IDataRecord reader)
      {
         var values =
            this.ConnectionInfo is EstimateConnectionInfo
               ? MaterialClassValues.EstimateDBRead(reader)
               : MaterialClassValues.StandardDBRead(reader);

         var entity =
            new MaterialClassEntity(values, EntityState.Unchanged)
            {
               ConnectionInfo = this.ConnectionInfo,
               ReadOptions = this.ReadOptions
            };

         return entity;
      }

      #region Helper Classes

      /// <summary>
      /// Write policy for item attachments, sending batches to bulk stored procedures and single
      /// deletes to the single-row procedure.
      /// </summary>
      internal sealed class ItemAttachmentEntityWriterPolicy : SqlEntityWriterPolicy<ItemAttachmentEntity>
      {
         public override void InsertOrUpdateEntities(
            EntityWriteContext context,
            SqlCrudHelper helper,
            SqlTransaction transaction,
            ICollection<EntityWriteInfo> entitiesInfo)
         {
            // When two or more attachments in the batch have a changed name, retries are off and
            // the batch size is unbounded so all rows go in one call; otherwise 20 retries and the
            // default batch size apply. Example: three attachments with two renamed give 0 retries
            // and int.MaxValue.
            bool twoOrMoreNamesModified = TwoOrMoreNamesModified(entitiesInfo);
            int replicationRetryCount = twoOrMoreNamesModified ? 0 : 20;
            int maximumBatchSize = twoOrMoreNamesModified ? int.MaxValue : DefaultMaximumInsertOrUpdateBatchSize;

            InsertOrUpdateEntities(
               context,
               helper,
               transaction,
               entitiesInfo,
               "[dbo].[est_ItemAttachment_BulkUpdate]",
               "[dbo].[est_ItemAttachment_BulkInsert]",
               ItemAttachmentValues.EstimateDBCreateTableValuedParameterColumns,
               ItemAttachmentValues.StandardDBCreateTableValuedParameterColumns,
               (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
               (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
               (entity, id) => entity.Id = id,
               replicationRetryCount,
               maximumBatchSize);
         }

         public override void DeleteEntities(
            SqlCrudHelper helper,
            SqlTransaction transaction,
            ICollection<EntityWriteInfo> entitiesInfo)
         {
            // Bulk delete keyed by attachment Id; the numeric arguments go to the base unchanged.
            DeleteEntities(
               helper,
               transaction,
               entitiesInfo,
               (ItemAttachmentEntity e) => e.Id,
               "[dbo].[est_ItemAttachment_BulkDelete]",
               5,
               DefaultMaximumInsertOrUpdateBatchSize);
         }

         internal override void InsertOrUpdate(
            EntityWriteContext context,
            SqlCrudHelper helper,
            SqlTransaction transaction,
            ItemAttachmentEntity entity)
         {
            // Single-row write: the setter stores the id produced by the base, and both parameter
            // builders are handed over so either connection kind can be served.
            this.InsertOrUpdate(
               context,
               helper,
               transaction,
               id => entity.Id = id,
               entity,
               "ItemAttachment",
               entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
               entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
         }

         /// <summary>
         /// An attachment is writable only when it is non-null and its ItemId is above zero; ItemId
         /// 0 is refused.
         /// </summary>
         internal override bool GetIsEntityWritable(ItemAttachmentEntity entity)
         {
            return (entity != null && entity.ItemId > 0);
         }

         protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, ItemAttachmentEntity entity)
         {
            if (helper == null)
            {
               throw new ArgumentNullException("helper");
            }

            if (entity == null)
            {
               throw new ArgumentNullException("entity");
            }

            // Attachments with no stored id (Id 0 or less) or that are not writable are skipped
            // without error.
            if (entity.Id <= 0 || !this.GetIsEntityWritable(entity))
            {
               return;
            }

            var parameters = new[]
            {
               helper.CreateEstimateIdParameter(),
               helper.CreateParameter("ItemAttachmentId", entity.Id)
            };

            helper.ExecuteNonReaderStoredProcedure(
               transaction,
               "[dbo].[est_ItemAttachment_Delete]",
               parameters);
         }

         /// <summary>
         /// Returns true at the second renamed attachment; every entity is cast to
         /// ItemAttachmentEntity, so a batch holding other types throws.
         /// </summary>
         private static bool TwoOrMoreNamesModified(IEnumerable<EntityWriteInfo> entitiesInfo)
         {
            int countOfNamesModified = 0;
            foreach (EntityWriteInfo entityInfo in entitiesInfo)
            {
               ItemAttachmentEntity itemAttachment = (ItemAttachmentEntity)entityInfo.Entity;
               if (itemAttachment.IsNameModified)
               {
                  countOfNamesModified++;

                  if (countOfNamesModified >= 2)
                     return true;
               }
            }

            return false;
         }
      }

      /// <summary>
      /// Write policy for material classes, with the same batching rules as the attachment policy
      /// but no writability check on delete.
      /// </summary>
      internal sealed class MaterialClassEntityWriterPolicy : SqlEntityWriterPolicy<MaterialClassEntity>
      {
         public override void InsertOrUpdateEntities(
            EntityWriteContext context,
            SqlCrudHelper helper,
            SqlTransaction transaction,
            ICollection<EntityWriteInfo> entitiesInfo)
         {
            // Same rule as attachments: two or more renamed classes mean 0 retries and one
            // unbounded batch, otherwise 20 retries and the default size.
            bool twoOrMoreNamesModified = TwoOrMoreNamesModified(entitiesInfo);
            int replicationRetryCount = twoOrMoreNamesModified ? 0 : 20;
            int maximumBatchSize = twoOrMoreNamesModified ? int.MaxValue : DefaultMaximumInsertOrUpdateBatchSize;

            InsertOrUpdateEntities(
               context,
               helper,
               transaction,
               entitiesInfo,
               "[dbo].[est_MaterialClass_BulkUpdate]",
               "[dbo].[est_MaterialClass_BulkInsert]",
               MaterialClassValues.EstimateDBCreateTableValuedParameterColumns,
               MaterialClassValues.StandardDBCreateTableValuedParameterColumns,
               (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
               (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
               (entity, id) => entity.Id = id,
               replicationRetryCount,
               maximumBatchSize);
         }

         public override void DeleteEntities(
            SqlCrudHelper helper,
            SqlTransaction transaction,
            ICollection<EntityWriteInfo> entitiesInfo)
         {
            // Bulk delete keyed by material class Id with the same batch arguments as attachments.
            DeleteEntities(
               helper,
               transaction,
               entitiesInfo,
               (MaterialClassEntity e) => e.Id,
               "[dbo].[est_MaterialClass_BulkDelete]",
               5,
               DefaultMaximumInsertOrUpdateBatchSize);
         }

         internal override void InsertOrUpdate(
            EntityWriteContext context,
            SqlCrudHelper helper,
            SqlTransaction transaction,
            MaterialClassEntity entity)
         {
            // Single-row write using the MaterialClass table name and both parameter builders; the
            // setter stores the resulting id.
            this.InsertOrUpdate(
               context,
               helper,
               transaction,
               id => entity.Id = id,
               entity,
               "MaterialClass",
               entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
               entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
         }

         protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, MaterialClassEntity entity)
         {
            if (helper == null)
            {
               throw new ArgumentNullException("helper");
            }

            if (entity == null)
            {
               throw new ArgumentNullException("entity");
            }

            // Only unsaved classes (Id 0 or less) are skipped; there is no writability test here.
            if (entity.Id <= 0)
            {
               return;
            }

            var parameters = new[]
            {
               helper.CreateEstimateIdParameter(),
               helper.CreateParameter("MaterialClassId", entity.Id)
            };

            helper.ExecuteNonReaderStoredProcedure(
               transaction,
               "[dbo].[est_MaterialClass_Delete]",
               parameters);
         }

         /// <summary>
         /// Returns true at the second renamed class; every entity is cast to MaterialClassEntity.
         /// </summary>
         private static bool TwoOrMoreNamesModified(IEnumerable<EntityWriteInfo> entitiesInfo)
         {
            int countOfNamesModified = 0;
            foreach (EntityWriteInfo entityInfo in entitiesInfo)
            {
               MaterialClassEntity materialClass = (MaterialClassEntity)entityInfo.Entity;
               if (materialClass.IsNameModified)
               {
                  countOfNamesModified++;

                  if (countOfNamesModified >= 2)
                     return true;
               }
            }

            return false;
         }
      }
      #endregion
      #endregion
   }
}
