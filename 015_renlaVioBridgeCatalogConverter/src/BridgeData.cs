/*
 * Reads and writes assignment history catalogs and assignment history entries in the tables
 * exposed by BridgeDbContext. Each object is stored as UTF-8 text in a blob data field, written
 * through GenerateBlob and read back through BlobReader or LoadFromBlob. Plain string key fields
 * sit beside the blob and are used for lookups. Bulk reads first collect each row's blob
 * sequentially with one cursor, then decode the blobs in parallel into a shared collection under a
 * lock. Every public method is marked Synchronized, so on one BridgeData instance only one of them
 * runs at a time.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.DataAccess;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.DataProvider;
using FairCom.CtreeDb;

namespace renlaVio.Bridge.CatalogConverter
{
    public class BridgeData : BridgeDbContext
    {
        public BridgeData(PConnection connection) : base(connection, false)
        {

        }

        #region Assignment History
        /// <summary>
        /// Returns every catalog in the table; result order follows completion of the parallel
        /// decode, not record order.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IEnumerable<AssignmentHistoryCatalog> GetAssignmentHistoryCatalogCollection()
        {
            var assignmentHistoryCatalogs = new Collection<AssignmentHistoryCatalog>();

            // Read sequentially
            var blobCollection = new List<CTBlob>();
            var record = CreateRecord(BridgeDbContext.AssignmentHistoryCatalog);
            // First returns false on an empty table, so the loop is skipped and an empty
            // collection comes back.
            var isOk = record.First();
            while (isOk)
            {
                var blobFieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistoryCatalog, (int)AssignmentHistoryCatalogTable.DataField);
                // A new CTBlob per row, so the list holds one distinct blob object for each
                // record.
                var bridgeCtBlob = new CTBlob();
                record.GetFieldValue(blobFieldIndex, bridgeCtBlob);
                blobCollection.Add(bridgeCtBlob);
                isOk = record.Next();
            }
            // Import in parallel
            var lockObj = new object();
            // Decoding starts only after the cursor loop has finished, so the record itself is
            // never touched from several threads.
            Parallel.ForEach(blobCollection, bridgeCtBlob =>
            {
                var assignmentHistoryCatalog = new AssignmentHistoryCatalog();

                var blobReader = new BlobReader();
                blobReader.Read(assignmentHistoryCatalog, bridgeCtBlob);

                // ReSharper disable once AccessToModifiedClosure
                lock (lockObj)
                {
                    assignmentHistoryCatalogs.Add(assignmentHistoryCatalog);
                }
            });
            record.Dispose();
            return assignmentHistoryCatalogs;
        }

        /// <summary>
        /// Loads every entry stored under one catalog id; the optional callback receives the
        /// running count of decoded entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IEnumerable<AssignmentHistory> GetAllAssignmentHistoryRecords(string assignmentHistoryCatalogId, System.Action<int> reportProgress = null)
        {
            var iCount = 0;

            var blobCollection = new List<CTBlob>();
            var assignmentHistories = new Collection<AssignmentHistory>();
            // The iterator is opened on the catalog-id index, and the key is set before First, so
            // the walk is driven by that key value.
            using (var record = new PDataIterator(DataBase.GetPTable(BridgeDbContext.AssignmentHistory), (int)AssignmentHistoryTable.AssignmentHistoryCatalogIdField))
            {
                record.SetFieldValue((int)AssignmentHistoryTable.AssignmentHistoryCatalogIdField, assignmentHistoryCatalogId);
                var isOk = record.First(false);
                while (isOk)
                {
                    var ctRecord = record.Record;
                    var blobFieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.DataField);
                    var blobWrapper = new CTBlob();

                    ctRecord.GetFieldValue(blobFieldIndex, blobWrapper);
                    blobCollection.Add(blobWrapper);

                    isOk = record.Next(false);
                }

                var lockObj = new object();

                Parallel.ForEach(blobCollection, blob =>
                {
                    // Each entry is built with the requested catalog id before its blob is read
                    // into it.
                    var assignmentHistory = new AssignmentHistory(assignmentHistoryCatalogId);
                    var reader = new BlobReader();
                    reader.Read(assignmentHistory, blob);

                    // ReSharper disable once AccessToModifiedClosure
                    lock (lockObj)
                    {
                        assignmentHistories.Add(assignmentHistory);
                        // The count and the callback both run under the lock, so with three
                        // entries reportProgress gets 1, 2 and 3 in that order, possibly on
                        // thread-pool threads.
                        iCount++;
                        reportProgress?.Invoke(iCount);
                    }
                });
            }

            return assignmentHistories;
        }

        /// <summary>
        /// Positions the record on the catalog whose id equals catalogId and reports whether one
        /// exists.
        /// </summary>
        private bool FindAssignmentHistoryCatalog(CTRecord record, string catalogId)
        {
            var fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistoryCatalog, (int)AssignmentHistoryCatalogTable.AssignmentHistoryCatalogIdField);

            // Clearing first drops field values left from earlier use of the record, so only the
            // id set below takes part in the search.
            record.Clear();

            // The id index is made the default, so Find searches on the id value set next.
            record.SetDefaultIndex((int)AssignmentHistoryCatalogTable.AssignmentHistoryCatalogIdField);
            record.SetFieldAsString(fieldIndex, catalogId);

            return record.Find(FIND_MODE.FIND_EQ);
        }

        /// <summary>
        /// Works as an upsert keyed by catalog id: an existing row gets only its data blob
        /// replaced, otherwise a new row with id and blob is written. The same catalog object is
        /// returned, with Id filled in.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public AssignmentHistoryCatalog SaveAssignmentHistoryCatalog(AssignmentHistoryCatalog catalog, string importFromCatalogId = "", System.Action<int> reportProgress = null)
        {
            // Set catalog id as guid if not yet present
            if (string.IsNullOrEmpty(catalog.Id))
                catalog.Id = System.Guid.NewGuid().ToString();

            var record = CreateRecord(BridgeDbContext.AssignmentHistoryCatalog);
            var fieldIndex = 0;

            if (FindAssignmentHistoryCatalog(record, catalog.Id))
            {
                fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistoryCatalog, (int)AssignmentHistoryCatalogTable.DataField);
                var updateBlob = catalog.GenerateBlob();
                record.SetFieldValue(fieldIndex, updateBlob.Blob);
                record.Write();
                record.Dispose();
                // The blob wrapper is disposed only after Write, because disposing it frees the
                // unmanaged memory its CTBlob was built on.
                updateBlob.Dispose();
                return catalog;
            }

            // A failed Find leaves this record for reuse, so the id is set again before it is
            // written as a new row.
            fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistoryCatalog, (int)AssignmentHistoryCatalogTable.AssignmentHistoryCatalogIdField);
            record.SetFieldAsString(fieldIndex, catalog.Id);
            fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistoryCatalog, (int)AssignmentHistoryCatalogTable.DataField);
            var blob = catalog.GenerateBlob();
            record.SetFieldValue(fieldIndex, blob.Blob);
            record.Write();
            record.Dispose();
            blob.Dispose();

            return catalog;
        }

        /// <summary>
        /// Inserts a new entry; the six key fields written here are the same ones
        /// GetAssignmentHistory and FindAssignmentHistory match on.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void AddAssignmentHistory(AssignmentHistory assignmentHistory)
        {
            // The db-char properties are refreshed from their enums before the object is streamed
            // into the blob below.
            assignmentHistory.EstResourceTypeDbChar = assignmentHistory.EstResourceType.ToDbChar();
            assignmentHistory.AssignmentHistoryTypeDbChar = assignmentHistory.AssignmentHistoryType.ToDbChar();

            var record = CreateRecord(BridgeDbContext.AssignmentHistory);
            var fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.AssignmentHistoryCatalogIdField);
            record.SetFieldAsString(fieldIndex, assignmentHistory.AssignmentHistoryCatalogId);
            fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.EstSystemIdField);
            record.SetFieldAsString(fieldIndex, assignmentHistory.EstSystemId);
            fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.EstResourceTypeField);
            // The resource type is stored as its single db character, formatted with the invariant
            // culture so the text does not depend on the machine's locale.
            record.SetFieldAsString(fieldIndex, assignmentHistory.EstResourceType.ToDbChar().ToString(CultureInfo.InvariantCulture));
            fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.EstResourceIdField);
            record.SetFieldAsString(fieldIndex, assignmentHistory.EstResourceId);
            fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.TkoSystemIdField);
            record.SetFieldAsString(fieldIndex, assignmentHistory.TakeoffSystemId);
            fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.TkoObjectTypeField);
            record.SetFieldAsString(fieldIndex, assignmentHistory.TakeoffObjectType);
            fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.DataField);
            var blob = assignmentHistory.GenerateBlob();
            record.SetFieldValue(fieldIndex, blob.Blob);
            record.Write();
            blob.Dispose();
            record.Dispose();
        }

        /// <summary>
        /// Looks up the entry whose six key fields equal those of the given object. It returns a
        /// newly loaded copy, or null when there is no exact match; the argument itself is only
        /// read.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public AssignmentHistory GetAssignmentHistory(AssignmentHistory assignmentHistory)
        {
            var record = CreateRecord(BridgeDbContext.AssignmentHistory);
            var fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.AssignmentHistoryCatalogIdField);
            record.SetFieldAsString(fieldIndex, assignmentHistory.AssignmentHistoryCatalogId);
            fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.EstSystemIdField);
            record.SetFieldAsString(fieldIndex, assignmentHistory.EstSystemId);
            fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.EstResourceTypeField);
            record.SetFieldAsString(fieldIndex, assignmentHistory.EstResourceType.ToDbChar().ToString(CultureInfo.InvariantCulture));
            fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.EstResourceIdField);
            record.SetFieldAsString(fieldIndex, assignmentHistory.EstResourceId);
            fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.TkoSystemIdField);
            record.SetFieldAsString(fieldIndex, assignmentHistory.TakeoffSystemId);
            fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.TkoObjectTypeField);
            record.SetFieldAsString(fieldIndex, assignmentHistory.TakeoffObjectType);

            if (record.Find(FIND_MODE.FIND_EQ))
            {
                fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.DataField);
                var foundAssignmentHistory = new AssignmentHistory(assignmentHistory.AssignmentHistoryCatalogId);
                var wrapper = new CTBlob();
                record.GetFieldValue(fieldIndex, wrapper);
                foundAssignmentHistory.LoadFromBlob(wrapper);
                // The blob wrapper is cleared once its text has been streamed into the new object.
                wrapper.Clear();
                record.Dispose();
                return foundAssignmentHistory;
            }
            record.Dispose();
            return null;
        }

        /// <summary>
        /// Rewrites only the data blob of an existing entry found by its key fields; when none
        /// matches, nothing is written.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void UpdateAssignmentHistory(AssignmentHistory assignmentHistory)
        {
            assignmentHistory.EstResourceTypeDbChar = assignmentHistory.EstResourceType.ToDbChar();
            assignmentHistory.AssignmentHistoryTypeDbChar = assignmentHistory.AssignmentHistoryType.ToDbChar();

            var record = CreateRecord(BridgeDbContext.AssignmentHistory);
            if (FindAssignmentHistory(record, assignmentHistory))
            {
                var fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.DataField);
                // The exclusive lock is held across setting the blob and Write, and released right
                // after.
                record.Lock(LOCK_MODE.LOCK_EXCL);
                var updateBlob = assignmentHistory.GenerateBlob();
                record.SetFieldValue(fieldIndex, updateBlob.Blob);
                record.Write();
                record.Unlock();
                updateBlob.Dispose();
                record.Dispose();
            }
        }

        /// <summary>
        /// Sets the six key fields and searches for an exact match using the record's current
        /// default index. Unlike FindAssignmentHistoryCatalog, it neither clears the record nor
        /// sets the index.
        /// </summary>
        private bool FindAssignmentHistory(CTRecord record, AssignmentHistory assignmentHistory)
        {
            var fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.AssignmentHistoryCatalogIdField);
            record.SetFieldAsString(fieldIndex,
                assignmentHistory.AssignmentHistoryCatalogId);
            fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.EstSystemIdField);
            record.SetFieldAsString(fieldIndex,
                assignmentHistory.EstSystemId);
            fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.EstResourceTypeField);
            record.SetFieldAsString(fieldIndex,
                assignmentHistory.EstResourceType.ToDbChar().ToString(CultureInfo.InvariantCulture));
            fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.EstResourceIdField);
            record.SetFieldAsString(fieldIndex,
                assignmentHistory.EstResourceId);
            fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.TkoSystemIdField);
            record.SetFieldAsString(fieldIndex,
                assignmentHistory.TakeoffSystemId);
            fieldIndex = GetCtIndex(BridgeDbContext.AssignmentHistory, (int)AssignmentHistoryTable.TkoObjectTypeField);
            record.SetFieldAsString(fieldIndex,
                assignmentHistory.TakeoffObjectType);

            return record.Find(FIND_MODE.FIND_EQ);
        }
        #endregion
    }
}
