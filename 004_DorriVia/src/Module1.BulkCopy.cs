/*
 * Builds stored procedure names and SqlCommand and DataTable wrappers used to write rows to SQL
 * Server inside a caller's transaction. GetStoredProcedureName derives the procedure name from
 * table, operation and write mode, and CreateBulkCopyCommand binds a stored procedure command to
 * the transaction. BulkDeleteRows chains these: it builds the bulk delete command, adds the
 * estimate id, fills a fresh DataTable from the identities and executes only when rows were added.
 * The executing methods dispose their wrappers whether they finish or throw.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using DorriVia;
using DorriVia.Sdk;

internal partial class Module1
    {
        /// <summary>
        /// Maps an operation to the word used in procedure names; any value other than the three
        /// shown yields an empty string.
        /// </summary>
        internal static string GetOperationName(InsertUpdateDeleteOperation operation)
        {
            if (operation == InsertUpdateDeleteOperation.Insert)
            {
                return "Insert";
            }
            if (operation == InsertUpdateDeleteOperation.Update)
            {
                return "Update";
            }
            if (operation == InsertUpdateDeleteOperation.Delete)
            {
                return "Delete";
            }
            return string.Empty;
        }

        internal static string GetStoredProcedureName(string tableName, InsertUpdateDeleteOperation operation, WriteMode mode)
        {
            // Only the BulkCopy mode adds a prefix; every other mode leaves it empty.
            string prefix;
            if (mode == WriteMode.BulkCopy)
            {
                prefix = "Bulk";
            }
            else
            {
                prefix = string.Empty;
            }
            string operationName = Module1.GetOperationName(operation);
            // The invariant culture keeps the name independent of the thread's culture. For
            // example, table "Item" with Delete in BulkCopy mode gives
            // "[dbo].[est_Item_BulkDelete]", and Update in another mode gives
            // "[dbo].[est_Item_Update]".
            return string.Format(CultureInfo.InvariantCulture, "[dbo].[est_{0}_{1}{2}]", new object[]
            {
                tableName,
                prefix,
                operationName
            });
        }

        /// <summary>
        /// Returns the exception instead of throwing it, so the caller decides where to throw; the
        /// message uses the current culture because it is meant for display.
        /// </summary>
        internal static Exception CreateRowsNotUpdatedException(string storedProcedureName)
        {
            string text = "One or more rows could not be updated by the {0} stored procedure. The rows may have been deleted or are now, for security reasons, inaccessible.";
            return new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, text, storedProcedureName));
        }

        /// <summary>
        /// The temporary wrapper is always disposed, while value receives a new wrapper built from
        /// it. If an exception occurs after value is assigned but before completion, value is
        /// disposed too, so the caller never keeps a half-built object.
        /// </summary>
        internal static void CreateBulkCopyDataTable(ref __BulkCopyDataTable value)
        {
            __BulkCopyDataTable bulkCopyDataTable = new __BulkCopyDataTable(new DataTable());
            bool assigned = false;
            bool completed = false;
            try
            {
                try
                {
                    DataTable dataTable = bulkCopyDataTable.op_MemberSelection();
                    // An invariant locale keeps the table's formatting and comparisons the same on
                    // every machine.
                    dataTable.Locale = CultureInfo.InvariantCulture;
                    value = new __BulkCopyDataTable(bulkCopyDataTable);
                    assigned = true;
                }
                finally
                {
                    bulkCopyDataTable.Dispose();
                }
                completed = true;
            }
            finally
            {
                if (!completed && assigned)
                {
                    value.Dispose();
                }
            }
        }

        /// <summary>
        /// Follows the same ownership pattern as CreateBulkCopyDataTable: the local wrapper is
        /// always released, and value is disposed only if it was assigned and the method then
        /// failed.
        /// </summary>
        internal static void CreateBulkCopyCommand(ref __BulkCopyInsertCommand value, ConnectionInfo connectionInfo, SqlTransaction transaction, string storedProcedureName)
        {
            __BulkCopyInsertCommand bulkCopyInsertCommand = new __BulkCopyInsertCommand(connectionInfo.CreateCommand(transaction.Connection));
            bool assigned = false;
            bool completed = false;
            try
            {
                try
                {
                    // Setting Transaction is needed because the command must take part in the
                    // caller's open transaction on the same connection.
                    bulkCopyInsertCommand.op_MemberSelection().Transaction = transaction;
                    bulkCopyInsertCommand.op_MemberSelection().CommandType = CommandType.StoredProcedure;
                    bulkCopyInsertCommand.op_MemberSelection().CommandText = storedProcedureName;
                    value = new __BulkCopyInsertCommand(bulkCopyInsertCommand);
                    assigned = true;
                }
                finally
                {
                    bulkCopyInsertCommand.Dispose();
                }
                completed = true;
            }
            finally
            {
                if (!completed && assigned)
                {
                    value.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads the first column of the current row as the row index. It must lie from 0 to
        /// maximumCount - 1; with maximumCount 5, the values 0 to 4 pass and 5 throws, with a
        /// message that reports the range as 0 - 4.
        /// </summary>
        internal static int GetRowIndex(string storedProcedureName, SqlDataReader reader, int maximumCount)
        {
            int num = reader.GetInt32(0);
            if (num >= 0 && num < maximumCount)
            {
                return num;
            }
            string text = "The row identifier, {0}, returned by the {1} stored procedure is out of range of 0 - {2}.";
            object rowId = num;
            int num2 = maximumCount;
            throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, text, new object[]
            {
                rowId,
                storedProcedureName,
                num2 - 1
            }));
        }

        internal static string GetColumnName(string parameterName)
        {
            return parameterName.Substring(1);
        }

        internal static unsafe void BulkDeleteRows(ConnectionInfo connectionInfo, SqlTransaction transaction, string tableName, std.ek* identities)
        {
            __BulkCopyInsertCommand bulkCopyInsertCommand = null;
            __BulkCopyDataTable bulkCopyDataTable = null;
            string storedProcedureName = Module1.GetStoredProcedureName(tableName, InsertUpdateDeleteOperation.Delete, WriteMode.BulkCopy);
            Module1.CreateBulkCopyCommand(ref bulkCopyInsertCommand, connectionInfo, transaction, storedProcedureName);
            bool commandDone = false;
            try
            {
                // The estimate id parameter is added before the table is filled, so the procedure
                // always receives it.
                CParameterHelper.AddEstimateId(bulkCopyInsertCommand.op_MemberSelection().Parameters, connectionInfo);
                Module1.CreateBulkCopyDataTable(ref bulkCopyDataTable);
                bool tableDone = false;
                try
                {
                    DataTable value = bulkCopyDataTable.@get();
                    Module1.hvh(bulkCopyInsertCommand.@get(), value, identities);
                    // When no rows were added, the database is not called at all.
                    if (bulkCopyDataTable.op_MemberSelection().Rows.Count <= 0)
                    {
                        tableDone = true;
                    }
                    else
                    {
                        bulkCopyInsertCommand.op_MemberSelection().ExecuteNonQuery();
                        tableDone = true;
                    }
                }
                finally
                {
                    // This disposes only on the exception path; the normal path disposes right
                    // after the try, so the table is released exactly once.
                    if (!tableDone)
                    {
                        bulkCopyDataTable.Dispose();
                    }
                }
                bulkCopyDataTable.Dispose();
                commandDone = true;
            }
            finally
            {
                if (!commandDone)
                {
                    bulkCopyInsertCommand.Dispose();
                }
            }
            bulkCopyInsertCommand.Dispose();
        }

        internal static void UpdateNextItemSequenceNumber(EstimateConnectionInfo connectionInfo, SqlTransaction transaction, int nextItemSequenceNumber)
        {
            __BulkCopyInsertCommand bulkCopyInsertCommand = null;
            // A null connection or a zero sequence number skips the database call entirely.
            if (connectionInfo != null && nextItemSequenceNumber != 0)
            {
                Module1.CreateBulkCopyCommand(ref bulkCopyInsertCommand, connectionInfo, transaction, "[dbo].[est_Estimate_UpdateNextItemSequenceNumber]");
                bool commandDone = false;
                try
                {
                    CParameterHelper.AddEstimateId(bulkCopyInsertCommand.op_MemberSelection().Parameters, connectionInfo);
                    string parameterName = "NextItemSequenceNumber";
                    CParameterHelper.Add(bulkCopyInsertCommand.op_MemberSelection().Parameters, parameterName, nextItemSequenceNumber);
                    bulkCopyInsertCommand.op_MemberSelection().ExecuteNonQuery();
                    commandDone = true;
                }
                finally
                {
                    // As in BulkDeleteRows, the finally disposes only on failure, and the line
                    // after it disposes on success.
                    if (!commandDone)
                    {
                        bulkCopyInsertCommand.Dispose();
                    }
                }
                bulkCopyInsertCommand.Dispose();
            }
        }
    }
