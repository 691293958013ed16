/*
 * Tests texts the Core services take from resources: the names of the assignment-history types,
 * and the error code and message for a takeoff from an engine without a license.
 */
using System.Linq;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Logging;
using Xunit;

namespace renlaVio.Bridge.Core.Tests
{
    /// <summary>
    /// The Bridge's shell title and message texts come from 023's resources, which callers in 021 (WPF) and 046 read.
    /// </summary>
    public class ResourceTextTests
    {
        /// <summary>
        /// Touching `Current` installs the shared locator, which this test's license manager is
        /// added to.
        /// </summary>
        public ResourceTextTests() => _ = TestServices.Current;

        [Fact]
        public void AssignmentHistoryTypesCarryTheirNames()
        {
            var types = new BridgeDataService(null, new MessageBusService()).GetAssignmentHistoryTypes();

            // The four names come back in exactly this order.
            Assert.Equal(new[] { "Semi-Automatic", "Fully Automatic", "Manual", "One-time Assignment" }, types.Select(type => type.Name));
        }

        [Fact]
        public void TakeoffFromAnUnlicensedEngineIsRefusedWithE083()
        {
            // `Set` infers its type from the argument, so the manager is registered under
            // `SbLicenseManager` and stays in the shared locator for the rest of the run.
            TestServices.Current.Set(new SbLicenseManager(TestServices.Current.GetInstance<ILogger>()));
            var takeoff = new[] { new BridgeAssignmentTakeoffObject { TkoSystemId = "Naviswork" } };

            var result = takeoff.CheckForInvalidMeasurements();

            // Both the code and the message are checked, so a change to either resource text fails
            // here.
            Assert.Equal("E083", result.ErrorCode);
            Assert.Equal("The license for Navisworks was not found.", result.ErrorInfo);
        }
    }
}
