using System.Security.Cryptography;

namespace Sage.Security.Cryptography
{
	/// <summary>
	/// Defines the strength of encryption to use when encrypting or decrypting a file. 
	/// </summary>
	public enum CryptoAlgorithm
	{
		/// <summary>
		/// The values are 1 and 4, not 0 and 1, so casting an unset field (0) matches neither
		/// member.
		/// </summary>
		DES = 1,
		TripleDES = 3 + 1
	}
}
