/*
 * Tests `BridgeDataService` against a real database in a new temporary folder per test. The
 * service is built with no settings and given an explicit connection. Each test checks that
 * `Initialize` reports OK and closes the service when done.
 */
using System;
using System.Linq;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DataProvider;
using Xunit;

namespace renlaVio.Bridge.Core.Tests
{
    /// <summary>
    /// Bridges themselves are not written here: a bridge record always carries its estimating
    /// engine's stream, and the engine contract needs WPF, which does not load under Mono.
    /// </summary>
    public class BridgeDataServiceTests
    {
        /// <summary>
        /// Touching `Current` installs the shared locator before any service is built.
        /// </summary>
        public BridgeDataServiceTests() => _ = TestServices.Current;

        [Fact]
        public void CreatedDatabaseKeepsAssignmentsAcrossReopen()
        {
            var folder = TestServices.NewFolder();
            var service = new BridgeDataService(null, new MessageBusService());
            Assert.Equal(DatabaseStatus.OK, service.Initialize(TestServices.Connection(folder)));
            // The assignment id is a space-padded string, and every later lookup uses the same
            // padded form.
            var assignment = new BridgeAssignment { BridgeId = "B1", AssignmentId = "       1" };
            var resource = new BridgeAssignmentResource { ResourceId = "A-100", ResourceType = ResourceType.Assembly, Description = "Wall" };
            assignment.ResourceCollection.Add(resource);
            service.SaveBridgeAssignment(assignment, false);
            resource.Description = "Outer wall";
            // Saving the same assignment again after editing the resource updates it; the `Single`
            // check below confirms only one record exists.
            service.SaveBridgeAssignment(assignment, false);
            service.Close();

            // A second service opened on the same folder shows the data reached the database file.
            var reopened = new BridgeDataService(null, new MessageBusService());
            Assert.Equal(DatabaseStatus.OK, reopened.Initialize(TestServices.Connection(folder)));
            var readBack = reopened.GetAssignmentDetails("B1", "       1");
            Assert.Equal("Outer wall", readBack.ResourceCollection.Single().Description);
            // The assignment reads back as `Assembly` although only its resource was given a type.
            Assert.Equal(ResourceType.Assembly, readBack.ResourceType);
            Assert.Single(reopened.GetAllBridgeAssignments("B1"));
            // An unknown assignment id gives null rather than an exception.
            Assert.Null(reopened.GetAssignmentDetails("B1", "       2"));
            reopened.Close();
        }

        [Fact]
        public void SavedAssignmentKeepsItsVariablesAndUnknownGuidsFindNothing()
        {
            var service = new BridgeDataService(null, new MessageBusService());
            Assert.Equal(DatabaseStatus.OK, service.Initialize(TestServices.Connection(TestServices.NewFolder())));
            // This `Id` is the record id that `GetRequestTypeFromGuid` looks up below.
            var assignment = new BridgeAssignment { BridgeId = "B1", AssignmentId = "       1", Id = "9f0e" };
            var item = new BridgeAssignmentEstItem();
            item.VariableAssignmentList.Add(new VariableAssignment { ToVariableName = "Length", VariableValue = "12", ActualFromValue = "12.5" });
            item.VariableAssignmentList.Add(new VariableAssignment { ToVariableName = "Width", VariableValue = "3", ActualFromValue = "3" });
            assignment.ItemDetailCollection.Add(item);
            service.SaveBridgeAssignment(assignment, false);

            var variables = service.GetAssignmentDetails("B1", "       1").ItemDetailCollection.Single().VariableAssignmentList;
            // `ActualFromValue` survives the save, so "12.5" comes back distinct from the
            // `VariableValue` of "12".
            Assert.Equal(new[] { "12.5", "3" }, variables.Select(v => v.ActualFromValue));
            Assert.All(variables, v => Assert.True(v.IsResourceVariableValid));
            Assert.Equal(LoadRequestType.BridgeAssignment, service.GetRequestTypeFromGuid("9f0e"));
            Assert.Null(service.GetBridgeAssignmentFromRecordId("0a"));
            // For the same unknown id, one lookup returns null while the other throws
            // `InvalidOperationException`.
            Assert.Throws<InvalidOperationException>(() => service.GetRequestTypeFromGuid("0a"));
            service.Close();
        }
    }
}
