using System;

namespace DorriVia.Licensing
{
    /// <summary>
    /// The client side of the handshake with the registration server that the database tools
    /// (installer, packager, activation) must pass before they change a database. The server
    /// is not part of this build, so the handshake never succeeds: every authentication is
    /// refused with <see cref="RegistrationError.ServerAuthentication"/>.
    /// </summary>
    internal sealed class ServerAuthentication : IDisposable
    {
        private readonly string serverName;
        private bool isSetUp;

        private ServerAuthentication(string serverName)
        {
            this.serverName = serverName;
        }

        internal static ServerAuthentication BuildSqlDBRegistrationServer() => new ServerAuthentication("SqlDBRegistration");

        internal static ServerAuthentication BuildSqlDBInstallerServer() => new ServerAuthentication("SqlDBInstaller");

        internal static ServerAuthentication BuildSqlDBPackagerServer() => new ServerAuthentication("SqlDBPackager");

        internal void Setup()
        {
            isSetUp = true;
        }

        /// <summary>Always refuses: no registration server answers here.</summary>
        internal void AuthenticateClient()
        {
            if (!isSetUp)
                throw new InvalidOperationException(serverName);
            throw new RegistrationException(RegistrationError.ServerAuthentication,
                "The " + serverName + " registration server did not authenticate this client.");
        }

        public void Dispose()
        {
            isSetUp = false;
        }
    }

    /// <summary>
    /// Answers what the product registration allows. No registration can be read here, so the
    /// registration name is refused with <see cref="RegistrationError.RegistrationNameNotDefined"/>.
    /// </summary>
    internal static class CapabilityGatekeeper
    {
        internal static string RegistrationName
        {
            get
            {
                throw new RegistrationException(RegistrationError.RegistrationNameNotDefined,
                    "The product registration does not define a registration name.");
            }
        }
    }
}
