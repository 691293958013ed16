using System;
using System.Collections.Generic;
using renlaVio.Bridge.EstimatingInterface.Properties;

namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// InvalidPassVariable exception
    /// </summary>
    public class InvalidPassVariableException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidPassVariableException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="outOfRangrenlaVioVariables">The out of range takeoff variables.</param>
        public InvalidPassVariableException(string message, List<string> outOfRangrenlaVioVariables) : base(message)
        {
            // The list is stored as passed, so it may be null, and later changes the caller makes
            // to it show up here.
            this.OutOfRangrenlaVioVariables = outOfRangrenlaVioVariables;
        }

        /// <summary>
        /// Gets the list of out of range take off variables.
        /// </summary>
        /// <value>The out of range take off variables.</value>
        public List<string> OutOfRangrenlaVioVariables { get; private set; }
    }
}
