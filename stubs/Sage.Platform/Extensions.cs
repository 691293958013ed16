// Stand-in for Sage.Extensions (IEstimatingExtension, ExtensionCheckException), the maker's extension contract base (not in the tree).
using System;

namespace Sage.Extensions
{
    /// <summary>Base contract of an estimating extension; the job-cost interfaces derive from it.</summary>
    public interface IEstimatingExtension
    {
        /// <summary>Ends the extension's session with its outside system.</summary>
        void CloseSession();
    }

    /// <summary>Thrown when an extension fails its load-time check.</summary>
    [Serializable]
    public class ExtensionCheckException : Exception
    {
        public ExtensionCheckException(string message) : base(message) { }
    }
}
