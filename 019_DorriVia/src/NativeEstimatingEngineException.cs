using System;
using System.Runtime.Serialization;
using System.Text;

namespace DorriVia
{
    /// <summary>
    /// The native estimating engine could not be loaded or failed.
    /// </summary>
    [Serializable]
    public class NativeEstimatingEngineException : Exception
    {
        public NativeEstimatingEngineException(string message)
            : this(message, null)
        {
        }

        public NativeEstimatingEngineException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected NativeEstimatingEngineException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>The message followed by the messages of the inner exceptions, one per line.</summary>
        public string DetailedMessage
        {
            get
            {
                var text = new StringBuilder(Message);
                for (Exception inner = InnerException; inner != null; inner = inner.InnerException)
                {
                    text.AppendLine().Append(inner.Message);
                }
                return text.ToString();
            }
        }
    }
}
