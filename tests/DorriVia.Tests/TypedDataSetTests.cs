/*
 * Tests SchemaCreator.CreateSchema, which picks a typed DataSet by connection type and adjusts it
 * to the destination database version, and the helpers the uploader relies on: typed copies,
 * identity columns, parent-first table order, column alignment, and remapping of merged address
 * book companies. Names returns a table's column names in order, so tests can check where a column
 * sits as well as whether it exists.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using DorriVia.Data;
using DorriVia.Data.SqlClient;
using DorriVia.ImportExport;
using DorriVia.TypedDataSets;
using Xunit;

namespace DorriVia.Tests
{
    /// <summary>
    /// Job: the typed export/import schemas (EstimateDB, StandardDB) and the uploader's use of them.
    /// </summary>
    public class TypedDataSetTests
    {
        private static string[] Names(DataTable table)
        {
            return table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
        }

        [Fact]
        public void CreateSchema_OldEstimateDestination_AddsLegacyTableAndColumns()
        {
            // At version 23.01.00.00016, the estimate schema gains the _Sequence table, ten bond
            // columns in Addon and CombinedJobCostCostCode in Item.
            using (var schema = (EstimateDB)SchemaCreator.CreateSchema(new EstimateConnectionInfo(), new DBVersion("23.01.00.00016")))
            {
                Assert.NotNull(schema.Tables["_Sequence"]);
                string[] addon = Names(schema.Addon);
                int range = Array.IndexOf(addon, "RangeMaxValue");
                // The bond columns come in Percent/Amount pairs numbered 1 to 5, directly after
                // RangeMaxValue.
                Assert.Equal(new[] { "BondPercent1", "BondAmount1", "BondPercent2", "BondAmount2", "BondPercent3", "BondAmount3",
                    "BondPercent4", "BondAmount4", "BondPercent5", "BondAmount5" }, addon.Skip(range + 1).Take(10));
                string[] item = Names(schema.Item);
                // CombinedJobCostCostCode must sit immediately before Note.
                Assert.Equal(Array.IndexOf(item, "Note") - 1, Array.IndexOf(item, "CombinedJobCostCostCode"));
                // The export keeps the estimate's own tables: those related to Estimate by EstimateId.
                Assert.Contains(schema.Item.ParentRelations.Cast<DataRelation>(), r => r.ParentColumns.Contains(schema.Estimate.EstimateIdColumn));
            }
        }

        /// <summary>
        /// Together with the 16 case above: _Sequence appears for any given version but not for
        /// null, the bond columns exist at 16 but not at 17, and CombinedJobCostCostCode exists
        /// through 17 but not at 27.
        /// </summary>
        [Theory]
        [InlineData(null, false, false, false)]
        [InlineData("23.01.00.00017", true, false, true)]
        [InlineData("23.01.00.00027", true, false, false)]
        public void CreateSchema_Estimate_VersionBranches(string version, bool sequence, bool bond, bool combined)
        {
            using (var schema = (EstimateDB)SchemaCreator.CreateSchema(new EstimateConnectionInfo(), version == null ? null : new DBVersion(version)))
            {
                Assert.Equal(sequence, schema.Tables.Contains("_Sequence"));
                Assert.Equal(bond, schema.Addon.Columns.Contains("BondPercent1"));
                Assert.Equal(combined, schema.Item.Columns.Contains("CombinedJobCostCostCode"));
            }
        }

        /// <summary>
        /// For a Standard DB, both sequence tables are present in all three cases; the bond columns
        /// exist at 2 but not at 3, and CombinedJobCostCostCode exists through 3 but not at 17.
        /// </summary>
        [Theory]
        [InlineData("23.01.00.00002", true, true)]
        [InlineData("23.01.00.00003", false, true)]
        [InlineData("23.01.00.00017", false, false)]
        public void CreateSchema_StandardDB(string version, bool bond, bool combined)
        {
            using (var schema = (StandardDB)SchemaCreator.CreateSchema(new StandardDBConnectionInfo(), new DBVersion(version)))
            {
                Assert.True(schema.Tables.Contains("_Sequence") && schema.Tables.Contains("_StandardDBSequence"));
                Assert.Equal(bond, schema.Addon.Columns.Contains("BondAmount5"));
                Assert.Equal(combined, schema.Item.Columns.Contains("CombinedJobCostCostCode"));
            }
        }

        [Fact]
        public void CreateSchema_OtherConnections()
        {
            using (DataSet schema = SchemaCreator.CreateSchema(new AddressBookDBConnectionInfo(), new DBVersion("23.01.00.00001")))
            {
                Assert.IsType<AddressBookDB>(schema);
            }
            // An address book info gets an AddressBookDB, while an instance-only info has no
            // schema and raises ArgumentException.
            Assert.Throws<ArgumentException>(() => SchemaCreator.CreateSchema(new InstanceConnectionInfo("SRV"), null));
        }

        [Fact]
        public void Copy_KeepsTypedTablesAndRelations()
        {
            // The uploader aligns columns against schema.Copy(); the copy must be the same typed schema.
            using (var schema = new EstimateDB())
            using (var copy = (EstimateDB)schema.Copy())
            {
                Assert.Equal(schema.Tables.Count, copy.Tables.Count);
                Assert.Equal(schema.Relations.Count, copy.Relations.Count);
                // The typed properties on the copy must point at the copy's own tables and
                // columns, not at those of the source.
                Assert.Same(copy.Tables["Item"], copy.Item);
                Assert.Same(copy.Tables["Item"].Columns["ItemId"], copy.Item.ItemIdColumn);
                Assert.Same(copy.Tables["Estimate"].Columns["EstimateId"], copy.Estimate.EstimateIdColumn);
            }
        }

        [Fact]
        public void Tables_HaveKeysAndParentsComeFirst()
        {
            using (var schema = new StandardDB())
            {
                foreach (DataTable table in schema.Tables)
                {
                    // Every table must have a column that GetIdentityColumn can find.
                    Assert.NotNull(DataTableHelper.GetIdentityColumn(table, schema));
                }
                var order = schema.GetOrderByRelation().ToList();
                Assert.Equal(schema.Tables.Count, order.Count);
                foreach (DataRelation relation in schema.Relations)
                {
                    // Each parent must come no later than its child; the <= lets a table that
                    // relates to itself pass, and the relation name serves as the failure message.
                    Assert.True(order.IndexOf(relation.ParentTable) <= order.IndexOf(relation.ChildTable), relation.RelationName);
                }
            }
        }

        [Fact]
        public void Upload_AlignsImportedColumnsToTheSchemaOrder()
        {
            using (var schema = new EstimateDB())
            {
                // An export from another version may carry the columns in another order.
                var imported = new DataTable("AddonBond 0");
                foreach (string name in new[] { "Amount", "EstimateId", "Percent", "AddonId", "Ordinality", "AddonBondId" })
                {
                    imported.Columns.Add(name, typeof(double));
                }
                // After alignment, the columns follow the schema's order and EstimateId is gone,
                // so the imported table keeps only the five columns the expected list names.
                DataTableUploader.SetTableColumnOrdinals("AddonBond", imported, 7, schema);
                Assert.Equal(new[] { "AddonBondId", "AddonId", "Ordinality", "Percent", "Amount" },
                    imported.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            }
        }

        [Fact]
        public void Import_RemapsMergedCompaniesAndMergesTheirNotes()
        {
            // Both old company ids map to one merged id, and no person ids are remapped.
            Guid old1 = Guid.NewGuid(), old2 = Guid.NewGuid(), merged = Guid.NewGuid();
            var dataSet = new DataSet();
            DataTable item = dataSet.Tables.Add("Item 0");
            item.Columns.Add("SubcontractorCompanyId", typeof(string));
            // The item refers to old2 as a string, so the helper must also rewrite string-typed id
            // columns.
            item.Rows.Add(old2.ToString());
            DataTable companies = dataSet.Tables.Add("AddressBookCompany 0");
            companies.Columns.Add("CompanyId", typeof(Guid));
            companies.Columns.Add("Note", typeof(string));
            companies.Rows.Add(old1, "first");
            companies.Rows.Add(old2, "second");
            dataSet.AcceptChanges(); // rows read from an export file are unchanged rows
            var map = new Dictionary<Guid, Guid> { { old1, merged }, { old2, merged } };

            bool noteMerged = SqlAddressBookDuplicateCompanyAndPersonHelper.UpdateCompanyAndPersonIdsInEstimate(
                dataSet, map, new Dictionary<Guid, Guid>(), (a, b) => a + b);

            // True reports that notes were merged: the item now points at the merged id, the two
            // company rows collapse into one, and that row's note holds both notes in row order
            // with Environment.NewLine between them.
            Assert.True(noteMerged);
            Assert.Equal(merged.ToString(), item.Rows[0][0]);
            Assert.Single(companies.Rows);
            Assert.Equal("first" + Environment.NewLine + "second", companies.Rows[0]["Note"]);
        }
    }
}
