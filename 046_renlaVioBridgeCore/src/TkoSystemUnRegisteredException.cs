using System;

namespace renlaVio.Bridge.Core
{
    /// <summary>
    /// Takeoff system un registered exception.  
    /// </summary>
    public class TkoSystemUnRegisteredException : Exception
    {
        /// <summary>
        /// Carries only a fixed message and no further data.
        /// </summary>
        public TkoSystemUnRegisteredException()
            : base("Takeoff system not registered")
        {           
        }
    }
}
