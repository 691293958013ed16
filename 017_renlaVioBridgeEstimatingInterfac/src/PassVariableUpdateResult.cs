using System.Collections.Generic;

namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// Result of setting several variables on one pass; the constructor creates an empty collection
    /// so callers can add results without checking for null.
    /// </summary>
    public class PassVariableUpdateResult
    {
        public PassVariableUpdateResult()
        {
            ModifiedVariableInfoCollection = new System.Collections.ObjectModel.Collection<UpdateVariableResult>();         
        }
        /// <summary>
        /// Gets a value indicating whether the variable update is success
        /// </summary>        
        public bool Sucess { get; set; }
        /// <summary>
        /// Gets  the error message to set variable 
        /// </summary> 
        public string Error { get; set; }
        public string ErrorCode { get; set; }

        /// <summary>
        /// Gets a collection of modified variables
        /// </summary>
        public ICollection<UpdateVariableResult> ModifiedVariableInfoCollection { get; set; } 
    }
}
