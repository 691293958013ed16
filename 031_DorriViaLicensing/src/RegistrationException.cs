using System;

namespace DorriVia.Licensing
{
    /// <summary>
    /// Thrown when activation or deactivation of the product fails; <see cref="Error"/> says why.
    /// </summary>
    public class RegistrationException : Exception
    {
        public RegistrationException(RegistrationError error, string message)
            : base(message)
        {
            this.Error = error;
        }

        public RegistrationError Error { get; }
    }
}
