using System.ComponentModel;

namespace DorriVia.Database
{
    /// <summary>
    /// Defines the SQL connection DBType property value attempt during connection to a database.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum SqlDBType
    {
        /// <summary>
        /// Represents the default constructor value that is undefined.
        /// </summary>
        Undefined = -1,
        /// <summary>
        /// Represents a Standard database.
        /// </summary>
        Standard = 0,
        /// <summary>
        /// Represents an Estimate database.
        /// </summary>
        Estimate = 1,
        /// <summary>
        /// Represents an AddressBook database.
        /// </summary>
        AddressBook = 2,
        /// <summary>
        /// Represents a ReportDesign database.
        /// </summary>
        ReportDesign = 3
    }
}
