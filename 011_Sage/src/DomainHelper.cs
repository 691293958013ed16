using System;

namespace Sage
{
	/// <summary>
	/// Provides Domain related methods.
	/// </summary>
	public static class DomainHelper
	{
		/// <summary>
		/// Checks whether the program is running from a domain.
		/// </summary>
		/// <returns>True if the program is running off of a domain, false otherwise.</returns>
		public static bool IsOnSageDomain()
		{
			string userDomain = Environment.UserDomainName;
			string machine = Environment.MachineName;

			// For a local account the domain name equals the machine name, so that case is never
			// treated as a domain. The comparison ignores case.
			if (string.Compare(userDomain, machine, StringComparison.OrdinalIgnoreCase) == 0)
			{
				return false;
			}

			// These are the two currently known domains, but there could be more
			return (string.Compare(userDomain, "BEST", StringComparison.OrdinalIgnoreCase) == 0
				|| string.Compare(userDomain, "ORBDEV", StringComparison.OrdinalIgnoreCase) == 0);
		}
	}
}
