namespace DorriVia.JobCost
{
  /// <summary>
  /// Enumeration defining the types of Job Cost format fields
  /// </summary>
  public enum JobCostFormatFieldType
  {
    /// <summary>
    /// Job Number
    /// </summary>
    Job,
    
    /// <summary>
    /// Cost Code Number
    /// </summary>
    CostCode,
    
    /// <summary>
    /// Cost Category
    /// </summary>
    Category,
  }
}
