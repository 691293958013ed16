namespace Sage.JobCostIntegration
{
    /// <summary>
    /// This Validation State describes the result of validating a string (job, code, category)
    /// </summary>
    public enum ValidationState
    {
        /// <summary>
        /// Values follow declaration order, so reordering members changes them.
        /// </summary>
        ValidCode = 0,
        NotFound, // 1
        InvalidFormat, // 2
        ValidationError, // 3
        LogOnCanceled // 4
    }
}
