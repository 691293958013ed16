using System;
using renlaVio.Bridge.EstimatingInterface.Properties;

namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// EstimateEngine exception
    /// </summary>
    public class EstimateEngineException : Exception
    {
        /// <summary>
        /// conv constructor
        /// </summary>
        /// <param name="message"></param>
        public EstimateEngineException(string message) : base(message)
        {
        }            

    }
}
