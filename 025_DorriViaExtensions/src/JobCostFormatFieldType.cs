namespace DorriVia.Extensions
{
    /// <summary>
    /// The type of job cost field that is being parsed
    /// </summary>
    public enum JobCostFormatFieldType
    {
        /// <summary>
        /// Job number or name
        /// </summary>
        Job,

        /// <summary>
        /// Cost Code
        /// </summary>
        CostCode,

        /// <summary>
        /// Category Code
        /// </summary>
        Category
    }
}
