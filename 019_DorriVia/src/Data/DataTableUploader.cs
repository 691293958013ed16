/*
 * Uploads rows held in DataTables into a SQL Server estimating database through per-table insert
 * or update stored procedures, and returns, for each table name, a map from each row's old
 * identity value to the identity the database assigned. Upload walks the schema's tables in
 * relation order, and InsertTableRows sends each DataTable either as one table-valued parameter or
 * row by row, recording new identities in a mapping dictionary shared across the whole upload.
 * After a parent table is sent, UpdateIdentityReferences rewrites the matching foreign-key columns
 * in the child DataTables still waiting to go, so parents must be uploaded first. When the schema
 * is an estimate database whose version differs from the environment's current version, stored
 * procedures are set up beforehand, removed afterwards, and bid-group selections are remapped in a
 * final pass.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Threading;
using DorriVia.Algorithms;
using DorriVia.Database;
using Sage.Database.SqlClient;
using DorriVia.TypedDataSets;
using Sage.Linq;
using EstimateDB = DorriVia.TypedDataSets.EstimateDB;
using StandardDB = DorriVia.TypedDataSets.StandardDB;

namespace DorriVia.Data
{
    /// <summary>
    /// All members are static and share no fields; state moves between steps only through the
    /// parameters, chiefly the mapping dictionary passed down from Upload.
    /// </summary>
    internal static class DataTableUploader
    {
        /// <summary>
        /// Used inside the SQL text built by ReadBidGroups to name the table and its identity
        /// column, BidGroupId.
        /// </summary>
        private const string BidGroupTableName = "BidGroup";
        /// <summary>
        /// InsertTableRows skips the table with this name, and ReadBidGroups builds its EstimateId
        /// filter column from it.
        /// </summary>
        private const string EstimateTableName = "Estimate";
        /// <summary>
        /// Key into the shared mapping dictionary whose entries remap SelectedItemId in the
        /// bid-group pass.
        /// </summary>
        private const string ItemTableName = "Item";
        /// <summary>
        /// Key into the shared mapping dictionary whose entries remap SelectedSubcontractorBidId in
        /// the bid-group pass.
        /// </summary>
        private const string SubcontractorBidTableName = "SubcontractorBid";

        /// <summary>
        /// RemoveUnnecessaryColumns strips this column before upload;
        /// AddGlobalRowIdentifierColumnIfNecessary may add it back with new Guid values.
        /// </summary>
        internal const string GlobalRowIdentifierColumnName = "GlobalRowIdentifier";
        /// <summary>
        /// AddGlobalRowIdentifierParameterIfNecessary never adds the per-row identifier parameter
        /// for this table.
        /// </summary>
        internal const string SpreadsheetItemOrderTableName = "SpreadsheetItemOrder";

        /// <summary>
        /// Same as the full overload, with no callbacks before or after each table is sent.
        /// </summary>
        internal static IDictionary<string, IDictionary<long, long>> Upload(
            SqlConnection connection,
            IDictionary<string, IList<DataTable>> tables,
            int estimateId,
            int commandTimeout,
            DataSet schema,
            DBVersion destinationVersion,
            CancellationToken cancellationToken)
        {
            return Upload(connection, tables, estimateId, commandTimeout, schema, destinationVersion, null, null, cancellationToken);
        }

        internal static IDictionary<string, IDictionary<long, long>> Upload(
            SqlConnection connection,
            IDictionary<string, IList<DataTable>> tables,
            int estimateId,
            int commandTimeout,
            DataSet schema,
            DBVersion destinationVersion,
            Action<DataTable> beforeUploadTableAction,
            Action<DataTable> afterUploadTableAction,
            CancellationToken cancellationToken)
        {
            EstimatingDBKind databaseType = GetDBType(schema);

            TypedDataSets.EstimateDB estimateDB = schema as TypedDataSets.EstimateDB;
            // Dynamic mode is chosen only for an EstimateDB schema on a database whose version
            // differs from the environment's current one; StandardDB and AddressBookDB schemas
            // always call the fixed procedures.
            bool uploadDynamically = estimateDB != null && !IsDBCurrentVersion(databaseType, connection);
            IList<string> storedProcedureNames = null;
            if (uploadDynamically)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // The returned names are kept so the same objects can be passed to
                // RemoveDynamicallyCreatedObjects once every table is sent.
                storedProcedureNames = DataTableUploadStoredProcedureCreator.SetupStoredProcedures(connection, tables, estimateDB);
            }

            // Relation order matters: a parent's new identities must be in the mapping before its
            // children are sent, because InsertTableRows rewrites child foreign keys right after
            // each parent.
            IList<DataTable> orderedSchemaTables = schema.GetOrderByRelation();

            // Filled one table at a time by InsertTableRows. The bid-group pass later reads its
            // Item and SubcontractorBid entries.
            Dictionary<string, IDictionary<long, long>> oldToNewIdMappings = new Dictionary<string, IDictionary<long, long>>();
            foreach (DataTable schemaTable in orderedSchemaTables)
            {
                cancellationToken.ThrowIfCancellationRequested();
                InsertTableRows(uploadDynamically, schemaTable, oldToNewIdMappings, connection, tables, estimateId, commandTimeout, schema, destinationVersion, beforeUploadTableAction, afterUploadTableAction, cancellationToken);
            }

            // Runs only in dynamic mode. The bid-group remapping follows the cleanup and creates
            // its own procedure, so it does not depend on the removed objects.
            if (storedProcedureNames != null)
            {
                cancellationToken.ThrowIfCancellationRequested();
                DataTableUploadStoredProcedureCreator.RemoveDynamicallyCreatedObjects(connection, storedProcedureNames);

                cancellationToken.ThrowIfCancellationRequested();
                UpdateColumnsWithPhantomForeignKeys(connection, estimateId, oldToNewIdMappings);
            }

            return oldToNewIdMappings;
        }

        /// <summary>
        /// A missing column name is a no-op. Otherwise the column is dropped, and the primary key
        /// is trimmed first when needed so the removal does not throw.
        /// </summary>
        internal static void RemoveColumnIfExists(DataTable table, string columnName)
        {
            DataColumn column = table.Columns[columnName];
            if (column != null)
            {
                // if the column is part of a primary key constraint and not the only column
                // in the primary key constraint, removing it would cause an exception
                int columnIndex = Array.IndexOf(table.PrimaryKey, column);
                // Only a column after the first key position is taken out of the key. For example,
                // with key (EstimateId, ItemId), removing ItemId at index 1 leaves the key
                // (EstimateId).
                if (columnIndex > 0)
                {
                    List<DataColumn> primaryKeyColumns = new List<DataColumn>(table.PrimaryKey);
                    primaryKeyColumns.RemoveAt(columnIndex);
                    table.PrimaryKey = primaryKeyColumns.ToArray();
                }

                table.Columns.Remove(column);
            }
        }

        /// <summary>
        /// Rearranges the upload table's columns into the order the schema table uses. A
        /// table-valued parameter is matched to its table type by position, not by name.
        /// </summary>
        internal static void SetTableColumnOrdinals(string tableName, DataTable table, int estimateId, DataSet schema)
        {
            // build schemaTable out of all tables so col ordinals conform to real DB,
            // relations removed as to not enforce DataRelationConstraintException
            using (DataSet schemaCopy = schema.Copy())
            {
                // Clearing relations and constraints on the copy leaves the caller's schema
                // untouched while columns are removed from it.
                schemaCopy.Relations.Clear();

                DataTable schemaTable = schemaCopy.Tables[tableName];

                schemaTable.Constraints.Clear();

                // Both sides lose the same columns first, so the schema ordinals describe the
                // layout the upload table will actually have.
                RemoveUnnecessaryColumns(schemaTable, estimateId);
                RemoveUnnecessaryColumns(table, estimateId);

                // Lookup by column name lets schema columns that the upload table does not have be
                // skipped.
                Dictionary<string, DataColumn> nameToTableColumnMapping = table.Columns.Cast<DataColumn>().ToDictionarySetCapacity(c => c.ColumnName);
                // Ascending order keeps the columns already placed in position. Each SetOrdinal
                // shifts only columns at or after its target index, and every earlier column has a
                // lower index.
                foreach (DataColumn schemaColumn in schemaTable.Columns.Cast<DataColumn>().OrderBy(c => c.Ordinal))
                {
                    DataColumn tableColumn;
                    nameToTableColumnMapping.TryGetValue(schemaColumn.ColumnName, out tableColumn);
                    tableColumn?.SetOrdinal(schemaColumn.Ordinal);
                }
            }
        }

        /// <summary>
        /// Numbers rows by position at ordinal 0, so three rows get RowId 0, 1 and 2. The bulk
        /// insert procedure's result carries this index back so
        /// UpdateTableMappingFromBulkInsertStoredProcedure can find the source row. Adding throws
        /// if RowId already exists, which is why the bulk path removes it first.
        /// </summary>
        internal static void AddRowIdColumn(DataTable table)
        {
            DataColumn rowIdColumn = table.Columns.Add("RowId", typeof(int));
            rowIdColumn.SetOrdinal(0);

            DataRowCollection rows = table.Rows;
            for (int i = 0; i < rows.Count; i++)
            {
                rows[i][rowIdColumn] = i;
            }
        }

        /// <summary>
        /// Only exact equality counts as current; any older or newer database version leads Upload
        /// into dynamic mode.
        /// </summary>
        private static bool IsDBCurrentVersion(EstimatingDBKind databaseType, SqlConnection connection)
        {
            DBVersion databaseVersion = SqlUtilities.GetDatabaseVersion(connection);
            DBVersion environmentVersion = SqlDBEstimatingEnvironment.GetCurrentDBSchemaVersion(databaseType);
            return environmentVersion == databaseVersion;
        }

        private static void InsertTableRows(
            bool uploadDynamically,
            DataTable schemaTable,
            IDictionary<string, IDictionary<long, long>> oldToNewIdMappings,
            SqlConnection connection,
            IDictionary<string, IList<DataTable>> tables,
            int estimateId,
            int commandTimeout,
            DataSet schema,
            DBVersion destinationVersion,
            Action<DataTable> beforeUploadTableAction,
            Action<DataTable> afterUploadTableAction,
            CancellationToken cancellationToken)
        {
            // The Estimate table is never sent through this path, so it gets no entry in the
            // mapping dictionary.
            if (schemaTable.TableName == EstimateTableName)
            {
                return;
            }

            IList<DataTable> dataTables;
            // A schema table with no DataTables supplied is skipped, and no mapping entry is
            // created for it.
            tables.TryGetValue(schemaTable.TableName, out dataTables);
            if (dataTables == null)
            {
                return;
            }

            IDictionary<long, long> oldToNewIdMapping;
            if (!oldToNewIdMappings.TryGetValue(schemaTable.TableName, out oldToNewIdMapping))
            {
                oldToNewIdMapping = new Dictionary<long, long>();
                oldToNewIdMappings.Add(schemaTable.TableName, oldToNewIdMapping);
            }

            // May be null when the schema table has no identity column; then no identities are
            // recorded and no child references are rewritten.
            DataColumn identityColumn = DataTableHelper.GetIdentityColumn(schemaTable, schemaTable.DataSet);

            foreach (DataTable dataTable in dataTables)
            {
                cancellationToken.ThrowIfCancellationRequested();
                
                if (beforeUploadTableAction != null)
                {
                    beforeUploadTableAction(dataTable);
                }

                cancellationToken.ThrowIfCancellationRequested();
                // Always an insert here; the isInsert flag exists further down, but this path
                // never passes false.
                InsertOrUpdateTable(uploadDynamically, connection, identityColumn, dataTable, estimateId, oldToNewIdMapping, commandTimeout, schema, true, destinationVersion);

                cancellationToken.ThrowIfCancellationRequested();
                if (afterUploadTableAction != null)
                {
                    afterUploadTableAction(dataTable);
                }
            }

            // Children are rewritten only when at least one new identity was recorded for this
            // table.
            if (oldToNewIdMapping.Count > 0 && identityColumn != null)
            {
                cancellationToken.ThrowIfCancellationRequested();
                UpdateIdentityReferences(tables, oldToNewIdMapping, schemaTable.TableName, identityColumn.ColumnName, schema);
            }
        }

        /// <summary>
        /// Rewrites every child DataTable's reference to this parent with the parent's new
        /// identity. Example: with mapping {5 -&gt; 1203}, a child value of 5 becomes 1203, and a
        /// value of 9 that has no mapping becomes DBNull.
        /// </summary>
        private static void UpdateIdentityReferences(
            IDictionary<string, IList<DataTable>> tables,
            IDictionary<long, long> parentTableOldToNewIdMapping,
            string parentTableName,
            string parentIdentityColumnName,
            DataSet schema)
        {
            DataTable schemaParentTable = schema.Tables[parentTableName];
            DataColumn schemaParentIdentityColumn = schemaParentTable.Columns[parentIdentityColumnName];
            // Includes the extra relations GetChildRelations builds for SubcontractorBid and
            // DataSource parents.
            IList<DataRelation> childRelations = GetChildRelations(schemaParentTable);
            foreach (DataRelation childRelation in childRelations)
            {
                // Relations whose parent columns do not include the identity column are skipped.
                // For a multi-column relation, the index picks the matching child column.
                int parentColumnIndex = Array.IndexOf(childRelation.ParentColumns, schemaParentIdentityColumn);
                if (parentColumnIndex == -1)
                {
                    continue;
                }

                IList<DataTable> childTables;
                tables.TryGetValue(childRelation.ChildTable.TableName, out childTables);
                if (childTables == null)
                {
                    continue;
                }

                string childColumnName = childRelation.ChildColumns[parentColumnIndex].ColumnName;
                foreach (DataTable childTable in childTables)
                {
                    // A supplied child DataTable may lack the referencing column, for example
                    // after RemoveUnnecessaryColumns dropped ParentDataSourceId; such tables are
                    // left alone.
                    DataColumn childColumn = childTable.Columns[childColumnName];
                    if (childColumn == null)
                    {
                        continue;
                    }

                    foreach (DataRow childRow in childTable.Rows)
                    {
                        object value = childRow[childColumn];
                        if (value == null || value == DBNull.Value)
                        {
                            continue;
                        }

                        // The value is read as a 32-bit integer and widened to long for the
                        // lookup, so a stored value beyond the int range throws here.
                        int oldId = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                        long newId;
                        if (parentTableOldToNewIdMapping.TryGetValue(oldId, out newId))
                        {
                            // The parent table's identity was updated so update the child relation too
                            childRow[childColumn] = newId;
                        }
                        else
                        {
                            // References to parent rows that received no new identity are cleared,
                            // so no stale id from the source data reaches the destination.
                            childRow[childColumn] = DBNull.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts from the relations declared in the schema and, for an EstimateDB, appends
        /// relations built on the fly. They make Item.SubcontractorBidId and the ParentDataSourceId
        /// columns of several tables follow their parents' new identities.
        /// </summary>
        private static IList<DataRelation> GetChildRelations(DataTable schemaTable)
        {
            List<DataRelation> childRelations = schemaTable.ChildRelations.Cast<DataRelation>().ToList();

            EstimateDB estimateDB = schemaTable.DataSet as EstimateDB;
            if (estimateDB != null)
            {
                if (schemaTable.TableName == estimateDB.SubcontractorBid.TableName)
                {
                    AddRelation(childRelations, estimateDB.Item, "SubcontractorBidId", estimateDB.SubcontractorBid);
                }

                if (schemaTable.TableName == estimateDB.DataSource.TableName)
                {
                    AddRelation(childRelations, estimateDB.CityCostIndex, "ParentDataSourceId", estimateDB.DataSource);
                    AddRelation(childRelations, estimateDB.Crew, "ParentDataSourceId", estimateDB.DataSource);
                    AddRelation(childRelations, estimateDB.CrewResource, "ParentDataSourceId", estimateDB.DataSource);
                    AddRelation(childRelations, estimateDB.MaterialClass, "ParentDataSourceId", estimateDB.DataSource);
                    AddRelation(childRelations, estimateDB.Phase, "ParentDataSourceId", estimateDB.DataSource);
                    AddRelation(childRelations, estimateDB.RateTable, "ParentDataSourceId", estimateDB.DataSource);
                    AddRelation(childRelations, estimateDB.Subcategory, "ParentDataSourceId", estimateDB.DataSource);
                    AddRelation(childRelations, estimateDB.TakeoffAuditItem, "ParentDataSourceId", estimateDB.DataSource);
                    AddRelation(childRelations, estimateDB.WbsValue, "ParentDataSourceId", estimateDB.DataSource);
                }
            }

            return childRelations;
        }

        /// <summary>
        /// The relation uses the parent column named after the table plus "Id", for example
        /// DataSourceId, and is created without constraints. It is added only to the list, not to
        /// the DataSet. If the child column is missing, it is added to the schema table as an int
        /// column, which changes the schema passed in.
        /// </summary>
        private static void AddRelation(ICollection<DataRelation> relations, DataTable childTable, string childColumnName, DataTable parentTable)
        {
            DataColumn childColumn = childTable.Columns[childColumnName] ?? childTable.Columns.Add(childColumnName, typeof(int));
            DataRelation relation = new DataRelation("FK_" + childTable.TableName + "_" + parentTable.TableName + "_" + childColumnName, parentTable.Columns[parentTable.TableName + "Id"], childColumn, false);
            relations.Add(relation);
        }

        /// <summary>
        /// Only the first whitespace-separated token of the DataTable name is used as the SQL table
        /// name, so "Item 2" uploads to Item. An empty name, or one starting with whitespace,
        /// yields an empty token and the table is skipped.
        /// </summary>
        private static void InsertOrUpdateTable(bool uploadDynamically, SqlConnection connection, DataColumn schemaIdentityColumn, DataTable table, int estimateId, IDictionary<long, long> oldToNewIdMapping, int commandTimeout, DataSet schema, bool isInsert, DBVersion destinationVersion)
        {
            string sqlTableName = table.TableName.Split().FirstOrDefault();
            if (String.IsNullOrEmpty(sqlTableName))
            {
                return;
            }

            // Strips the columns the procedures do not accept before either path builds its
            // parameters.
            RemoveUnnecessaryColumns(table, estimateId);

            // Tables with more than seven rows go through the bulk procedure, so eight rows take
            // the bulk path and seven go row by row. Tables named with a leading underscore always
            // go row by row.
            if (!table.TableName.StartsWith(@"_", StringComparison.OrdinalIgnoreCase) && table.Rows.Count > 7)
            {
                InsertOrUpdateTableBulk(uploadDynamically, connection, sqlTableName, schemaIdentityColumn, table, estimateId, oldToNewIdMapping, commandTimeout, schema, isInsert, destinationVersion);
            }
            else
            {
                InsertOrUpdateTableOneByOne(uploadDynamically, connection, sqlTableName, schemaIdentityColumn, table, estimateId, oldToNewIdMapping, commandTimeout, schema, isInsert, destinationVersion);
            }
        }

        private static void InsertOrUpdateTableBulk(bool uploadDynamically, SqlConnection connection, string sqlTableName, DataColumn schemaIdentityColumn, DataTable table, int estimateId, IDictionary<long, long> oldToNewIdMapping, int commandTimeout, DataSet schema, bool isInsert, DBVersion destinationVersion)
        {
            // Drops any RowId left from an earlier step so AddRowIdColumn can recreate it with
            // fresh indexes.
            RemoveColumnIfExists(table, "RowId");

            // In dynamic mode the columns keep their current order and no GlobalRowIdentifier
            // column is added.
            if (!uploadDynamically)
            {
                SetTableColumnOrdinals(sqlTableName, table, estimateId, schema);
                AddGlobalRowIdentifierColumnIfNecessary(destinationVersion, schema, table);
            }

            // Added after the ordinal alignment so RowId sits at ordinal 0, ahead of the
            // schema-ordered columns.
            AddRowIdColumn(table);

            using (SqlCommand cmd = connection.CreateCommand())
            {
                cmd.CommandTimeout = commandTimeout;
                SetCommandText(cmd, uploadDynamically, sqlTableName, isInsert, true);

                cmd.Parameters.AddWithValue("@InputTable", table).SqlDbType = SqlDbType.Structured;
                AddEstimateIdParameterIfNecessary(cmd.Parameters, estimateId);
                // For an update the reader is disposed without being read.
                using (SqlDataReader dataReader = cmd.ExecuteReader())
                {
                    if (isInsert)
                    {
                        UpdateTableMappingFromBulkInsertStoredProcedure(dataReader, table, schemaIdentityColumn, oldToNewIdMapping);
                    }
                }
            }
        }

        /// <summary>
        /// Runs one procedure call per row, reusing a single command. For inserts into tables with
        /// an auto-increment identity, it reads each new identity from the scalar result.
        /// </summary>
        private static void InsertOrUpdateTableOneByOne(bool uploadDynamically, SqlConnection connection, string sqlTableName, DataColumn schemaIdentityColumn, DataTable table, int estimateId, IDictionary<long, long> oldToNewIdMapping, int commandTimeout, DataSet schema, bool isInsert, DBVersion destinationVersion)
        {
            DataColumn tableIdentityColumn = null;
            // The identity column is left out of the parameters only when the schema marks it
            // auto-increment; otherwise the row's own value is sent.
            if (schemaIdentityColumn != null && schemaIdentityColumn.AutoIncrement)
            {
                tableIdentityColumn = table.Columns[schemaIdentityColumn.ColumnName];
            }

            using (SqlCommand cmd = connection.CreateCommand())
            {
                cmd.CommandTimeout = commandTimeout;
                SetCommandText(cmd, uploadDynamically, sqlTableName, isInsert, false);

                foreach (DataRow row in table.Rows)
                {
                    // Parameters are rebuilt for each row, because the command object is shared
                    // across the loop.
                    cmd.Parameters.Clear();
                    AddParameters(row, cmd.Parameters, tableIdentityColumn);
                    AddEstimateIdParameterIfNecessary(cmd.Parameters, estimateId);
                    AddGlobalRowIdentifierParameterIfNecessary(cmd.Parameters, destinationVersion, schema, sqlTableName, isInsert, uploadDynamically);

                    if (isInsert && tableIdentityColumn != null)
                    {
                        // The first column of the first result row is the new identity; the cast
                        // accepts either an int or a bigint result.
                        object result = cmd.ExecuteScalar();
                        long newId = result is int ? (int) result : (long) result;
                        int oldId = Convert.ToInt32(row[tableIdentityColumn], System.Globalization.CultureInfo.InvariantCulture);
                        // Dictionary.Add throws if two rows carry the same old identity.
                        oldToNewIdMapping.Add(oldId, newId);
                    }
                    else
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        private static void SetCommandText(IDbCommand command, bool uploadDynamically, string sqlTableName, bool isInsert, bool isBulk)
        {
            command.CommandText = GetInsertOrUpdateStoredProcedureName(sqlTableName, isInsert, isBulk, uploadDynamically);
            command.CommandType = CommandType.StoredProcedure;
        }

        /// <summary>
        /// True only for an EstimateDB or StandardDB schema whose destination version lies in a
        /// half-open range, with each kind having its own lower and upper bounds.
        /// </summary>
        private static bool DoStoredProceduresTakeGlobalRowIdentifier(DBVersion destinationVersion, DataSet schema)
        {
            return (schema is EstimateDB && destinationVersion >= new DBVersion(18, 11, 0, .0001) &&
                    destinationVersion < new DBVersion(25, 1, 0, .00003)) ||
                   (schema is StandardDB && destinationVersion >= new DBVersion(18, 11, 0, .00008) &&
                    destinationVersion < new DBVersion(25, 1, 0, .00002));
        }

        /// <summary>
        /// Adds a non-null Guid column with a new sequential comb Guid in every row, but only when
        /// the destination's procedures take the identifier. A column already present is kept as it
        /// is.
        /// </summary>
        private static void AddGlobalRowIdentifierColumnIfNecessary(DBVersion destinationVersion, DataSet schema, DataTable table)
        {
            if (!(schema is EstimateDB || schema is StandardDB) ||
                !DoStoredProceduresTakeGlobalRowIdentifier(destinationVersion, schema))
            {
                return;
            }
            
            if (table.Columns[GlobalRowIdentifierColumnName] != null)
            {
                return;
            }

            DataColumn column = table.Columns.Add(GlobalRowIdentifierColumnName, typeof(Guid));
            foreach (DataRow row in table.Rows)
            {
                row[column] = SqlDataTypeHelper.NewSequentialCombGuid();
            }
            // Set after every row holds a value, since rows without one would make the NOT NULL
            // change throw.
            column.AllowDBNull = false;
        }

        /// <summary>
        /// Applies only to row-by-row inserts in fixed mode within the version range, and never to
        /// underscore-prefixed tables or SpreadsheetItemOrder. Each call supplies a fresh Guid for
        /// the current row.
        /// </summary>
        private static void AddGlobalRowIdentifierParameterIfNecessary(SqlParameterCollection parameters, DBVersion destinationVersion, DataSet schema, string sqlTableName, bool isInsert, bool uploadDynamically)
        {
            // must be in estimate or std dbs and an insert
            if (!(schema is EstimateDB || schema is StandardDB) ||
                !isInsert ||
                uploadDynamically ||
                !DoStoredProceduresTakeGlobalRowIdentifier(destinationVersion, schema) ||
                sqlTableName.StartsWith("_", StringComparison.Ordinal) ||
                sqlTableName == SpreadsheetItemOrderTableName)
            {
                return;
            }

            parameters.AddWithValue("@GlobalRowIdentifier", SqlDataTypeHelper.NewSequentialCombGuid());
        }

        private static void AddEstimateIdParameterIfNecessary(SqlParameterCollection parameters, int estimateId)
        {
            if (estimateId > 0)
            {
                parameters.AddWithValue("@EstimateId", estimateId);
            }
        }

        /// <summary>
        /// Example: table Item with a bulk insert in fixed mode gives [dbo].[est_Item_BulkInsert];
        /// a single-row update gives [dbo].[est_Item_Update]. In dynamic mode the creator's suffix
        /// follows Insert or Update.
        /// </summary>
        private static string GetInsertOrUpdateStoredProcedureName(string tableName, bool isInsert, bool isBulk, bool uploadDynamically)
        {
            string bulkPart = isBulk ? "Bulk" : string.Empty;
            string mainPart = isInsert ? "Insert" : "Update";
            mainPart += uploadDynamically ? DataTableUploadStoredProcedureCreator.StoredProcedureSuffix : string.Empty;

            return "[dbo]." + "[est_" + tableName + "_" + bulkPart + mainPart + "]";
        }

        /// <summary>
        /// Each column becomes a parameter named @ plus the column name, with the cell value passed
        /// as it stands, DBNull included. The skip column is matched by name because it comes from
        /// a different table.
        /// </summary>
        private static void AddParameters(DataRow row, SqlParameterCollection parameters, DataColumn skipColumn)
        {
            foreach (DataColumn column in row.Table.Columns)
            {
                if (skipColumn != null && column.ColumnName == skipColumn.ColumnName)
                {
                    continue;
                }

                string parameterName = "@" + column.ColumnName;
                object value = row[column];
                parameters.AddWithValue(parameterName, value);
            }
        }

        /// <summary>
        /// Each result row carries the RowId index in column 0 and the new identity in column 1.
        /// Example: a result (2, 5001), where row 2 holds old id 17, records 17 -&gt; 5001. Nothing
        /// is recorded when the identity is not auto-increment or the table lacks that column.
        /// </summary>
        private static void UpdateTableMappingFromBulkInsertStoredProcedure(IDataReader reader, DataTable table, DataColumn schemaIdentityColumn, IDictionary<long, long> oldToNewIdMapping)
        {
            if (schemaIdentityColumn == null || !schemaIdentityColumn.AutoIncrement)
            {
                return;
            }

            DataRowCollection rows = table.Rows;
            DataColumn tableIdentityColumn = table.Columns[schemaIdentityColumn.ColumnName];
            if (tableIdentityColumn == null)
            {
                return;
            }

            while (reader.Read())
            {
                int rowIndex = reader.GetInt32(0);
                long oldId = Convert.ToInt64(rows[rowIndex][tableIdentityColumn], CultureInfo.InvariantCulture);
                object result = reader.GetValue(1);
                long newId = result is int ? (int)result : (long)result;
                oldToNewIdMapping.Add(oldId, newId);
            }
        }

        /// <summary>
        /// Any schema type other than the three typed datasets maps to Undefined, which is then
        /// passed to the version lookup in IsDBCurrentVersion.
        /// </summary>
        private static EstimatingDBKind GetDBType(DataSet schema)
        {
            if (schema is EstimateDB)
            {
                return EstimatingDBKind.Estimate;
            }

            if (schema is StandardDB)
            {
                return EstimatingDBKind.Standard;
            }

            if (schema is AddressBookDB)
            {
                return EstimatingDBKind.AddressBook;
            }

            return EstimatingDBKind.Undefined;
        }

        /// <summary>
        /// These columns are stripped from every table sent. ParentDataSourceId is also dropped
        /// when there is no estimate, meaning estimateId is zero or less.
        /// </summary>
        private static void RemoveUnnecessaryColumns(DataTable table, int estimateId)
        {
            RemoveColumnIfExists(table, GlobalRowIdentifierColumnName);
            RemoveColumnIfExists(table, "RowUpdatedStamp");
            RemoveColumnIfExists(table, "EstimateId");

            if (estimateId <= 0)
            {
                RemoveColumnIfExists(table, "ParentDataSourceId");
            }
        }

        /// <summary>
        /// Runs only in dynamic mode, after all tables are sent. It reads this estimate's bid
        /// groups, treats their stored selection ids as old ids, and writes back the mapped new
        /// ids. Example: bid group 3 with SelectedItemId 40 and item mapping {40 -&gt; 912} is sent
        /// as (3, null, 912).
        /// </summary>
        private static void UpdateColumnsWithPhantomForeignKeys(SqlConnection connection, int estimateId, IDictionary<string, IDictionary<long, long>> oldToNewIdMappings)
        {
            if (estimateId <= 0)
            {
                return;
            }

            ICollection<BidGroupColumns> existingBidGroups = ReadBidGroups(connection, estimateId);
            if (existingBidGroups.Count == 0)
            {
                return;
            }

            // The procedure and its table type are dropped and recreated on every call, before the
            // update runs.
            string updateStoredProcedureName = CreateUpdateBidGroupsStoredProcedure(connection);

            IDictionary<long, long> subcontractorBidMapping;
            oldToNewIdMappings.TryGetValue(SubcontractorBidTableName, out subcontractorBidMapping);
            // A missing mapping becomes empty, so every selection of that kind is written back as
            // NULL.
            subcontractorBidMapping = subcontractorBidMapping ?? new Dictionary<long, long>();
            IDictionary<long, long> itemMapping;
            oldToNewIdMappings.TryGetValue(ItemTableName, out itemMapping);
            itemMapping = itemMapping ?? new Dictionary<long, long>();

            // The column order must match the table type created for the procedure, since
            // table-valued parameters are matched by position.
            using (DataTable bulkImportDataTable = new DataTable())
            {
                bulkImportDataTable.Locale = CultureInfo.InvariantCulture;
                bulkImportDataTable.Columns.Add("BidGroupId", typeof(int)).AllowDBNull = false;
                bulkImportDataTable.Columns.Add("SelectedSubcontractorBidId", typeof(int));
                bulkImportDataTable.Columns.Add("SelectedItemId", typeof(int));

                foreach (BidGroupColumns existingBidGroup in existingBidGroups)
                {
                    object sbId = DBNull.Value;
                    if (existingBidGroup.SelectedSubcontractorBidId.HasValue)
                    {
                        long id;
                        if (subcontractorBidMapping.TryGetValue(existingBidGroup.SelectedSubcontractorBidId.Value, out id))
                        {
                            sbId = id;
                        }
                    }

                    object itemId = DBNull.Value;
                    if (existingBidGroup.SelectedItemId.HasValue)
                    {
                        long id;
                        if (itemMapping.TryGetValue(existingBidGroup.SelectedItemId.Value, out id))
                        {
                            itemId = id;
                        }
                    }

                    // A selection with no new identity is sent as DBNull, which clears it in the
                    // database.
                    bulkImportDataTable.Rows.Add(existingBidGroup.Id, sbId, itemId);
                }

                using (SqlCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = updateStoredProcedureName;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@EstimateId", estimateId);
                    cmd.Parameters.AddWithValue("@InputTable", bulkImportDataTable).SqlDbType = SqlDbType.Structured;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Uses three batches because CREATE TYPE and CREATE PROCEDURE cannot share a batch with
        /// other statements. The procedure is dropped before the type, because a type cannot be
        /// dropped while a procedure still references it.
        /// </summary>
        private static string CreateUpdateBidGroupsStoredProcedure(SqlConnection connection)
        {
            using (SqlCommand cmd = connection.CreateCommand())
            {
                cmd.CommandText =
                    "\r\n" +
                    "IF OBJECT_ID(N'[dbo].[est_BidGroup_BulkUpdate_ForImport]', N'P') IS NOT NULL\r\n" +
                    "    DROP PROCEDURE [dbo].[est_BidGroup_BulkUpdate_ForImport];\r\n" +
                    "IF TYPE_ID(N'[dbo].[est_BidGroupBulkUpsertTableType_ForImport]') IS NOT NULL\r\n" +
                    "    DROP TYPE [dbo].[est_BidGroupBulkUpsertTableType_ForImport];";
                cmd.ExecuteNonQuery();
            }

            using (SqlCommand cmd = connection.CreateCommand())
            {
                cmd.CommandText =
                    "\r\n" +
                    "CREATE TYPE [dbo].[est_BidGroupBulkUpsertTableType_ForImport] AS TABLE\r\n" +
                    "(\r\n" +
                    "    [BidGroupId] INT NOT NULL PRIMARY KEY,\r\n" +
                    "    [SelectedSubcontractorBidId] INT NULL,\r\n" +
                    "    [SelectedItemId] INT NULL\r\n" +
                    ");";
                cmd.ExecuteNonQuery();
            }

            using (SqlCommand cmd = connection.CreateCommand())
            {
                // The EstimateId condition confines the update to bid groups of the estimate being
                // uploaded.
                cmd.CommandText =
                    "\r\n" +
                    "CREATE PROCEDURE [dbo].[est_BidGroup_BulkUpdate_ForImport](@EstimateId INT, @InputTable [dbo].[est_BidGroupBulkUpsertTableType_ForImport] READONLY)\r\n" +
                    "AS\r\n" +
                    "BEGIN\r\n" +
                    "    SET NOCOUNT ON;\r\n" +
                    "    SET XACT_ABORT ON;\r\n" +
                    "\r\n" +
                    "    UPDATE [Secured].[BidGroup] SET\r\n" +
                    "        [SelectedSubcontractorBidId] = InputTable.[SelectedSubcontractorBidId],\r\n" +
                    "        [SelectedItemId] = InputTable.[SelectedItemId]\r\n" +
                    "    FROM\r\n" +
                    "        @InputTable AS InputTable\r\n" +
                    "    WHERE\r\n" +
                    "        [EstimateId] = @EstimateId AND\r\n" +
                    "        [Secured].[BidGroup].[BidGroupId] = InputTable.[BidGroupId];\r\n" +
                    "END";
                cmd.ExecuteNonQuery();
            }

            return @"[dbo].[est_BidGroup_BulkUpdate_ForImport]";
        }

        /// <summary>
        /// Immutable holder for one bid group's identity and its two nullable selection ids, as
        /// read by ReadBidGroups.
        /// </summary>
        private sealed class BidGroupColumns
        {
            public BidGroupColumns(int id, int? selectedSubcontractorBidId, int? selectedItemId)
            {
                Id = id;
                SelectedSubcontractorBidId = selectedSubcontractorBidId;
                SelectedItemId = selectedItemId;
            }

            public int Id { get; }

            public int? SelectedSubcontractorBidId { get; }

            public int? SelectedItemId { get; }
        }

        /// <summary>
        /// Returns an empty list when the BidGroup table or either selection column is missing. The
        /// SELECT is built as dynamic SQL and compiled only after the existence check passes, so
        /// older databases raise no error. Only bid groups with at least one selection set are
        /// returned.
        /// </summary>
        private static ICollection<BidGroupColumns> ReadBidGroups(SqlConnection connection, int estimateId)
        {
            using (SqlCommand cmd = connection.CreateCommand())
            {
                cmd.CommandText =
                    "\r\n" +
                    "DECLARE @Statement NVARCHAR(MAX) = N'\r\n" +
                    "IF (\r\n" +
                    "    EXISTS(\r\n" +
                    "        SELECT\r\n" +
                    "            1\r\n" +
                    "        FROM\r\n" +
                    "            [INFORMATION_SCHEMA].[TABLES]\r\n" +
                    "        WHERE\r\n" +
                    "            [TABLE_SCHEMA] = N''Secured'' AND\r\n" +
                    "            [TABLE_NAME] = N''" + BidGroupTableName + "'' AND\r\n" +
                    "            [TABLE_TYPE] in (N''BASE TABLE'', N''VIEW'')) AND\r\n" +
                    "    EXISTS(\r\n" +
                    "        SELECT\r\n" +
                    "            1\r\n" +
                    "        FROM\r\n" +
                    "            [sys].[columns]\r\n" +
                    "        WHERE\r\n" +
                    "            [object_id] = OBJECT_ID(N''[Secured].[" + BidGroupTableName + "]'') AND\r\n" +
                    "            [name] = N''SelectedSubcontractorBidId'') AND\r\n" +
                    "    EXISTS(\r\n" +
                    "        SELECT\r\n" +
                    "            1\r\n" +
                    "        FROM\r\n" +
                    "            [sys].[columns]\r\n" +
                    "        WHERE\r\n" +
                    "            [object_id] = OBJECT_ID(N''[Secured].[" + BidGroupTableName + "]'') AND\r\n" +
                    "            [name] = N''SelectedItemId''))\r\n" +
                    "BEGIN\r\n" +
                    "    SET @CanSelect = 1;\r\n" +
                    "END';\r\n" +
                    "\r\n" +
                    "DECLARE @CanSelect BIT = 0;\r\n" +
                    "EXECUTE sp_executesql\r\n" +
                    "    @Statement,\r\n" +
                    "    N'@CanSelect BIT OUTPUT',\r\n" +
                    "    @CanSelect = @CanSelect OUTPUT;\r\n" +
                    "\r\n" +
                    "IF (@CanSelect = 1)\r\n" +
                    "BEGIN\r\n" +
                    "    SET @Statement = N'\r\n" +
                    "SELECT\r\n" +
                    "    [" + BidGroupTableName + "Id],\r\n" +
                    "    [SelectedSubcontractorBidId],\r\n" +
                    "    [SelectedItemId]\r\n" +
                    "FROM\r\n" +
                    "    [Secured].[" + BidGroupTableName + "]\r\n" +
                    "WHERE\r\n" +
                    "    [" + EstimateTableName + "Id] = @EstimateId AND\r\n" +
                    "    ([SelectedSubcontractorBidId] IS NOT NULL OR [SelectedItemId] IS NOT NULL);';\r\n" +
                    "    \r\n" +
                    "    EXECUTE sp_executesql @Statement, N'@EstimateId INT', @EstimateId = @EstimateId;\r\n" +
                    "END";
                // Used by the outer batch and forwarded into the inner dynamic statement through
                // sp_executesql.
                cmd.Parameters.AddWithValue("@EstimateId", estimateId);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    List<BidGroupColumns> returnValues = new List<BidGroupColumns>();

                    while (reader.Read())
                    {
                        // Columns are read by position, in the order the SELECT lists them:
                        // identity, then SelectedSubcontractorBidId, then SelectedItemId.
                        int bidGroupId = reader.GetInt32(0);
                        int? selectedSubcontractorBidId = reader.IsDBNull(1) ? (int?)null : reader.GetInt32(1);
                        int? selectedItemId = reader.IsDBNull(2) ? (int?)null : reader.GetInt32(2);
                        returnValues.Add(new BidGroupColumns(bidGroupId, selectedSubcontractorBidId, selectedItemId));
                    }

                    return returnValues;
                }
            }
        }
    }
}
