namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// AssignmentResult class used to hold the result when 
    /// accociating an item to a pass with a unit and variable data.
    /// </summary>
    public class AssignmentResult
    {
        /// <summary>
        /// init or sets the flag indicating takeoff was successfull
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// returns or sets the error message if takeoff was not successful
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Gets or sets the context of this result instance.
        /// This is used for returning the resource id when this result
        /// object is returned to the renlaVio form
        /// </summary>
        /// <value>The context.</value>
        public string Context { get; set; }
    }
}
