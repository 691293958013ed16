/*
 * Holds what opening an estimate needs: the connection information, fixed at construction and
 * never null because the constructor throws on null, and open options that can be set later or
 * left at their default.
 */
using System;
using System.ComponentModel;

namespace DorriVia
{
    /// <summary>
    /// Which estimate an <see cref="IEstimateProxy"/> opens, and how.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class OpenEstimateSettings
    {
        public OpenEstimateSettings(EstimateConnectionInfo connectionInfo)
        {
            ConnectionInfo = connectionInfo ?? throw new ArgumentNullException(nameof(connectionInfo));
        }

        public EstimateConnectionInfo ConnectionInfo { get; }

        public OpenDBOptions OpenOptions { get; set; }
    }
}
