namespace renlaVio.Bridge.DimensionTraceUtility
{
    using System;

    /// <summary>
    /// Carries the trace grid's new filter to the shell when a column filter changes.
    /// </summary>
    public class GridFilterChangedEventArgs : EventArgs
    {
        public GridFilterChangedEventArgs(object filterCriteria)
        {
            FilterCriteria = filterCriteria;
        }

        public object FilterCriteria { get; }
    }
}
