namespace DorriVia.Takeoff
{
    using DorriVia.Data;

    /// <summary>
    /// Represents a variable value and its variable definition.
    /// </summary>
    /// <remarks>
    /// This class is not inherently thread-safe.  If multiple tasks/threads need to interact
    /// with these properties concurrently, the consumer should implement its own 
    /// synchronization to these properties.  
    /// </remarks>
    public sealed class TakeoffVariable
    {
        /// <summary>
        /// Holds the name only while no VariableEntity is attached. Once one is attached, Name
        /// reads and writes go to the entity instead.
        /// </summary>
        private string name = string.Empty;
        private VariableEntity variable;

        /// <summary>
        /// Initializes a new instance of the <see cref="TakeoffVariable" /> class.
        /// </summary>
        internal TakeoffVariable()
        {
        }

        /// <summary>
        /// Gets or sets the takeoff variable value.
        /// </summary>
        /// <value>The value.</value>
        public double? Value { get; set; }

        /// <summary>
        /// Gets the display order for the data.
        /// </summary>
        /// <value>The display order.</value>
        public int? DisplayOrder { get; internal set; }

        /// <summary>
        /// Gets the in formula condition indicator.
        /// </summary>
        /// <value>The in formula condition indicator</value>
        public bool InFormulaCondition { get; internal set; }

        /// <summary>
        /// Gets the takeoff variable.
        /// </summary>
        /// <value>The value.</value>
        public VariableEntity Variable
        {
            get
            {
                return this.variable;
            }

            // Copies the entity's name into the fallback field, or empty for null, so detaching an
            // entity keeps Name non-null.
            internal set
            {
                this.name = value != null ? value.Name : string.Empty;
                this.variable = value;
            }
        }

        /// <summary>
        /// Gets or sets the variable name.
        /// </summary>
        /// <value>The variable name.</value>
        public string Name
        {
            get
            {
                // The entity's name wins over the stored field, so a rename made directly on the
                // entity shows here too.
                if (this.Variable == null)
                {
                    return this.name;
                }
                else
                {
                    return this.Variable.Name;
                }
            }

            internal set
            {
                // A null name is stored as empty, so Name never returns null.
                value = value ?? string.Empty;
                this.name = value;
                if (this.Variable != null)
                {
                    // This writes through to the attached entity, so it renames the VariableEntity
                    // itself, not just this takeoff entry.
                    this.Variable.Name = value;
                }
            }
        }
    }
}
