/*
 * Tests the file exchanges: the assignment-history export written and read back, files that are
 * not exports, drill-down requests in key=value lines, and takeoff requests in JSON. Each test
 * works in a new folder from `TestServices.NewFolder`.
 */
using System.Collections.ObjectModel;
using System.IO;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
using Xunit;

namespace renlaVio.Bridge.Core.Tests
{
    public class FileTests
    {
        /// <summary>
        /// Touching `Current` installs the shared locator before any helper runs.
        /// </summary>
        public FileTests() => _ = TestServices.Current;

        [Fact]
        public void AssignmentHistoryExportReadsBackWhatWasWritten()
        {
            var file = Path.Combine(TestServices.NewFolder(), "history.bpx");
            var catalog = new AssignmentHistoryCatalog { Id = "c1", Name = "Main" };
            var history = new AssignmentHistory("c1")
            {
                TakeoffSystemId = "Naviswork", EstSystemId = "SAGESQL", TakeoffObjectType = "Wall",
                EstResourceId = "A-100", EstResourceType = ResourceType.Assembly, EstResourceDesc = "Wall", AssignmentHistoryType = Common.AssignmentHistoryType.SemiAutomatic
            };
            ExportFileHelper.WriteAssignmentHistory(file, catalog, new[] { history });

            // The progress callback is ignored; the read history and its catalog come back through
            // the out parameters.
            var result = ExportFileHelper.ReadAssignmentHistory(file, count => { }, out Collection<AssignmentHistory> read, out AssignmentHistoryCatalog readCatalog);

            Assert.Equal(AssignmentHistoryExportFileReadResult.Success, result);
            Assert.Equal("Main", readCatalog.Name);
            Assert.Equal("A-100", Assert.Single(read).EstResourceId);
            // The history type survives the write and the read.
            Assert.Equal(Common.AssignmentHistoryType.SemiAutomatic, read[0].AssignmentHistoryType);
        }

        /// <summary>
        /// Text that is not an export gives `InvalidFile`. Null means the file is never written,
        /// and a missing file gives `Fail`.
        /// </summary>
        [Theory]
        [InlineData("(Other\n)\n", AssignmentHistoryExportFileReadResult.InvalidFile)]
        [InlineData(null, AssignmentHistoryExportFileReadResult.Fail)]
        public void AssignmentHistoryExportThatIsNotOneIsRefused(string content, AssignmentHistoryExportFileReadResult expected)
        {
            var file = Path.Combine(TestServices.NewFolder(), "history.bpx");
            if (content != null)
            {
                File.WriteAllText(file, content);
            }

            Assert.Equal(expected, ExportFileHelper.ReadAssignmentHistory(file, count => { }, out _, out _));
        }

        /// <summary>
        /// The first request has both the element id and the project id; the second has only the
        /// element id.
        /// </summary>
        [Theory]
        [InlineData("BuildingElementId=12\nBuildingElementName=Wall\nCADProjectId=P1\n", EstimateSystemRequestResult.Success)]
        [InlineData("BuildingElementId=12\n", EstimateSystemRequestResult.Fail)]
        public void DrillDownRequestNeedsBothIds(string content, EstimateSystemRequestResult expected)
        {
            var file = Path.Combine(TestServices.NewFolder(), "request.smbdd");
            File.WriteAllText(file, content);

            Assert.Equal(expected, ExternalRequestHelper.LoadEstimateSystemRequest(file, out var data));
            // Even on `Fail`, the data comes back with `BuildingElementId` filled.
            Assert.Equal("12", data.BuildingElementId);
            // The request file is deleted after it is read, whether or not the request succeeded.
            Assert.False(File.Exists(file));
        }

        /// <summary>
        /// A JSON object missing `tkoProjectId` fails, and so does text that is not JSON.
        /// </summary>
        [Theory]
        [InlineData("{\"tkoProjectId\":\"P1\",\"tkoProjectName\":\"Tower\",\"tkoSystemId\":\"Naviswork\"}", TakeoffSystemRequestResult.Success)]
        [InlineData("{\"tkoProjectName\":\"Tower\",\"tkoSystemId\":\"Naviswork\"}", TakeoffSystemRequestResult.Fail)]
        [InlineData("not json", TakeoffSystemRequestResult.Fail)]
        public void TakeoffRequestNeedsProjectAndSystem(string content, TakeoffSystemRequestResult expected)
        {
            var file = Path.Combine(TestServices.NewFolder(), "request.smbjsn");
            File.WriteAllText(file, content);

            Assert.Equal(expected, ExternalRequestHelper.LoadTakeoffSystemRequest(file, out var data));
            // The data is checked only on success; its contents on failure are not asserted.
            if (expected == TakeoffSystemRequestResult.Success)
            {
                Assert.Equal("Tower", data.TkoProjectName);
            }
        }
    }
}
