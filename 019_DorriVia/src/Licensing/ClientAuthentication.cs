using System;

namespace DorriVia.Licensing.Internal
{
    /// <summary>
    /// The client side of the registration handshake made before a Standard DB is activated.
    /// No registration server is part of this build, so authentication is always refused with
    /// <see cref="RegistrationError.ClientAuthentication"/>.
    /// </summary>
    internal sealed class ClientAuthentication : IDisposable
    {
        private readonly string clientName;

        private ClientAuthentication(string clientName)
        {
            this.clientName = clientName;
        }

        internal static ClientAuthentication BuildSqlDBRegistrationClient() => new ClientAuthentication("SqlDBRegistration");

        internal static ClientAuthentication BuildSqlDBPackagerClient() => new ClientAuthentication("SqlDBPackager");

        internal void Authenticate()
        {
            throw new RegistrationException(RegistrationError.ClientAuthentication,
                "The " + clientName + " client could not be authenticated with a registration server.");
        }

        public void Dispose()
        {
        }
    }
}
