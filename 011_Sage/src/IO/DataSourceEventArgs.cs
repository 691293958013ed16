/*
 * Base event data holding a data source id that is fixed once constructed.
 */
using System;
using Sage.Diagnostics;

namespace Sage.IO
{
    public class DataSourceEventArgs : EventArgs
    {
        public DataSourceEventArgs(string dataSourceId)
        {
            // Passes the runtime type name, so a derived class such as DataReadEventArgs reports
            // its own name when the id is empty.
            ArgumentValidator.ValidateNonEmptyString(dataSourceId, nameof(dataSourceId), this.GetType().Name);
            DataSourceId = dataSourceId;
        }

        public string DataSourceId { get; }
    }
}
