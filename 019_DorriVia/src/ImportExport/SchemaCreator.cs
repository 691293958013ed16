/*
 * Builds the empty typed DataSet that serves as the import schema, choosing EstimateDB, StandardDB
 * or AddressBookDB by the runtime type of the connection info and throwing ArgumentException for
 * any other type. When a destination version is given, estimate and standard schemas also get
 * legacy sequence tables and, below fixed version thresholds, extra bond and
 * CombinedJobCostCostCode columns so that they match older databases. If any of these additions
 * throws, the set is disposed before the exception is rethrown. Address book schemas are returned
 * unchanged.
 */
using System;
using System.Data;
using DorriVia.Resources;
using DorriVia.TypedDataSets;

namespace DorriVia.ImportExport
{
    /// <summary>
    /// Creates an empty <see cref="DataSet"/> based on a <see cref="ConnectionInfo"/>.
    /// </summary>
    internal static class SchemaCreator
    {
        internal static DataSet CreateSchema(ConnectionInfo connectionInfo, DBVersion destinationDBVersion)
        {
            if (connectionInfo is EstimateConnectionInfo)
            {
                EstimateDB dataSet = new EstimateDB();
                if (destinationDBVersion != null)
                {
                    try
                    {
                        AddOldSequenceTable(dataSet, "_Sequence");
                        // The estimate thresholds differ from the standard ones below: for
                        // estimates the bond columns are added below 23.01.00.00017 and the cost
                        // code column below 23.01.00.00027.
                        if (destinationDBVersion < new DBVersion("23.01.00.00017"))
                            // First called into API 23.1.3
                        {
                            // Need to add in the extra bond columns
                            AddBondPercentAndAmountColumns(dataSet);
                        }
                        if (destinationDBVersion < new DBVersion("23.01.00.00027"))
                            // First called into API 23.1.7.4 (21.51.13027)
                        {
                            // Need to add in the CombinedJobCostCostCode column
                            AddCombinedJobCostCostCodeColumn(dataSet);
                        }
                    }
                    catch
                    {
                        dataSet.Dispose();
                        throw;
                    }
                }
                return dataSet;
            }
            if (connectionInfo is StandardDBConnectionInfo)
            {
                StandardDB dataSet = new StandardDB();
                if (destinationDBVersion != null)
                {
                    try
                    {
                        AddOldSequenceTable(dataSet, "_Sequence");
                        AddOldSequenceTable(dataSet, "_StandardDBSequence");
                        if (destinationDBVersion < new DBVersion("23.01.00.00003"))
                            // First called into API 23.1.3
                        {
                            // Need to add in the extra bond columns
                            AddBondPercentAndAmountColumns(dataSet);
                        }
                        if (destinationDBVersion < new DBVersion("23.01.00.00017"))
                            // First called into API 23.1.7.4 (21.51.13027)
                        {
                            // Need to add in the CombinedJobCostCostCode column
                            AddCombinedJobCostCostCodeColumn(dataSet);
                        }
                    }
                    catch
                    {
                        dataSet.Dispose();
                        throw;
                    }
                }
                return dataSet;
            }
            if (connectionInfo is AddressBookDBConnectionInfo)
            {
                return new AddressBookDB();
            }

            throw new ArgumentException(Strings.UnknownConnectionInfoTypeExceptionMsg, "connectionInfo");
        }

        /// <summary>
        /// Adds ten double columns to Addon right after RangeMaxValue, alternating percent and
        /// amount: if RangeMaxValue sits at ordinal 7, BondPercent1 goes to 8, BondAmount1 to 9 and
        /// so on up to BondAmount5 at 17, and later columns shift right.
        /// </summary>
        private static void AddBondPercentAndAmountColumns(DataSet dataSet)
        {
            DataTable dataTable = dataSet.Tables["Addon"];
            int nextOrdinal = dataTable.Columns["RangeMaxValue"].Ordinal;
            for (int i = 1; i <= 5; ++i)
            {
                string columnName = "BondPercent" + i;
                DataColumn column = dataTable.Columns.Add(columnName, typeof(double));
                nextOrdinal++;
                column.SetOrdinal(nextOrdinal);
                columnName = "BondAmount" + i;
                column = dataTable.Columns.Add(columnName, typeof(double));
                nextOrdinal++;
                column.SetOrdinal(nextOrdinal);
            }
            dataTable.AcceptChanges();
        }

        /// <summary>
        /// The new column takes Note's ordinal, so it lands just before Note and Note moves one
        /// place right; it disallows null and is limited to 20 characters.
        /// </summary>
        private static void AddCombinedJobCostCostCodeColumn(DataSet dataSet)
        {
            DataTable dataItem = dataSet.Tables["Item"];
            int nextOrdinal = dataItem.Columns["Note"].Ordinal;
            DataColumn column =
                dataItem.Columns.Add("CombinedJobCostCostCode", typeof(string));
            column.SetOrdinal(nextOrdinal);
            column.AllowDBNull = false;
            column.MaxLength = 20;
            dataItem.AcceptChanges();
        }

        /// <summary>
        /// Adds a table with an auto-increment Id and five string columns; it runs whenever a
        /// destination version is given, regardless of its value.
        /// </summary>
        private static void AddOldSequenceTable(DataSet dataSet, string tableName)
        {
            DataTable dataTable = dataSet.Tables.Add(tableName);
            DataColumn column = dataTable.Columns.Add("Id", typeof(int));
            column.AutoIncrement = true;
            dataTable.Columns.Add("ItemListSequences", typeof(string));
            dataTable.Columns.Add("Sequence1Name", typeof(string));
            dataTable.Columns.Add("Sequence2Name", typeof(string));
            dataTable.Columns.Add("Sequence3Name", typeof(string));
            dataTable.Columns.Add("Sequence4Name", typeof(string));
        }
    }
}
