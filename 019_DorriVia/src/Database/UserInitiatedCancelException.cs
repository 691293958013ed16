using System;
using System.Runtime.Serialization;

namespace DorriVia.Database
{
    /// <summary>
    /// The user canceled a long database operation (an upgrade) while it ran.
    /// </summary>
    [Serializable]
    public class UserInitiatedCancelException : OperationCanceledException
    {
        public UserInitiatedCancelException()
        {
        }

        public UserInitiatedCancelException(string message)
            : base(message)
        {
        }

        protected UserInitiatedCancelException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
