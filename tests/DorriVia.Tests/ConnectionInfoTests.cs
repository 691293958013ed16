/*
 * Tests the conversion between connection-info objects and their serializable connection-string
 * text, the defaults filled in for absent fields, which connection type the reader returns for
 * each DatabaseType and EstimateId, and the display text built by ConnectionInfoRenderer. Instance
 * builds an InstanceConnectionInfo whose flags and user name are set away from the defaults that
 * AbsentFields_GetDefaults expects, so a round trip that lost one of them would fail.
 */
using System;
using DorriVia;
using Xunit;

namespace DorriVia.Tests
{
    /// <summary>
    /// Job: describe a data source (serializable connection string and display text).
    /// </summary>
    public class ConnectionInfoTests
    {
        private static InstanceConnectionInfo Instance(string name = @"SRV01\EST")
        {
            return new InstanceConnectionInfo(name)
            {
                IntegratedSecurity = false,
                UserName = "estimator",
                EncryptedPassword = "AQAAabc=",
                Encrypt = false,
                TrustServerCertificate = false,
                ConnectionTimeoutSeconds = 17,
                CommandTimeoutSeconds = 99,
                Pooling = false
            };
        }

        [Fact]
        public void EstimateConnectionInfo_RoundTrips()
        {
            // Kept in a local so that the lock id read back can be compared with the one written.
            var lockId = Guid.NewGuid();
            // Identity, name and id are all set, so nothing is looked up in a database.
            var original = new EstimateConnectionInfo(new EstimateDBConnectionInfo(Instance(), "Estimates"), Guid.NewGuid())
            {
                // A positive identity makes the reader return an estimate-level info; the name
                // contains a semicolon, which the round trip must carry intact.
                Identity = 42,
                Name = "Main Street; Phase 2",
                SessionLockId = lockId
            };

            string text = ConnectionInfo.ConvertToSerializableConnectionString(original);
            // IsType requires exactly EstimateConnectionInfo, so the reader must choose the type
            // from the text alone.
            var copy = Assert.IsType<EstimateConnectionInfo>(ConnectionInfo.ConvertFromSerializableConnectionString(text));

            Assert.Equal(42, copy.Identity);
            Assert.Equal("Main Street; Phase 2", copy.Name);
            Assert.Equal(lockId, copy.SessionLockId);
            Assert.Equal("Estimates", copy.DBConnectionInfo.Name);
            InstanceConnectionInfo instance = copy.DBConnectionInfo.InstanceConnectionInfo;
            Assert.Equal(@"SRV01\EST", instance.Name);
            Assert.False(instance.IntegratedSecurity);
            Assert.Equal("estimator", instance.UserName);
            // The encrypted password text comes back unchanged, as written.
            Assert.Equal("AQAAabc=", instance.EncryptedPassword);
            Assert.False(instance.Encrypt);
            Assert.False(instance.TrustServerCertificate);
            Assert.Equal(17, instance.ConnectionTimeoutSeconds);
            Assert.Equal(99, instance.CommandTimeoutSeconds);
            Assert.False(instance.Pooling);
        }

        [Fact]
        public void AbsentFields_GetDefaults()
        {
            // Only the server, database and kind (Standard = 0) are given.
            var info = ConnectionInfo.ConvertFromSerializableConnectionString("Data Source=SRV;Initial Catalog=Std;DatabaseType=0");

            // DatabaseType 0 gives a StandardDBConnectionInfo; every boolean left out reads as
            // true, the user name as null and the timeouts as the settings defaults.
            var standard = Assert.IsType<StandardDBConnectionInfo>(info);
            Assert.Equal("Std", standard.Name);
            InstanceConnectionInfo instance = standard.InstanceConnectionInfo;
            Assert.True(instance.IntegratedSecurity);
            Assert.True(instance.Pooling);
            Assert.True(instance.Encrypt);
            Assert.True(instance.TrustServerCertificate);
            Assert.Null(instance.UserName);
            Assert.Equal(InstanceConnectionInfo.SettingsDefaultConnectionTimeout, instance.ConnectionTimeoutSeconds);
            Assert.Equal(InstanceConnectionInfo.SettingsDefaultCommandTimeout, instance.CommandTimeoutSeconds);
        }

        [Fact]
        public void AbsentDatabaseName_IsEmpty()
        {
            // DatabaseType 2 gives an address book info; with no Initial Catalog, its name is an
            // empty string, not null.
            var info = ConnectionInfo.ConvertFromSerializableConnectionString("Data Source=SRV;DatabaseType=2");
            var addressBook = Assert.IsType<AddressBookDBConnectionInfo>(info);
            Assert.Equal(string.Empty, addressBook.Name);
        }

        [Theory]
        [InlineData(";EstimateId=0;EstimateName=Dropped")]
        [InlineData(";EstimateId=-5;EstimateName=Dropped")]
        [InlineData("")]
        public void NonPositiveOrMissingIdentity_GivesDatabaseLevelInfo(string identity)
        {
            var info = ConnectionInfo.ConvertFromSerializableConnectionString("Data Source=SRV;Initial Catalog=Est;DatabaseType=1" + identity);

            // Identity 0, identity -5 and no identity all give the database-level
            // EstimateDBConnectionInfo, and the EstimateName in the text is dropped.
            var database = Assert.IsType<EstimateDBConnectionInfo>(info);
            Assert.Equal("Est", database.Name);
        }

        [Theory]
        [InlineData("Data Source=SRV;Initial Catalog=X;DatabaseType=7")]
        [InlineData("Data Source=SRV;Initial Catalog=X;DatabaseType=-1")]
        [InlineData("Data Source=SRV;Initial Catalog=X")]
        public void UnknownOrAbsentKind_GivesInstanceOnly(string text)
        {
            // DatabaseType 7, -1 or none all yield only the server, named from Data Source.
            var instance = Assert.IsType<InstanceConnectionInfo>(ConnectionInfo.ConvertFromSerializableConnectionString(text));
            Assert.Equal("SRV", instance.Name);
        }

        [Fact]
        public void InstanceOnly_WritesNoDatabaseFields()
        {
            string text = ConnectionInfo.ConvertToSerializableConnectionString(new InstanceConnectionInfo("SRV"));
            Assert.DoesNotContain("Initial Catalog", text);
            Assert.DoesNotContain("EstimateId", text);
            // An instance-only info is written with DatabaseType=-1 and no database fields, which
            // the reader maps back to an InstanceConnectionInfo.
            Assert.Contains("DatabaseType=-1", text);
        }

        [Fact]
        public void CreateFromKind_UnknownKind_Throws()
        {
            // Undefined is not a kind CreateFromKind can build, so the call raises
            // ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => DBConnectionInfo.CreateFromKind(new InstanceConnectionInfo("SRV"), EstimatingDBKind.Undefined, "X"));
        }

        [Fact]
        public void BuildDisplayString_Estimate_ShowsEstimateDatabaseAndServer()
        {
            var estimate = new EstimateConnectionInfo(new EstimateDBConnectionInfo(new InstanceConnectionInfo("SRV"), "Est"), Guid.NewGuid())
            {
                Identity = 3,
                Name = "Clinic"
            };
            // The display text joins the database name, the server name and the estimate name in
            // that order with "; ", and GetName returns the most specific name filled in.
            Assert.Equal("Est; SRV; Estimate Name=Clinic", ConnectionInfoRenderer.BuildDisplayString(estimate));
            Assert.Equal("Clinic", ConnectionInfoRenderer.GetName(estimate));
        }

        [Fact]
        public void BuildDisplayString_FallsBackByWhatIsFilledIn()
        {
            var database = new StandardDBConnectionInfo(new InstanceConnectionInfo("SRV"), "Std");
            Assert.Equal("Std; SRV", ConnectionInfoRenderer.BuildDisplayString(database));
            Assert.Equal("Std", ConnectionInfoRenderer.GetName(database));

            var instance = new InstanceConnectionInfo("SRV");
            Assert.Equal("SRV", ConnectionInfoRenderer.BuildDisplayString(instance));
            Assert.Equal("SRV", ConnectionInfoRenderer.GetName(instance));

            // With the names null and identity 0, the text is "No connection."; for the Estimate
            // kind, identity 0 shows just the database name, while identity 5 with an empty
            // estimate name gives "No estimate specified."
            Assert.Equal("No connection.", ConnectionInfoRenderer.BuildDisplayString(EstimatingDBKind.Standard, null, null, 0, null));
            Assert.Equal("Est", ConnectionInfoRenderer.BuildDisplayString(EstimatingDBKind.Estimate, null, "Est", 0, null));
            Assert.Equal("No estimate specified.", ConnectionInfoRenderer.BuildDisplayString(EstimatingDBKind.Estimate, null, "Est", 5, ""));
        }

        [Fact]
        public void BuildRangeDisplayString_StopsAtTheLimit()
        {
            var items = new ConnectionInfo[] { new InstanceConnectionInfo("A"), new InstanceConnectionInfo("B"), new InstanceConnectionInfo("C") };
            // A limit of 2 over three items shows A and B, then "..." for the rest, joined by
            // Environment.NewLine; a null info throws ArgumentNullException.
            Assert.Equal("A" + Environment.NewLine + "B" + Environment.NewLine + "...", ConnectionInfoRenderer.BuildRangeDisplayString(items, 2));
            Assert.Throws<ArgumentNullException>(() => ConnectionInfoRenderer.BuildDisplayString(null));
        }
    }
}
