/*
 * Event data keyed by a data source id, with two settable flags, SkipThisDataSource and
 * CancelAllRemainingDataSourceReads, for handlers to set.
 */
#region


#endregion

namespace Sage.IO
{
    public class BeforeDataReadEventArgs : DataSourceEventArgs
    {
        public BeforeDataReadEventArgs(string dataSourceId) : base(dataSourceId) { }
        public bool SkipThisDataSource { get; set; }
        public bool CancelAllRemainingDataSourceReads { get; set; }
        public delegate void BeforeDataReadEventHandler(object sender, BeforeDataReadEventArgs e);
    }
}
