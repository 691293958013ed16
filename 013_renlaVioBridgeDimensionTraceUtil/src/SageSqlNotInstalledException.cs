using System;

namespace renlaVio.Bridge.DimensionTraceUtility
{
    /// <summary>
    /// Exception occurs, if the SQL Server is not installed.
    /// </summary>
    public class SageSqlNotInstalledException : Exception
    {
        /// <summary>
        /// The message is passed unchanged to the base Exception.
        /// </summary>
        public SageSqlNotInstalledException(string message)
            : base(message)
        {
        }
    }
}
