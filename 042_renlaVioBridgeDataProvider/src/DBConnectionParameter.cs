using FairCom.CtreeDb;

namespace renlaVio.Bridge.DataProvider
{
    /// <summary>
    /// Open Database Parameter
    /// </summary>
    public class DBConnectionParameter
    {
        /// <summary>
        /// Gets or sets a value indicating whether to skip
        /// database version error exception
        /// </summary>
        public bool IgnoreDbVersionError { get; set; }
    }
}
