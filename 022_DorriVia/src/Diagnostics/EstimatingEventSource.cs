/*
 * Numbers event sources: Debug through Sdk take 0 to 11 implicitly, then explicit values resume at
 * 14 and run to 25.
 */
namespace DorriVia.Diagnostics
{
    public enum EstimatingEventSource
    {
        Debug,
        Sage,
        DataLayer,
        EstimatingGeneral,
        EstimatingSettings,
        EstimatingActivation,
        EstimatingRegistration,
        UserAccountControl,
        Emc,
        EstimatingJobCostInterface,
        SageSystemVerifier,
        Sdk,
        /// <summary>
        /// Values 12, 13 and 16 carry no name, so casting those integers gives an unnamed source.
        /// </summary>
        Catalog = 14,
        WebHelp = 15,
        Database = 17,
        ReportManager = 18,
        Launcher = 19,
        EstimatingDatabaseEditor = 20,
        EstimatingExternalReportDB = 21,
        Client = 22,
        Configuration = 23,
        DataManagement = 24,
        GeneralEvents = 25
    }
}
