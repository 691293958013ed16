using System;
using DorriVia.Data;
using DorriVia.Database;
using DorriVia.Data.EntityValues;
using Xunit;

namespace DorriVia.Tests
{
    /// <summary>
    /// Jobs: a stored child that moves to another parent, or leaves its parent, is saved (its
    /// state becomes Modified and it carries the new key); the estimate-database room check for
    /// a database whose estimates average more than 4 GB; the message for an estimate database
    /// newer than the program.
    /// </summary>
    public class MendsDataATests
    {
        [Fact]
        public void CrewDetail_AddedToAnotherCrew_IsModifiedWithTheNewCrew()
        {
            var crewA = new CrewEntity(new CrewValues { Id = 5 }, EntityState.Unchanged);
            var crewB = new CrewEntity(new CrewValues { Id = 7 }, EntityState.Unchanged);
            var detail = new CrewDetailEntity(new CrewDetailValues { Id = 11, CrewId = 5 }, EntityState.Unchanged);
            crewA.Details.Add(detail);
            Assert.Equal(EntityState.Unchanged, detail.EntityState);

            crewB.Details.Add(detail);

            Assert.Equal(EntityState.Modified, detail.EntityState);
            Assert.Equal(7, detail.ParentId);
        }

        [Fact]
        public void StandardDBAssemblyLine_AddedToAnotherAssembly_IsModifiedWithTheNewAssembly()
        {
            var assemblyA = new StandardDBAssemblyEntity(new StandardDBAssemblyValues { Id = 5 }, EntityState.Unchanged);
            var assemblyB = new StandardDBAssemblyEntity(new StandardDBAssemblyValues { Id = 7 }, EntityState.Unchanged);
            var line = new StandardDBAssemblyItemDetailEntity(new AssemblyDetailValues { Id = 11, AssemblyId = 5 }, EntityState.Unchanged);
            assemblyA.Details.AddIgnoreReadOnly(line);
            Assert.Equal(EntityState.Unchanged, line.EntityState);

            assemblyB.Details.AddIgnoreReadOnly(line);

            Assert.Equal(EntityState.Modified, line.EntityState);
            Assert.Equal(7, line.ParentId);
        }

        [Fact]
        public void TakeoffPass_RemovedFromItsLine_IsModifiedWithNoLine()
        {
            var line = new ModelLineEntity(new ModelLineValues { Id = 5 }, EntityState.Unchanged);
            var pass = new ModelTakeoffPassEntity(new ModelTakeoffPassValues { Id = 11, ModelLineId = 5 }, EntityState.Unchanged);
            line.TakeoffPasses.AddIgnoreReadOnly(pass);
            Assert.Equal(EntityState.Unchanged, pass.EntityState);

            line.TakeoffPasses.RemoveAtIgnoreReadOnly(0);

            Assert.Equal(EntityState.Modified, pass.EntityState);
            Assert.Equal(0, pass.ParentId);
        }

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

            Assert.Equal(uint.MaxValue, info.AverageSizePerEstimate);
            Assert.False(info.HasAvailableDBSpace);
        }

        [Fact]
        public void EstimateDatabaseNewerThanTheProgram_IsReportedAsTooNew()
        {
            DBVersion current = SqlDBEstimatingEnvironment.CurrentEstimateDBSchemaVersion;
            var info = new DBInfo
            {
                ConnectionInfo = new EstimateDBConnectionInfo(new InstanceConnectionInfo(@"SRV01\EST"), "Estimates"),
                DBName = "Estimates",
                CollationName = "SQL_Latin1_General_CP1_CI_AS",
                EstimatingVersion = new DBVersion(current.Major + 1, 0, 0, 0),
            };

            string message = info.TryVerifySupported(typeof(EstimateDBConnectionInfo));

            Assert.Contains("too new", message);
        }
    }
}
