/*
 * Drives EstimatingJobCostPlugin and the integrations it loads from serialized JobCostInfo
 * settings. For the text system, the test makes the plug-in's calls itself: log on, validate job
 * numbers, start the export, let the fake Estimate fill the summary, and export it to the file
 * named in JcXml. Two further tests show an accounting system that is selected but not configured,
 * and a GUID that matches no integration.
 */
using System;
using System.IO;
using DorriVia;
using DorriVia.JobCost;
using Xunit;

public class PluginTests
{
    /// <summary>The estimating engine's part: an estimate of two phases with their cost lines.</summary>
    private sealed class Estimate : IEstimateProxy
    {
        public bool IsOpen { get; private set; }
        public void Open(OpenEstimateSettings settings) => IsOpen = true;
        public void Close() => IsOpen = false;
        public void Dispose() { }

        /// <summary>
        /// Fills the summary with job 1001, two phases and one cost line per phase;
        /// recalculateTotals is not used.
        /// </summary>
        public void ExportJobCostSummary(JobCostExportSummary2 summary, bool recalculateTotals)
        {
            summary.JobIdentifier = "1001";
            summary.ProductionUnitDetails.Add(new JobCostExportProductionUnitDetail { CostCode = "0310", Description = "Footings", ProductionUnit = 12, UnitDescription = "CY" });
            summary.ProductionUnitDetails.Add(new JobCostExportProductionUnitDetail { CostCode = "0610", Description = "Framing", ProductionUnit = 800, UnitDescription = "SF" });
            summary.EstimateDetails.Add(new JobCostExportEstimateDetails { CostCode = "0310", CategoryValue = "L", Unit = 24, UnitDescription = "HR", Amount = 1200 });
            summary.EstimateDetails.Add(new JobCostExportEstimateDetails { CostCode = "0610", CategoryValue = "M", Unit = 800, UnitDescription = "SF", Amount = 2400.5 });
        }
    }

    private static string Settings(Guid system, string jcXml)
    {
        // This is the settings XML that the plug-in's constructor reads: the chosen system, marked
        // as set up, with its own JcXml.
        return new JobCostInfo { SelectedInterface = system, InterfaceSetup = true, JcXml = jcXml }.Serialize();
    }

    [Fact]
    public void TextSystem_ValidatesJobsAndExportsTheEstimateToTheFileTheSettingsName()
    {
        var file = Path.GetTempFileName();
        // The text integration takes its output path from the TextFile element of JcXml.
        var jcXml = "<TextFile>" + file + "</TextFile>";
        var plugin = new EstimatingJobCostPlugin(new EstimateConnectionInfo(), Settings(JobCostIntegrationIdentifiers.TextId, jcXml), null);
        Assert.True(plugin.IsJobCostSystemConfigured);

        // The plug-in's LogOn reads the shared logon record from SQL Server (JobCostSession.ReadLogOnInfo), which is
        // not here; from there the test makes the plug-in's calls on the integration that the loader made for it.
        var text = JobCostIntegrationLoader.GetIntegrationObj(JobCostIntegrationIdentifiers.TextId);
        // LogOn returns the setup data that every later call on the integration is given.
        var data = text.LogOn(new JobCostSetupData2 { JcXmlData = jcXml });
        Assert.Equal(ValidationState.ValidCode, text.ValidateJob(data, "1001").State);
        // Plain digits pass as a job number, but one with a dash is rejected.
        Assert.Equal(ValidationState.InvalidFormat, text.ValidateJob(data, "10-01").State);

        // StartExport returns the export options that the summary is built on, as in ExportTests.
        var summary = new JobCostExportSummary2((ExportOptions2)text.StartExport(data, new JobCostEstimateStartData()));
        new Estimate().ExportJobCostSummary(summary, true);
        Assert.True(text.ExportEstimate(data, summary));
        var lines = File.ReadAllLines(file);
        File.Delete(file);

        Assert.StartsWith("\"*\",\"1001\"", lines[3]);
        Assert.StartsWith("\"P\",\"0310\",\"Footings\"", lines[4]);
        Assert.StartsWith("\"P\",\"0610\",\"Framing\"", lines[5]);
        Assert.EndsWith(",1200.00", lines[6]);
        Assert.EndsWith(",2400.50", lines[7]);
        // Three leading lines, the job header, two "P" lines and two "C" lines make eight; 2400.5
        // is written as 2400.50.
        Assert.Equal(8, lines.Length);
    }

    [Fact]
    public void AccountingSystem_IsSelectedButRefusesToLogOn()
    {
        // The accounting system with empty JcXml counts as defined, but it will not log on.
        // StartExport then throws instead of returning options.
        var plugin = new EstimatingJobCostPlugin(new EstimateConnectionInfo(), Settings(JobCostIntegrationIdentifiers.S300CreId, string.Empty), null);
        Assert.True(plugin.IsJobCostSystemDefined);
        Assert.False(plugin.LogOn());

        var e = Assert.Throws<InvalidOperationException>(() => plugin.StartExport(new Estimate()));
        Assert.StartsWith("A Job Cost system has been selected for this company, but it's not configured.", e.Message);
    }

    [Fact]
    public void SelectingAMissingIntegration_ReportsItNotFound()
    {
        // A fresh GUID matches no integration, so the constructor throws, naming an Unknown
        // interface with that GUID.
        var id = Guid.NewGuid();
        var xml = new JobCostInfo { SelectedInterface = id }.Serialize();
        var e = Assert.Throws<JobCostIntegrationException>(() => new EstimatingJobCostPlugin(new EstimateConnectionInfo(), xml, null));
        Assert.StartsWith("Could not find the Unknown Job Costing Interface (" + id + ") in ", e.Message);
    }
}
