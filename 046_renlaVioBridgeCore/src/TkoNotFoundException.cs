using System;

namespace renlaVio.Bridge.Core
{
    /// <summary>
    /// Takeoff object not found exception. 
    /// </summary>
    public class TkoNotFoundException : Exception
    {
        #region .ctor

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="tkoDescription">Takeoff description.</param>
        public TkoNotFoundException(string tkoDescription)
            : base(string.Format("Takeoff object {0} not found", tkoDescription))
        {
            // Keeps the raw description apart from the formatted message.
            TkoDescription = tkoDescription;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Takeoff description.
        /// </summary>
        public string TkoDescription { get; }

        #endregion
    }
}
