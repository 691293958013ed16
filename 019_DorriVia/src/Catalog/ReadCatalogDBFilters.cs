using System;

namespace DorriVia.Catalog
{
    /// <summary>
    /// Filters for reading catalog databases; set flags must all hold for a database to be read.
    /// </summary>
    [Flags]
    public enum ReadCatalogDBFilters
    {
        None = 0,
        AddressBook = 1,
        Estimate = 2,
        ExternalReport = 4,
        IsActive = 8,
        IsDefault = 16,
        Standard = 32,
    }
}
