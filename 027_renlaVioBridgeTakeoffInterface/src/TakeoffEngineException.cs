using System;

namespace renlaVio.Bridge.TakeoffInterface
{
    /// <summary>
	/// An exception occurred while processing the takeoff
	/// </summary>
    public class TakeoffEngineException : Exception
    {
        /// <summary>
        /// Thrown by takeoff engines. The windows catch this type and show its message to the user.
        /// </summary>
        public TakeoffEngineException(string message) : base(message)
        {
        }
    }
}
