namespace DorriVia.Data
{
    /// <summary>
    /// The bridge to the native estimating engine that calculates an estimate and stages its
    /// report rows. The engine's native half is not part of this build, so staging fails with
    /// <see cref="NativeEstimatingEngineException"/>.
    /// </summary>
    internal static class ReportingServiceUtility
    {
        /// <returns>The id of the staged report data.</returns>
        internal static int CreateRuntimeEstimateReportData(EstimateConnectionInfo connectionInfo, StageEstimateReportOptions options)
        {
            throw new NativeEstimatingEngineException(Resources.EstBusinessObjectsStrings.LoadNativeAssemblyErrorMsg);
        }
    }
}
