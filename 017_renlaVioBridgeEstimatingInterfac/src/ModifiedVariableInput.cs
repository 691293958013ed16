namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// ModifedVariableInput class
    /// </summary>
    public class ModifiedVariableInput
    {
        /// <summary>
        /// initializes a new instance of the <see cref="ModifiedVariableInput" /> class.
        /// </summary>
        /// <param name="variableName">Name of the variable.</param>
        /// <param name="value">The value.</param>
        public ModifiedVariableInput(string variableName, string value)
        {
            this.VariableName = variableName;
            // Only the new value is fixed at construction; OldValue and IsManualValue are filled
            // in by the caller afterwards.
            this.NewValue = value;
        }

        /// <summary>
        /// Gets the name of the variable.
        /// </summary>
        /// <value>The name of the variable.</value>
        public string VariableName { get; private set; }

        /// <summary>
        /// Gets the new value.
        /// </summary>
        /// <value>The new value.</value>
        public string NewValue { get; private set; }

        /// <summary>
        /// Gets or sets the old value.
        /// </summary>
        /// <value>The old value.</value>
        public string OldValue { get; set; }

        /// <summary>
        /// Is value was manually entered by menu
        /// </summary>
        public bool IsManualValue { get; set; }
    }
}
