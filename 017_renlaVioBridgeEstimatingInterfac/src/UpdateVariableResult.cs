namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// Update result class.
    /// </summary>
    public class UpdateVariableResult
    {
        public UpdateVariableResult(string variableName, bool success = true)
        {
            this.VariableName = variableName;
            // Success is assumed by default; callers must pass false explicitly and then fill in
            // Error and ErrorCode.
            this.Success = success;
        }

        /// <summary>
        /// Holds variable name of the effected variable
        /// </summary>
        public string VariableName { get; private set; }

        public bool Success { get; private set; }

        /// <summary>
        /// Holds error message if mod is not successful
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Gets or sets the error code.
        /// </summary>
        /// <value>The error code.</value>
        public string ErrorCode { get; set; }
    }
}
