using System;
using System.Runtime.Serialization;
using ResStrings = DorriVia.Resources.Strings;

namespace DorriVia.Data
{
    /// <summary>
    ///   The exception that is thrown when the specified estimate is locked.
    /// </summary>
    [Serializable]
    public class EstimateLockException : Exception
    {
        /// <summary>
        /// The lock owner is not serialized, so an exception that is serialized and then
        /// deserialized comes back with a null EstimateInfo.
        /// </summary>
        [NonSerialized]
        private readonly EstimateInfo estimateInfo;

        /// <summary>
        ///   Initializes a new instance of the <see cref="EstimateLockException" /> class.
        /// </summary>
        public EstimateLockException()
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="EstimateLockException" /> class.
        /// </summary>
        /// <param name="message">
        ///   A <see cref="string" /> that describes the error.
        /// </param>
        public EstimateLockException(string message) : base(message)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="EstimateLockException" /> class.
        /// </summary>
        /// <param name="message">
        ///   A <see cref="string" /> that describes the error.
        /// </param>
        /// <param name="innerException">
        ///   The exception that is the cause of the current exception.
        /// </param>
        public EstimateLockException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="EstimateLockException" /> class.
        /// </summary>
        /// <param name="estimateInfo">
        ///   The <see cref="EstimateInfo" /> that owns the lock on the estimate.
        /// </param>
        /// <param name="message">
        ///   A <see cref="string" /> that describes the error.
        /// </param>
        public EstimateLockException(EstimateInfo estimateInfo, string message) : base(message)
        {
            this.estimateInfo = estimateInfo;
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="EstimateLockException" /> class
        ///   with serialized data.
        /// </summary>
        /// <param name="info">
        ///   The <see cref="SerializationInfo" /> that holds the serialized object data
        ///   about the exception being thrown.
        /// </param>
        /// <param name="context">
        ///   The <see cref="StreamingContext" /> that contains contextual information about the
        ///   source or destination.
        /// </param>
        protected EstimateLockException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        ///   Gets the <see cref="EstimateInfo" /> that describes the owner of the lock.
        /// </summary>
        public EstimateInfo EstimateInfo
        {
            // Null unless the constructor that takes an EstimateInfo was used.
            get { return estimateInfo; }
        }
    }
}
