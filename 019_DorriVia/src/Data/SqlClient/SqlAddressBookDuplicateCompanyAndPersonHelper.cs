/*
 * Merges duplicate address book companies and persons, and repairs the data that refers to them.
 * DeleteDuplicates takes the duplicate groups from the finder. It merges subcontractor notes per
 * estimate, then runs a reference-update stored procedure on the estimate database and on each
 * standard database. Only after that does it run the delete procedure on the address book
 * database. The groups travel to SQL Server as table-valued parameters of (OldId, NewId) rows. A
 * second path works on an in-memory estimate DataSet: it rewrites id columns from old-to-new maps,
 * which can be loaded from the DeletedDuplicate tables, and then collapses repeated company rows.
 */
namespace DorriVia.Data.SqlClient
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;
    using DorriVia.TypedDataSets;

    internal static class SqlAddressBookDuplicateCompanyAndPersonHelper
    {
        /// <summary>
        /// True only for an address book connection whose start version is below the fixed version
        /// given here.
        /// </summary>
        internal static bool GetDeleteDuplicatesRequired(DBConnectionInfo connectionInfo, DBVersion startVersion)
        {
            return (connectionInfo is AddressBookDBConnectionInfo) && (startVersion < new DBVersion("16.11.00.00004"));
        }

        /// <summary>
        /// Uses the first address book connection in the list and does nothing if there is none.
        /// The order matters: references in the other databases are moved to the kept ids before
        /// the duplicate rows are deleted.
        /// </summary>
        internal static void DeleteDuplicates(IList<DBConnectionInfo> connectionInfoObjs, Func<string, string, string> noteAppendFunc)
        {
            var addressBookDBConnectionInfo = connectionInfoObjs.OfType<AddressBookDBConnectionInfo>().FirstOrDefault();
            if (addressBookDBConnectionInfo == null)
            {
                return;
            }

            var (duplicateCompanies, duplicatePersons) = SqlAddressBookDuplicateCompanyAndPersonFinder.Find(addressBookDBConnectionInfo);
            // With no duplicates at all, no database is touched.
            if (duplicateCompanies.Count == 0 && duplicatePersons.Count == 0)
            {
                return;
            }

            var estimateConnectionInfo = connectionInfoObjs.OfType<EstimateDBConnectionInfo>().FirstOrDefault();
            if (estimateConnectionInfo != null)
            {
                // Notes are worked out before the update procedure runs, so the notes of duplicate
                // subcontractors are still there to be read.
                var subcontractorNotes = ComputeSubcontractorNotes(estimateConnectionInfo, duplicateCompanies, noteAppendFunc);
                UpdateReferences(estimateConnectionInfo, duplicateCompanies, duplicatePersons, subcontractorNotes);
            }

            var standardConnectionInfos = connectionInfoObjs.OfType<StandardDBConnectionInfo>().ToList();
            // Standard databases only receive the company groups. The person and note maps are
            // null, so those parameters are left off the call.
            foreach (var info in standardConnectionInfos)
            {
                UpdateReferences(info, duplicateCompanies, null, null);
            }

            DeleteDuplicatesFromAddressBookDB(addressBookDBConnectionInfo, duplicateCompanies, duplicatePersons);
        }

        /// <summary>
        /// Rewrites every known company and person id column in the DataSet through the given
        /// old-to-new maps, then merges repeated AddressBookCompany rows. Returns true if any
        /// company note was combined along the way. The EstimateDB instance only supplies the Item
        /// table and column names.
        /// </summary>
        internal static bool UpdateCompanyAndPersonIdsInEstimate(
            DataSet dataSet,
            IDictionary<Guid, Guid> mergedCompanyIds,
            IDictionary<Guid, Guid> mergedPersonIds,
            Func<string, string, string> noteAppendFunc)
        {
            using var estimateDB = new EstimateDB();
            UpdateAddressBookIds(dataSet, "_GeneralSettings", "CompanyId", mergedCompanyIds);
            UpdateAddressBookIds(dataSet, "_ProjectInfo", "ArchitectCompanyId", mergedCompanyIds);
            UpdateAddressBookIds(dataSet, "_ProjectInfo", "ClientCompanyId", mergedCompanyIds);
            UpdateAddressBookIds(dataSet, "_ProjectInfo", "EngineerCompanyId", mergedCompanyIds);
            UpdateAddressBookIds(dataSet, "AddressBookCompany", "CompanyId", mergedCompanyIds);
            UpdateAddressBookIds(dataSet, "MaterialClass", "VendorCompanyId", mergedCompanyIds);
            UpdateAddressBookIds(dataSet, estimateDB.Item.TableName, estimateDB.Item.SubcontractorCompanyIdColumn.ColumnName, mergedCompanyIds);
            UpdateAddressBookIds(dataSet, estimateDB.Item.TableName, estimateDB.Item.VendorCompanyIdColumn.ColumnName, mergedCompanyIds);
            UpdateAddressBookIds(dataSet, "Overline", "SubcontractorCompanyId", mergedCompanyIds);
            UpdateAddressBookIds(dataSet, "Overline", "VendorCompanyId", mergedCompanyIds);
            UpdateAddressBookIds(dataSet, "SubcontractorBid", "CompanyId", mergedCompanyIds);
            UpdateAddressBookIds(dataSet, "_ProjectInfo", "ArchitectPersonId", mergedPersonIds);
            UpdateAddressBookIds(dataSet, "_ProjectInfo", "ClientPersonId", mergedPersonIds);
            UpdateAddressBookIds(dataSet, "_ProjectInfo", "EngineerPersonId", mergedPersonIds);
            // Must run after the company ids are remapped: two companies merged into one only
            // share a CompanyId from that point on.
            var updatedNoteFromDuplicateCompany = RemoveDuplicateEstimateAddressBookCompanies(dataSet, noteAppendFunc);
            return updatedNoteFromDuplicateCompany;
        }

        internal static IDictionary<Guid, Guid> ReadDeletedCompanyIdMap(SqlConnection connection)
        {
            return ReadDeletedIdMap(
                connection,
                (command) =>
                command.CommandText = @"
SELECT
    [OldId],
    [NewId]
FROM
    [dbo].[DeletedDuplicateCompany];");
        }

        internal static IDictionary<Guid, Guid> ReadDeletedPersonIdMap(SqlConnection connection)
        {
            return ReadDeletedIdMap(
                connection,
                (command) =>
                command.CommandText = @"
SELECT
    [OldId],
    [NewId]
FROM
    [dbo].[DeletedDuplicatePerson];");
        }

        /// <summary>
        /// Builds an OldId → NewId map from the first two columns of the query. If an OldId occurs
        /// more than once, its first row wins and later rows are skipped.
        /// </summary>
        private static IDictionary<Guid, Guid> ReadDeletedIdMap(SqlConnection connection, Action<IDbCommand> setSelectOldNewIdAction)
        {
            var idMap = new Dictionary<Guid, Guid>();
            using (var command = connection.CreateCommand())
            {
                setSelectOldNewIdAction(command);
                using var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    var oldId = reader.GetGuid(0);
                    if (idMap.ContainsKey(oldId))
                    {
                        continue;
                    }

                    var newId = reader.GetGuid(1);
                    idMap.Add(oldId, newId);
                }
            }
            return idMap;
        }

        /// <summary>
        /// An empty map returns at once. Every non-empty table whose name starts with tableName is
        /// visited, and a table without the column is skipped. Cells are read through their string
        /// form, so both Guid and string columns work. A DBNull or non-GUID cell fails to parse and
        /// is left as it is.
        /// </summary>
        private static void UpdateAddressBookIds(DataSet dataSet, string tableName, string columnName, IDictionary<Guid, Guid> oldToNewIdMapping)
        {
            if (oldToNewIdMapping.Count == 0)
            {
                return;
            }

            EnumerateTables(
                dataSet,
                tableName,
                (table) =>
                {
                    var column = table.Columns[columnName];
                    if (column == null)
                    {
                        return;
                    }

                    foreach (DataRow row in table.Rows)
                    {
                        if (GetGuidFromDataCell(row[column], out var oldId) && oldToNewIdMapping.TryGetValue(oldId, out var newId))
                        {
                            // The new id is written in the column's own type: a Guid for a Guid
                            // column, otherwise its string form.
                            if (column.DataType == typeof(Guid))
                            {
                                row[column] = newId;
                            }
                            else
                            {
                                row[column] = newId.ToString();
                            }
                        }
                    }
                });
        }

        /// <summary>
        /// In each AddressBookCompany table, keeps the first row for each CompanyId and deletes the
        /// later ones. Before a later row is deleted, its note is appended to the kept row's note
        /// if the two differ. For example, rows (X, "a") and (X, "b") end as one row X whose note
        /// is "a", a newline, then "b". Returns true if any note was merged.
        /// </summary>
        private static bool RemoveDuplicateEstimateAddressBookCompanies(DataSet dataSet, Func<string, string, string> noteAppendFunc)
        {
            var updatedNoteFromDuplicateCompany = false;
            EnumerateTables(
                dataSet,
                "AddressBookCompany",
                (table) =>
                {
                    const string NoteColumnName = "Note";
                    var idColumn = table.Columns["CompanyId"];
                    if (idColumn == null)
                    {
                        return;
                    }

                    var noteColumn = table.Columns[NoteColumnName];
                    var changesDetected = false;
                    // Maps each CompanyId to the first row seen with it, which is the row that
                    // survives.
                    var keyToRows = new Dictionary<Guid, DataRow>();
                    foreach (DataRow row in table.Rows.Cast<DataRow>().ToList())
                    {
                        // Rows whose id does not parse are neither kept as a target nor deleted.
                        if (!GetGuidFromDataCell(row[idColumn], out var currentCompanyId))
                        {
                            continue;
                        }

                        if (!keyToRows.TryGetValue(currentCompanyId, out var duplicateCompanyRow))
                        {
                            keyToRows.Add(currentCompanyId, row);
                            continue;
                        }

                        if (noteColumn != null)
                        {
                            // DBNull and null notes are compared as empty strings.
                            var currentNote = row[noteColumn] as string ?? string.Empty;
                            var duplicateCompanyNote = duplicateCompanyRow[noteColumn] as string ?? string.Empty;
                            if (duplicateCompanyNote != currentNote)
                            {
                                duplicateCompanyRow[noteColumn] = AppendRtf(noteAppendFunc, duplicateCompanyNote, currentNote);
                                updatedNoteFromDuplicateCompany = true;
                            }
                        }

                        // Deleting the row while enumerating is allowed because a copy of Rows is
                        // enumerated; an added row is removed from Rows at once.
                        row.Delete();
                        changesDetected = true;
                    }

                    if (changesDetected)
                    {
                        // Commits the deletions so that deleted rows leave the table and are not
                        // seen later as pending deletes.
                        table.AcceptChanges();
                    }
                });

            return updatedNoteFromDuplicateCompany;
        }

        /// <summary>
        /// Converts the cell with the invariant culture and tries to parse a GUID. DBNull becomes
        /// an empty string, which fails.
        /// </summary>
        private static bool GetGuidFromDataCell(object dataCellValue, out Guid result)
        {
            var guidString = Convert.ToString(dataCellValue, CultureInfo.InvariantCulture);
            return Guid.TryParse(guidString, out result);
        }

        private static void EnumerateTables(DataSet dataSet, string tableNamePrefix, Action<DataTable> onTableAction)
        {
            foreach (DataTable table in dataSet.Tables)
            {
                // Matches by ordinal name prefix, so "AddressBookCompany" also covers tables such
                // as "AddressBookCompany1". Empty tables are never passed to the action.
                if (table.Rows.Count != 0 && table.TableName.StartsWith(tableNamePrefix, StringComparison.Ordinal))
                {
                    onTableAction(table);
                }
            }
        }

        /// <summary>
        /// Result: estimate id → (kept company id → merged subcontractor note). Only estimates
        /// where at least one merge yields a non-empty note are included. Without duplicate
        /// companies the database is not read.
        /// </summary>
        private static IDictionary<int, IDictionary<Guid, string>> ComputeSubcontractorNotes(
            EstimateDBConnectionInfo connectionInfo,
            IDictionary<Guid, ISet<Guid>> duplicatesInfo,
            Func<string, string, string> noteAppendFunc)
        {
            if (duplicatesInfo.Count == 0)
            {
                return new Dictionary<int, IDictionary<Guid, string>>();
            }

            var estimateSubcontractors = GetSubcontractors(connectionInfo);
            var output = new Dictionary<int, IDictionary<Guid, string>>();
            foreach (var kvp in estimateSubcontractors)
            {
                var subcontractors = kvp.Value;
                var notes = new Dictionary<Guid, string>();
                foreach (var companyDuplicates in duplicatesInfo)
                {
                    var companyId = companyDuplicates.Key;
                    // The kept company may not be a subcontractor in this estimate. The master is
                    // then null and the note starts empty.
                    subcontractors.TryGetValue(companyId, out var masterSubcontractor);
                    var note = GetSubcontractorNote(subcontractors, masterSubcontractor, companyDuplicates.Value, noteAppendFunc);
                    if (!string.IsNullOrEmpty(note))
                    {
                        notes[companyId] = note;
                    }
                }

                if (notes.Count > 0)
                {
                    var estimateId = kvp.Key;
                    output[estimateId] = notes;
                }
            }

            return output;
        }

        /// <summary>
        /// Groups all subcontractors by the identity of the estimate they came from. If one company
        /// appears twice in the same estimate, the later entity replaces the earlier one.
        /// </summary>
        private static IDictionary<int, IDictionary<Guid, SubcontractorEntity>> GetSubcontractors(EstimateDBConnectionInfo connectionInfo)
        {
            var estimateService = new EstimateDBService(connectionInfo);
            var subcontractors = estimateService.ReadSubcontractors();
            var output = new Dictionary<int, IDictionary<Guid, SubcontractorEntity>>();
            foreach (var subcontractor in subcontractors)
            {
                var estimateId = subcontractor.ConnectionInfo.Identity;
                if (!output.TryGetValue(estimateId, out var estimateNotes))
                {
                    estimateNotes = new Dictionary<Guid, SubcontractorEntity>();
                    output.Add(estimateId, estimateNotes);
                }

                estimateNotes[subcontractor.CompanyId] = subcontractor;
            }

            return output;
        }

        /// <summary>
        /// Starts from the kept company's note and adds, in set order, the note of each duplicate
        /// that is a subcontractor in the same estimate. Empty notes are skipped. A duplicate note
        /// with no prior text replaces the empty note without a separator.
        /// </summary>
        private static string GetSubcontractorNote(
            IDictionary<Guid, SubcontractorEntity> estimateSubcontractors,
            SubcontractorEntity masterEntity,
            IEnumerable<Guid> duplicateIds,
            Func<string, string, string> noteAppendFunc)
        {
            string note = masterEntity != null ? masterEntity.Note : string.Empty;
            foreach (var duplicateCompanyId in duplicateIds)
            {
                if (estimateSubcontractors.TryGetValue(duplicateCompanyId, out var duplicationEntity))
                {
                    if (string.IsNullOrEmpty(note))
                    {
                        note = duplicationEntity.Note;
                    }
                    else if (!string.IsNullOrEmpty(duplicationEntity.Note))
                    {
                        note = AppendRtf(noteAppendFunc, note, duplicationEntity.Note);
                    }
                }
            }

            return note;
        }

        /// <summary>
        /// Calls the append function twice: first with a newline, then with the second text. For
        /// "A" and "B" it returns f(f("A", newline), "B"), so rich text formatting stays up to the
        /// function.
        /// </summary>
        private static string AppendRtf(Func<string, string, string> noteAppendFunc, string text1, string text2)
        {
            var newLineAppended = noteAppendFunc(text1, Environment.NewLine);
            return noteAppendFunc(newLineAppended, text2);
        }

        /// <summary>
        /// Runs est_UpdateAddressBookReferences on the given database. A null map leaves out its
        /// parameter.
        /// </summary>
        private static void UpdateReferences(
            DBConnectionInfo connectionInfo,
            IDictionary<Guid, ISet<Guid>> duplicateCompanies,
            IDictionary<Guid, ISet<Guid>> duplicatePersons,
            IDictionary<int, IDictionary<Guid, string>> subcontractorNotes)
        {
            ExecuteNonQueryCommand(
                connectionInfo,
                duplicateCompanies,
                duplicatePersons,
                subcontractorNotes,
                (command) => command.CommandText = "[dbo].[est_UpdateAddressBookReferences]");
        }

        /// <summary>
        /// Runs est_DeleteDuplicateCompaniesAndPersons on the address book database without the
        /// CompanyNotes parameter.
        /// </summary>
        private static void DeleteDuplicatesFromAddressBookDB(
            AddressBookDBConnectionInfo connectionInfo,
            IDictionary<Guid, ISet<Guid>> duplicateCompanies,
            IDictionary<Guid, ISet<Guid>> duplicatePersons)
        {
            ExecuteNonQueryCommand(
                connectionInfo,
                duplicateCompanies,
                duplicatePersons,
                null,
                (command) => command.CommandText = "[dbo].[est_DeleteDuplicateCompaniesAndPersons]");
        }

        /// <summary>
        /// Opens a new connection for each call, so each procedure runs in its own connection.
        /// </summary>
        private static void ExecuteNonQueryCommand(
            DBConnectionInfo connectionInfo,
            IDictionary<Guid, ISet<Guid>> duplicateCompanies,
            IDictionary<Guid, ISet<Guid>> duplicatePersons,
            IDictionary<int, IDictionary<Guid, string>> subcontractorNotes,
            Action<SqlCommand> setCommandTextAction)
        {
            using (var connection = connectionInfo.CreateOpenConnection())
            using (var command = connectionInfo.CreateCommand(connection))
            {
                // A timeout of 0 lets the procedure run without a time limit.
                command.CommandTimeout = 0;
                setCommandTextAction(command);
                command.CommandType = CommandType.StoredProcedure;
                // A null map gives a null table. The using statements accept null, and
                // AddStructuredParameter then skips that parameter. The tables are disposed only
                // after the call has finished.
                using (var duplicateCompaniesParam = CreateUpdateParameterValue(duplicateCompanies))
                using (var duplicatePersonsParam = CreateUpdateParameterValue(duplicatePersons))
                using (var subcontractorNotesParam = CreateSubcontractorNotesParameterValue(subcontractorNotes))
                {
                    AddStructuredParameter(command, "DuplicateCompanies", duplicateCompaniesParam);
                    AddStructuredParameter(command, "DuplicatePersons", duplicatePersonsParam);
                    AddStructuredParameter(command, "CompanyNotes", subcontractorNotesParam);
                    command.ExecuteNonQuery();
                }
            }
        }

        private static void AddStructuredParameter(SqlCommand command, string name, DataTable value)
        {
            if (value == null)
            {
                return;
            }

            // Sends the DataTable as a table-valued parameter named with an "@" prefix.
            var parameter = new SqlParameter("@" + name, SqlDbType.Structured) { Value = value };
            command.Parameters.Add(parameter);
        }

        /// <summary>
        /// Turns {K: {D1, D2}} into the rows (D1, K) and (D2, K): OldId is a duplicate and NewId is
        /// the kept id.
        /// </summary>
        private static DataTable CreateUpdateParameterValue(IDictionary<Guid, ISet<Guid>> values)
        {
            return SetupDataTable(
                values,
                (table) =>
                {
                    table.Columns.Add("OldId", typeof(Guid));
                    table.Columns.Add("NewId", typeof(Guid));
                    // Reserves one row per duplicate id. This lambda only runs when values is not
                    // null.
                    table.MinimumCapacity = values.Values.Sum(s => s.Count);
                    foreach (var entry in values)
                    {
                        var newId = entry.Key;
                        foreach (var oldId in entry.Value)
                        {
                            table.Rows.Add(new object[] { oldId, newId });
                        }
                    }
                });
        }

        /// <summary>
        /// One row per (estimate id, kept company id, merged note).
        /// </summary>
        private static DataTable CreateSubcontractorNotesParameterValue(IDictionary<int, IDictionary<Guid, string>> values)
        {
            return SetupDataTable(
                values,
                (table) =>
                {
                    table.Columns.Add("EstimateId", typeof(int));
                    table.Columns.Add("CompanyId", typeof(Guid));
                    table.Columns.Add("Note", typeof(string));
                    table.MinimumCapacity = values.Values.Sum(d => d.Count);
                    foreach (var kvp in values)
                    {
                        var issueId = kvp.Key;
                        foreach (var notes in kvp.Value)
                        {
                            table.Rows.Add(new object[] { issueId, notes.Key, notes.Value });
                        }
                    }
                });
        }

        /// <summary>
        /// Returns null for a null map. Otherwise returns a table with invariant locale, which the
        /// caller must dispose.
        /// </summary>
        private static DataTable SetupDataTable(object values, Action<DataTable> setupAction)
        {
            if (values == null)
            {
                return null;
            }

            DataTable table = null;
            try
            {
                table = new DataTable();
                table.Locale = CultureInfo.InvariantCulture;
                setupAction(table);
                return table;
            }
            catch
            {
                // If the setup fails, the partly built table is disposed and the exception
                // rethrown, so nothing is leaked.
                table?.Dispose();
                throw;
            }
        }
    }
}
