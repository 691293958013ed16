namespace renlaVio.Bridge.DimensionTraceUtility
{
    /// <summary>
    /// One filter row of the item tree: the parent id of a top-level trace that the tree's
    /// folders are matched against.
    /// </summary>
    internal class FilterObj<T>
    {
        public FilterObj(T parentId)
        {
            ParentId = parentId;
        }

        public T ParentId { get; }
    }
}
