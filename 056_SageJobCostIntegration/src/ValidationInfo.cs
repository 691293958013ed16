namespace Sage.JobCostIntegration
{
    /// <summary>
    /// This Validation info class encapsulates the result of validating a string (job, code or category)
    /// </summary>
    public class ValidationInfo
    {
        /// <summary>
        /// Gets or sets the validation message.
        /// </summary>
        /// <value>For failures this text should provide more explanation that the enumeration.</value>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>
        /// A value describing the state of the validation.
        /// </value>
        public ValidationState State { get; set; }

        /// <summary>
        /// Gets or sets the formatted code.
        /// </summary>
        /// <value>
        /// For the validation, the xx-xx-xxxxx version of the code or SAGE_NONE if there is no value to validate.
        /// </value>
        public string FormattedCode { get; set; }
    }
}
