using DorriVia;
using DorriVia.JobCost;
using Xunit;

public class PluginTests
{
    [Fact]
    public void SelectingAMissingIntegration_ReportsItNotFound()
    {
        var xml = new JobCostInfo { SelectedInterface = JobCostIntegrationIdentifiers.TextId }.Serialize();
        var e = Assert.Throws<JobCostIntegrationException>(() => new EstimatingJobCostPlugin(new EstimateConnectionInfo(), xml, null));
        Assert.StartsWith("Could not find the Text File Job Costing Interface (" + JobCostIntegrationIdentifiers.TextId + ") in ", e.Message);
    }
}
