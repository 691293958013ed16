/*
 * Tests BridgeDbContext against real database files in a temporary folder that belongs to one test
 * instance. The tests cover opening with and without creation, the version check that asks for an
 * upgrade, keyed lookup and partial-key iteration, record locking across two sessions, and the
 * upgrade from a layout built by BridgeDbContext216. Every context comes from Context(), so all
 * sessions in a test share the same folder and file names, and Dispose removes the folder
 * afterwards. Blob and Text convert between UTF-8 strings and CTBlob field values, and Reader
 * wraps a blob field in an RStringReader for checks on the stream format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using FairCom.CtreeDb;
using renlaVio.Bridge.DataProvider;
using renlaVio.Domain;
using Xunit;

namespace renlaVio.Bridge.DataProvider.Tests
{
    public class BridgeDbContextTests : IDisposable
    {
        /// <summary>
        /// The name is unique per instance, and xUnit constructs the class anew for each test, so
        /// no test sees another test's database files.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "bridgedb-" + Guid.NewGuid().ToString("N"));

        public BridgeDbContextTests() => Directory.CreateDirectory(_folder);

        public void Dispose() => Directory.Delete(_folder, true);

        /// <summary>
        /// Each call builds a new context over the same folder and the same three file names. A
        /// second Context() therefore acts as a second session on the same database, or as a reopen
        /// of it.
        /// </summary>
        private BridgeDbContext Context() => new BridgeDbContext(new PConnection(_folder, "raldaVo.421Data.ctr", "raldaVo.216Data.ctr", "raldaVo.0Data.ctr"));

        /// <summary>
        /// Encodes the text as UTF-8 and passes it to CTBlob through an unmanaged buffer, which is
        /// freed before the blob is returned. The blob size is the byte count, not the string
        /// length.
        /// </summary>
        private static CTBlob Blob(string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            var buffer = Marshal.AllocHGlobal(bytes.Length);
            Marshal.Copy(bytes, 0, buffer, bytes.Length);
            var blob = new CTBlob(buffer, bytes.Length);
            Marshal.FreeHGlobal(buffer);
            return blob;
        }

        /// <summary>
        /// The inverse of Blob. The blob's size sets the length of the managed array, its unmanaged
        /// data is copied in, and the bytes are decoded as UTF-8.
        /// </summary>
        private static string Text(CTRecord record, int field)
        {
            var blob = new CTBlob();
            record.GetFieldValue(field, blob);
            var bytes = new byte[blob.GetSize()];
            Marshal.Copy(blob.GetBlobData(), bytes, 0, bytes.Length);
            return Encoding.UTF8.GetString(bytes);
        }

        private static RStringReader Reader(CTRecord record, int field)
        {
            var text = Text(record, field);
            return new RStringReader(ref text);
        }

        [Fact]
        public void OpenCreatesTheDatabaseOnlyWhenAllowedAndReopensIt()
        {
            // Create is disallowed and the folder holds no database yet, so Open reports
            // UnknownError instead of creating one.
            Assert.Equal(DatabaseStatus.UnknownError, Context().Open(false));
            var created = Context();
            Assert.Equal(DatabaseStatus.NewDbCreated, created.Open(true));
            created.Close();
            var reopened = Context();
            // Reopening the files that were just created, with create off, must give OK, so
            // NewDbCreated is reported only on the first open.
            Assert.Equal(DatabaseStatus.OK, reopened.Open(false));
            Assert.True(reopened.IsHugeFileSupportEnabled());
            reopened.Close();
        }

        [Fact]
        public void AnOlderVersionStampAsksForAnUpgrade()
        {
            var context = Context();
            context.Open(true);
            // Table 7 holds the version stamp. A newly created database already has a row there,
            // which First finds and the test overwrites with an older value.
            var version = context.CreateRecord(7);
            Assert.True(version.First());
            version.SetFieldAsString(context.GetCtIndex(7, 0), "2.16");
            version.Write();
            context.Close();
            Assert.Equal(DatabaseStatus.ClientUpdgradeRequired, Context().Open(false));
        }

        [Fact]
        public void RecordsAreFoundByKeyIteratedPerBridgeAndKeptInTheFile()
        {
            var context = Context();
            context.Open(true);
            // Keys are written out of order. The first character goes to field 0 and the rest to
            // field 1, so the iteration below has to rely on index order.
            foreach (var key in new[] { "21", "12", "11" })
            {
                var record = context.CreateRecord(3);
                record.SetFieldAsString(context.GetCtIndex(3, 0), key.Substring(0, 1));
                record.SetFieldAsString(context.GetCtIndex(3, 1), key.Substring(1));
                record.SetFieldValue(context.GetCtIndex(3, 2), Blob("data " + key));
                record.Write();
            }
            var assignments = new List<string>();
            using (var iterator = new PDataIterator(context.DataBase.GetPTable(3)))
            {
                // Only field 0 is set to "1", so the iterator visits keys whose first part is "1".
                // Of 21, 12 and 11 that means 11 and then 12, which gives the field 1 values "1"
                // and "2".
                iterator.SetFieldValue(context.GetCtIndex(3, 0), "1");
                for (var found = iterator.First(false); found; found = iterator.Next(false))
                    assignments.Add(iterator.Record.GetFieldAsString(context.GetCtIndex(3, 1)));
            }
            Assert.Equal(new[] { "1", "2" }, assignments);
            context.Close();

            context = Context();
            Assert.Equal(DatabaseStatus.OK, context.Open(false));
            Assert.Equal(3, context.GetRecordCount(3));
            // Setting both key parts to "2" and "1" matches exactly the record written from "21",
            // whose blob holds "data 21".
            var find = context.CreateRecord(3);
            find.SetFieldAsString(context.GetCtIndex(3, 0), "2");
            find.SetFieldAsString(context.GetCtIndex(3, 1), "1");
            Assert.True(find.Find(FIND_MODE.EQ));
            Assert.Equal("data 21", Text(find, context.GetCtIndex(3, 2)));
            context.Close();
        }

        [Fact]
        public void ARecordLockedByOneSessionIsRefusedToAnother()
        {
            var first = Context();
            first.Open(true);
            var bridge = first.CreateRecord(2);
            bridge.SetFieldAsString(first.GetCtIndex(2, 0), "1");
            bridge.Write();
            bridge.Lock(LOCK_MODE.WRITE_BLOCK_LOCK);

            var second = Context();
            Assert.Equal(DatabaseStatus.OK, second.Open(false));
            var other = second.CreateRecord(2);
            other.SetFieldAsString(second.GetCtIndex(2, 0), "1");
            Assert.True(other.Find(FIND_MODE.EQ));
            // The first session holds a write lock, so the second session's read lock fails with a
            // CTException carrying error 42. Once the first session unlocks, the same request
            // succeeds without throwing.
            Assert.Contains("Err = 42", Assert.Throws<CTException>(() => other.Lock(LOCK_MODE.READ_LOCK)).Message);
            bridge.Unlock();
            other.Lock(LOCK_MODE.READ_LOCK);
            second.Close();
            first.Close();
        }

        [Fact]
        public void UpgradeBringsA215DatabaseIntoTheCurrentLayout()
        {
            var session = new CTSession(SESSION_TYPE.CTREE_SESSION);
            session.Logon(string.Empty, string.Empty, string.Empty);
            var old = new PDataBase();
            // Builds the old layout directly through a raw session, writing into
            // raldaVo.0Data.ctr, which is one of the files Context() opens.
            new BridgeDbContext216(new PConnection(_folder)).Build(old, session, Path.Combine(_folder, "raldaVo.0Data.ctr") + "!");
            Assert.True(old.Create());
            var bridge = new CTRecord(old.GetPTable(2));
            bridge.Clear();
            bridge.SetFieldAsString(0, "       1");
            bridge.SetFieldValue(1, 3);
            var writer = new RStringWriter();
            writer.WriteString(BridgeProperty.BId.ToString(), "       1");
            bridge.SetFieldValue(2, Blob(writer.GetText()));
            bridge.Write();
            var history = new CTRecord(old.GetPTable(5));
            history.Clear();
            // The old history row has "EST" in field 0. After the upgrade it must sit in field 1,
            // with a catalog id in field 0.
            history.SetFieldAsString(0, "EST");
            history.Write();
            old.Close();
            session.Dispose();

            var context = Context();
            // IsUpdateRequired detects the old layout before Open. Open, even with create allowed,
            // reports ClientUpdgradeRequired until UpgradeDatabase has run.
            Assert.True(context.IsUpdateRequired());
            Assert.Equal(DatabaseStatus.ClientUpdgradeRequired, context.Open(true));
            Assert.True(context.UpgradeDatabase());

            var upgraded = Context();
            Assert.Equal(DatabaseStatus.OK, upgraded.Open(false));
            var record = upgraded.CreateRecord(2);
            Assert.True(record.First());
            Assert.Equal("3", record.GetFieldAsString(upgraded.GetCtIndex(2, 1)));
            var reader = Reader(record, upgraded.GetCtIndex(2, 2));
            Assert.True(reader.MoveNext());
            // The upgraded property stream is read with two keyword arrays. BridgeKeywordArray
            // finds no id (-1), while BridgeKeywordArrayOld maps the first property to BridgeId.
            Assert.Equal(-1, reader.GetPropertyId(ModelSchema.BridgeKeywordArray));
            Assert.Equal((int)Core.BridgeProperty.BridgeId, reader.GetPropertyId(ModelSchema.BridgeKeywordArrayOld));

            var catalogRecord = upgraded.CreateRecord(6);
            Assert.True(catalogRecord.First());
            var catalog = new BridgeDbContext216.AssignmentHistoryCatalog();
            catalog.StreamIn(Reader(catalogRecord, upgraded.GetCtIndex(6, 1)));
            Assert.Equal("Standard", catalog.Name);
            record = upgraded.CreateRecord(5);
            Assert.True(record.First());
            Assert.Equal(catalog.Id, record.GetFieldAsString(upgraded.GetCtIndex(5, 0)));
            Assert.Equal("EST", record.GetFieldAsString(upgraded.GetCtIndex(5, 1)));
            upgraded.Close();
        }
    }
}
