namespace DorriVia.Client.Algorithms
{
    /// <summary>
    /// Named values the estimating arithmetic starts from.
    /// </summary>
    internal static class EstimateClientConstants
    {
        internal static class Double
        {
            internal const double Zero = 0.0;

            internal const double One = 1.0;
        }
    }
}
