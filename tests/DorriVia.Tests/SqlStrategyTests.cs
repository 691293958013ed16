/*
 * Builds one connection of each level over a single server, asks the estimate's factory for a
 * strategy from each Create method listed, and checks that each result is its SQL Server type. One
 * EntityReadOptions and one EntityReadCacheSet over the estimate are passed to every call that
 * takes them, whatever connection that call gets.
 */
using System;
using DorriVia.Data;
using DorriVia.Data.SqlClient;
using Xunit;

namespace DorriVia.Tests
{
    /// <summary>
    /// Job: every service gets its SQL Server strategy from ConnectionInfo.CreateServiceStrategyFactory();
    /// creating the strategies opens no connection.
    /// </summary>
    public class SqlStrategyTests
    {
        [Fact]
        public void EstimateConnectionInfo_FactoryHandsEachCreateItsSqlStrategy()
        {
            // All the database and estimate infos below share this instance, so every strategy
            // targets the same server.
            var instance = new InstanceConnectionInfo(@"SRV01\EST");
            var estimateDB = new EstimateDBConnectionInfo(instance, "Estimates");
            // Identity 7 makes this an estimate-level info, distinct from the database-level
            // estimateDB.
            var estimate = new EstimateConnectionInfo(estimateDB, Guid.NewGuid()) { Identity = 7 };
            var standardDB = new StandardDBConnectionInfo(instance, "StandardDB");
            var addressBook = new AddressBookDBConnectionInfo(instance, "AddressBook");
            var o = new EntityReadOptions();
            // The cache set is built for the estimate but is also handed to the Standard DB and
            // address book calls.
            var c = new EntityReadCacheSet(estimate, o);

            // The factory is disposable, and the using block disposes it after all strategies are
            // checked.
            using (IServiceStrategyFactory f = estimate.CreateServiceStrategyFactory())
            {
                Assert.IsType<SqlServiceStrategyFactory>(f);
                // Each strategy is created while this array is built, so a Create call that throws
                // fails the test before any type is checked; CreateModelServiceStrategy appears
                // twice, with the estimate and with the Standard DB, and both must give
                // SqlModelServiceStrategy.
                var expected = new (object Strategy, Type Type)[]
                {
                    (f.CreateAddressBookDBServiceStrategy(addressBook, o, c), typeof(SqlAddressBookDBServiceStrategy)),
                    (f.CreateAlternateServiceStrategy(estimate, o, c), typeof(SqlAlternateServiceStrategy)),
                    (f.CreateBranchServiceStrategy(estimateDB), typeof(SqlBranchServiceStrategy)),
                    (f.CreateCityCostIndexServiceStrategy(estimate, o, c), typeof(SqlCityCostIndexServiceStrategy)),
                    (f.CreateCrewServiceStrategy(standardDB, o, c), typeof(SqlCrewServiceStrategy)),
                    (f.CreateDBServiceStrategy(instance), typeof(SqlDBServiceStrategy)),
                    (f.CreateEstimateAssemblyServiceStrategy(estimate, o, c), typeof(SqlEstimateAssemblyServiceStrategy)),
                    (f.CreateEstimateDBServiceStrategy(estimateDB, o), typeof(SqlEstimateDBServiceStrategy)),
                    (f.CreateEstimateItemServiceStrategy(estimate, o, c), typeof(SqlEstimateItemServiceStrategy)),
                    (f.CreateEstimateServiceStrategy(estimate, o, c), typeof(SqlEstimateServiceStrategy)),
                    (f.CreateFormulaServiceStrategy(standardDB, o, c), typeof(SqlFormulaServiceStrategy)),
                    (f.CreateInstanceServiceStrategy(instance), typeof(SqlInstanceServiceStrategy)),
                    (f.CreateLayoutServiceStrategy(estimateDB), typeof(SqlLayoutServiceStrategy)),
                    (f.CreateLocationServiceStrategy(estimate, o, c), typeof(SqlLocationServiceStrategy)),
                    (f.CreateModelServiceStrategy(estimate, o, c), typeof(SqlModelServiceStrategy)),
                    (f.CreateModelServiceStrategy(standardDB, o, c), typeof(SqlModelServiceStrategy)),
                    (f.CreatePhaseServiceStrategy(standardDB, o, c), typeof(SqlPhaseServiceStrategy)),
                    (f.CreateSecurityServiceStrategy(estimateDB, o, c), typeof(SqlSecurityServiceStrategy)),
                    (f.CreateStandardDBAssemblyServiceStrategy(standardDB, o, c), typeof(SqlStandardDBAssemblyServiceStrategy)),
                    (f.CreateStandardDBItemServiceStrategy(standardDB, o, c), typeof(SqlStandardDBItemServiceStrategy)),
                    (f.CreateStandardDBLinkServiceStrategy(estimate, o, c), typeof(SqlStandardDBLinkServiceStrategy)),
                    (f.CreateStandardDBServiceStrategy(standardDB, o, c), typeof(SqlStandardDBServiceStrategy)),
                    (f.CreateSubcategoryServiceStrategy(estimate, o, c), typeof(SqlSubcategoryServiceStrategy)),
                    (f.CreateSubcontractorServiceStrategy(estimate, o, c), typeof(SqlSubcontractorServiceStrategy)),
                    (f.CreateUnitServiceStrategy(standardDB, o, c), typeof(SqlUnitServiceStrategy)),
                    (f.CreateWbsServiceStrategy(estimate, o, c), typeof(SqlWbsServiceStrategy)),
                    (f.CreateXmlValueServiceStrategy(estimate, o, c), typeof(SqlXmlValueServiceStrategy)),
                };
                foreach (var (strategy, type) in expected)
                {
                    // Assert.IsType demands the exact type, so a subclass of the expected strategy
                    // would fail.
                    Assert.IsType(type, strategy);
                }
                // Models are read only from estimates and Standard DBs.
                Assert.Throws<ArgumentException>(() => f.CreateModelServiceStrategy(estimateDB, o, c));
            }
        }
    }
}
