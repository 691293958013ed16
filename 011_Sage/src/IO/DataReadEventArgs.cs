/*
 * Event data that adds a read-only stream and an int size to the data source id that the base
 * class validates.
 */
using System.IO;

namespace Sage.IO
{
    public class DataReadEventArgs : DataSourceEventArgs
    {
        public DataReadEventArgs(string dataSourceId, Stream dataStream, int streamSize) : base(dataSourceId)
        {
            DataStream = dataStream;
            StreamSize = streamSize;
        }

        public Stream DataStream { get; }

        /// <summary>
        /// Stored exactly as passed in; nothing here checks it against the stream's length.
        /// </summary>
        public int StreamSize { get; }

        public delegate void DataReadEventHandler(object sender, DataReadEventArgs e);
    }
}
