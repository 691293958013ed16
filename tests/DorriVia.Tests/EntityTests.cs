/*
 * Tests for entity objects and database-info objects of the data layer, each building its own
 * objects in memory so no test depends on another. The re-parenting test creates parents and
 * children as Unchanged, attaches each child to the parent whose key it already holds, and then
 * moves or removes it. It checks that only the change of parent marks the child Modified and
 * rewrites ParentId. The remaining tests check computed results: the space and version checks on
 * database info, the pending lazy reads after a pre-write hook, the default applied to a sequence
 * string, and the refusal of read-only collections.
 */
using System;
using DorriVia.Data;
using DorriVia.Database;
using DorriVia.Data.EntityValues;
using Xunit;

namespace DorriVia.Tests
{
    /// <summary>
    /// Jobs: a stored child that moves to another parent, or leaves its parent, is saved (its
    /// state becomes Modified and it carries the new key); read-only collections refuse changes;
    /// the standard sequence string; the estimate-database room check for a database whose
    /// estimates average more than 4 GB; the message for an estimate database newer than the
    /// program; a stored parent written unchanged keeps reading its children when asked.
    /// </summary>
    public class EntityTests
    {
        [Fact]
        public void EstimateDBSize_EstimatesAveragingOverFourGigabytes_AreMeasuredAndChecked()
        {
            // SQL Server 2008 R2 Express: 10,737,000,000 bytes at most. 5,900,000,000 used leaves
            // 4,737,000,000 beyond the 100,000,000 reserve, less than the 5,000,000,000 average.
            var info = new EstimateDBSizeInfo
            {
                ServerVersion = new Version(10, 50, 1600, 1),
                IsSqlExpress = true,
                TotalEstimates = 1,
                CurrentDBSpaceUsed = 5000000000UL,
                CurrentDBSize = 5900000000UL,
            };

            // With TotalEstimates at 1 the average is the whole CurrentDBSpaceUsed of
            // 5,000,000,000 bytes, which is above uint.MaxValue (4,294,967,295). The test expects
            // the property to report uint.MaxValue instead of a wrapped-around smaller number.
            Assert.Equal(uint.MaxValue, info.AverageSizePerEstimate);
            // This can only be false if the room check compares against the real 5,000,000,000
            // average. Against the reported 4,294,967,295, the 4,737,000,000 free bytes would
            // count as enough room.
            Assert.False(info.HasAvailableDBSpace);
        }

        [Fact]
        public void EstimateDatabaseNewerThanTheProgram_IsReportedAsTooNew()
        {
            // Reading the current schema version keeps the test valid whenever the program's
            // version changes; the database below claims one major version more.
            DBVersion current = SqlDBEstimatingEnvironment.CurrentEstimateDBSchemaVersion;
            var info = new DBInfo
            {
                ConnectionInfo = new EstimateDBConnectionInfo(new InstanceConnectionInfo(@"SRV01\EST"), "Estimates"),
                DBName = "Estimates",
                CollationName = "SQL_Latin1_General_CP1_CI_AS",
                EstimatingVersion = new DBVersion(current.Major + 1, 0, 0, 0),
            };

            // The check returns its finding as text, which the assertion then searches.
            string message = info.TryVerifySupported(typeof(EstimateDBConnectionInfo));

            Assert.Contains("too new", message);
        }

        [Fact]
        public void ChildMovedToAnotherParentOrTakenFromIt_IsMarkedModifiedWithTheNewParentId()
        {
            // Unchanged stands for rows already read from the database, so any later Modified
            // state can only come from the moves below.
            var crewA = new CrewEntity(new CrewValues { Id = 5 }, EntityState.Unchanged);
            var crewB = new CrewEntity(new CrewValues { Id = 7 }, EntityState.Unchanged);
            var crewDetail = new CrewDetailEntity(new CrewDetailValues { Id = 11, CrewId = 5 }, EntityState.Unchanged);
            crewA.Details.Add(crewDetail);
            // Adding the child to the parent whose Id (5) it already holds changes nothing, so its
            // state stays Unchanged.
            Assert.Equal(EntityState.Unchanged, crewDetail.EntityState);

            // The child is added to crewB without first being removed from crewA; the move alone
            // must be enough to mark it for saving.
            crewB.Details.Add(crewDetail);

            Assert.Equal(EntityState.Modified, crewDetail.EntityState);
            Assert.Equal(7, crewDetail.ParentId);

            var assemblyA = new StandardDBAssemblyEntity(new StandardDBAssemblyValues { Id = 5 }, EntityState.Unchanged);
            var assemblyB = new StandardDBAssemblyEntity(new StandardDBAssemblyValues { Id = 7 }, EntityState.Unchanged);
            var assemblyLine = new StandardDBAssemblyItemDetailEntity(new AssemblyDetailValues { Id = 11, AssemblyId = 5 }, EntityState.Unchanged);
            // Assembly details and takeoff passes are filled through AddIgnoreReadOnly, and the
            // same effect as Add above is expected.
            assemblyA.Details.AddIgnoreReadOnly(assemblyLine);
            Assert.Equal(EntityState.Unchanged, assemblyLine.EntityState);

            assemblyB.Details.AddIgnoreReadOnly(assemblyLine);

            Assert.Equal(EntityState.Modified, assemblyLine.EntityState);
            Assert.Equal(7, assemblyLine.ParentId);

            var modelLine = new ModelLineEntity(new ModelLineValues { Id = 5 }, EntityState.Unchanged);
            var pass = new ModelTakeoffPassEntity(new ModelTakeoffPassValues { Id = 11, ModelLineId = 5 }, EntityState.Unchanged);
            modelLine.TakeoffPasses.AddIgnoreReadOnly(pass);
            Assert.Equal(EntityState.Unchanged, pass.EntityState);

            // Removing the only pass (index 0) leaves it without a parent, and ParentId 0 is the
            // value expected for that.
            modelLine.TakeoffPasses.RemoveAtIgnoreReadOnly(0);

            Assert.Equal(EntityState.Modified, pass.EntityState);
            Assert.Equal(0, pass.ParentId);

            var tableA = new RateTableEntity(new RateTableValues { Id = 11 }, EntityState.Unchanged);
            var tableB = new RateTableEntity(new RateTableValues { Id = 12 }, EntityState.Unchanged);
            var detail = new RateTableDetailEntity(new RateTableDetailValues { Id = 5, RateTableId = 11 }, EntityState.Unchanged);
            tableA.Details.Add(detail);
            // Rate-table details, audit actions and bids are checked through EntityStateNoUpdate
            // instead of EntityState.
            Assert.Equal(EntityState.Unchanged, detail.EntityStateNoUpdate);
            tableB.Details.Add(detail);
            Assert.Equal(EntityState.Modified, detail.EntityStateNoUpdate);
            Assert.Equal(12, detail.ParentId);

            var auditA = new TakeoffAuditEntity(new TakeoffAuditValues { Id = 3 }, EntityState.Unchanged);
            var auditB = new TakeoffAuditEntity(new TakeoffAuditValues { Id = 4 }, EntityState.Unchanged);
            var action = new TakeoffAuditActionEntity(new TakeoffAuditActionValues { Id = 9, TakeoffAuditId = 3 }, EntityState.Unchanged);
            // Here the child is attached by setting ParentEntity directly instead of adding it to
            // a parent collection. The first assignment matches its TakeoffAuditId of 3, so
            // nothing changes yet.
            action.ParentEntity = auditA;
            Assert.Equal(EntityState.Unchanged, action.EntityStateNoUpdate);
            action.ParentEntity = auditB;
            Assert.Equal(EntityState.Modified, action.EntityStateNoUpdate);
            Assert.Equal(4, action.ParentId);

            var groupA = new BidGroupEntity(new BidGroupValues { Id = 3 }, EntityState.Unchanged);
            var groupB = new BidGroupEntity(new BidGroupValues { Id = 4 }, EntityState.Unchanged);
            var bid = new SubcontractorBidEntity(new SubcontractorBidValues { Id = 9, BidGroupId = 3 }, EntityState.Unchanged);
            // The same direct assignment is made for a bid, whose BidGroupId of 3 matches groupA.
            bid.ParentEntity = groupA;
            Assert.Equal(EntityState.Unchanged, bid.EntityStateNoUpdate);
            bid.ParentEntity = groupB;
            Assert.Equal(EntityState.Modified, bid.EntityStateNoUpdate);
            Assert.Equal(4, bid.ParentId);
        }

        [Fact]
        public void StoredParentWrittenUnchanged_StillReadsItsChildrenLazily()
        {
            var instance = new InstanceConnectionInfo(@"SRV01\EST");
            // Each entity gets connection info naming a database on the same instance as the write
            // context, as it would have when read from that database.
            var assembly = new StandardDBAssemblyEntity(new StandardDBAssemblyValues { Id = 5 }, EntityState.Unchanged) { ConnectionInfo = new StandardDBConnectionInfo(instance, "StandardDB") };
            var configuration = new ExternalReportDBConfigurationEntity(new ExternalReportDBConfigurationValues { Id = 6 }, EntityState.Unchanged) { ConnectionInfo = new EstimateDBConnectionInfo(instance, "Estimates") };
            var context = new EntityWriteContext(instance);

            // This hook runs before a stored entity is written. Called on entities with no
            // changes, it must not mark their child lists as already read.
            assembly.OnBeforeInsertOrUpdate(context);
            configuration.OnBeforeInsertOrUpdate(context);

            // Each flag that is still true means those children have not been read yet and will be
            // read on first access.
            Assert.True(assembly.IsDetailsReadPending);
            Assert.True(assembly.IsAttachmentsReadPending);
            Assert.True(configuration.IsUsersReadAccessReadPending);
            Assert.True(configuration.IsEstimatesReadPending);
            Assert.True(configuration.IsErrorsReadPending);
        }

        [Fact]
        public void StandardDBSequenceInfo_SetDefault_KeepsAValidStringAndClearsTheBlockOfAnUndefinedWbs()
        {
            WbsDefinitionEntityCollection definitions = WbsDefinitionEntity.DefaultEntities;
            definitions[0].Description = "Area";   // 'a' is usable, 'b' (no description) is not
            // ItemListSequences is read as four 10-character blocks, each led by its code.
            var info = new StandardDBSequenceInfoEntity
            {
                ItemListSequences = "HI00000000" + "a000000000" + "b000000000" + "EI00000000",
            };

            // The expected string keeps all 40 characters: the cleared block is made up for by a
            // block of zeros at the end.
            info.SetDefault(definitions);

            // The third block is cleared and the fourth moves up into its place.
            Assert.Equal("HI00000000" + "a000000000" + "EI00000000" + "0000000000", info.ItemListSequences);
        }

        [Fact]
        public void ReadOnlyCollections_RefuseAChangeAndKeepTheirItems()
        {
            var colors = new SpreadsheetTabBackgroundColorCollection { SpreadsheetTabBackgroundColor.Red };
            // The flag is set only after the initializer has added the first item, so filling
            // succeeds and only later changes are refused.
            colors.IsReadOnlyInternal = true;
            Assert.Throws<NotSupportedException>(() => colors.Add(SpreadsheetTabBackgroundColor.Blue));
            // Each collection type is tried with a different change (Add, Clear, RemoveAt), and
            // each must still hold exactly its one item afterwards.
            Assert.Equal(new[] { SpreadsheetTabBackgroundColor.Red }, colors);

            var spreadsheetElements = new SpreadsheetSequenceGroupingElementCollection { SpreadsheetSequenceGroupingElement.Phase };
            spreadsheetElements.IsReadOnlyInternal = true;
            Assert.Throws<NotSupportedException>(() => spreadsheetElements.Clear());
            Assert.Equal(new[] { SpreadsheetSequenceGroupingElement.Phase }, spreadsheetElements);

            var itemElements = new StandardDBItemSequenceGroupingElementCollection { StandardDBItemSequenceGroupingElement.Phase };
            itemElements.IsReadOnlyInternal = true;
            Assert.Throws<NotSupportedException>(() => itemElements.RemoveAt(0));
            Assert.Equal(new[] { StandardDBItemSequenceGroupingElement.Phase }, itemElements);
        }
    }
}
