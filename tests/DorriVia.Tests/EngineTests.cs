/*
 * Gathers single checks on engine parts: the takeoff audit builder's quantity multiplier, a
 * read-only interview collection, the database version check, and equality of Windows user models.
 * Each test builds its own objects.
 */
using System;
using System.Collections.Generic;
using DorriVia.Data;
using DorriVia.Database;
using DorriVia.DirectoryServices.AccountManagement;
using DorriVia.Takeoff;
using Xunit;

namespace DorriVia.Tests
{
    /// <summary>
    /// Jobs: takeoff audit and model interview lists, the database version check, and
    /// user matching in the security screens.
    /// </summary>
    public class EngineTests
    {
        [Fact]
        public void ItemPassWithoutVariablesKeepsItsQuantityMultiplier()
        {
            var builder = new TakeoffAuditEntityBuilder(new TakeoffAuditEntity());

            // A pass with no items or variables still records its multiplier, which is read back
            // under the same key 1.
            builder.AddPass(1, new List<EstimateItemEntity>(), new List<TakeoffVariable>(), 2.5);

            Assert.Equal(2.5, builder.GetQuantityMultiplier(1));
        }

        [Fact]
        public void LockedInterviewCollectionKeepsItsItems()
        {
            var values = new ModelInterviewObjectCollection<string> { IsReadOnlyInternal = true };
            // AddIgnoreReadOnly adds past the read-only flag; Add and Clear then throw
            // NotSupportedException and leave "10" in place.
            values.AddIgnoreReadOnly("10");

            Assert.Throws<NotSupportedException>(() => values.Add("20"));
            Assert.Throws<NotSupportedException>(() => values.Clear());

            Assert.Equal(new[] { "10" }, values);
        }

        [Fact]
        public void NewerDatabaseIsReportedAsTooNew()
        {
            DBVersion supported = SqlDBEstimatingEnvironment.GetCurrentDBSchemaVersion(EstimatingDBKind.Standard);
            // The stored version is one major version above the supported Standard schema version,
            // so VerifySupported must refuse it as too new.
            var info = new SqlDBInfo
            {
                DBName = "Std",
                ConnectionString = "Data Source=.;Initial Catalog=Std",
                DBType = EstimatingDBKind.Standard,
                EstimatingVersion = new DBVersion(supported.Major + 1, 0, 0, 0),
            };

            var exception = Assert.Throws<SqlDBNotSupportedException>(() => info.VerifySupported(EstimatingDBKind.Standard));

            Assert.Contains("newer", exception.Message);
        }

        [Fact]
        public void WindowsUsersDifferingOnlyInCaseHashAlike()
        {
            var first = new UserModel { IntegratedSecurity = true, UserId = @"OFFICE\jsmith" };
            var second = new UserModel { IntegratedSecurity = true, UserId = @"office\JSmith" };

            // With integrated security, user ids that differ only in case are equal and hash
            // alike, so the set keeps just one.
            Assert.Equal(first, second);
            Assert.Single(new HashSet<UserModel> { first, second });
        }
    }
}
