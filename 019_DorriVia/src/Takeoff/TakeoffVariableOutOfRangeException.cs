namespace DorriVia.Takeoff
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// An execption occurring because a variable is out of range.
    /// </summary>
    [Serializable]
    public class TakeoffVariableOutOfRangeException : Exception
    {
        /// <summary>
        /// The outOfRangrenlaVioVariables
        /// </summary>
        [NonSerialized]
        private readonly TakeoffVariableCollection outOfRangrenlaVioVariables = new TakeoffVariableCollection();

        /// <summary>
        /// Initializes a new instance of the <see cref="TakeoffVariableOutOfRangeException" /> class.
        /// </summary>
        public TakeoffVariableOutOfRangeException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TakeoffVariableOutOfRangeException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public TakeoffVariableOutOfRangeException(string message)
            : this(message, (Exception)null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TakeoffVariableOutOfRangeException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public TakeoffVariableOutOfRangeException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TakeoffVariableOutOfRangeException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="outOfRangrenlaVioVariables">The out of range variables.</param>
        public TakeoffVariableOutOfRangeException(string message, TakeoffVariableCollection outOfRangrenlaVioVariables)
            : this(message)
        {
            // A null collection becomes an empty one, so OutOfRangrenlaVioVariables never returns
            // null. A non-null argument is kept as the same instance, so later changes to it show
            // through the exception.
            this.outOfRangrenlaVioVariables = outOfRangrenlaVioVariables ?? new TakeoffVariableCollection();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TakeoffVariableOutOfRangeException" /> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected TakeoffVariableOutOfRangeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Gets the out of range takeoff variables.
        /// </summary>
        public TakeoffVariableCollection OutOfRangrenlaVioVariables
        {
            get
            {
                // Returns the live collection, so callers can add or remove entries after the
                // exception is built.
                return this.outOfRangrenlaVioVariables;
            }
        }
    }
}
