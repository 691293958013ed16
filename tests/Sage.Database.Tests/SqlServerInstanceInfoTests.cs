/*
 * Checks how SqlServerInstanceInfo splits a data source into server and instance and decides
 * whether the server is local.
 */
using Sage.Database.SqlClient;
using Xunit;

public class SqlServerInstanceInfoTests
{
    [Fact]
    public void LoopbackAddressIsLocal()
    {
        var info = new SqlServerInstanceInfo(@"127.0.0.1\SQLEXPRESS");

        Assert.Equal("SQLEXPRESS", info.Instance);
        // IsServerLocal stays false for a loopback address, which only PerformLocalServerTest
        // recognises, and a non-loopback address fails that test.
        Assert.False(info.IsServerLocal);
        Assert.True(info.PerformLocalServerTest());
        Assert.False(new SqlServerInstanceInfo(@"192.0.2.1\SQLEXPRESS").PerformLocalServerTest());
    }

    [Theory]
    [InlineData(@"(local)\SQLEXPRESS", true)]
    [InlineData("", true)]
    [InlineData(@"\SQLEXPRESS", false)]
    [InlineData(@"dbserver\SQLEXPRESS", false)]
    public void DataSourceLocalityIsDecidedByName(string dataSource, bool local)
    {
        // Decided from the name alone: "(local)" and an empty data source count as local, but an
        // empty server part before the instance or a named server do not.
        Assert.Equal(local, SqlServerInstanceInfo.IsDataSourceLocal(dataSource));
    }
}
