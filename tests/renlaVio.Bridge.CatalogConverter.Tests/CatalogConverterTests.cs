/*
 * Tests that assignment-history catalogs and records are stored and merged through `BridgeData` on
 * a newly created database. xUnit builds a new instance for each test. The constructor makes a
 * unique temporary folder and opens a database there, and `Dispose` closes the database before
 * deleting the folder, so each test starts empty.
 */
using System;
using System.IO;
using System.Linq;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.DataProvider;
using Xunit;

namespace renlaVio.Bridge.CatalogConverter.Tests
{
    public class CatalogConverterTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "catconv" + Guid.NewGuid().ToString("N"));
        private readonly BridgeData _data;

        public CatalogConverterTests()
        {
            Directory.CreateDirectory(_folder);
            // `Open(true)` must report `NewDbCreated`, which shows the folder held no database.
            _data = new BridgeData(new PConnection(_folder, "raldaVo.421Data.ctr"));
            Assert.Equal(DatabaseStatus.NewDbCreated, _data.Open(true));
        }

        public void Dispose()
        {
            // The database is closed first so its file can be deleted with the folder.
            _data.Close();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Every history built here has the same fixed estimating and takeoff ids, so histories
        /// with one catalog id look up the same stored record. Each estimating item starts with the
        /// description "old " plus its id.
        /// </summary>
        private static AssignmentHistory History(string catalogId, params string[] estItemIds)
        {
            var history = new AssignmentHistory(catalogId) { EstSystemId = "PECOM", EstResourceId = "R1", TakeoffSystemId = "TKO", TakeoffObjectType = "Wall", AssignmentHistoryType = Common.AssignmentHistoryType.FullyAutomatic };
            foreach (var id in estItemIds)
                history.EstItemList.Add(new AssignmentEstItem { EstItemId = id, Description = "old " + id });
            return history;
        }

        [Fact]
        public void ACatalogAndItsHistoryAreSavedAndReadBack()
        {
            var catalog = _data.SaveAssignmentHistoryCatalog(new AssignmentHistoryCatalog { Name = "Copy" });
            _data.AddAssignmentHistory(History(catalog.Id, "A"));

            var stored = Assert.Single(_data.GetAssignmentHistoryCatalogCollection());
            Assert.Equal(new[] { catalog.Id, "Copy" }, new[] { stored.Id, stored.Name });
            var history = Assert.Single(_data.GetAllAssignmentHistoryRecords(catalog.Id));
            Assert.Equal("A", history.EstItemList.Single().EstItemId);
            // A history with no items still finds the stored record, so items play no part in the
            // match.
            Assert.NotNull(_data.GetAssignmentHistory(History(catalog.Id)));
            // An unknown catalog id gives an empty collection rather than an error.
            Assert.Empty(_data.GetAllAssignmentHistoryRecords("other"));
        }

        [Fact]
        public void MergingKeepsTheIncomingItemAndAppendsTheRest()
        {
            _data.AddAssignmentHistory(History("cat", "A", "C"));
            var incoming = History("cat", "B");
            var a = new AssignmentEstItem { EstItemId = "A", Description = "new A" };
            incoming.EstItemList.Add(a);

            var existing = _data.GetAssignmentHistory(incoming);
            // `Union` keeps the incoming items first, B and the new A. It then appends stored
            // items whose ids are not yet present, so C is added and the stored A is dropped as a
            // duplicate id.
            incoming.EstItemList = incoming.EstItemList.Union(existing.EstItemList, new EstItemIdEqualityComparer()).ToList();
            _data.UpdateAssignmentHistory(incoming);

            var saved = _data.GetAssignmentHistory(incoming).EstItemList;
            Assert.Equal(new[] { "B", "A", "C" }, saved.Select(i => i.EstItemId));
            // The second item is A with the incoming "new A" description, not the stored "old A".
            Assert.Equal("new A", saved.ElementAt(1).Description);
        }
    }
}
