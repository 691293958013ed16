namespace renlaVio.Bridge.TakeoffInterface
{
    /// <summary>
    /// A project in the takeoff application, identified by Id.
    /// </summary>
    public class TakeoffProject
    {
        /// <summary>
        /// Gets an unique identifier for the project.
        /// </summary>
        public string Id
        {
            get;
            set;
        }
        /// <summary>
        /// Gets the name of the project.
        /// </summary>
        public string Name
        {
            get;
            set;
        }
    }
}
