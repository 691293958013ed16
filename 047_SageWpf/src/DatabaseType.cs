namespace Sage.Wpf
{
    /// <summary>
    /// The kinds of estimating database, numbered as the data layer numbers them
    /// (<see cref="DatabaseTypeToImage16Converter"/> receives the number).
    /// </summary>
    public enum DatabaseType
    {
        Standard = 0,
        Estimate = 1,
        AddressBook = 2,
        ReportManager = 3,
        ExternalReportDB = 4
    }
}
