using System.Collections;
using System.IO;

namespace Sage.IO
{
    public delegate void DataSourceEventHandler(object sender, DataSourceEventArgs e);

    /// <summary>
    /// A source of data streams, each known by a data source id, with an optional stream cache.
    /// </summary>
    public interface IDataStreamProvider
    {
        event BeforeDataReadEventArgs.BeforeDataReadEventHandler BeforeDataRead;

        event DataReadEventArgs.DataReadEventHandler DataRead;

        event DataSourceEventHandler DataSourceAdded;

        event DataSourceEventHandler DataSourceDeleted;

        ICollection CachedDataSourceIds { get; }

        ICollection CachedDataStreams { get; }

        void Read();

        Stream ReadDataStream(string dataSourceId);

        void ClearStreamCache();

        Stream GetCachedDataStream(string dataSourceId);

        void RemoveCachedDataStream(string dataSourceId);
    }
}
