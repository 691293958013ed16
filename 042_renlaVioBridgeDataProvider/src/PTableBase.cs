namespace renlaVio.Bridge.DataProvider
{
    /// <summary>
    /// Numbers shared by every table: index 0 is the first index Build adds to a table.
    /// </summary>
    public static class PTableBase
    {
        public const int FirstIndexNumber = 0;
    }
}
