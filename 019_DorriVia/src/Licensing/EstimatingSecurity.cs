namespace DorriVia.Licensing.Internal
{
    /// <summary>
    /// The activation-code scheme that ties a database to a product registration. The scheme
    /// is not part of this build and no key is made here: every calculation is refused with
    /// <see cref="RegistrationError.ClientAuthentication"/>.
    /// </summary>
    internal static class EstimatingSecurity
    {
        /// <summary>The publisher that issues the Standard DB serial numbers.</summary>
        internal const string SageDBPublisherName = "Sage";

        internal static uint CalcActivationCode(string serialNumber, string registrationName, string publisherName)
        {
            throw Refuse();
        }

        /// <summary>Shows a stored activation code (in decimal).</summary>
        internal static string FormatDBActivationCode(uint activationCode)
        {
            return activationCode.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private static System.Exception Refuse()
        {
            return new RegistrationException(RegistrationError.ClientAuthentication,
                "Database activation codes cannot be computed or checked here.");
        }
    }
}
