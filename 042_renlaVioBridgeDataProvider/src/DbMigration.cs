/*
 * Builds newer bridge database files from older ones by copying every table, record by record,
 * into a freshly created file and then stamping the target version. The folder overload of
 * MigrateDatabase walks BridgeDbContext.DbRegister and, for each missing file, hands the latest
 * earlier file to one of two copy routines. Migrate216Database handles the "2.16" entry: it reads
 * the source through the older BridgeDbContext216 layout and adds an assignment-history catalog.
 * The four-argument MigrateDatabase handles the rest: it copies between two current-layout
 * contexts and moves BridgeAssignment rows in batches of 500.
 */
using FairCom.CtreeDb;
using renlaVio.Domain;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace renlaVio.Bridge.DataProvider
{
    /// <summary>
    /// Database Migration Class
    /// </summary>
    public class DbMigration
    {
        /// <summary>
        /// Update database file
        /// </summary>
        /// <param name="databaseFolder">Folder where bridge database exists</param>
        /// <param name="reportProgress">Callback method to report progress</param>
        public void MigrateDatabase(string databaseFolder, Action<string> reportProgress = null)
        {
            // A no-op delegate stands in for a missing callback, so the reportProgress calls below
            // need no null checks.
            if (reportProgress == null)
            {
                reportProgress = delegate (string a) { };
            }

            // Empty means that no existing source file has been seen yet in the register walk.
            string previousDatabasePath = string.Empty;
            // Register order is taken as upgrade order. Each existing or newly built file becomes
            // the source for the next registered file that is missing. A missing file that comes before any
            // existing file is skipped, since there is nothing to build it from.
            foreach (var item in BridgeDbContext.DbRegister)
            {
                // string.Format with "{0}" just returns the combined path; item.Value is the file
                // name and item.Key the version string passed on as versionToUpgrade.
                string currentDatabaseFileName = string.Format("{0}", Path.Combine(databaseFolder, item.Value));
                if (File.Exists(currentDatabaseFileName))
                {
                    // An existing file is left untouched and becomes the source for the next
                    // missing one.
                    previousDatabasePath = currentDatabaseFileName;
                }
                else
                {
                    // Example: with entries A, B, C where only A's file exists, B is built from A
                    // and then C from the new B; if only B existed, A is skipped and C is built
                    // from B.
                    if (!string.IsNullOrEmpty(previousDatabasePath))
                    {
                        reportProgress($"Creating database : {item.Value}");
                        // Building the "2.16" file needs the source read with the
                        // BridgeDbContext216 layout, so it goes through the special routine; every
                        // other key uses the routine that reads both files with the current
                        // layout.
                        if ( item.Key == "2.16")
                        {
                            Migrate216Database(previousDatabasePath, currentDatabaseFileName, item.Key, reportProgress);
                        }
                        else
                        {
                            MigrateDatabase(previousDatabasePath, currentDatabaseFileName, item.Key, reportProgress);
                        }
                        // The freshly built file becomes the source for the next missing entry, so
                        // upgrades chain one step at a time.
                        previousDatabasePath = currentDatabaseFileName;
                    }
                }
            }
        }

        /// <summary>
        /// Copies every table of oldDbFilePath into a newly opened file and then writes
        /// versionToUpgrade into the version table, with both contexts built from the current
        /// BridgeDbContext layout. Tables are copied in a fixed order. Bridge must come before
        /// BridgeAssignment, because its loop collects the bridge ids that drive the batched
        /// assignment copy.
        /// </summary>
        public void MigrateDatabase(string oldDbFilePath, string newDbFilePath, string versionToUpgrade, Action<string> reportProgress = null)
        {
            // Same no-op fallback as in the folder overload.
            if (reportProgress == null)
            {
                reportProgress = delegate (string a) { };
            }

            // The new file is placed in the old file's directory; only its file name is taken from
            // newDbFilePath.
            var oldDbContext = new BridgeDbContext(new PConnection(Path.GetDirectoryName(oldDbFilePath), Path.GetFileName(oldDbFilePath)), dbMigrationMode: true);
            var newDbContext = new BridgeDbContext(new PConnection(Path.GetDirectoryName(oldDbFilePath), Path.GetFileName(newDbFilePath)), dbMigrationMode: true);
            // The source is opened with IgnoreDbVersionError set, since its stored version differs
            // from what the current layout expects.
            oldDbContext.Open(false, new DBConnectionParameter { IgnoreDbVersionError = true });
            newDbContext.Open(true);

            // Copy Guid
            var result = false;
            // Scratch variables: every field copy looks up the engine field index on each context
            // separately rather than assuming the two are equal.
            int oldIndex = 0;
            int newIndex = 0;

            // Filled while the Bridge table is copied. The batched BridgeAssignment copy runs once
            // per id in this list, so assignments are copied only for bridge ids present in
            // Bridge.
            List<string> bridgeIds = new List<string>();
            reportProgress("Copying data..");
            // One record object per side is reused for the whole table. Clear resets the target
            // before each row, so no field value carries over from the previous row.
            CTRecord oldRecord = oldDbContext.CreateRecord(BridgeDbContext.Guid, PTableBase.FirstIndexNumber);
            CTRecord newRecord = newDbContext.CreateRecord(BridgeDbContext.Guid, PTableBase.FirstIndexNumber);
            // A single blob buffer is reused as well; clearing it before each row drops what the
            // previous row read.
            CTBlob blob = new CTBlob();
            // First returns false on an empty table, so an empty Guid table copies nothing.
            result = oldRecord.First();
            while (result)
            {
                newRecord.Clear();
                blob.Clear();

                // Guid fields 0 and 1 are text and field 2 is binary, so the first two go through
                // strings and the third through the blob.
                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.Guid, 0);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.Guid, 0);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.Guid, 1);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.Guid, 1);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.Guid, 2);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.Guid, 2);
                // GetFieldValue fills the blob from the source field, and SetFieldValue stores it
                // on the target.
                oldRecord.GetFieldValue(oldIndex, blob);
                newRecord.SetFieldValue(newIndex, blob);

                // Write inserts the filled record into the new file before the source cursor moves
                // on.
                newRecord.Write();
                // Next returns false after the last record, which ends the loop.
                result = oldRecord.Next();
            }

            // Copy bridgeid singleton
            oldRecord = oldDbContext.CreateRecord(BridgeDbContext.BridgeIDSingleton, PTableBase.FirstIndexNumber);
            // Each table section reassigns the shared record and blob variables before its own
            // loop.
            newRecord = newDbContext.CreateRecord(BridgeDbContext.BridgeIDSingleton, PTableBase.FirstIndexNumber);
            blob = new CTBlob();
            result = oldRecord.First();
            while (result)
            {
                newRecord.Clear();
                blob.Clear();

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.BridgeIDSingleton, 0);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.BridgeIDSingleton, 0);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.BridgeIDSingleton, 1);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.BridgeIDSingleton, 1);
                // LastID is read as text and parsed with Convert.ToInt32 before being stored as an
                // integer; a null string yields 0, while non-numeric text throws FormatException
                // and aborts the migration.
                newRecord.SetFieldValue(newIndex, Convert.ToInt32(oldRecord.GetFieldAsString(oldIndex)));

                newRecord.Write();

                result = oldRecord.Next();
            }

            // Copy Bridge
            oldRecord = oldDbContext.CreateRecord(BridgeDbContext.Bridge, PTableBase.FirstIndexNumber);
            newRecord = newDbContext.CreateRecord(BridgeDbContext.Bridge, PTableBase.FirstIndexNumber);
            result = oldRecord.First();
            blob = new CTBlob();
            while (result)
            {
                newRecord.Clear();
                blob.Clear();

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.Bridge, 0);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.Bridge, 0);
                var bridgeId = oldRecord.GetFieldAsString(oldIndex);
                newRecord.SetFieldAsString(newIndex, bridgeId);
                // Recorded in table order for the batched BridgeAssignment copy further down.
                bridgeIds.Add(bridgeId);

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.Bridge, 1);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.Bridge, 1);
                // Same text-to-integer conversion as the singleton's LastID, with the same null
                // and FormatException behavior.
                newRecord.SetFieldValue(newIndex, Convert.ToInt32(oldRecord.GetFieldAsString(oldIndex)));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.Bridge, 2);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.Bridge, 2);
                oldRecord.GetFieldValue(oldIndex, blob);
                newRecord.SetFieldValue(newIndex, blob);

                newRecord.Write();
                result = oldRecord.Next();
            }

            // Copy AssignmentHistory
            oldRecord = oldDbContext.CreateRecord(BridgeDbContext.AssignmentHistory, PTableBase.FirstIndexNumber);
            newRecord = newDbContext.CreateRecord(BridgeDbContext.AssignmentHistory, PTableBase.FirstIndexNumber);
            result = oldRecord.First();
            blob = new CTBlob();
            while (result)
            {
                newRecord.Clear();
                blob.Clear();

                // The first six fields are copied as text into the same positions; only field 6 is
                // binary.
                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 0);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 0);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 1);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 1);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 2);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 2);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 3);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 3);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 4);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 4);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 5);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 5);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 6);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 6);
                oldRecord.GetFieldValue(oldIndex, blob);
                newRecord.SetFieldValue(newIndex, blob);

                newRecord.Write();
                result = oldRecord.Next();
            }

            // Copy BridgeAssignment
            Func<string, string, string> actionFunc = delegate (string bridgeId, string startBridgeAssignmentId)
            {
                // Reduce memory usage during migration by fetching content in batches and processing them
                int batchSize = 500;
                // Copies up to 500 BridgeAssignment rows starting from one bridge's key. It
                // returns the assignment id of the last row copied when the batch fills, or null
                // when the source runs out. A null or empty startBridgeAssignmentId copies from
                // the first row; otherwise rows are skipped up to and including the one with that
                // id, so each call resumes after the previous batch. The using block disposes the
                // iterator when the call returns.
                using (PDataIterator recordIterator = new PDataIterator(oldDbContext.DataBase.GetPTable(BridgeDbContext.BridgeAssignment), 0))
                {
                    // Field 0 is set to the bridge id before First so the iterator starts at that
                    // bridge's key. oldDbContext and newDbContext are captured variables, so each
                    // call sees the contexts reopened by the loop below.
                    recordIterator.SetFieldValue(0, bridgeId);
                    // Writes the enclosing method's result variable, which the delegate shares.
                    result = recordIterator.First(false);

                    int count = 0;
                    bool found = false;
                    if (string.IsNullOrEmpty(startBridgeAssignmentId))
                    {
                        found = true;
                    }
                    // Stays null unless the batch fills, which is how the caller learns there is
                    // nothing more to copy.
                    string lastBridgeAssignmentId = null;

                    // The target record is created on the current newDbContext on every call,
                    // because the previous call's context has been closed.
                    newRecord = newDbContext.CreateRecord(BridgeDbContext.BridgeAssignment, PTableBase.FirstIndexNumber);
                    blob = new CTBlob();
                    while (result)
                    {
                        // Get Record and key
                        oldRecord = recordIterator.Record;
                        // The assignment id is read for every row, copied or not, since the skip
                        // phase compares it.
                        oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.BridgeAssignment, 1);
                        string currentBridgeAssignmentId = oldRecord.GetFieldAsString(oldIndex);


                        if (found)
                        {
                            newRecord.Clear();
                            blob.Clear();

                            // Counts only rows written in this call, not the skipped ones.
                            count++;

                            newIndex = newDbContext.GetCtIndex(BridgeDbContext.BridgeAssignment, 1);
                            newRecord.SetFieldAsString(newIndex, currentBridgeAssignmentId);

                            oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.BridgeAssignment, 0);
                            newIndex = newDbContext.GetCtIndex(BridgeDbContext.BridgeAssignment, 0);
                            newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                            oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.BridgeAssignment, 2);
                            newIndex = newDbContext.GetCtIndex(BridgeDbContext.BridgeAssignment, 2);
                            oldRecord.GetFieldValue(oldIndex, blob);
                            newRecord.SetFieldValue(newIndex, blob);

                            newRecord.Write();

                            // Example: a bridge with 1,200 assignments takes three calls. Rows
                            // 1–500 return id #500, rows 501–1,000 return id #1,000, and the last
                            // 200 end the loop with null.
                            if (count == batchSize)
                            {
                                lastBridgeAssignmentId = currentBridgeAssignmentId;
                                break;
                            }
                        }
                        else
                        {
                            // The matching row was already written by the previous batch, so here
                            // it only sets found and copying starts with the next row. If the id
                            // never appears, nothing is copied and null is returned.
                            found = currentBridgeAssignmentId == startBridgeAssignmentId;
                        }

                        result = recordIterator.Next(false);
                    }

                    return lastBridgeAssignmentId;
                }
            };

            // An empty bridge list skips this section, and the original contexts stay in use for
            // the tables below.
            foreach (var bridgeId in bridgeIds)
            {
                // Null on entry makes the first batch for this bridge start at the beginning.
                string bridgeAssignmentId = null;
                while (true)
                {
                    // Before every batch, both contexts are closed, a full collection with pending
                    // finalizers is forced and fresh contexts are opened. This releases what the
                    // previous batch held before the next 500 rows are read.
                    oldDbContext.Close(); newDbContext.Close();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    oldDbContext = new BridgeDbContext(new PConnection(Path.GetDirectoryName(oldDbFilePath), Path.GetFileName(oldDbFilePath)), dbMigrationMode: true);
                    newDbContext = new BridgeDbContext(new PConnection(Path.GetDirectoryName(oldDbFilePath), Path.GetFileName(newDbFilePath)), dbMigrationMode: true);
                    oldDbContext.Open(false, new DBConnectionParameter { IgnoreDbVersionError = true });
                    newDbContext.Open(true);

                    // The last copied id is fed back in so the next call resumes right after it.
                    bridgeAssignmentId = actionFunc(bridgeId, bridgeAssignmentId);
                    // Null or empty ends this bridge; exactly 500 remaining rows cost one extra
                    // call that copies nothing and returns null.
                    if (string.IsNullOrEmpty(bridgeAssignmentId))
                        break;
                }
            }

            // Copy BridgePreference
            oldRecord = oldDbContext.CreateRecord(BridgeDbContext.BridgePreference, PTableBase.FirstIndexNumber);
            newRecord = newDbContext.CreateRecord(BridgeDbContext.BridgePreference, PTableBase.FirstIndexNumber);
            // This and the later tables use the contexts last reopened by the batch loop.
            result = oldRecord.First();
            blob = new CTBlob();
            while (result)
            {
                newRecord.Clear();
                blob.Clear();

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.BridgePreference, 0);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.BridgePreference, 0);
                // Fields 0 to 2 are copied as text and field 3 as a blob.
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.BridgePreference, 1);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.BridgePreference, 1);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.BridgePreference, 2);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.BridgePreference, 2);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.BridgePreference, 3);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.BridgePreference, 3);
                oldRecord.GetFieldValue(oldIndex, blob);
                newRecord.SetFieldValue(newIndex, blob);

                newRecord.Write();
                result = oldRecord.Next();
            }

            // Copy AssignmentHistoryCatalog
            oldRecord = oldDbContext.CreateRecord(BridgeDbContext.AssignmentHistoryCatalog, PTableBase.FirstIndexNumber);
            newRecord = newDbContext.CreateRecord(BridgeDbContext.AssignmentHistoryCatalog, PTableBase.FirstIndexNumber);
            result = oldRecord.First();
            blob = new CTBlob();
            while (result)
            {
                newRecord.Clear();
                blob.Clear();

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.AssignmentHistoryCatalog, 0);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.AssignmentHistoryCatalog, 0);
                // Field 0 is copied as text and field 1 as a blob.
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.AssignmentHistoryCatalog, 1);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.AssignmentHistoryCatalog, 1);
                oldRecord.GetFieldValue(oldIndex, blob);
                newRecord.SetFieldValue(newIndex, blob);

                newRecord.Write();
                result = oldRecord.Next();
            }

            // Copy VersionTable
            newRecord = newDbContext.CreateRecord(BridgeDbContext.VersionTable, PTableBase.FirstIndexNumber);
            // Only field 0 of the version record is set; versionToUpgrade is written whether or
            // not a record was found.
            if (newRecord.First())
            {
                // Already existing
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.VersionTable, 0);
                newRecord.SetFieldAsString(newIndex, versionToUpgrade);
                newRecord.Write();
            }
            else
            {
                // New Initialization
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.VersionTable, 0);
                newRecord.SetFieldAsString(newIndex, versionToUpgrade);
                newRecord.Write();
            }

            // Closing both contexts completes the new file, which the register walk then uses as
            // the next source.
            oldDbContext.Close();
            newDbContext.Close();
        }


        /// <summary>
        /// Migrates a file in the layout declared by BridgeDbContext216 into the current layout.
        /// Tables present in both layouts are copied field by field. AssignmentHistory gains a
        /// leading catalog id field set to one fixed id, and a single AssignmentHistoryCatalog
        /// record with that id is created. Unlike the general routine, BridgeAssignment is copied
        /// in one pass without batching or reopening the contexts.
        /// </summary>
        public void Migrate216Database(string oldDbFilePath, string newDbFilePath, string versionToUpgrade, Action<string> reportProgress = null)
        {
            // Same no-op fallback for a missing callback.
            if (reportProgress == null)
            {
                reportProgress = delegate (string a) { };
            }

            // Only the source uses BridgeDbContext216, so its Build supplies the old table layout
            // while the target is created with the current one.
            BridgeDbContext oldDbContext = new BridgeDbContext216(new PConnection(Path.GetDirectoryName(oldDbFilePath), Path.GetFileName(oldDbFilePath)), dbMigrationMode: true);
            var newDbContext = new BridgeDbContext(new PConnection(Path.GetDirectoryName(oldDbFilePath), Path.GetFileName(newDbFilePath)), dbMigrationMode: true);
            oldDbContext.Open(false, new DBConnectionParameter { IgnoreDbVersionError = true });
            newDbContext.Open(true);

            // Copy Guid
            int oldIndex = 0;
            int newIndex = 0;

            bool result = false;
            reportProgress("Copying data..");
            CTRecord oldRecord = oldDbContext.CreateRecord(BridgeDbContext.Guid, PTableBase.FirstIndexNumber);
            result = oldRecord.First();
            while (result)
            {
                // A fresh blob and target record are created for every row instead of being
                // cleared and reused.
                CTBlob blob = new CTBlob();
                CTRecord newRecord = newDbContext.CreateRecord(BridgeDbContext.Guid, PTableBase.FirstIndexNumber);
                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.Guid, 0);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.Guid, 0);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.Guid, 1);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.Guid, 1);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.Guid, 2);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.Guid, 2);
                oldRecord.GetFieldValue(oldIndex, blob);
                newRecord.SetFieldValue(newIndex, blob);

                newRecord.Write();
                result = oldRecord.Next();
            }

            // Copy bridgeid singleton
            oldRecord = oldDbContext.CreateRecord(BridgeDbContext.BridgeIDSingleton, PTableBase.FirstIndexNumber);
            result = oldRecord.First();
            while (result)
            {
                CTBlob blob = new CTBlob();
                CTRecord newRecord = newDbContext.CreateRecord(BridgeDbContext.BridgeIDSingleton, PTableBase.FirstIndexNumber);
                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.BridgeIDSingleton, 0);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.BridgeIDSingleton, 0);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));


                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.BridgeIDSingleton, 1);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.BridgeIDSingleton, 1);
                // Same text-to-integer conversion as in the general routine: null gives 0 and
                // non-numeric text throws FormatException.
                newRecord.SetFieldValue(newIndex, Convert.ToInt32(oldRecord.GetFieldAsString(oldIndex)));

                newRecord.Write();
                result = oldRecord.Next();
            }

            // Copy Bridge
            oldRecord = oldDbContext.CreateRecord(BridgeDbContext.Bridge, PTableBase.FirstIndexNumber);
            result = oldRecord.First();
            while (result)
            {
                CTBlob blob = new CTBlob();
                CTRecord newRecord = newDbContext.CreateRecord(BridgeDbContext.Bridge, PTableBase.FirstIndexNumber);
                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.Bridge, 0);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.Bridge, 0);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.Bridge, 1);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.Bridge, 1);
                newRecord.SetFieldValue(newIndex, Convert.ToInt32(oldRecord.GetFieldAsString(oldIndex)));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.Bridge, 2);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.Bridge, 2);
                oldRecord.GetFieldValue(oldIndex, blob);
                newRecord.SetFieldValue(newIndex, blob);

                newRecord.Write();
                result = oldRecord.Next();
            }

            // Copy AssignmentHistory
            oldRecord = oldDbContext.CreateRecord(BridgeDbContext.AssignmentHistory, PTableBase.FirstIndexNumber);
            result = oldRecord.First();
            while (result)
            {
                CTBlob blob = new CTBlob();
                CTRecord newRecord = newDbContext.CreateRecord(BridgeDbContext.AssignmentHistory, PTableBase.FirstIndexNumber);
                // New field 0 holds the catalog id. Every migrated history row gets the same
                // literal, which matches the Id of the catalog record written below.
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 0);
                newRecord.SetFieldAsString(newIndex, "f08a8e4f-eb82-48a5-a8e8-ffa6def3007a");

                // The old fields shift by one: old field n goes to new field n+1. For example, old
                // 0 (EstSystemID in the 216 layout) lands in new 1, and old 5, the blob, lands in
                // new 6.
                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 0);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 1);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 1);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 2);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 2);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 3);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 3);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 4);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 4);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 5);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 5);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.AssignmentHistory, 6);
                oldRecord.GetFieldValue(oldIndex, blob);
                newRecord.SetFieldValue(newIndex, blob);

                newRecord.Write();
                result = oldRecord.Next();
            }

            // Copy BridgeAssignment
            oldRecord = oldDbContext.CreateRecord(BridgeDbContext.BridgeAssignment, PTableBase.FirstIndexNumber);
            // Copied in one pass with positions unchanged: fields 0 and 1 as text and field 2 as a
            // blob.
            result = oldRecord.First();
            while (result)
            {
                CTBlob blob = new CTBlob();
                CTRecord newRecord = newDbContext.CreateRecord(BridgeDbContext.BridgeAssignment, PTableBase.FirstIndexNumber);
                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.BridgeAssignment, 0);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.BridgeAssignment, 0);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.BridgeAssignment, 1);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.BridgeAssignment, 1);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.BridgeAssignment, 2);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.BridgeAssignment, 2);
                oldRecord.GetFieldValue(oldIndex, blob);
                newRecord.SetFieldValue(newIndex, blob);

                newRecord.Write();
                result = oldRecord.Next();
            }

            // Copy BridgePreference
            oldRecord = oldDbContext.CreateRecord(BridgeDbContext.BridgePreference, PTableBase.FirstIndexNumber);
            // Same positions as in the general routine: fields 0 to 2 as text and field 3 as a
            // blob.
            result = oldRecord.First();
            while (result)
            {
                CTBlob blob = new CTBlob();
                CTRecord newRecord = newDbContext.CreateRecord(BridgeDbContext.BridgePreference, PTableBase.FirstIndexNumber);
                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.BridgePreference, 0);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.BridgePreference, 0);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.BridgePreference, 1);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.BridgePreference, 1);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.BridgePreference, 2);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.BridgePreference, 2);
                newRecord.SetFieldAsString(newIndex, oldRecord.GetFieldAsString(oldIndex));

                oldIndex = oldDbContext.GetCtIndex(BridgeDbContext.BridgePreference, 3);
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.BridgePreference, 3);
                oldRecord.GetFieldValue(oldIndex, blob);
                newRecord.SetFieldValue(newIndex, blob);

                newRecord.Write();
                result = oldRecord.Next();
            }

            // Copy AssignmentHistoryCatalog
            CTRecord newAssignmentHistoryCatalogRecord = newDbContext.CreateRecord(BridgeDbContext.AssignmentHistoryCatalog, PTableBase.FirstIndexNumber);
            // The old layout has no catalog table, so exactly one catalog is created here. Its Id
            // is the same literal written into every AssignmentHistory row above, so the two must
            // stay equal.
            var assignmentHistoryCatalog = new BridgeDbContext216.AssignmentHistoryCatalog { Id = "f08a8e4f-eb82-48a5-a8e8-ffa6def3007a", Name = "Standard", Notes = string.Empty };

            newIndex = newDbContext.GetCtIndex(BridgeDbContext.AssignmentHistoryCatalog, 0);
            newAssignmentHistoryCatalogRecord.SetFieldAsString(newIndex, assignmentHistoryCatalog.Id);

            newIndex = newDbContext.GetCtIndex(BridgeDbContext.AssignmentHistoryCatalog, 1);
            // The catalog is serialized to text with StreamOut, then stored UTF-8 encoded as the
            // blob in field 1.
            RStringWriter writer = new RStringWriter();
            assignmentHistoryCatalog.StreamOut(writer);
            byte[] b = Encoding.UTF8.GetBytes(writer.GetText());
            CTBlob catalogBlob;
            if (b.Length == 0)
            {
                catalogBlob = new CTBlob();
            }

            // The bytes are copied into unmanaged memory from Marshal.AllocHGlobal, and that
            // memory is wrapped in the CTBlob that the record stores.
            var streamptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(b.Length);
            System.Runtime.InteropServices.Marshal.Copy(b, 0, streamptr, b.Length);
            catalogBlob = new CTBlob(streamptr, b.Length);

            newAssignmentHistoryCatalogRecord.SetFieldValue(newIndex, catalogBlob);
            // Nothing is read from the old file for this table; the one constructed record is the
            // whole catalog table.
            newAssignmentHistoryCatalogRecord.Write();

            // Copy VersionTable
            var newVersionTableRecord = newDbContext.CreateRecord(BridgeDbContext.VersionTable, PTableBase.FirstIndexNumber);
            // Field 0 of the version record receives versionToUpgrade whether or not a record
            // already exists.
            if (newVersionTableRecord.First())
            {
                // Already existing
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.VersionTable, 0);
                newVersionTableRecord.SetFieldAsString(newIndex, versionToUpgrade);
                newVersionTableRecord.Write();
            }
            else
            {
                // New Initialization
                newIndex = newDbContext.GetCtIndex(BridgeDbContext.VersionTable, 0);
                newVersionTableRecord.SetFieldAsString(newIndex, versionToUpgrade);
                newVersionTableRecord.Write();
            }
            // Closing completes the new file, which the register walk then treats as the source
            // for later missing versions.
            oldDbContext.Close();
            newDbContext.Close();
        }
    }

    /// <summary>
    /// Describes the older database layout that serves as the source when the "2.16" file is built.
    /// Build declares the tables and fields read from that file, and the nested catalog type
    /// serializes the single catalog created during that migration.
    /// </summary>
    public class BridgeDbContext216 : BridgeDbContext
    {
        public BridgeDbContext216(PConnection connection,bool dbMigrationMode = false) : base(connection, true) { }

        /// <summary>
        /// Declares six tables in the older layout. There is no AssignmentHistoryCatalog table, and
        /// AssignmentHistory starts with EstSystemID rather than a catalog id, which is why
        /// Migrate216Database shifts those fields by one. Each table is registered under the
        /// inherited key constants, so the copy code addresses old and new tables with the same
        /// keys.
        /// </summary>
        public override void Build(PDataBase database, CTSession session, string filePath)
        {
            PDataTable table;
            PDataIndex index;

            table = new PDataTable(session, "BridgeIDSingleton", filePath);
            AddPField(table, 0, "Dummy", DataType.String, 1);
            AddPField(table, 1, "LastID", DataType.Integer, 0);
            // The singleton table is keyed on its Dummy field alone.
            index = new PDataIndex(table, "Dummy");
            index.AddPField(0);
            table.AddPIndex(index);
            database.AddPTable(table, BridgeIDSingleton);

            table = new PDataTable(session, "Guid", filePath);
            AddPField(table, 0, "GUID", DataType.String, 50);
            AddPField(table, 1, "Type", DataType.String, 1);
            AddPField(table, 2, "RecordID", DataType.Blob, 0);
            index = new PDataIndex(table, "Guid");
            index.AddPField(0);
            table.AddPIndex(index);
            database.AddPTable(table, Guid);

            table = new PDataTable(session, "Bridge", filePath);
            AddPField(table, 0, "BridgeID", DataType.String, 9);
            AddPField(table, 1, "LastID", DataType.Integer, 0);
            AddPField(table, 2, "Data", DataType.Blob, 0);
            index = new PDataIndex(table, "BridgeID");
            index.AddPField(0);
            table.AddPIndex(index);
            database.AddPTable(table, Bridge);

            table = new PDataTable(session, "BridgeAssignment", filePath);
            AddPField(table, 0, "BridgeID", DataType.String, 9);
            AddPField(table, 1, "AssignmentID", DataType.String, 9);
            AddPField(table, 2, "Data", DataType.Blob, 0);
            // Although named BridgeID, the index covers BridgeID and then AssignmentID, so rows
            // are keyed by bridge and then by assignment.
            index = new PDataIndex(table, "BridgeID");
            index.AddPField(0);
            index.AddPField(1);
            table.AddPIndex(index);
            database.AddPTable(table, BridgeAssignment);

            table = new PDataTable(session, "BridgePreference", filePath);
            AddPField(table, 0, "BridgeID", DataType.String, 9);
            AddPField(table, 1, "UserID", DataType.String, 40);
            AddPField(table, 2, "PrefKey", DataType.String, 60);
            AddPField(table, 3, "Data", DataType.Blob, 0);
            index = new PDataIndex(table, "Preference");
            index.AddPField(0);
            index.AddPField(1);
            index.AddPField(2);
            table.AddPIndex(index);
            database.AddPTable(table, BridgePreference);

            table = new PDataTable(session, "AssignmentHistory", filePath);
            AddPField(table, 0, "EstSystemID", DataType.String, 9);
            AddPField(table, 1, "EstResourceType", DataType.String, 1);
            AddPField(table, 2, "EstResourceID", DataType.String, 255);
            AddPField(table, 3, "TakeoffSystem", DataType.String, 9);
            AddPField(table, 4, "TakeoffObjectType", DataType.String, 255);
            AddPField(table, 5, "Data", DataType.Blob, 0);
            // Two indexes cover the same five key fields in different orders: one leads with
            // fields 0–2, the other with the takeoff fields 3 and 4.
            index = new PDataIndex(table, "ResourcrenlaVio");
            index.AddPField(0);
            index.AddPField(1);
            index.AddPField(2);
            index.AddPField(3);
            index.AddPField(4);
            table.AddPIndex(index);
            index = new PDataIndex(table, "TakeoffResource");
            index.AddPField(3);
            index.AddPField(4);
            index.AddPField(0);
            index.AddPField(1);
            index.AddPField(2);
            table.AddPIndex(index);
            database.AddPTable(table, AssignmentHistory);

            
        }

        /// <summary>
        /// Holds a catalog entry's three strings and reads or writes them through the ModelSchema
        /// catalog keyword table.
        /// </summary>
        public class AssignmentHistoryCatalog
        {
            public string Name { get; set; }
            public string Id { get; set; }
            public string Notes { get; set; }

            /// <summary>
            /// Reads properties until the reader is exhausted, matching each by its keyword id. Ids
            /// other than Id, Name and Notes are ignored, and properties that never appear keep
            /// their current values.
            /// </summary>
            public void StreamIn(RStrmIn reader)
            {
                while (reader.MoveNext())
                {
                    switch (reader.GetPropertyId(ModelSchema.AssignmentHistoryCatalogKeywordArray))
                    {
                        case ModelSchema.AssignmentHistoryCatalog.Id:
                            Id = reader.ReadString();
                            break;
                        case ModelSchema.AssignmentHistoryCatalog.Name:
                            Name = reader.ReadString();
                            break;
                        case ModelSchema.AssignmentHistoryCatalog.Notes:
                            Notes = reader.ReadString();
                            break;
                    }
                }
            }

            /// <summary>
            /// Writes one string per keyword, in the order of the keyword collection, under the
            /// keyword's own name; keywords with other ids write nothing.
            /// </summary>
            public void StreamOut(RStrmOut writer)
            {
                foreach (var i in ModelSchema.AssignmentHistoryCatalogKeywordArray.RKwdCollection)
                {
                    string k = i.Name;
                    switch (i.Id)
                    {
                        case ModelSchema.AssignmentHistoryCatalog.Id:
                            writer.WriteString(k, Id);
                            break;
                        case ModelSchema.AssignmentHistoryCatalog.Name:
                            writer.WriteString(k, Name);
                            break;
                        case ModelSchema.AssignmentHistoryCatalog.Notes:
                            writer.WriteString(k, Notes);
                            break;
                    }
                }
            }
        }
    }
}
