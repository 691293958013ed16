/*
 * Checks two contracts. TakeoffBackupConfig is nested as an object inside a text stream file and
 * read back, together with a property written after it. TakeoffObjectComparer must treat objects
 * as equal by id, ignoring case.
 */
using System.IO;
using renlaVio.Domain;
using Xunit;

namespace renlaVio.Bridge.TakeoffInterface.Tests
{
    public class ContractTests
    {
        // As 046's BridgeExportPreference does: the config is a nested object, read back by
        // ReadBackupStream's StreamIn, and the outer properties after it still read.
        [Fact]
        public void BackupConfigStreamsOutAndBackInsideAnExportFile()
        {
            string file = Path.GetTempFileName();
            var writer = new RStrmTxtOut();
            Assert.True(writer.Open(file));
            writer.ObjectBegin("TakeoffBackupConfig");
            // The quotes in the project name test that the writer escapes them and the reader
            // restores them.
            new TakeoffBackupConfig { ProjectName = "Tower \"B\"", ProjectId = "P-7", FileName = "Tower.tko" }.StreamOut(writer);
            writer.ObjectEnd();
            writer.WriteString("Notes", "weekly");
            writer.Close();

            var reader = new RStrmTxtIn();
            Assert.True(reader.Open(file));
            TakeoffBackupConfig config = null;
            string notes = null;
            while (reader.MoveNext())
            {
                // The config reads its own properties up to the object's end, so the loop then
                // carries on with Notes.
                if (reader.PropertyName == "TakeoffBackupConfig") { config = new TakeoffBackupConfig(); config.StreamIn(reader); }
                else if (reader.PropertyName == "Notes") notes = reader.ReadString();
            }
            reader.Close();
            File.Delete(file);

            // ErrorCount, checked after Close, must be zero, meaning no property in the file
            // failed to read.
            Assert.Equal(0, reader.ErrorCount);
            Assert.Equal("Tower \"B\"", config.ProjectName);
            Assert.Equal("P-7", config.ProjectId);
            Assert.Equal("Tower.tko", config.FileName);
            Assert.Equal("weekly", notes);
        }

        [Theory]
        [InlineData("Wall-1", "WALL-1", true)]
        [InlineData("Wall-1", "Wall-2", false)]
        [InlineData(null, null, true)]
        public void ComparerMatchesIdsIgnoringCase(string id1, string id2, bool equal)
        {
            var comparer = new TakeoffObjectComparer();
            var a = new TakeoffObject(id1, "P", "Proj", "T", "a");
            var b = new TakeoffObject(id2, "P", "Proj", "T", "b");
            Assert.Equal(equal, comparer.Equals(a, b));
            // Objects the comparer calls equal must hash alike, or lookups keyed through this
            // comparer would miss them.
            if (equal) Assert.Equal(comparer.GetHashCode(a), comparer.GetHashCode(b));
            // A real object never equals null.
            Assert.False(comparer.Equals(a, null));
        }
    }
}
