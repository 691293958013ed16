using System.ComponentModel;

namespace DorriVia.Database.SqlClient
{
    /// <summary>
    /// Hidden from editor IntelliSense but still public. Undefined is -1 rather than 0, so an
    /// uninitialized field of this type is Standard, not Undefined. The numbers are explicit, so
    /// keep them stable for callers that store or map them.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum SqlDBType
    {
        ///<summary>
        ///  This the default value if the mapping is not found.
        ///</summary>
        Undefined = -1,

        /// <summary>
        /// Denotes the standard or online mode database for non-multi-user
        /// databases.  This is the default database type.
        /// </summary>
        Standard = 0,

        /// <summary>
        /// Denotes the multi-user estimate database for a multi-user site.  Estimate
        /// databases contain all child OR associated site- and system-level data that 
        /// is necessary to create estimates.
        /// </summary>
        Estimate = 1,

        /// <summary>
        /// Denotes a multi-user administration or address book database.  Address
        /// Book databases contain system-level data that is only able to be referenced
        /// by the child or associated estimate databases but can be directly edited.
        ///  NOTE: Name is legacy.
        /// </summary>
        AddressBook = 2,

        /// <summary>
        /// Denotes a multi-user report design database that contains report formatting
        /// information.  Caution should be used with sites that have multiples of
        /// this database type.
        /// </summary>
        ReportDesign = 3
    }
}
