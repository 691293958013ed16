namespace renlaVio.CYTEREL.Addin.Utils {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Database;
    using Models;
    using Models.Entities;
    using Shared.Utils;

    /// <summary>
    /// Provides methods to reflect data from database.
    /// </summary>
    internal class DatabaseProvider {
        /// <summary>
        /// An instance of the <see cref="BaseDbContext"/> class.
        /// </summary>
        private readonly BaseDbContext m_BaseContext;

        /// <summary>
        /// An instance of the <see cref="ObjectEntityDbContext"/> class.
        /// </summary>
        private readonly ObjectEntityDbContext m_ObjectContext;

        /// <summary>
        /// An instance of the <see cref="ObjectStateEntityDbContext"/> class.
        /// </summary>
        private readonly ObjectStateEntityDbContext m_ObjectStateContext;

        /// <summary>
        /// An instance of the <see cref="VersionController"/> class.
        /// </summary>
        private readonly VersionController m_VersionController;

        /// <summary>
        /// An instance of the <see cref="DuplicateController"/> class.
        /// </summary>
        private readonly DuplicateController m_DuplicateController;

        /// <summary>
        /// An instance of the <see cref="DescriptionDbContext"/> class.
        /// </summary>
        private readonly DescriptionDbContext m_DescriptionContext;

        public DatabaseProvider() {
            m_BaseContext = new BaseDbContext();
            m_DescriptionContext = new DescriptionDbContext(m_BaseContext);
            m_ObjectContext = new ObjectEntityDbContext(m_BaseContext);
            m_ObjectStateContext = new ObjectStateEntityDbContext(m_BaseContext);
            m_VersionController = new VersionController(m_BaseContext);
            m_DuplicateController = new DuplicateController(m_BaseContext);
        }

        public ObjectEntity GetObject(long rowId) {
            var objectEntity = m_ObjectContext.GetObject(rowId);
            if (objectEntity != null) {
                // The description is looked up by the object's model item guid, not by its row id.
                objectEntity.DescriptionObject = m_DescriptionContext.GetEntityById(objectEntity.ModelItemId);
            }
            return objectEntity;
        }

        /// <summary>
        /// Returns specific object by the guid.
        /// The logic is to select all ids that columns has ModelItemId value the same as guid.
        /// Then select the minimum id and load object.
        /// </summary>
        /// <param name="guid"> A value of the unique object guid. </param>
        /// <returns> An instance of the corresponded <see cref="ObjectEntity"/>. </returns>
        public ObjectEntity GetObject(Guid guid) {
            // Only positive ids are kept, so zero or negative ids from the query are never loaded.
            var ids = m_BaseContext
                .SelectObjectIds(guid)
                .Where(x => x > 0);
            if (!ids.Any()) {
                return null;
            }
            // When several rows share the guid, the one with the lowest row id is returned.
            return GetObject(ids.Min());
        }

        public IEnumerable<ObjectEntity> GetObjects(Guid guid) {
            var ids = m_BaseContext
                .SelectObjectIds(guid)
                .Where(x => x > 0);
            if (!ids.Any()) {
                return Enumerable.Empty<ObjectEntity>();
            }
            // The result is lazy: each enumeration runs the id query again and loads every object
            // anew through the row-id overload.
            return ids.Select(x => GetObject(x));
        }

        /// <summary>
        /// Returns collection of the object ids that belong to item.
        /// </summary>
        /// <param name="id"> A value of the selected item row id. </param>
        /// <returns> A collection of selected objects ids. </returns>
        public IEnumerable<long> GetObjectsIdsFromItem(long id) {
            return m_BaseContext.SelectChildrenIds(BaseDbContext.Takeoff.Objects.DbTableName, id);
        }

        /// <summary>
        /// Returns collection of the object ids that belong to each item.
        /// </summary>
        /// <param name="groupId"> A value of the root id. </param>
        /// <returns> A collection of selected objects ids. </returns>
        public IEnumerable<long> GetObjectsIdsFromGroup(long groupId) {
            // Items of nested groups are included, because the item ids come from the recursive
            // group walk.
            foreach (var childId in GetItemsIdsFromGroup(groupId)) {
                foreach (var item in GetObjectsIdsFromItem(childId)) {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Returns collection of the item ids that belong to group and its child groups.
        /// </summary>
        /// <param name="groupId"> A value of the selected group row id. </param>
        /// <returns> A collection of selected item ids. </returns>
        public IEnumerable<long> GetItemsIdsFromGroup(long groupId) {
            // Items directly under this group are returned before the items of its child groups,
            // which are visited depth first.
            var items = m_BaseContext.SelectChildrenIds(BaseDbContext.Takeoff.Items.DbTableName, groupId);
            {
                foreach (var item in items)
                    yield return item;
            }
            var groups = m_BaseContext.SelectChildrenIds(BaseDbContext.Takeoff.ItemGroups.DbTableName, groupId);
            foreach (var childGroup in groups) {
                foreach (var item in GetItemsIdsFromGroup(childGroup)) {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Returns collection of the object ids of each guid.
        /// </summary>
        /// <param name="collection">A collection of guids.</param>
        /// <returns>A collection of object ids.</returns>
        public IEnumerable<long> ReflectModelGuids(IEnumerable<Guid> collection) {
            // A guid may map to several object rows; all of them are returned, with non-positive
            // ids dropped.
            return collection
                .SelectMany(m_BaseContext.SelectObjectIds)
                .Where(x => x > 0);
        }

        /// <summary>
        /// Returns full wbs path of the item in format "GroupWbs.ItemWwbs"
        /// </summary>
        /// <param name="itemId">Id of selected item.</param>
        /// <returns>Full item wbs path.</returns>
        public string GetFullItemWBS(long itemId) {
            var result = new List<string>();
            var itemsId = itemId;
            var tableNameItems = BaseDbContext.Takeoff.Items.DbTableName;
            var tableNameItemGroups = BaseDbContext.Takeoff.ItemGroups.DbTableName;
            while (itemsId != 0) {
                // first record will be from "items" table,
                // so there this string will be filled till activeItemId has value
                var tableName = result.Any() ? tableNameItemGroups : tableNameItems;
                var parentId = m_BaseContext.SelectParentEntityId(tableName, itemsId);
                var wbs = m_BaseContext.SelectParentEntityWBS(tableName, itemsId);
                itemsId = parentId;
                result.Add(wbs);
            }
            // Segments are collected from the item upward, so reversing puts the root group first;
            // for an item "3" under group "2" under group "1" the result is "1.2.3" when the
            // delimiter is a point.
            return string.Join(AppConstants.PointDelimiter, result.Reverse<string>());
        }

        /// <summary>
        /// Returns full WBS value of object including parent groups.
        /// </summary>
        /// <param name="objectId">A value of object row Id</param>
        /// <returns>A string contains all WBS values divided by the point.</returns>
        public string GetFullObjectWBS(long objectId) {
            // The recursive query is tried first; the step-by-step walk below runs only when it
            // returns nothing.
            var result = m_BaseContext.GetRecursiveWBS(objectId);
            if (!result.Any()) {
                var id = objectId;
                var tableName = string.Empty;
                while (id != 0) {
                    // The first segment comes from the objects table, the second from the items
                    // table and every later one from item groups, so the segment count decides
                    // which table the current id belongs to.
                    if (result.Count == 0) {
                        tableName = BaseDbContext.Takeoff.Objects.DbTableName;
                    } else if (result.Count == 1) {
                        tableName = BaseDbContext.Takeoff.Items.DbTableName;
                    } else {
                        tableName = BaseDbContext.Takeoff.ItemGroups.DbTableName;
                    }
                    var parentId = m_BaseContext.SelectParentEntityId(tableName, id);
                    var wbs = m_BaseContext.SelectParentEntityWBS(tableName, id);
                    id = parentId;
                    result.Add(wbs);
                }
            }
            // Segments are added from the object upward, so they are reversed to put the outermost
            // group first.
            return string.Join(AppConstants.PointDelimiter, result.Reverse<string>());
        }

        /// <summary>
        /// Returns the name of the parent item.
        /// </summary>
        /// <param name="itemId">A value of the child item id.</param>
        /// <returns>A value of parent item name.</returns>
        public string GetParentItemName(long itemId) {
            if (itemId == 0) {
                return string.Empty;
            }
            // The parent is read from the objects table, so the id passed in is treated as an
            // object row id, and its parent's name is then read from the items table.
            var parentId = m_BaseContext.SelectParentEntityId(BaseDbContext.Takeoff.Objects.DbTableName, itemId);
            return m_BaseContext.SelectRecordName(BaseDbContext.Takeoff.Items.DbTableName, parentId);
        }

        /// <summary>
        /// Checks existence of the takeoff in specific model item.
        /// </summary>
        /// <param name="modelItemId">A value of the selected guid.</param>
        /// <returns><c>True</c> if object is exist. Otherwise <c>false</c>.</returns>
        public bool IsModelItemHasTakeoff(Guid modelItemId) {
            return m_ObjectContext.RecordExists(modelItemId);
        }

        public void UpdateRows(IEnumerable<Guid> modelItemIds, string variableName, string value) {
            var modelColumnName = BaseDbContext.Takeoff.Objects.ModelItemId.Name;
            var tableName = BaseDbContext.Takeoff.Objects.DbTableName;
            // The column is resolved once from the first guid's object and then used for every
            // guid, so all guids are assumed to share that variable. An empty collection, an
            // unknown guid or a missing variable throws here.
            var columnName = GetObject(modelItemIds.First())
                .Variables
                .First(x => x.Definition.Name == variableName)
                .Definition.ValueDbColumnName;
            foreach (var guid in modelItemIds) {
                m_BaseContext.UpdateColumn(guid, modelColumnName, tableName, columnName, value);
            }
        }

        /// <summary>
        /// Saves description transfer to db.
        /// </summary>
        public void SaveUpdateDescriptionEntity(DescriptionEntity transfer) {
            m_DescriptionContext.SaveUpdateEntity(transfer);
        }

        public void DeleteAllDescriptionData() {
            m_DescriptionContext.DeleteAllData();
        }

        public void DeleteObjectDescriptionEntity(Guid guid) {
            m_DescriptionContext.DeleteEntity(guid);
        }

        /// <summary>
        /// Returns guids of assigined entities
        /// </summary>
        /// <returns>IEnumerable of guids</returns>
        public IEnumerable<Guid> GetAssignedItemIds() {
            return m_ObjectStateContext
                .LoadEntities()
                .Where(x => x.IsAssigned)
                .Select(x => x.ModelItemId);
        }

        /// <summary>
        /// A new state is marked as assigned unless the caller says otherwise; the save call is
        /// also used for updates.
        /// </summary>
        public void SaveNewObjectStateEntity(Guid guid, bool isAssigned = true) {
            var transfer = new ObjectStateEntity(guid, isAssigned);
            m_ObjectStateContext.SaveUpdateEntity(transfer);
        }

        /// <summary>
        /// Delete all assigned data.
        /// </summary>
        public void DeleteAllAssignedData() {
            m_ObjectStateContext.DeleteAllData();
        }

        public void DeleteObjectStateEntity(Guid guid) {
            m_ObjectStateContext.DeleteEntity(guid);
        }

        public void DeleteVersionInfo() {
            m_VersionController.DeleteVersionInfo();
        }

        public void ClearVersionInfoCache() {
            m_VersionController.ClearCache();
        }

        public bool NotSetVersionOrSuitable {
            get { return m_VersionController.NotSetVersionOrSuitable; }
        }

        public IEnumerable<ObjectStateEntity> GetObjectStateEntities() {
            return m_ObjectStateContext.LoadEntities();
        }

        public IEnumerable<DescriptionEntity> GetDescriptionEntities() {
            return m_DescriptionContext.LoadEntities();
        }

        public IEnumerable<Tuple<Guid, string>> GetColumnEntities(string variableName) {
            return m_ObjectContext
                    .GetAllExistingColumnValues(variableName)
                    .Where(x => !string.IsNullOrWhiteSpace(x.Item2));
        }

        public void SetObjectStateEntities(IEnumerable<ObjectStateEntity> states) {
            //its good for performance and for avoid duplicates
            m_ObjectStateContext.DeleteAllData();
            foreach (var state in states.Where(x => m_ObjectContext.RecordExists(x.ModelItemId))) {
                m_ObjectStateContext.SaveUpdateEntity(state);
            }
        }

        public void SetDescriptionEntities(IEnumerable<DescriptionEntity> descriptions) {
            // The same replace-all rule as for object states applies: descriptions for guids
            // without a takeoff object are not saved.
            m_DescriptionContext.DeleteAllData();
            foreach (var state in descriptions.Where(x => m_ObjectContext.RecordExists(x.ModelItemId))) {
                m_DescriptionContext.SaveUpdateEntity(state);
            }
        }

        public void SetColumnEntities(IEnumerable<Tuple<Guid, string>> records, string variableName) {
            m_ObjectContext.UpdateColumnRows(records, variableName);
        }

        public IList<PlaneDuplicate> Duplicates { get { return m_DuplicateController.Duplicates; } }
    }
}
