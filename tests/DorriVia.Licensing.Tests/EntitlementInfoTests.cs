/*
 * Checks two behaviours of EntitlementInfo: an XmlSerializer round trip, which keeps the written
 * fields and leaves unwritten ones at their defaults, and string setters that trim input and turn
 * null or blank text into an empty string.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using DorriVia.Licensing;
using Xunit;

public class EntitlementInfoTests
{
    [Fact]
    public void EntitlementWrittenToXmlReadsBackEqual()
    {
        // An expired entitlement with every feature off: nothing here grants use.
        var written = new EntitlementInfo
        {
            RegistrationName = "Test Company",
            ClientId = "C-1",
            LicenseExpiration = new DateTime(2000, 1, 31),
            RequiredMachineName = "HOST1",
            EstimateItemCountLimit = 25,
            Demo = true
        };
        var serializer = new XmlSerializer(typeof(EntitlementInfo));
        var xml = new StringWriter();
        serializer.Serialize(xml, written);

        // Reading from a new StringReader over the written text makes read a separate object, so
        // every assertion below tests only what the XML carried.
        var read = (EntitlementInfo)serializer.Deserialize(new StringReader(xml.ToString()));

        Assert.Equal("Test Company", read.RegistrationName);
        Assert.Equal("C-1", read.ClientId);
        Assert.Equal(new DateTime(2000, 1, 31), read.LicenseExpiration);
        Assert.Equal("HOST1", read.RequiredMachineName);
        Assert.Equal(25, read.EstimateItemCountLimit);
        // Demo was written as true but is expected to be false after the round trip.
        Assert.False(read.Demo);
        Assert.False(read.CanUseCrews);
        // RequiredUserName was never set, yet it reads back as an empty string, not null.
        Assert.Equal(string.Empty, read.RequiredUserName);
    }

    [Theory]
    [InlineData(" ABC ", "ABC")]
    [InlineData(null, "")]
    [InlineData("   ", "")]
    public void StringValuesAreStoredTrimmedAndNonNull(string value, string expected)
    {
        var info = new EntitlementInfo { RegistrationName = value, SecurityData1 = value };

        Assert.Equal(expected, info.RegistrationName);
        Assert.Equal(expected, info.SecurityData1);
    }
}
