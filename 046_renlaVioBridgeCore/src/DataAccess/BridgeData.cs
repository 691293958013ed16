using FairCom.CtreeDb;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.DataProvider;

namespace renlaVio.Bridge.Core.DataAccess
{
    /// <summary>
    /// Builds on BridgeDbContext, which supplies CreateRecord, GetCtIndex, DataBase, Connection and
    /// Close. Every CTRecord field access here first gets its field index from GetCtIndex(table,
    /// column), while PDataIterator.SetFieldValue takes a raw key slot number instead.
    /// </summary>
    internal class BridgeData : DataProvider.BridgeDbContext, IBridgeData
    {
        /// <summary>
        /// Composite format that right-aligns a number in eight characters with leading spaces, so
        /// 5 becomes seven spaces followed by 5 and 12345678 fills the width exactly; longer
        /// numbers are not cut. Ids built from the non-negative counters here therefore hold only
        /// spaces and digits, and lookups must pass them with the padding intact.
        /// </summary>
        private const string IdFormat = "{0,8}";
        private readonly Infrastructure.Logging.ILogger _logger;
        /// <summary>
        /// Upper bound on worker threads for every Parallel.ForEach decode pass in this class.
        /// </summary>
        private int _maxDegreeeOfParallelism;
        /// <summary>
        /// Substring searched for in a CTException message; when it is present, GetExceptionInfo
        /// reports a DbSizeExceededException and closes the context first.
        /// </summary>
        private const string _dataBasLimitExceededErrorMessage = "Err = 39";

        /// <summary>
        /// Reads the processor count once, so the parallel passes are capped at the machine's core
        /// count for the life of the object; the connection and the false flag go straight to the
        /// base context.
        /// </summary>
        internal BridgeData(DataProvider.PConnection connection, Infrastructure.Logging.ILogger logger) : base(connection, false)
        {
            _maxDegreeeOfParallelism = Environment.ProcessorCount;
            _logger = logger;
        }

        /// <summary>
        /// Writes one row into table 1 keyed by guid: column 1 holds the link letter from GuidLink
        /// and column 2 the record-identifier blob that the FromRecordId readers later decode to
        /// reach the owning bridge or assignment. It writes a new record without looking for an
        /// existing one and does not catch CTException itself; AddBridge and SaveBridgeAssignment
        /// call it inside their own handlers. The caller keeps ownership of blobData and disposes
        /// it afterwards.
        /// </summary>
        public void AddGuid(string guid, GuidLink linkType, CTBlob blobData)
        {
            CTRecord record = base.CreateRecord(1);
            int index = base.GetCtIndex(1, 0);
            record.SetFieldValue(index, guid);
            index = base.GetCtIndex(1, 1);
            // The enum values are characters, so the cast yields the letter itself, e.g.
            // GuidLink.Bridge is stored as "B"; GetRequestTypeFromGuid reads that letter back.
            record.SetFieldValue(index, ((char)linkType).ToString(CultureInfo.InvariantCulture));
            index = GetCtIndex(1, 2);
            record.SetFieldValue(index, blobData);
            record.Write();
            record.Dispose();
        }
        /// <summary>
        /// Hands out the next assignment number for a bridge by incrementing the counter in column
        /// 1 of the bridge's table 2 row and writing it back before returning it. For a bridge
        /// whose counter holds 7, the row is rewritten with 8 and the result is seven spaces
        /// followed by 8. When the bridge row is missing nothing is written and the empty string
        /// comes back, which SaveBridgeAssignment then stores as the assignment id.
        /// </summary>
        private string AllocateBridgeChildId(string bridgeId)
        {
            string bridgeBlankId = string.Empty;
            CTRecord record = CreateRecord(2);
            if (FindBridge(record, bridgeId))
            {
                int index = GetCtIndex(2, 1);

                record.Lock(LOCK_MODE.READ_LOCK);
                int lastAssignmentId;
                record.GetFieldValue(index, out lastAssignmentId);
                // Incremented before storing, so the counter in the row always names the last
                // number handed out, not the next free one.
                lastAssignmentId = lastAssignmentId + 1;

                record.SetFieldValue(index, lastAssignmentId);
                record.Write();
                record.Unlock();
                record.Dispose();

                return string.Format(IdFormat, lastAssignmentId);
            }

            return bridgeBlankId;
        }
        /// <summary>
        /// Keeps a single global counter row in table 0. The first call finds no row, stores 1 and
        /// returns seven spaces followed by 1; later calls read the stored value, add one and
        /// rewrite the same row, so a stored 41 yields six spaces followed by 42. Because Write
        /// follows First on the same record, the first call inserts the row and every later call
        /// updates it, leaving table 0 with one row that IsAnyBridgeCreated also tests.
        /// </summary>
        private string AllocateBridgeId()
        {
            // Starting at 1 makes the empty-table branch store 1 as the first id; when the counter
            // row exists the read overwrites this value.
            uint lastBridgeId = 1;
            CTRecord record = CreateRecord(0);
            int index = GetCtIndex(0, 1);

            if (record.First())
            {
                record.Lock(LOCK_MODE.READ_LOCK);
                record.GetFieldValue(index, out lastBridgeId);
                lastBridgeId = lastBridgeId + 1;
            }
            else
            {
                int inIdx = GetCtIndex(0, 0);
                // Only the insert path fills column 0, with a single space; later updates leave it
                // as it is and change only column 1.
                record.SetFieldValue(inIdx, " ");
            }

            record.SetFieldValue(index, lastBridgeId);
            record.Write();
            record.Unlock();
            record.Dispose();

            // The unsigned counter is cast to int only for formatting; the stored field keeps the
            // uint value.
            return string.Format(IdFormat, (int)lastBridgeId);
        }
        /// <summary>
        /// Removes the link row for guid from table 1 when one exists; an unknown guid is a silent
        /// no-op. CTExceptions are not translated here, so DeleteBridge and
        /// DeleteAllBridgeAssignments, which call it, rethrow them through their own handlers.
        /// </summary>
        public void DeleteGuid(string guid)
        {
            CTRecord record = base.CreateRecord(1);
            int index = base.GetCtIndex(1, 0);

            record.Clear();
            record.SetDefaultIndex(0);

            record.SetFieldValue(index, guid);
            // EQ positions only on the row whose key equals guid, and that row is the one deleted.
            if (record.Find(FIND_MODE.EQ))
            {
                record.Lock(LOCK_MODE.WRITE_BLOCK_LOCK);
                record.Delete();
            }
            record.Dispose();
        }
        /// <summary>
        /// Positions record on the table 5 row whose six key columns match assignmentHistory:
        /// catalog id, estimating system id, resource type code, resource id, takeoff system id and
        /// takeoff object type. It neither clears the record nor selects an index, so it expects a
        /// record straight from CreateRecord(5), which is what DeleteAssignmentHistory and
        /// UpdateAssignmentHistory pass. On a match the record stays on that row for the caller to
        /// delete or rewrite; the blob plays no part in the match.
        /// </summary>
        private bool FindAssignmentHistory(CTRecord record, AssignmentHistory assignmentHistory)
        {
            try
            {
                int index = base.GetCtIndex(5, (int)AssignmentHistoryTable.AssignmentHistoryCatalogIdField);
                record.SetFieldValue(index, assignmentHistory.AssignmentHistoryCatalogId);
                index = base.GetCtIndex(5, (int)AssignmentHistoryTable.EstSystemIdField);
                record.SetFieldValue(index, assignmentHistory.EstSystemId);
                index = base.GetCtIndex(5, (int)AssignmentHistoryTable.EstResourceTypeField);
                // The resource type enum is stored as the single character from
                // EnumHelper.ToDbChar, written as a one-character string; readers turn it back
                // with GetResourceTypeFromDbChar.
                record.SetFieldValue(index, Common.EnumHelper.ToDbChar(assignmentHistory.EstResourceType).ToString(CultureInfo.InvariantCulture));
                index = base.GetCtIndex(5, (int)AssignmentHistoryTable.EstResourceIdField);
                record.SetFieldValue(index, assignmentHistory.EstResourceId);
                index = base.GetCtIndex(5, (int)AssignmentHistoryTable.TkoSystemIdField);
                record.SetFieldValue(index, assignmentHistory.TakeoffSystemId);
                index = base.GetCtIndex(5, (int)AssignmentHistoryTable.TkoObjectTypeField);
                record.SetFieldValue(index, assignmentHistory.TakeoffObjectType);
                return record.Find(FIND_MODE.EQ);
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Clears the record, selects index 0 and searches column 0 of table 2 for bridgeId with an
        /// exact match; true leaves the record on that bridge row for the caller to read, rewrite
        /// or delete. The id has to match the stored text, including the leading spaces IdFormat
        /// puts into allocated ids.
        /// </summary>
        private bool FindBridge(CTRecord record, string bridgeId)
        {
            try
            {
                int index = base.GetCtIndex(2, 0);
                record.Clear();
                record.SetDefaultIndex(0);
                record.SetFieldValue(index, bridgeId);
                return record.Find(FIND_MODE.EQ);
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Same exact lookup as FindBridge, on the catalog id column of table 6; both
        /// SaveAssignmentHistoryCatalog overloads use the answer to choose between rewriting a
        /// catalog and inserting a new one.
        /// </summary>
        private bool FindAssignmentHistoryCatalog(CTRecord record, string catalogId)
        {
            try
            {
                int index = base.GetCtIndex(6, (int)AssignmentHistoryCatalogTable.AssignmentHistoryCatalogIdField);
                record.Clear();
                record.SetDefaultIndex(0);
                record.SetFieldValue(index, catalogId);
                return record.Find(FIND_MODE.EQ);
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Looks up the table 3 row for the bridge id and assignment id carried by
        /// bridgeAssignment. Unlike the string overload it does not clear the record or select
        /// index 0, so SaveBridgeAssignment hands it a fresh record; on a miss the two key columns
        /// are left set, and the insert path then sets them again before writing.
        /// </summary>
        private bool FindBridgeAssignment(CTRecord record, Model.BridgeAssignment bridgeAssignment)
        {
            try
            {
                int index = base.GetCtIndex(3, 0);
                record.SetFieldValue(index, bridgeAssignment.BridgeId);
                index = base.GetCtIndex(3, 1);
                record.SetFieldValue(index, bridgeAssignment.AssignmentId);
                return record.Find(FIND_MODE.EQ);
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Clears the record and selects index 0 before setting the two key columns, so it works on
        /// a record that already holds data; UpdateBridgeAssignment uses this form.
        /// </summary>
        private bool FindBridgeAssignment(CTRecord record, string bridgeId, string assignmentId)
        {
            try
            {
                int index = base.GetCtIndex(3, 0);
                record.Clear();
                record.SetDefaultIndex(0);
                record.SetFieldValue(index, bridgeId);
                index = base.GetCtIndex(3, 1);
                record.SetFieldValue(index, assignmentId);
                return record.Find(FIND_MODE.EQ);
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Looks up a table 4 row by bridge id in column 0, preference key in column 2 and user id
        /// in column 1, each written as text; SaveBridgePreference uses the answer to choose
        /// between rewriting the matched row's blob and inserting a new row.
        /// </summary>
        private bool FindBridgePreference(CTRecord record, Model.BridgePreference bridgePreference)
        {
            try
            {
                int index = base.GetCtIndex(4, 0);
                record.SetFieldValue(index, bridgePreference.BridgeId);
                index = base.GetCtIndex(4, 2);
                record.SetFieldValue(index, bridgePreference.PreferenceKey.ToString(CultureInfo.InvariantCulture));
                index = base.GetCtIndex(4, 1);
                record.SetFieldValue(index, bridgePreference.UserId.ToString(CultureInfo.InvariantCulture));
                return record.Find(FIND_MODE.EQ);
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Turns a CTException into the exception the caller throws rather than throwing it here,
        /// so each catch block reads throw GetExceptionInfo(ex). An ordinary failure becomes a
        /// DbException; a message containing the marker in _dataBasLimitExceededErrorMessage first
        /// closes the context and then yields a DbSizeExceededException carrying
        /// Connection.ServerUsed, so the context is already closed when the caller sees that
        /// exception.
        /// </summary>
        private Exception GetExceptionInfo(CTException ex)
        {
            // Limitation to the handle in FairCom.
            // Database size exceeded handle.
            if (!ex.Message.Contains(_dataBasLimitExceededErrorMessage))
            {
                // Both branches keep the original CTException as the inner exception, so its full
                // detail stays with the rethrown one.
                return new DataProvider.DbException(ex.Message, ex);
            }

            Close();
            return new DataProvider.DbSizeExceededException(ex.Message, ex) { ServerUsed = base.Connection.ServerUsed };
        }

        /// <summary>
        /// Inserts a bridge and returns the same object. A missing BridgeId is drawn from the table
        /// 0 counter and a missing Id becomes a new GUID, both written back onto the passed bridge.
        /// The table 2 row gets the id, the current LastAssignmentId as its child counter and the
        /// serialized blob; a GUID link of type Bridge is then written so the bridge can be found
        /// by Id. The two writes are separate steps, so a failure in the second leaves a bridge row
        /// with no link.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Model.Bridge AddBridge(Model.Bridge bridge)
        {
            

            try
            {
                string bridgeId = bridge.BridgeId;
                string id = bridge.Id;
                CTRecord record = CreateRecord(2);

                if (string.IsNullOrEmpty(bridgeId))
                {
                    // Allocation runs only when the caller leaves BridgeId empty, so a
                    // caller-supplied id bypasses the table 0 counter altogether.
                    bridgeId = AllocateBridgeId();
                    bridge.BridgeId = bridgeId;
                }
                if (string.IsNullOrEmpty(id))
                {
                    id = Guid.NewGuid().ToString();
                    bridge.Id = id;
                } 

                int index = base.GetCtIndex(2, 0);
                record.SetFieldValue(index, bridgeId);
                index = base.GetCtIndex(2, 1);
                // Seeds the per-bridge counter that AllocateBridgeChildId increments later; with
                // LastAssignmentId 0, the first allocated assignment id is seven spaces followed
                // by 1.
                record.SetFieldValue(index, bridge.LastAssignmentId);
                index = base.GetCtIndex(2, 2);
                // The blob is generated after both ids are settled, so any ids the serialized
                // bridge carries are the final ones.
                CTBlobEx blobData = bridge.GenerateBlob();
                record.SetFieldValue(index, blobData.Blob);
                record.Write();
                record.Dispose();
                blobData.Dispose();

                CTBlobEx recordIdBlobData = bridge.GenerateRecordIdentifierBlob();
                // GetBridgeFromRecordId and GetBridgeSummaryFromRecordId read this blob back with
                // LoadFromRecordIdentifierBlob to recover the BridgeId.
                AddGuid(id, GuidLink.Bridge, recordIdBlobData.Blob);
                recordIdBlobData.Dispose();

                return bridge;
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Creates or refreshes a catalog in table 6. An empty catalog Id is given a new GUID. If a
        /// row with that Id already exists, only its blob is rewritten and the method returns at
        /// once. Otherwise the row is inserted and, when importFromCatalogId is given, each history
        /// in that catalog is copied under the new Id through AddAssignmentHistory, with
        /// reportProgress receiving the 1-based count after each copy, so three copied histories
        /// report 1, 2 and 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public AssignmentHistoryCatalog SaveAssignmentHistoryCatalog(AssignmentHistoryCatalog catalog, string importFromCatalogId = "", Action<int> reportProgress = null)
        {
            try
            {
                // The Id is assigned before the lookup, so a catalog passed without one always
                // takes the insert path under a fresh GUID.
                if (string.IsNullOrEmpty(catalog.Id))
                {
                    catalog.Id = Guid.NewGuid().ToString();
                }

                // Check if there s existing history record
                CTRecord record = CreateRecord(6);
                int indx = 0;

                // On this path importFromCatalogId and reportProgress are ignored; no histories
                // are copied into an existing catalog.
                if (FindAssignmentHistoryCatalog(record, catalog.Id))
                {
                    indx = base.GetCtIndex(6, (int)AssignmentHistoryCatalogTable.DataField);
                    CTBlobEx historyBlob = catalog.GenerateBlob();
                    record.SetFieldValue(indx, historyBlob.Blob);
                    record.Write();
                    record.Dispose();
                    historyBlob.Dispose();

                    return catalog;
                }

                indx = base.GetCtIndex(6, (int)AssignmentHistoryCatalogTable.AssignmentHistoryCatalogIdField);
                record.SetFieldValue(indx, catalog.Id);
                indx = base.GetCtIndex(6, (int)AssignmentHistoryCatalogTable.DataField);
                CTBlobEx catalogBlob = catalog.GenerateBlob();
                record.SetFieldValue(indx, catalogBlob.Blob);
                record.Write();

                // Import AssignmentHistories
                if  (!string.IsNullOrEmpty(importFromCatalogId))
                {
                    // All source histories are read and decoded before the first copy is written,
                    // so no iterator over table 5 is open while the copies are added; the nested
                    // synchronized call re-enters the lock this method already holds. The copies
                    // go in the unordered sequence that method returns.
                    IEnumerable<AssignmentHistory> histories = GetAllAssignmentHistoryRecords(importFromCatalogId);
                    int i = 0;
                    foreach (var item in histories)
                    {
                        i++;
                        // AddAssignmentHistory writes its key columns from the object, so
                        // retargeting the catalog id here is what files each copy under catalog.Id
                        // instead of the source catalog.
                        item.AssignmentHistoryCatalogId = catalog.Id;

                        AddAssignmentHistory(item);
                        reportProgress?.Invoke(i);
                    }
                }

                record.Dispose();
                catalogBlob.Dispose();

                return catalog;
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Same create-or-refresh as the overload above, but the histories to copy come from
        /// recordCollection rather than another catalog, and each item is changed to point at the
        /// new catalog Id before it is added. A null collection inserts the catalog alone, and an
        /// already existing catalog is only rewritten, with recordCollection left untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public AssignmentHistoryCatalog SaveAssignmentHistoryCatalog(AssignmentHistoryCatalog catalog, IEnumerable<AssignmentHistory> recordCollection, Action<int> reportProgress = null)
        {
            try
            {
                if (string.IsNullOrEmpty(catalog.Id))
                {
                    catalog.Id = Guid.NewGuid().ToString();
                }

                // Check if there s existing history record
                CTRecord record = CreateRecord(6);
                int indx = 0;

                if (FindAssignmentHistoryCatalog(record, catalog.Id))
                {
                    indx = base.GetCtIndex(6, (int)AssignmentHistoryCatalogTable.DataField);
                    CTBlobEx historyBlob = catalog.GenerateBlob();
                    record.SetFieldValue(indx, historyBlob.Blob);
                    record.Write();
                    record.Dispose();
                    historyBlob.Dispose();

                    return catalog;
                }

                indx = base.GetCtIndex(6, (int)AssignmentHistoryCatalogTable.AssignmentHistoryCatalogIdField);
                record.SetFieldValue(indx, catalog.Id);
                indx = GetCtIndex(6, (int)AssignmentHistoryCatalogTable.DataField);
                CTBlobEx catalogBlob = catalog.GenerateBlob();
                record.SetFieldValue(indx, catalogBlob.Blob);
                record.Write();

                // Import AssignmentHistories
                if (recordCollection != null)
                {
                    int i = 0;
                    // recordCollection is enumerated once, while this method holds the instance
                    // lock; if it is a deferred sequence, it runs here.
                    foreach (var item in recordCollection)
                    {
                        i++;
                        item.AssignmentHistoryCatalogId = catalog.Id;

                        AddAssignmentHistory(item);
                        reportProgress?.Invoke(i);
                    }
                }

                record.Dispose();
                catalogBlob.Dispose();

                return catalog;
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Rewrites only the data blob of an existing catalog row; an Id with no row in table 6 is
        /// ignored instead of inserted, unlike SaveAssignmentHistoryCatalog.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void UpdateAssignmentHistoryCatalog(AssignmentHistoryCatalog catalog)
        {
            try
            {
                // Check if there s existing history record
                CTRecord record = CreateRecord(6);

                if (FindAssignmentHistoryCatalog(record, catalog.Id))
                {
                    int index = base.GetCtIndex(6, (int)AssignmentHistoryCatalogTable.DataField);
                    record.Lock(LOCK_MODE.READ_LOCK);
                    CTBlobEx historyBlob = catalog.GenerateBlob();
                    record.SetFieldValue(index, historyBlob.Blob);
                    record.Write();
                    record.Unlock();
                    historyBlob.Dispose();
                }

                record.Dispose();
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Walks the table 3 rows the iterator reaches from bridgeId and deletes each one whose
        /// decoded BridgeId matches, history rows included, removing the assignment's GUID link
        /// first when it has an Id. Only assignments whose AssignmentId has no 'H' are returned,
        /// decoded with LoadFromBlob and then BlobReader.Read, so DeleteBridge can gather their
        /// takeoff objects. Allocated ids hold only spaces and digits, so for them the 'H' test
        /// picks out exactly the suffix SaveBridgeAssignmentHistory adds.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public List<Model.BridgeAssignment> DeleteAllBridgeAssignments(string bridgeId)
        {

            

            try
            {
                List<Model.BridgeAssignment> bridgeAssignments = new List<Model.BridgeAssignment>();

                using (DataProvider.PDataIterator itr = new DataProvider.PDataIterator(DataBase.GetPTable(3)))
                {
                    // The iterator is seeded with the bridge id in key slot 0 before First; the
                    // loop then runs until Next reports no further row.
                    itr.SetFieldValue(0, bridgeId);
                    bool found = itr.First(false);

                    BlobReader reader = new BlobReader();
                    Model.BridgeDeleteResult result = new Model.BridgeDeleteResult();

                    while (found)
                    {
                        CTRecord rcd = itr.Record;
                        CTBlob recordBlob = new CTBlob();
                        int index = base.GetCtIndex(3, 2);
                        rcd.GetFieldValue(index, recordBlob);
                        Model.BridgeAssignment detail = new Model.BridgeAssignment();
                        detail.LoadFromBlob(recordBlob);

                        // double check
                        if (detail.BridgeId == bridgeId)
                        {
                            // Only rows whose blob names this bridge get here; any other row the
                            // iterator reaches is neither read again nor deleted.
                            reader.Read(detail, recordBlob);
                            // The 'H' test only decides what is returned and collected; history
                            // rows are still deleted below like the rest.
                            if (!detail.AssignmentId.Contains('H'))
                            {
                                bridgeAssignments.Add(detail);
                            }
                            recordBlob.Clear();
                            if (!detail.AssignmentId.Contains('H'))
                            {
                                result.BridgeAssignmentTakeoffObjectCollection.AddRange(detail.TakeoffObjectCollection);
                            }

                            if (!string.IsNullOrEmpty(detail.Id))
                            {
                                // Once the link is gone, GetBridgeAssignmentFromRecordId and
                                // IsBridgeExisting no longer find this Id.
                                DeleteGuid(detail.Id);
                            }

                            // Each row is locked for write just before its delete, and the
                            // iterator then steps on from the deleted row.
                            rcd.Lock(LOCK_MODE.WRITE_BLOCK_LOCK);
                            rcd.Delete();
                        }

                        found = itr.Next(false);
                    }
                }

                return bridgeAssignments;
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Deletes every preference row the iterator reaches from bridgeId in table 4 without
        /// decoding any blob, and returns nothing. Unlike DeleteAllBridgeAssignments there is no
        /// second check of the bridge id held in the blob.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void DeleteAllBridgePreferences(string bridgeId)
        {
            // Delete BridgePreference
            try
            {
                using (DataProvider.PDataIterator itr = new DataProvider.PDataIterator(DataBase.GetPTable(4)))
                {
                    itr.SetFieldValue(0, bridgeId);
                    bool found = itr.First(false);

                    while (found)
                    {
                        CTRecord rcd = itr.Record;
                        rcd.Lock(LOCK_MODE.WRITE_BLOCK_LOCK);
                        rcd.Delete();
                        // This loop advances through the iterator, like the other scans.
                        found = itr.Next(false);
                    }
                }
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Removes a catalog in two steps: first every table 5 history row the iterator reaches
        /// from the catalog id, then the catalog row in table 6, so a failure part way leaves the
        /// catalog row in place with fewer histories. reportProgress receives the running number of
        /// deleted histories as a double, e.g. 1.0, 2.0 and 3.0 for three rows; the catalog row
        /// itself is not counted.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void DeleteAssignmentHistoryCatalog(string assignmentHistoryCatalogId, Action<double> reportProgress = null)
        {
            // Declared outside the try so the same variable can hold first the iterator's current
            // record and then a fresh table 6 record for the catalog row.
            CTRecord record = null;
            try
            {
                bool found = false;
                using (DataProvider.PDataIterator itr = new DataProvider.PDataIterator(DataBase.GetPTable(5)))
                {
                    itr.SetFieldValue(0, assignmentHistoryCatalogId);
                    found = itr.First(false);

                    int processedCount = 0;

                     while (found)
                    {
                        record = itr.Record;
                        record.Lock(LOCK_MODE.WRITE_BLOCK_LOCK);
                        record.Delete();

                        // Progress
                        processedCount++;
                        reportProgress?.Invoke(processedCount);

                        found = itr.Next(false);
                    }
                }

                record = CreateRecord(6);
                found = FindAssignmentHistoryCatalog(record, assignmentHistoryCatalogId);
                if (found)
                {
                    FindAssignmentHistoryCatalog(record, assignmentHistoryCatalogId);
                    record.Lock(LOCK_MODE.WRITE_BLOCK_LOCK);
                    record.Delete();
                }

                record.Dispose();
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Deletes the single table 5 row matching the six key values of assignmentHistory; a
        /// history with no stored row is ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void DeleteAssignmentHistory(AssignmentHistory assignmentHistory)
        {
            try
            {
                CTRecord record = CreateRecord(5);

                if (FindAssignmentHistory(record, assignmentHistory))
                {
                    record.Lock(LOCK_MODE.WRITE_BLOCK_LOCK);
                    record.Delete();
                }

                record.Dispose();
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Deletes a bridge with everything attached to it and returns the distinct takeoff objects
        /// its non-history assignments referenced. Order: assignments and their GUID links, then
        /// preferences, then the bridge's own link under bridge.Id, and last the bridge row found
        /// at the start. An unknown BridgeId deletes nothing and returns an empty result. Takeoff
        /// objects are deduplicated on TkoId and TkoTypeId joined with no separator, e.g. TkoId 12
        /// and TkoTypeId 3 give "123", keeping the first occurrence in assignment order.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Model.BridgeDeleteResult DeleteBridge(Model.Bridge bridge)
        {
            

            try
            {
                Model.BridgeDeleteResult result = new Model.BridgeDeleteResult();
                CTRecord record = CreateRecord(2);

                if (FindBridge(record, bridge.BridgeId))
                {
                    // Delete all the bridge children
                    List<Model.BridgeAssignment> bridgeAssignments = DeleteAllBridgeAssignments(bridge.BridgeId);
                    // Holds the keys already copied into the result, so a takeoff object shared by
                    // several assignments appears in it once.
                    HashSet<string> takeoffObjectsAdded = new HashSet<string>();

                    foreach (Model.BridgeAssignment item in bridgeAssignments)
                    {
                        foreach (Model.BridgeAssignmentTakeoffObject takeoff in item.TakeoffObjectCollection)
                        {
                            if (takeoffObjectsAdded.Contains(string.Format("{0}{1}", takeoff.TkoId, takeoff.TkoTypeId)))
                            {
                                continue;
                            }

                            takeoffObjectsAdded.Add(string.Format("{0}{1}", takeoff.TkoId, takeoff.TkoTypeId));
                            result.BridgeAssignmentTakeoffObjectCollection.Add(takeoff);
                        }
                    }

                    // Preferences are removed after the assignments and before the bridge's own
                    // link and row.
                    DeleteAllBridgePreferences(bridge.BridgeId);
                    // bridge.Id names the bridge's GUID link; an Id with no link row makes this
                    // call a no-op.
                    DeleteGuid(bridge.Id);

                    record.Lock(LOCK_MODE.WRITE_BLOCK_LOCK);
                    record.Delete();
                }
                record.Dispose();

                return result;
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Same cascade as the overload above for callers holding only the two identifiers:
        /// bridgeId locates the bridge row and its children, while id names the GUID link to
        /// delete, and the two are not checked against each other.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Model.BridgeDeleteResult DeleteBridge(string id, string bridgeId)
        {
            

            try
            {
                Model.BridgeDeleteResult result = new Model.BridgeDeleteResult();
                CTRecord record = CreateRecord(2);

                if (FindBridge(record, bridgeId))
                {
                    // Delete all the bridge children
                    List<Model.BridgeAssignment> bridgeAssignments = DeleteAllBridgeAssignments(bridgeId);
                    HashSet<string> takeoffObjectsAdded = new HashSet<string>();

                    foreach (Model.BridgeAssignment item in bridgeAssignments)
                    {
                        foreach (Model.BridgeAssignmentTakeoffObject takeoff in item.TakeoffObjectCollection)
                        {
                            if (takeoffObjectsAdded.Contains(string.Format("{0}{1}", takeoff.TkoId, takeoff.TkoTypeId)))
                            {
                                continue;
                            }

                            takeoffObjectsAdded.Add(string.Format("{0}{1}", takeoff.TkoId, takeoff.TkoTypeId));
                            result.BridgeAssignmentTakeoffObjectCollection.Add(takeoff);
                        }
                    }
                    DeleteAllBridgePreferences(bridgeId);
                    DeleteGuid(id);

                    record.Lock(LOCK_MODE.WRITE_BLOCK_LOCK);
                    record.Delete();
                }
                record.Dispose();

                return result;
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Loads the histories of a catalog in two phases: while the iterator is open each row's
        /// data blob is copied into a list, then Parallel.ForEach decodes the copies on up to
        /// _maxDegreeeOfParallelism threads. Results go into a ConcurrentBag, so the returned
        /// sequence has no set order, and reportProgress is invoked from the worker threads. No
        /// iterator or record is touched during the parallel phase.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IEnumerable<AssignmentHistory> GetAllAssignmentHistoryRecords(string assignmentHistoryCatalogId, Action<int> reportProgress = null)
        {
            // This Action is expensive on memory usage
            int iCount = 0;

            try
            {
                List<CTBlob> blobAssignmentHistoryCollection = new List<CTBlob>();
                ConcurrentBag<AssignmentHistory> resultCollection = new ConcurrentBag<AssignmentHistory>();

                using (DataProvider.PDataIterator itr = new DataProvider.PDataIterator(DataBase.GetPTable(5)))
                {
                    itr.SetFieldValue(0, assignmentHistoryCatalogId);
                    bool found = itr.First(false);

                    while (found)
                    {
                        CTRecord rcd = itr.Record;
                        int index = base.GetCtIndex(5, (int)AssignmentHistoryTable.DataField);
                        CTBlob recordBlob = new CTBlob();
                        rcd.GetFieldValue(index, recordBlob);
                        blobAssignmentHistoryCollection.Add(recordBlob);

                        found = itr.Next(false);
                    }

                    Parallel.ForEach(blobAssignmentHistoryCollection, new ParallelOptions { MaxDegreeOfParallelism = _maxDegreeeOfParallelism },
                        (blob) =>
                        {
                            // The catalog id goes into the constructor, so each decoded history is
                            // tied to the requested catalog before its blob is read into it.
                            AssignmentHistory history = new AssignmentHistory(assignmentHistoryCatalogId);
                            // Each item gets its own BlobReader, so no reader instance is shared
                            // between worker threads.
                            BlobReader reader = new BlobReader();
                            reader.Read(history, blob);
                            resultCollection.Add(history);

                            iCount++;
                            reportProgress?.Invoke(iCount);
                        });
                }
                return resultCollection.AsEnumerable();
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Counts the rows the iterator reaches from the catalog id in table 5 by stepping through
        /// them without reading any field; 0 when First finds nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public int GetAssignmentHistoryCount(string assignmentHistoryCatalogId)
        {
            try
            {
                int count = 0;
                using (DataProvider.PDataIterator itr = new DataProvider.PDataIterator(DataBase.GetPTable(5)))
                {
                    itr.SetFieldValue(0, assignmentHistoryCatalogId);
                    bool found = itr.First(false);

                    while (found)
                    {
                        count++;
                        found = itr.Next(false);
                    }
                }

                return count;
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Returns the raw data blobs of the bridge's non-history assignment rows, copied while the
        /// iterator is open; callers decode them. A row is skipped when its assignment id, read as
        /// text, ends in 'H'. An empty assignment id makes Last() throw InvalidOperationException,
        /// which is not a CTException and passes through unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IEnumerable<CTBlob> GetAllBridgeAssignmentBlobCollection(string bridgeId)
        {
            try
            {
                List<CTBlob> resultCollection = new List<CTBlob>();

                using (DataProvider.PDataIterator itr = new DataProvider.PDataIterator(DataBase.GetPTable(3)))
                {
                    itr.SetFieldValue(0, bridgeId);
                    bool found = itr.First(false);

                    while (found)
                    {
                        CTRecord rcd = itr.Record;
                        string assignmentId = string.Empty;

                        int index = base.GetCtIndex(3, 1);
                        assignmentId = rcd.GetFieldAsString(index);

                        // For example, seven spaces then "8H" is skipped as a history row, while
                        // seven spaces then "8" is kept.
                        if (assignmentId.Last() == 'H')
                        {
                            // Ignore the retrieval of assignment history records.
                            found = itr.Next(false);
                            continue;
                        }

                        index = base.GetCtIndex(3, 2);
                        CTBlob recordBlob = new CTBlob();
                        rcd.GetFieldValue(index, recordBlob);
                        resultCollection.Add(recordBlob);

                        found = itr.Next(false);
                    }
                }

                return resultCollection;
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Builds summaries of a bridge's non-history assignments without item details. The method
        /// is not synchronized itself: only the blob fetch runs under the instance lock, and the
        /// decoding below runs after that call returns, in batches of 100 blobs with each batch
        /// decoded in parallel. Summaries are collected in completion order, so their order is not
        /// defined.
        /// </summary>
        public IEnumerable<Model.BridgeAssignmentSummary> GetBridgeAssignmentSummaryCollection(string bridgeId)
        {
            int index = 0;
            const int batchCount = 100;

            IEnumerable<CTBlob> blobCollection = GetAllBridgeAssignmentBlobCollection(bridgeId);
            int iRecordCount = blobCollection.Count();

            BlobReader reader = new BlobReader();
            List<Model.BridgeAssignmentSummary> dataCollection = new List<Model.BridgeAssignmentSummary>(iRecordCount);

            // index == 0 forces one pass even with no blobs; after that the loop stops once index
            // * 100 reaches the count. With 250 blobs it runs for index 0, 1 and 2, skipping 0,
            // 100 and 200, and stops at 3 because 300 is not below 250.
            while (index == 0 || index * batchCount < iRecordCount)
            {
                var taken = blobCollection.Skip(index * batchCount).Take(batchCount);
                
                Parallel.ForEach(taken, new ParallelOptions { MaxDegreeOfParallelism = _maxDegreeeOfParallelism },
                (blob) =>
                    {
                        Model.BridgeAssignment assignment = new Model.BridgeAssignment();
                        reader.Read(assignment, blob);
                        // Each blob is cleared right after decoding, so the blobs in
                        // blobCollection cannot be decoded a second time.
                        blob.Clear();

                        // skipItem true leaves ItemDetailCollection empty in every summary built
                        // here.
                        Model.BridgeAssignmentSummary summary = GetBridgeAssignmentSummary(assignment, true);
                        // List<T> is not synchronized, so additions from the worker threads go
                        // through this lock.
                        lock (dataCollection)
                        {
                            dataCollection.Add(summary);
                        }
                    });

                index++;
            }

            blobCollection = null;
            reader = null;

            return dataCollection;
        }

        /// <summary>
        /// Counterpart of GetAllBridgeAssignmentBlobCollection that keeps only rows whose
        /// assignment id ends in 'H', the rows SaveBridgeAssignmentHistory writes; an empty
        /// assignment id throws from Last() here as well.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IEnumerable<CTBlob> GetAllBridgeAssignmentHistoryBlobCollection(string bridgeId)
        {
            try
            {
                List<CTBlob> resultCollection = new List<CTBlob>();

                using (DataProvider.PDataIterator itr = new DataProvider.PDataIterator(DataBase.GetPTable(3)))
                {
                    itr.SetFieldValue(0, bridgeId);
                    bool found = itr.First(false);

                    while (found)
                    {
                        CTRecord rcd = itr.Record;
                        string assignmentId = string.Empty;

                        int index = base.GetCtIndex(3, 1);
                        assignmentId = rcd.GetFieldAsString(index);

                        if (assignmentId.Last() != 'H')
                        {
                            found = itr.Next(false);
                            continue;
                        }

                        index = base.GetCtIndex(3, 2);
                        CTBlob recordBlob = new CTBlob();
                        rcd.GetFieldValue(index, recordBlob);
                        resultCollection.Add(recordBlob);

                        found = itr.Next(false);
                    }
                }

                return resultCollection;
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Collects the column 3 blob of each preference row the iterator reaches from bridgeId,
        /// then decodes them in parallel into a ConcurrentBag, so preferences come back in no set
        /// order. The return sits inside the using block but runs only after the parallel pass has
        /// finished.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IEnumerable<Model.BridgePreference> GetAllBridgePreferences(string bridgeId)
        {
            try
            {
                ConcurrentBag<Model.BridgePreference> resultCollection = new ConcurrentBag<Model.BridgePreference>();
                List<CTBlob> blobCollection = new List<CTBlob>();

                using (DataProvider.PDataIterator itr = new DataProvider.PDataIterator(DataBase.GetPTable(4)))
                {
                    itr.SetFieldValue(0, bridgeId);
                    bool found = itr.First(false);

                    while (found)
                    {
                        CTRecord rcd = itr.Record;
                        int index = GetCtIndex(4, 3);
                        CTBlob recordBlob = new CTBlob();
                        rcd.GetFieldValue(index, recordBlob);
                        blobCollection.Add(recordBlob);

                        found = itr.Next(false);
                    }

                    Parallel.ForEach(blobCollection, new ParallelOptions { MaxDegreeOfParallelism = _maxDegreeeOfParallelism },
                        (blob) =>
                        {
                            Model.BridgePreference preference = new Model.BridgePreference();
                            BlobReader reader = new BlobReader();
                            reader.Read(preference, blob);
                            resultCollection.Add(preference);
                        });

                    return resultCollection.AsEnumerable();
                }
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Scans all of table 4 with no seed value, decodes every preference in parallel and keeps
        /// only those whose decoded BridgeId equals the fixed identifier below, compared ignoring
        /// case under the current culture. Every blob in the table is read and decoded, although
        /// only the matching ones are returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IEnumerable<Model.BridgePreference> GetOldCommonBridgePreferences()
        {
            try
            {
                ConcurrentBag<Model.BridgePreference> resultCollection = new ConcurrentBag<Model.BridgePreference>();
                List<CTBlob> blobCollection = new List<CTBlob>();

                using (DataProvider.PDataIterator itr = new DataProvider.PDataIterator(DataBase.GetPTable(4)))
                {
                    bool found = itr.First(false);

                    while (found)
                    {
                        CTRecord rcd = itr.Record;
                        int index = GetCtIndex(4, 3);
                        CTBlob recordBlob = new CTBlob();
                        rcd.GetFieldValue(index, recordBlob);
                        blobCollection.Add(recordBlob);

                        found = itr.Next(false);
                    }

                    Parallel.ForEach(blobCollection, new ParallelOptions { MaxDegreeOfParallelism = _maxDegreeeOfParallelism },
                        (blob) =>
                        {
                            Model.BridgePreference preference = new Model.BridgePreference();
                            BlobReader reader = new BlobReader();
                            reader.Read(preference, blob);

                            if (string.Equals(preference.BridgeId, "594F32AA-76C7-4ADE-B8E7-FD326FB1B550", StringComparison.CurrentCultureIgnoreCase))
                            {
                                resultCollection.Add(preference);
                            }
                        });

                    return resultCollection.AsEnumerable();
                }
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Reads the blob of every bridge row in table 2 with a plain First/Next walk over one
        /// record, then decodes each into a project summary in parallel; an empty table gives an
        /// empty sequence, and the ConcurrentBag leaves the order undefined.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IEnumerable<Model.BridgrenlaVioProjectSummary> GetBridgeTkoProjectSummaryCollection()
        {
            try
            {
                ConcurrentBag<Model.BridgrenlaVioProjectSummary> resultCollection = new ConcurrentBag<Model.BridgrenlaVioProjectSummary>();
                List<CTBlob> bridgeBlobCollection = new List<CTBlob>();

                CTRecord record = CreateRecord(2);
                bool found = record.First();

                while (found)
                {
                    int index = base.GetCtIndex(2, 2);
                    CTBlob bridgeBlob = new CTBlob();
                    record.GetFieldValue(index, bridgeBlob);
                    bridgeBlobCollection.Add(bridgeBlob);

                    found = record.Next();
                }

                Parallel.ForEach(bridgeBlobCollection, new ParallelOptions { MaxDegreeOfParallelism = _maxDegreeeOfParallelism },
                    (bridgeCtBlob) =>
                    {
                        Model.BridgrenlaVioProjectSummary summary = new Model.BridgrenlaVioProjectSummary();
                        BlobReader reader = new BlobReader();
                        reader.Read(summary, bridgeCtBlob);

                        resultCollection.Add(summary);
                    });

                record.Dispose();

                return resultCollection.AsEnumerable();
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Same full scan of table 2 as GetBridgeTkoProjectSummaryCollection, decoding into
        /// BridgeSummary instead. isMultipleEstSourceExists is set on each summary before
        /// BlobReader.Read, so the flag is in place while the blob is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IEnumerable<Model.BridgeSummary> GetBridgeSummaryCollection(bool isMultipleEstSourceExists)
        {
            try
            {
                ConcurrentBag<Model.BridgeSummary> resultCollection = new ConcurrentBag<Model.BridgeSummary>();
                List<CTBlob> bridgeBlobCollection = new List<CTBlob>();

                CTRecord record = CreateRecord(2);
                bool found = record.First();

                while (found)
                {
                    int index = base.GetCtIndex(2, 2);
                    CTBlob bridgeBlob = new CTBlob();
                    record.GetFieldValue(index, bridgeBlob);
                    bridgeBlobCollection.Add(bridgeBlob);

                    found = record.Next();
                }

                Parallel.ForEach(bridgeBlobCollection, new ParallelOptions { MaxDegreeOfParallelism = _maxDegreeeOfParallelism },
                    (bridgeCtBlob) =>
                    {
                        Model.BridgeSummary summary = new Model.BridgeSummary();
                        summary.IsMultipleEstSourceExists = isMultipleEstSourceExists;
                        BlobReader reader = new BlobReader();
                        reader.Read(summary, bridgeCtBlob);

                        resultCollection.Add(summary);
                    });

                record.Dispose();

                return resultCollection.AsEnumerable();
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Seeds the iterator with bridge id and assignment id, takes the first row it yields and
        /// decodes its blob with LoadFromBlob; null when First finds nothing.
        /// GetBridgeAssignmentFromRecordId relies on this to load the full assignment after
        /// resolving a GUID.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Model.BridgeAssignment GetAssignmentDetails(string bridgeId, string assignmentId)
        {
            try
            {
                using (DataProvider.PDataIterator itr = new DataProvider.PDataIterator(DataBase.GetPTable(3)))
                {
                    itr.SetFieldValue(0, bridgeId);
                    itr.SetFieldValue(1, assignmentId);
                    bool found = itr.First(false);

                    if (found)
                    {
                        CTRecord rcd = itr.Record;
                        CTBlob recordBlob = new CTBlob();
                        int index = base.GetCtIndex(3, 2);
                        rcd.GetFieldValue(index, recordBlob);
                        Model.BridgeAssignment detail = new Model.BridgeAssignment();
                        detail.LoadFromBlob(recordBlob);
                        recordBlob.Clear();

                        return detail;
                    }

                    return null;
                }
            }
            catch(CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Reads an assignment's history row by appending 'H' to the given id, so seven spaces then
        /// "8" looks up seven spaces then "8H", the key SaveBridgeAssignmentHistory writes. Callers
        /// pass the plain id; one already ending in 'H' would be searched with a doubled suffix.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Model.BridgeAssignmentHistory GetBridgeAssignmentHistory(string bridgeId, string assignmentId)
        {
            try
            {
                assignmentId = assignmentId + 'H';
                using (DataProvider.PDataIterator itr = new DataProvider.PDataIterator(DataBase.GetPTable(3)))
                {
                    itr.SetFieldValue(0, bridgeId);
                    itr.SetFieldValue(1, assignmentId);
                    bool found = itr.First(false);

                    if (found)
                    {
                        CTRecord rcd = itr.Record;
                        CTBlob recordBlob = new CTBlob();
                        int index = base.GetCtIndex(3, 2);
                        rcd.GetFieldValue(index, recordBlob);
                        Model.BridgeAssignmentHistory detail = new Model.BridgeAssignmentHistory();
                        detail.LoadFromBlob(recordBlob);
                        recordBlob.Clear();

                        return detail;
                    }

                    return null;
                }
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Returns history summaries for one catalog and estimating system, filtered by takeoff
        /// system, resource type and history type. The iterator pass keeps, for each row, the data
        /// blob plus the resource type code and takeoff system id read from their own columns, so
        /// the parallel pass can reject rows on those two values without decoding the blob; the
        /// history type exists only inside the blob, so that check comes after Read.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IEnumerable<AssignmentHistorySummary> GetAssignmentHistorySummaryCollection(string assignmentHistoryCatalogId, string estimatingSystemId, string tkoSystemId, Common.ResourceType resourceType, Common.AssignmentHistoryType assignmentHistoryType)
        {
            try
            {
                List<AssignmentHistoryBlob> tempResultCollection = new List<AssignmentHistoryBlob>();
                ConcurrentBag<AssignmentHistorySummary> resultCollection = new ConcurrentBag<AssignmentHistorySummary>();

                using (DataProvider.PDataIterator itr = new DataProvider.PDataIterator(DataBase.GetPTable(5)))
                {
                    itr.SetFieldValue(0, assignmentHistoryCatalogId);
                    // Only catalog and estimating system are seeded; the takeoff system and
                    // resource type filters are applied in the parallel pass.
                    itr.SetFieldValue(1, estimatingSystemId);
                    bool found = itr.First(false);

                    while (found)
                    {
                        CTRecord rcd = itr.Record;
                        CTBlob recordBlob = new CTBlob();
                        int index = GetCtIndex(5, (int)AssignmentHistoryTable.DataField);
                        rcd.GetFieldValue(index, recordBlob);
                        
                        AssignmentHistoryBlob data = new AssignmentHistoryBlob();
                        data.Blob = recordBlob;

                        index = GetCtIndex(5, (int)AssignmentHistoryTable.EstResourceTypeField);
                        // Only the first character of the stored resource type column is used; an
                        // empty column would make [0] throw IndexOutOfRangeException.
                        data.ResourceType = Bridge.Common.EnumHelper.GetResourceTypeFromDbChar(rcd.GetFieldAsString(index).ToCharArray()[0]);
                        index = GetCtIndex(5, (int)AssignmentHistoryTable.TkoSystemIdField);
                        data.TakeoffSystemId = rcd.GetFieldAsString(index);

                        // Advancing before the Add is harmless because data already holds this
                        // row's blob and values.
                        found = itr.Next(false);

                        tempResultCollection.Add(data);
                    }

                    Parallel.ForEach(tempResultCollection, new ParallelOptions { MaxDegreeOfParallelism = _maxDegreeeOfParallelism },
                        (blob) =>
                        {
                            // tkoSystemId must match exactly and case-sensitively, as
                            // string.Equals is ordinal. resourceType.HasFlag(x) passes when every
                            // bit of the row's type is set in the requested value, so a combined
                            // request accepts rows of any single flag it contains, and a row type
                            // of zero always passes.
                            if (!string.Equals(tkoSystemId, blob.TakeoffSystemId) 
                                || !resourceType.HasFlag(blob.ResourceType))
                            {
                                return;
                            }

                            AssignmentHistorySummary history = new AssignmentHistorySummary();
                            BlobReader reader = new BlobReader();
                            reader.Read(history, blob.Blob);

                            // The same subset rule applies to assignmentHistoryType, checked
                            // against the type decoded from the blob.
                            if (!assignmentHistoryType.HasFlag(history.AssignmentHistoryType))
                            {
                                return;
                            }

                            resultCollection.Add(history);
                        });

                    return resultCollection.AsEnumerable();
                }
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Reports whether the iterator built with the extra argument 1 yields any row for the six
        /// given key values; slot 0 takes the catalog, slots 4 and 5 the takeoff system id and
        /// type, and slots 1 to 3 the estimating system, resource type code and resource id.
        /// Nothing is read from the row itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool IsAssignmentHistoryExisting(string assignmentHistoryCatalogId, string estimatingSystemId, string tkoSystemId, string tkoType, 
            Common.ResourceType resourceType, string resourceId)
        {
            try
            {
                using (DataProvider.PDataIterator itr = new DataProvider.PDataIterator(DataBase.GetPTable(5), 1))
                {
                    itr.SetFieldValue(0, assignmentHistoryCatalogId);
                    itr.SetFieldValue(4, tkoSystemId);
                    itr.SetFieldValue(5, tkoType);
                    itr.SetFieldValue(1, estimatingSystemId);
                    // The resource type is turned into its one-character code, the same text
                    // AddAssignmentHistory stores in that column.
                    itr.SetFieldValue(2, Common.EnumHelper.ToDbChar(resourceType).ToString(CultureInfo.InvariantCulture));
                    itr.SetFieldValue(3, resourceId);
                    return itr.First(false);
                }
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        
        /// <summary>
        /// Returns the histories the iterator built with argument 1 yields for a catalog,
        /// estimating system, takeoff system and takeoff type, with the resource slots left unset;
        /// blobs are copied serially and decoded in parallel, so the order is not defined.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IEnumerable<AssignmentHistory> GetAssignmentHistoryRecordCollection(string assignmentHistoryCatalogId, string estimatingSystemId,
            string tkoSystemId, string tkoType)
        {
            try
            {
                List<CTBlob> tempResultCollection = new List<CTBlob>();
                ConcurrentBag<AssignmentHistory> resultCollection = new ConcurrentBag<AssignmentHistory>();

                using (DataProvider.PDataIterator itr = new DataProvider.PDataIterator(DataBase.GetPTable(5), 1))
                {
                    itr.SetFieldValue(0, assignmentHistoryCatalogId);
                    itr.SetFieldValue(4, tkoSystemId);
                    itr.SetFieldValue(5, tkoType);
                    itr.SetFieldValue(1, estimatingSystemId);
                    bool found = itr.First(false);

                    while (found)
                    {
                        CTRecord rcd = itr.Record;
                        CTBlob recordBlob = new CTBlob();
                        int index = GetCtIndex(5, (int)AssignmentHistoryTable.DataField);
                        rcd.GetFieldValue(index, recordBlob);
                        tempResultCollection.Add(recordBlob);

                        found = itr.Next(false);
                    }

                    Parallel.ForEach(tempResultCollection, new ParallelOptions { MaxDegreeOfParallelism = _maxDegreeeOfParallelism },
                        (blob) =>
                        {
                            AssignmentHistory history = new AssignmentHistory(assignmentHistoryCatalogId);
                            BlobReader reader = new BlobReader();
                            reader.Read(history, blob);
                            resultCollection.Add(history);

                        });

                    return resultCollection.AsEnumerable();
                }
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Same as the overload above, but also seeds the resource type code and resource id before
        /// the first read.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IEnumerable<AssignmentHistory> GetAssignmentHistoryRecordCollection(string assignmentHistoryCatalogId, string estimatingSystemId,
            string tkoSystemId, string tkoType, Common.ResourceType resourceType, string resourceId)
        {
            try
            {
                List<CTBlob> tempResultCollection = new List<CTBlob>();
                ConcurrentBag<AssignmentHistory> resultCollection = new ConcurrentBag<AssignmentHistory>();

                using (DataProvider.PDataIterator itr = new DataProvider.PDataIterator(DataBase.GetPTable(5), 1))
                {
                    itr.SetFieldValue(0, assignmentHistoryCatalogId);
                    itr.SetFieldValue(4, tkoSystemId);
                    itr.SetFieldValue(5, tkoType);
                    itr.SetFieldValue(1, estimatingSystemId);
                    itr.SetFieldValue(2, Common.EnumHelper.ToDbChar(resourceType).ToString(CultureInfo.InvariantCulture));
                    itr.SetFieldValue(3, resourceId);
                    bool found = itr.First(false);

                    while (found)
                    {
                        CTRecord rcd = itr.Record;
                        CTBlob recordBlob = new CTBlob();
                        int index = GetCtIndex(5, (int)AssignmentHistoryTable.DataField);
                        rcd.GetFieldValue(index, recordBlob);
                        tempResultCollection.Add(recordBlob);

                        found = itr.Next(false);
                    }

                    Parallel.ForEach(tempResultCollection, new ParallelOptions { MaxDegreeOfParallelism = _maxDegreeeOfParallelism },
                        (blob) =>
                        {
                            AssignmentHistory history = new AssignmentHistory(assignmentHistoryCatalogId);
                            new BlobReader().Read(history, blob);
                            resultCollection.Add(history);

                        });

                    return resultCollection.AsEnumerable();
                }
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Uses the iterator without the extra argument and seeds only slots 0 to 3: catalog,
        /// estimating system, resource type code and resource id, so takeoff system and takeoff
        /// type play no part in this lookup.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IEnumerable<AssignmentHistory> GetAssignmentHistoryRecordCollection(string assignmentHistoryCatalogId, string estimatingSystemId,
            Common.ResourceType resourceType, string resourceId)
        {
            try
            {
                List<CTBlob> tempResultCollection = new List<CTBlob>();
                ConcurrentBag<AssignmentHistory> resultCollection = new ConcurrentBag<AssignmentHistory>();

                using (DataProvider.PDataIterator itr = new DataProvider.PDataIterator(DataBase.GetPTable(5)))
                {
                    itr.SetFieldValue(0, assignmentHistoryCatalogId);
                    itr.SetFieldValue(1, estimatingSystemId);
                    itr.SetFieldValue(2, Common.EnumHelper.ToDbChar(resourceType).ToString(CultureInfo.InvariantCulture));
                    itr.SetFieldValue(3, resourceId);
                    bool found = itr.First(false);

                    while (found)
                    {
                        CTRecord rcd = itr.Record;
                        CTBlob recordBlob = new CTBlob();
                        int index = GetCtIndex(5, (int)AssignmentHistoryTable.DataField);
                        rcd.GetFieldValue(index, recordBlob);
                        // Advancing before the Add is harmless because recordBlob was already
                        // filled from the current row.
                        found = itr.Next(false);
                        tempResultCollection.Add(recordBlob);
                    }

                    Parallel.ForEach(tempResultCollection, new ParallelOptions { MaxDegreeOfParallelism = _maxDegreeeOfParallelism },
                        (blob) =>
                        {
                            AssignmentHistory history = new AssignmentHistory(assignmentHistoryCatalogId);
                            new BlobReader().Read(history, blob);
                            resultCollection.Add(history);

                        });

                    return resultCollection.AsEnumerable();
                }
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Loads a bridge by its BridgeId, or returns null when table 2 has no such row. The blob
        /// is decoded first and LastAssignmentId is then taken from column 1, so the counter kept
        /// by AllocateBridgeChildId wins over any value stored in the blob.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Model.Bridge GetBridge(string bridgeId, bool disableExternalInterfaceLoad = false)
        {
            try
            {
                CTRecord record = CreateRecord(2);

                if (FindBridge(record, bridgeId))
                {
                    int index = base.GetCtIndex(2, 2);
                    CTBlob recordBlob = new CTBlob();
                    record.GetFieldValue(index, recordBlob);
                    // The flag is set in the initializer, before LoadFromBlob runs, so it is
                    // already on the object while the blob loads.
                    Model.Bridge bridge = new Model.Bridge()
                    {
                        DisableExternalInterfaceLoad = disableExternalInterfaceLoad
                    };
                    bridge.LoadFromBlob(recordBlob);
                    recordBlob.Clear();

                    index = base.GetCtIndex(2, 1);
                    string lastAssignmentId = record.GetFieldAsString(index);
                    // Column 1 is read as text and parsed, so "8" gives 8; Convert.ToInt32 returns
                    // 0 for a null string and throws FormatException on text that is not a number.
                    bridge.LastAssignmentId = Convert.ToInt32(lastAssignmentId);

                    record.Dispose();

                    return bridge;
                }

                record.Dispose();
                return null;
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Resolves an assignment GUID in two steps: the link row in table 1 holds a
        /// record-identifier blob from which LoadFromRecordIdentifierBlob recovers BridgeId and
        /// AssignmentId, and GetAssignmentDetails then loads the full assignment from table 3. Null
        /// comes back when the GUID is unknown and also when the link exists but no assignment row
        /// matches; the link letter is not checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Model.BridgeAssignment GetBridgeAssignmentFromRecordId(string guid)
        {
            try
            {
                CTRecord recordIdentifier = CreateRecord(1);
                int index = GetCtIndex(1, 0);
                recordIdentifier.Clear();
                recordIdentifier.SetDefaultIndex(0);
                recordIdentifier.SetFieldValue(index, guid);

                bool found = recordIdentifier.Find(FIND_MODE.EQ);
                CTBlob recordBlob = new CTBlob();
                if (found)
                {
                    index = base.GetCtIndex(1, 2);
                    recordIdentifier.GetFieldValue(index, recordBlob);

                    Model.BridgeAssignment assignment = new Model.BridgeAssignment();
                    assignment.LoadFromRecordIdentifierBlob(recordBlob);
                    recordBlob.Clear();

                    // The light object decoded from the link blob is replaced by the full
                    // assignment, or by null when that row is gone.
                    assignment = GetAssignmentDetails(assignment.BridgeId, assignment.AssignmentId);

                    recordIdentifier.Dispose();
                    return assignment;
                }

                recordIdentifier.Dispose();
                return null;
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Same two-step lookup for a bridge: the link blob yields the BridgeId, and GetBridge
        /// loads the bridge with DisableExternalInterfaceLoad false.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Model.Bridge GetBridgeFromRecordId(string guid)
        {
            try
            {
                CTRecord recordIdentifier = CreateRecord(1);
                int index = GetCtIndex(1, 0);
                recordIdentifier.Clear();
                recordIdentifier.SetDefaultIndex(0);

                recordIdentifier.SetFieldValue(index, guid);

                bool found = recordIdentifier.Find(FIND_MODE.EQ);
                CTBlob recordBlob = new CTBlob();
                if (found)
                {
                    index = GetCtIndex(1, 2);
                    recordIdentifier.GetFieldValue(index, recordBlob);

                    Model.Bridge bridge = new Model.Bridge();
                    bridge.LoadFromRecordIdentifierBlob(recordBlob);
                    recordBlob.Clear();

                    // The object decoded from the link blob is replaced by the full bridge from
                    // table 2, or by null when that row is gone.
                    bridge = GetBridge(bridge.BridgeId, false);

                    recordIdentifier.Dispose();

                    return bridge;
                }

                recordIdentifier.Dispose();
                return null;
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Finds one preference by bridge id and key, plus user id only when one is given; with an
        /// empty userId, column 1 of the search key keeps whatever Clear left there. Returns the
        /// decoded preference, or null when no row matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Model.BridgePreference GetBridgePreference(string bridgeId, string preferenceKey, string userId = "")
        {
            try
            {
                CTRecord record = CreateRecord(4);
                record.Clear();

                int index = GetCtIndex(4, 0);
                record.SetFieldValue(index, bridgeId);
                index = GetCtIndex(4, 2);
                record.SetFieldValue(index, preferenceKey);

                if (!string.IsNullOrEmpty(userId))
                {
                    index = GetCtIndex(4, 1);
                    record.SetFieldValue(index, userId);
                }

                bool found = record.Find(FIND_MODE.EQ);

                if (found)
                {
                    index = GetCtIndex(4, 3);
                    CTBlob recordBlob = new CTBlob();
                    record.GetFieldValue(index, recordBlob);

                    Model.BridgePreference bridgePreference = new Model.BridgePreference();
                    bridgePreference.LoadFromBlob(recordBlob);
                    recordBlob.Clear();

                    record.Dispose();

                    return bridgePreference;
                }

                record.Dispose();
                return null;
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Tells whether a GUID belongs to a bridge or an assignment by reading the link letter
        /// stored by AddGuid and converting it with EnumHelper.ToEnum. An unknown GUID throws
        /// InvalidOperationException, which is not a CTException, so the catch below lets it
        /// through unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public GuidLink GetRequestTypeFromGuid(string guid)
        {
            try
            {
                CTRecord recordIdentifier = CreateRecord(1);
                int index = GetCtIndex(1, 0);
                recordIdentifier.Clear();
                recordIdentifier.SetDefaultIndex(0);
                recordIdentifier.SetFieldValue(index, guid);

                if (recordIdentifier.Find(FIND_MODE.EQ))
                {
                    index = GetCtIndex(1, 1);
                    string result = recordIdentifier.GetFieldAsString(index);
                    recordIdentifier.Dispose();

                    return Common.EnumHelper.ToEnum<GuidLink>(result);
                }

                recordIdentifier.Dispose();
                throw new InvalidOperationException(string.Format("The record with GUID {0} does not exist", guid));
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        #region Database Utilities 

        /// <summary>
        /// Answers from the table 0 counter row, not from the bridges table: the row appears on the
        /// first AllocateBridgeId call and no method of this class deletes it, so the result stays
        /// true after every bridge is removed, and stays false while bridges have only been added
        /// with caller-supplied BridgeIds.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool IsAnyBridgeCreated()
        {
            try
            {
                CTRecord rcd = CreateRecord(0);
                bool result = rcd.First();
                rcd.Dispose();

                return result;
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Checks the GUID link table rather than the bridges table, seeding the iterator with id
        /// in Guid's default text form, lowercase with hyphens, which is the form
        /// Guid.NewGuid().ToString() gives AddBridge and SaveBridgeAssignment. Links of both types
        /// live in that table, so a link of either type with that text can satisfy the search.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool IsBridgeExisting(Guid id)
        {
            try
            {
                CTRecord record = CreateRecord(1);
                record.Clear();

                using (DataProvider.PDataIterator itr = new DataProvider.PDataIterator(DataBase.GetPTable(1)))
                {
                    itr.SetFieldValue(0, id.ToString());
                    return itr.First(false);
                }
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Hides the base Open behind a one-argument form that forwards createOk and passes null as
        /// the second argument.
        /// </summary>
        public new DataProvider.DatabaseStatus Open(bool createOk)
        {
            return base.Open(createOk, null);
        }

        #endregion

        /// <summary>
        /// Fetches the stored version of a history by the same six key columns
        /// FindAssignmentHistory sets, returning a new object decoded from the row's blob, or null
        /// when no row matches; the passed object only supplies key values.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public AssignmentHistory GetAssignmentHistory(AssignmentHistory assignmentHistory)
        {
            try
            {
                CTRecord record = CreateRecord(5);
                int index = GetCtIndex(5, (int)AssignmentHistoryTable.AssignmentHistoryCatalogIdField);
                record.SetFieldValue(index, assignmentHistory.AssignmentHistoryCatalogId);
                index = GetCtIndex(5, (int)AssignmentHistoryTable.EstSystemIdField);
                record.SetFieldValue(index, assignmentHistory.EstSystemId);
                index = GetCtIndex(5, (int)AssignmentHistoryTable.EstResourceTypeField);
                record.SetFieldValue(index, Common.EnumHelper.ToDbChar(assignmentHistory.EstResourceType).ToString(CultureInfo.InvariantCulture));
                index = GetCtIndex(5, (int)AssignmentHistoryTable.EstResourceIdField);
                record.SetFieldValue(index, assignmentHistory.EstResourceId);
                index = GetCtIndex(5, (int)AssignmentHistoryTable.TkoSystemIdField);
                record.SetFieldValue(index, assignmentHistory.TakeoffSystemId);
                index = GetCtIndex(5, (int)AssignmentHistoryTable.TkoObjectTypeField);
                record.SetFieldValue(index, assignmentHistory.TakeoffObjectType);

                if (record.Find(FIND_MODE.EQ))
                {
                    index = GetCtIndex(5, (int)AssignmentHistoryTable.DataField);

                    AssignmentHistory storedHistory = new AssignmentHistory(assignmentHistory.AssignmentHistoryCatalogId);
                    CTBlob historyBlob = new CTBlob();
                    record.GetFieldValue(index, historyBlob);
                    storedHistory.LoadFromBlob(historyBlob);
                    historyBlob.Clear();
                    record.Dispose();

                    return storedHistory;
                }

                record.Dispose();
                return null;
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Inserts a history row in table 5: the six key columns come from the object and the data
        /// column holds its blob. Both DbChar properties are refreshed from their enums first, so
        /// the written blob carries codes that agree with EstResourceType and
        /// AssignmentHistoryType, and the passed object keeps those new values. There is no
        /// existence check; each call writes a new record.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void AddAssignmentHistory(AssignmentHistory assignmentHistory)
        {
            try
            {
                assignmentHistory.EstResourceTypeDbChar = Common.EnumHelper.ToDbChar(assignmentHistory.EstResourceType);
                assignmentHistory.AssignmentHistoryTypeDbChar = Common.EnumHelper.ToDbChar(assignmentHistory.AssignmentHistoryType);

                CTRecord record = CreateRecord(5);
                int index = GetCtIndex(5, (int)AssignmentHistoryTable.AssignmentHistoryCatalogIdField);
                record.SetFieldValue(index, assignmentHistory.AssignmentHistoryCatalogId);
                index = GetCtIndex(5, (int)AssignmentHistoryTable.EstSystemIdField);
                record.SetFieldValue(index, assignmentHistory.EstSystemId);
                index = GetCtIndex(5, (int)AssignmentHistoryTable.EstResourceTypeField);
                record.SetFieldValue(index, Common.EnumHelper.ToDbChar(assignmentHistory.EstResourceType).ToString(CultureInfo.InvariantCulture));
                index = GetCtIndex(5, (int)AssignmentHistoryTable.EstResourceIdField);
                record.SetFieldValue(index, assignmentHistory.EstResourceId);
                index = GetCtIndex(5, (int)AssignmentHistoryTable.TkoSystemIdField);
                record.SetFieldValue(index, assignmentHistory.TakeoffSystemId);
                index = GetCtIndex(5, (int)AssignmentHistoryTable.TkoObjectTypeField);
                record.SetFieldValue(index, assignmentHistory.TakeoffObjectType);
                index = GetCtIndex(5, (int)AssignmentHistoryTable.DataField);
                CTBlobEx blobData = assignmentHistory.GenerateBlob();
                record.SetFieldValue(index, blobData.Blob);

                record.Write();
                blobData.Dispose();
                record.Dispose();
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Rewrites only the blob of the row found by the six key values, after refreshing both
        /// DbChar codes as AddAssignmentHistory does; the key columns keep their stored values, and
        /// a history with no stored row is not inserted.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void UpdateAssignmentHistory(AssignmentHistory assignmentHistory)
        {
            try
            {
                assignmentHistory.EstResourceTypeDbChar = Common.EnumHelper.ToDbChar(assignmentHistory.EstResourceType);
                assignmentHistory.AssignmentHistoryTypeDbChar = Common.EnumHelper.ToDbChar(assignmentHistory.AssignmentHistoryType);

                CTRecord record = CreateRecord(5);

                if (FindAssignmentHistory(record, assignmentHistory))
                {
                    int index = GetCtIndex(5, (int)AssignmentHistoryTable.DataField);
                    record.Lock(LOCK_MODE.READ_LOCK);
                    CTBlobEx blobData = assignmentHistory.GenerateBlob();
                    record.SetFieldValue(index, blobData.Blob);
                    record.Write();
                    record.Unlock();

                    blobData.Dispose();

                    record.Dispose();
                }
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Upserts an assignment and returns its AssignmentId. When a row with the same bridge id
        /// and assignment id exists, only its blob is rewritten. Otherwise a new row is written: an
        /// empty AssignmentId comes from the bridge's counter via AllocateBridgeChildId, an empty
        /// Id becomes a new GUID, both are written back onto the object, and a GUID link of type
        /// BridgeAssignment is added. With a bridge counter of 7, an assignment without an id
        /// returns seven spaces followed by 8.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public string SaveBridgeAssignment(Model.BridgeAssignment bridgeAssignment)
        {
            try
            {
                string assignmentId = bridgeAssignment.AssignmentId;
                string bridgeId = bridgeAssignment.BridgeId;
                string id = bridgeAssignment.Id;

                CTRecord record = CreateRecord(3);

                if (!string.IsNullOrEmpty(bridgeAssignment.AssignmentId))
                {
                    if (FindBridgeAssignment(record, bridgeAssignment))
                    {

                        int index = GetCtIndex(3, 2);

                        record.Lock(LOCK_MODE.READ_LOCK);
                        CTBlobEx blobData = bridgeAssignment.GenerateBlob();
                        record.SetFieldValue(index, blobData.Blob);
                        record.Write();
                        record.Unlock();

                        blobData.Dispose();
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(assignmentId))
                        {
                            assignmentId = AllocateBridgeChildId(bridgeId);
                            bridgeAssignment.AssignmentId = assignmentId;
                        }
                        if (string.IsNullOrEmpty(id))
                        {
                            id = Guid.NewGuid().ToString();
                            bridgeAssignment.Id = id;
                        }

                        int index = base.GetCtIndex(3, 0);
                        record.SetFieldValue(index, bridgeId);
                        index = base.GetCtIndex(3, 1);
                        record.SetFieldValue(index, assignmentId);
                        index = base.GetCtIndex(3, 2);
                        CTBlobEx blobData = bridgeAssignment.GenerateBlob();
                        record.SetFieldValue(index, blobData.Blob);
                        record.Write();
                        blobData.Dispose();

                        CTBlobEx recordIdBlobData = bridgeAssignment.GenerateRecordIdentifierBlob();
                        AddGuid(id, GuidLink.BridgeAssignment, recordIdBlobData.Blob);
                        recordIdBlobData.Dispose();
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(assignmentId))
                    {
                        // With no bridge row, AllocateBridgeChildId returns the empty string, and
                        // that empty id is what gets stored and returned.
                        assignmentId = AllocateBridgeChildId(bridgeId);
                        bridgeAssignment.AssignmentId = assignmentId;
                    }
                    if (string.IsNullOrEmpty(id))
                    {
                        id = Guid.NewGuid().ToString();
                        bridgeAssignment.Id = id;
                    }

                    int index = base.GetCtIndex(3, 0);
                    record.SetFieldValue(index, bridgeId);
                    index = base.GetCtIndex(3, 1);
                    record.SetFieldValue(index, assignmentId);
                    index = base.GetCtIndex(3, 2);
                    CTBlobEx blobData = bridgeAssignment.GenerateBlob();
                    record.SetFieldValue(index, blobData.Blob);
                    record.Write();
                    blobData.Dispose();

                    CTBlobEx recordIdBlobData = bridgeAssignment.GenerateRecordIdentifierBlob();
                    AddGuid(id, GuidLink.BridgeAssignment, recordIdBlobData.Blob);
                    recordIdBlobData.Dispose();
                }

                record.Dispose();
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
            return bridgeAssignment.AssignmentId;
        }
        /// <summary>
        /// Writes an assignment's history snapshot as its own table 3 row, under the assignment id
        /// with 'H' appended, so seven spaces then "8" is stored as seven spaces then "8H"; an id
        /// already ending in 'H' is kept. The takeoff and resource variable lists of every history
        /// item are cleared on the passed object before serializing, so they are not stored. The
        /// row is written as a new record without looking for an existing one.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SaveBridgeAssignmentHistory(Model.BridgeAssignmentHistory bridgeAssignmentHistory)
        {
            try
            {
                foreach (var item in bridgeAssignmentHistory.AssignmentHistoryCollection)
                {
                    item.TkoVariableCollection?.Clear();
                    item.ResourceVariableCollection?.Clear();
                }

                string assignmentId = bridgeAssignmentHistory.AssignmentId;
                // An empty AssignmentId makes Last() throw InvalidOperationException, which passes
                // the CTException handler unchanged.
                if (assignmentId.Last() != 'H')
                {
                    // The suffix is written back onto the object as well, so after the call its
                    // AssignmentId ends in 'H'.
                    assignmentId = bridgeAssignmentHistory.AssignmentId = bridgeAssignmentHistory.AssignmentId + 'H';
                }
                string bridgeId = bridgeAssignmentHistory.BridgeId;

                CTRecord record = CreateRecord(3);

                int index = GetCtIndex(3, 0);
                record.SetFieldValue(index, bridgeId);
                index = GetCtIndex(3, 1);
                record.SetFieldValue(index, assignmentId);
                index = GetCtIndex(3, 2);
                CTBlobEx blobData = bridgeAssignmentHistory.GenerateBlob();
                record.SetFieldValue(index, blobData.Blob);
                record.Write();
                blobData.Dispose();
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Upserts a preference keyed by bridge id, preference key and user id: a matching row gets
        /// only its blob rewritten, otherwise all four columns are written as a new row.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SaveBridgePreference(Model.BridgePreference item)
        {
            try
            {
                CTRecord record = CreateRecord(4);

                if (FindBridgePreference(record, item))
                {

                    int index = GetCtIndex(4, 3);
                    record.Lock(LOCK_MODE.READ_LOCK);
                    CTBlobEx blobData = item.GenerateBlob();
                    record.SetFieldValue(index, blobData.Blob);
                    record.Write();
                    record.Unlock();
                    blobData.Dispose();
                }
                else
                {
                    int index = GetCtIndex(4, 0);
                    record.SetFieldValue(index, item.BridgeId);
                    index = GetCtIndex(4, 2);
                    // The key is stored through ToString(CultureInfo.InvariantCulture), the same
                    // text FindBridgePreference searches with.
                    record.SetFieldValue(index, item.PreferenceKey.ToString(CultureInfo.InvariantCulture));
                    index = GetCtIndex(4, 1);
                    record.SetFieldValue(index, item.UserId);
                    index = GetCtIndex(4, 3);
                    CTBlobEx blobData = item.GenerateBlob();
                    record.SetFieldValue(index, blobData.Blob);
                    record.Write();
                    blobData.Dispose();
                }

                record.Dispose();
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Changes the history type of one stored history without the caller supplying the whole
        /// object: the row is found by the six key values, its blob is decoded, the type is
        /// replaced and the re-encoded blob is written back to the data column. A key with no row
        /// is ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void UpdateAssignmentHistoryType(string assignmentHistoryCatalogId, string estimateSystemId,
            Common.ResourceType resourceType, string resourceId, string takeoffSystemId,
            string takeoffObjectType, Common.AssignmentHistoryType newValue)
        {
            try
            {
                CTRecord record = CreateRecord(5);
                int index = GetCtIndex(5, (int)AssignmentHistoryTable.AssignmentHistoryCatalogIdField);
                record.SetFieldValue(index, assignmentHistoryCatalogId);
                index = GetCtIndex(5, (int)AssignmentHistoryTable.EstSystemIdField);
                record.SetFieldValue(index, estimateSystemId);
                index = GetCtIndex(5, (int)AssignmentHistoryTable.EstResourceTypeField);
                record.SetFieldValue(index, Common.EnumHelper.ToDbChar(resourceType).ToString(CultureInfo.InvariantCulture));
                index = GetCtIndex(5, (int)AssignmentHistoryTable.EstResourceIdField);
                record.SetFieldValue(index, resourceId);
                index = GetCtIndex(5, (int)AssignmentHistoryTable.TkoSystemIdField);
                record.SetFieldValue(index, takeoffSystemId);
                index = GetCtIndex(5, (int)AssignmentHistoryTable.TkoObjectTypeField);
                record.SetFieldValue(index, takeoffObjectType);

                if (record.Find(FIND_MODE.EQ))
                {
                    AssignmentHistory storedHistory = new AssignmentHistory(assignmentHistoryCatalogId);
                    index = GetCtIndex(5, (int)AssignmentHistoryTable.DataField);
                    CTBlob historyBlob = new CTBlob();
                    record.GetFieldValue(index, historyBlob);
                    storedHistory.LoadFromBlob(historyBlob);
                    historyBlob.Clear();

                    // The new value is stored as its code and then mapped back through
                    // GetAssignmentHistoryTypeFromDbChar, so the enum property and the code agree
                    // before GenerateBlob serializes them.
                    storedHistory.AssignmentHistoryTypeDbChar = Common.EnumHelper.ToDbChar(newValue);
                    storedHistory.AssignmentHistoryType = Common.EnumHelper.GetAssignmentHistoryTypeFromDbChar(storedHistory.AssignmentHistoryTypeDbChar);

                    // Update
                    record.Lock(LOCK_MODE.READ_LOCK);
                    CTBlobEx updatedBlob = storedHistory.GenerateBlob();
                    // index still points at the data column chosen before the read, so only the
                    // blob is replaced and the key columns keep their values.
                    record.SetFieldValue(index, updatedBlob.Blob);
                    record.Write();
                    record.Unlock();
                    updatedBlob.Dispose();
                }

                record.Dispose();
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Rewrites only the blob column of an existing bridge; column 1, the assignment counter,
        /// keeps its stored value, so bridge.LastAssignmentId passed here does not move the
        /// counter. An unknown BridgeId is ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void UpdateBridge(Model.Bridge bridge)
        {
            try
            {
                string bridgeId = bridge.BridgeId;
                CTRecord record = CreateRecord(2);
                if (FindBridge(record, bridgeId))
                {
                    int index = GetCtIndex(2, 2);

                    record.Lock(LOCK_MODE.READ_LOCK);
                    CTBlobEx blobData = bridge.GenerateBlob();
                    record.SetFieldValue(index, blobData.Blob);
                    record.Write();
                    record.Unlock();
                    blobData.Dispose();
                }

                record.Dispose();
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Rewrites the blob of the assignment row keyed by its bridge id and assignment id; unlike
        /// SaveBridgeAssignment it never inserts, allocates ids or adds GUID links, and a missing
        /// row is ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void UpdateBridgeAssignment(Model.BridgeAssignment bridgeAssignment)
        {
            try
            {
                string bridgeId = bridgeAssignment.BridgeId;
                string assignmentId = bridgeAssignment.AssignmentId;
                CTRecord record = CreateRecord(3);
                if (FindBridgeAssignment(record, bridgeId, assignmentId))
                {
                    int index = GetCtIndex(3, 2);
                    record.Lock(LOCK_MODE.READ_LOCK);
                    CTBlobEx blobData = bridgeAssignment.GenerateBlob();
                    record.SetFieldValue(index, blobData.Blob);
                    record.Write();
                    record.Unlock();
                    blobData.Dispose();
                }

                record.Dispose();
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Walks the histories the iterator built with argument 1 yields for a catalog, estimating
        /// system, takeoff system and takeoff type, decoding each in turn and returning the first
        /// that qualifies; null when none does.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public AssignmentHistory GetFullAutoAssignmentHistoryRecord(string assignmentHistoryCatalogId, string estSystemId,
            string tkoSystemId, string tkoType)
        {
            try
            {
                // Slots 0, 1, 4 and 5 are seeded while the resource slots 2 and 3 are left unset,
                // so histories of any resource are walked.
                using (DataProvider.PDataIterator itr = new DataProvider.PDataIterator(DataBase.GetPTable(5), 1))
                {
                    itr.SetFieldValue(0, assignmentHistoryCatalogId);
                    itr.SetFieldValue(1, estSystemId);
                    itr.SetFieldValue(4, tkoSystemId);
                    itr.SetFieldValue(5, tkoType);
                    bool found = itr.First(false);

                    while (found)
                    {
                        CTRecord rcd = itr.Record;
                        CTBlob historyBlob = new CTBlob();
                        int index = GetCtIndex(5, (int)AssignmentHistoryTable.DataField);
                        rcd.GetFieldValue(index, historyBlob);
                        AssignmentHistory assignmentHistory = new AssignmentHistory(assignmentHistoryCatalogId);
                        assignmentHistory.LoadFromBlob(historyBlob);
                        historyBlob.Clear();

                        // Next is taken before the test, so a row that fails it simply lets the
                        // loop go on to the following one.
                        found = itr.Next(false);

                        // Returns the first record whose type flags all lie within FullyAutomatic, in
                        // index order. A type of zero also passes, because HasFlag(0) is always
                        // true.
                        if (Common.AssignmentHistoryType.FullyAutomatic
                            .HasFlag(Common.EnumHelper.GetAssignmentHistoryTypeFromDbChar(assignmentHistory.AssignmentHistoryTypeDbChar)))
                        {
                            return assignmentHistory;
                        }
                    }
                }

                return null;
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Reads the data blob of every catalog row in table 6 with a First/Next walk, then decodes
        /// them in parallel; the ConcurrentBag leaves the order undefined, and an empty table
        /// yields an empty sequence.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IEnumerable<AssignmentHistoryCatalog> GetAssignmentHistoryCatalogCollection()
        {
            try
            {
                ConcurrentBag<AssignmentHistoryCatalog> resultCollection = new ConcurrentBag<AssignmentHistoryCatalog>();
                List<CTBlob> blobCollection = new List<CTBlob>();

                CTRecord record = CreateRecord(6);
                bool found = record.First();

                while (found)
                {
                    int index = GetCtIndex(6, (int)AssignmentHistoryCatalogTable.DataField);
                    CTBlob collectionBlob = new CTBlob();
                    record.GetFieldValue(index, collectionBlob);
                    blobCollection.Add(collectionBlob);

                    found = record.Next();
                }

                Parallel.ForEach(blobCollection, new ParallelOptions { MaxDegreeOfParallelism = _maxDegreeeOfParallelism },
                (bridgeCtBlob) =>
                {
                    AssignmentHistoryCatalog catalog = new AssignmentHistoryCatalog();
                    BlobReader reader = new BlobReader();
                    reader.Read(catalog, bridgeCtBlob);

                    resultCollection.Add(catalog);
                });

                record.Dispose();

                return resultCollection.AsEnumerable();
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Decodes the catalog row with the given id, or reaches the final return null when
        /// FindAssignmentHistoryCatalog finds none.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public AssignmentHistoryCatalog GetAssignmentHistoryCatalog(string catalogId)
        {
            try
            {
                CTRecord record = CreateRecord(6);
                if (FindAssignmentHistoryCatalog(record, catalogId))
                {
                    int index = GetCtIndex(6, (int)AssignmentHistoryCatalogTable.DataField);
                    CTBlob historyBlob = new CTBlob();
                    record.GetFieldValue(index, historyBlob);

                    AssignmentHistoryCatalog catalog = new AssignmentHistoryCatalog();
                    catalog.LoadFromBlob(historyBlob);
                    historyBlob.Clear();
                    record.Dispose();
                    return catalog;
                }
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }

            return null;
        }        

        /// <summary>
        /// Returns column 0 of the first row in table 7 as text, or an empty string when the table
        /// has no rows. Neither synchronized nor wrapped, so a CTException reaches the caller as it
        /// is.
        /// </summary>
        public string GetDbVersion()
        {
            CTRecord record = CreateRecord(7);
            string version = string.Empty;

            if (record.First())
            {
                int index = GetCtIndex(7, 0);
                version = record.GetFieldAsString(index);
                record.Dispose();
            }

            return version;
        }

        /// <summary>
        /// Overwrites the version in the first row of table 7; when the table is empty nothing is
        /// written, so this method cannot create the version row.
        /// </summary>
        public void UpdateDbVersion(string version)
        {
            CTRecord record = CreateRecord(7);

            if (record.First())
            {
                int index = GetCtIndex(7, 0);
                record.Lock(LOCK_MODE.READ_LOCK);
                record.SetFieldValue(index, version);
                record.Write();
                record.Unlock();
                record.Dispose();
            }
        }

        /// <summary>
        /// Resolves a bridge GUID through its link row to a BridgeId and returns the summary built
        /// by the private GetBridgeSummary, passing both flags on; null when the GUID is unknown or
        /// the bridge row is gone. The method itself is not synchronized.
        /// </summary>
        public Model.BridgeSummary GetBridgeSummaryFromRecordId(string guid, bool isMultipleEstSourceExists, bool disableExternalInterfaceLoad = false)
        {
            try
            {
                CTRecord recordIdentifier = CreateRecord(1);
                int index = GetCtIndex(1, 0);
                recordIdentifier.Clear();
                recordIdentifier.SetDefaultIndex(0);

                recordIdentifier.SetFieldValue(index, guid);

                bool found = recordIdentifier.Find(FIND_MODE.EQ);
                CTBlob recordBlob = new CTBlob();
                if (found)
                {
                    index = GetCtIndex(1, 2);
                    recordIdentifier.GetFieldValue(index, recordBlob);
                    
                    Model.Bridge bridge = new Model.Bridge();
                    bridge.LoadFromRecordIdentifierBlob(recordBlob);
                    recordBlob.Clear();
                    
                    // Calling the private overload is what lets disableExternalInterfaceLoad
                    // through; the public two-argument overload always passes false.
                    Model.BridgeSummary bridgeSummary = GetBridgeSummary(bridge.BridgeId, isMultipleEstSourceExists, disableExternalInterfaceLoad);

                    recordIdentifier.Dispose();

                    return bridgeSummary;
                }

                recordIdentifier.Dispose();
                return null;
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
            
        }
        /// <summary>
        /// Public form that always loads with DisableExternalInterfaceLoad false.
        /// </summary>
        public Model.BridgeSummary GetBridgeSummary(string bridgeId, bool isMultipleEstSourceExists)
        {
            return GetBridgeSummary(bridgeId, isMultipleEstSourceExists, false);
        }
        /// <summary>
        /// Decodes the bridge row's blob into a BridgeSummary with both flags set before
        /// BlobReader.Read runs; null when the bridge id is unknown.
        /// </summary>
        private Model.BridgeSummary GetBridgeSummary(string bridgeId, bool isMultipleEstSourceExists, bool disableExternalInterfaceLoad)
        {
            try
            {
                CTRecord record = CreateRecord(2);
                if (FindBridge(record, bridgeId))
                {
                    int index = GetCtIndex(2, 2);
                    CTBlob recordBlob = new CTBlob();
                    record.GetFieldValue(index, recordBlob);
                    Model.BridgeSummary bridge = new Model.BridgeSummary()
                    {
                        DisableExternalInterfaceLoad = disableExternalInterfaceLoad
                    };
                    bridge.IsMultipleEstSourceExists = isMultipleEstSourceExists;
                    BlobReader reader = new BlobReader();
                    reader.Read(bridge, recordBlob);
                    record.Dispose();

                    return bridge;
                }

                record.Dispose();
                return null;
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }
        /// <summary>
        /// Decodes the same bridge blob into a BridgeEstimateSummary; null for an unknown bridge
        /// id.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Model.BridgeEstimateSummary GetBridgeEstimateProject(string bridgeId)
        {
            try
            {
                CTRecord record = CreateRecord(2);
                if (FindBridge(record, bridgeId))
                {
                    int index = GetCtIndex(2, 2);
                    CTBlob recordBlob = new CTBlob();
                    record.GetFieldValue(index, recordBlob);
                    Model.BridgeEstimateSummary bridge = new Model.BridgeEstimateSummary();
                    BlobReader reader = new BlobReader();
                    reader.Read(bridge, recordBlob);
                    record.Dispose();

                    return bridge;
                }

                record.Dispose();
                return null;
            }
            catch (CTException ex)
            {
                throw GetExceptionInfo(ex);
            }
        }

        /// <summary>
        /// Works out the old and new database file paths in the client data folder from DbRegister.
        /// Each register entry whose file exists overwrites oldDbFileName, so the last existing one
        /// in the register's enumeration order wins, and the new path comes from the register's
        /// last entry. When no file exists, oldDbFileName stays empty and OldDbFileName becomes the
        /// folder itself, since Path.Combine with an empty second part returns the first.
        /// </summary>
        public Model.ClientDbUpgradeParameter GetClientUpdgradeParameters()
        {
            Model.ClientDbUpgradeParameter ep = new Model.ClientDbUpgradeParameter();

            string clientDataFolder = Connection.ClientDataFolder;
            string oldDbFileName = string.Empty;

            foreach (var item in DataProvider.BridgeDbContext.DbRegister)
            {
                string oldDbPath = string.Format("{0}", Path.Combine(clientDataFolder, item.Value));
                if (File.Exists(oldDbPath))
                {
                    oldDbFileName = oldDbPath;
                }
            }
            // oldDbFileName is already a combined path; when clientDataFolder is absolute it is
            // rooted, and Path.Combine returns it unchanged.
            ep.OldDbFileName = string.Format("{0}", Path.Combine(clientDataFolder, oldDbFileName));

            // Last() throws InvalidOperationException when DbRegister is empty.
            ep.NewDbFileName = string.Format("{0}", Path.Combine(clientDataFolder, DataProvider.BridgeDbContext.DbRegister.Last().Value));

            return ep;
        }

        /// <summary>
        /// Link codes stored in column 1 of table 1; each value is a character, so the enum's
        /// number is that character's code and a (char) cast gives the letter back.
        /// </summary>
        public enum GuidLink
        {
            BridgeAssignment = 'A',
            Bridge = 'B'
        }

        /// <summary>
        /// Copies an assignment into its summary form: resources, and for each pass its primary and
        /// secondary takeoff objects plus the variable assignments mapped to takeoff variables,
        /// dropping unmapped ones. Each takeoff summary goes both into its pass and into the
        /// summary's flat TakeoffObjectCollection, the same instance in both places. Item details,
        /// under the same mapped-only rule, are added only when skipItem is false; null top-level
        /// collections are skipped.
        /// </summary>
        public Model.BridgeAssignmentSummary GetBridgeAssignmentSummary(Model.BridgeAssignment item, bool skipItem = false)
        {
            Model.BridgeAssignmentSummary summary = new Model.BridgeAssignmentSummary(item.AssignmentId, item.ResourceType);
            summary.CreatedByCollection = item.CreatedByCollection;

            if (item.ResourceCollection != null)
            {
                foreach (var resource in item.ResourceCollection)
                {
                    summary.ResourceCollection.Add(new Model.BridgeAssignmentResourceSummary(resource.ResourceId, resource.ResourceType, resource.FullDescription));
                }
            }

            if (item.AssignmentPassCollection != null)
            {
                foreach (var pass in item.AssignmentPassCollection)
                {
                    Model.BridgeAssignmentPassSummary passItem = new Model.BridgeAssignmentPassSummary()
                    {
                        PrimaryTakeoffNumber = pass.PrimaryTakeoffNumber,
                        SecondaryTakeoffNumberCollection = pass.SecondaryTakeoffNumberCollection
                    };

                    foreach (var variableAssignmentItem in pass.VariableAssignmentList)
                    {
                        if (variableAssignmentItem.IsMappedToTakeoffVariable)
                        {
                            passItem.VariableAssignmentList.Add(new Model.VariableAssignmentSummary()
                            {
                                MappedToPrimaryMeasurement = variableAssignmentItem.MappedToPrimaryMeasurement,
                                MappedToSecondaryMeasurement = variableAssignmentItem.MappedToSecondaryMeasurement,
                                FromTakeoffNumber = variableAssignmentItem.FromTakeoffNumber,
                                MissingTkoVariable = variableAssignmentItem.MissingTkoVariable,
                                FromVariableName = variableAssignmentItem.FromVariableName,
                                ToVariableName = variableAssignmentItem.ToVariableName,
                                VariableValue = variableAssignmentItem.VariableValue,
                                ActualFromValue = variableAssignmentItem.ActualFromValue
                            });
                        }
                    }


                    foreach (var tkoItem in pass.PrimaryTakeoffObjectCollection)
                    {
                        var tkoSummary = new Model.BridgeAssignmentTakeoffObjectSummary(tkoItem.TkoSystemId, tkoItem.TkoProjectId, tkoItem.TkoTypeId, tkoItem.TkoId, tkoItem.TkoRefId, tkoItem.Description);
                        // IsPrimaryTko records which pass list the object came from, because the
                        // flat collection mixes both kinds.
                        tkoSummary.IsPrimaryTko = true;

                        passItem.PrimaryTakeoffObjectCollection.Add(tkoSummary);
                        summary.TakeoffObjectCollection.Add(tkoSummary);
                    }

                    foreach (var tkoItem in pass.SecondaryTakeoffObjectCollection)
                    {
                        var tkoSummary = new Model.BridgeAssignmentTakeoffObjectSummary(tkoItem.TkoSystemId, tkoItem.TkoProjectId, tkoItem.TkoTypeId, tkoItem.TkoId, tkoItem.TkoRefId, tkoItem.Description);
                        tkoSummary.IsPrimaryTko = false;

                        passItem.SecondaryTakeoffObjectCollection.Add(tkoSummary);
                        summary.TakeoffObjectCollection.Add(tkoSummary);
                    }

                    summary.AssignmentPassCollection.Add(passItem);
                }
            }

            // GetBridgeAssignmentSummaryCollection passes true, so its summaries carry no item
            // details.
            if (!skipItem && item.ItemDetailCollection != null)
            {
                int i = 0;

                foreach (var detail in item.ItemDetailCollection)
                {
                    i = 0;
                    Model.BridgeAssignmentEstItemSummary detailItem = new Model.BridgeAssignmentEstItemSummary(detail.EstItemId, detail.QuantityGenerated);

                    foreach (var variableAssignmentItem in detail.VariableAssignmentList)
                    {
                        if (variableAssignmentItem.IsMappedToTakeoffVariable)
                        {

                            detailItem.VariableAssignmentList.Add(new Model.VariableAssignmentSummary()
                            {
                                MappedToPrimaryMeasurement = variableAssignmentItem.MappedToPrimaryMeasurement,
                                MappedToSecondaryMeasurement = variableAssignmentItem.MappedToSecondaryMeasurement,
                                MissingTkoVariable = variableAssignmentItem.MissingTkoVariable,
                                FromTakeoffNumber = variableAssignmentItem.FromTakeoffNumber,
                                FromVariableName = variableAssignmentItem.FromVariableName,
                                ToVariableName = variableAssignmentItem.ToVariableName,
                                VariableValue = variableAssignmentItem.VariableValue,
                                ActualFromValue = variableAssignmentItem.ActualFromValue
                            });
                        }
                        i++;
                    }

                    summary.ItemDetailCollection.Add(detailItem);
                }
            }

            return summary;
        }
        /// <summary>
        /// The explicit interface members forward straight to the base context's Close,
        /// UpgradeDatabase and GetRecordCount, with no lock and no exception translation.
        /// </summary>
        void IBridgeData.Close()
        {
            Close();
        }

        bool IBridgeData.UpgradeDatabase()
        {
            return UpgradeDatabase();
        }

        long IBridgeData.GetRecordCount(int tableIndex)
        {
            return base.GetRecordCount(tableIndex);
        }
    }
}
