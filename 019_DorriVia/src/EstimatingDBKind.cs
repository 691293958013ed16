namespace DorriVia
{
    /// <summary>
    /// The kinds of DorriVia database. The numbers are the database type values stored in the
    /// databases and read back by casting (they match <c>SqlDBType</c>).
    /// </summary>
    public enum EstimatingDBKind
    {
        Undefined = -1,
        Standard = 0,
        Estimate = 1,
        AddressBook = 2,
        ReportDesign = 3,
        ExternalReport = 4
    }
}
