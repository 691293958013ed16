namespace Sage.Configuration
{
	using System;
	using System.Text;

	using Sage.IO;

	/// <summary>
	/// Prepares parameter values for provider calls from the new interfaces.
	/// </summary>
	public static class DataRegistryBuilder
	{
		/// <summary>
		/// Applied in order as {search, replacement} pairs. After lowercasing, "My-Key (1)" becomes
		/// "my_key1": the space, "(" and ")" are dropped and "-" becomes "_".
		/// </summary>
		private static readonly string[][] InvalidXPathChars =
		{
			new[] {" ",  string.Empty},
			new[] {"\"", string.Empty},
			new[] {"(",  string.Empty},
			new[] {")",  string.Empty},
			new[] {".",  string.Empty},
			new[] {"{",  string.Empty},
			new[] {"}",  string.Empty},
			new[] {":",  string.Empty},
			new[] {"-",  "_"},
		};
		
		/// <summary>
		/// Prepare the Key for use with the Data Registry's API.
		/// </summary>
		/// <param name="keyValueSetName">The Feature Name to use.</param>
		/// <param name="dataPath">Path to the key.</param>
		public static void ConvertDataPath(string keyValueSetName, ref string dataPath)
		{
			// A null feature name is treated as empty, so the ToLower and Format calls below don't
			// throw.
			keyValueSetName = keyValueSetName ?? string.Empty;

			if (!string.IsNullOrEmpty(dataPath))
			{
				// Clean up the path
				dataPath = PathUtils.StripTrailingSlash(dataPath);
				// Backslashes become forward slashes, so the token pass only has to split on '/'.
				dataPath = StringHelper.Replace(dataPath, "\\", "/");
                // Dropping a leading slash keeps the first segment from being empty.
                if (dataPath.StartsWith("/") || dataPath.StartsWith("\\")) dataPath = dataPath.Substring(1);

				// Don't let a key value set be an invalid XPath
				ValidateXPathToken(ref dataPath, true);

				// Do this after sanitizing the path (spaces are valid path tokens)                
				if (!dataPath.StartsWith(keyValueSetName.ToLower()))
				{
					// For example, "Feature" and "opts/_2020" give "Feature/opts/_2020". The
					// feature name is added as given, not sanitized.
					dataPath = string.Format("{0}/{1}", keyValueSetName, dataPath);
				}
			}
			else
			{
				// A null or empty path resolves to the feature name itself, which may be empty.
				dataPath = keyValueSetName;
			}
		}

		/// <summary>
		/// Prepare the Key for use with the Data Registry's API.
		/// </summary>
		/// <param name="dataPath">Path to the key.</param>
		/// <param name="keyName">Name of the key.</param>
		/// <param name="keyValueSetName">The Feature Name to use.</param>
		public static void ConvertDataPathAndKey(string keyValueSetName, ref string dataPath, ref string keyName)
		{
			ConvertDataPath(keyValueSetName, ref dataPath);
			ConvertKeyName(ref keyName);
		}

		/// <summary>
		/// Prepare the Key for use with the Data Registry's API.
		/// </summary>
		/// <param name="keyName">Name of the key.</param>
		public static void ConvertKeyName(ref string keyName)
		{
			// Key names get lowercasing and character cleanup only. Unlike path segments, they get
			// no underscore prefix.
			ValidateXPathToken(ref keyName, false);
		}

		/// <summary>
		/// Null or empty input is returned unchanged. Otherwise the value is lowercased, the table
		/// is applied, and for data paths each segment that doesn't start with a letter gets "_".
		/// </summary>
		private static void ValidateXPathToken(ref string value, bool isDataPath)
		{
			if (string.IsNullOrEmpty(value)) return;

			value = value.ToLower();
			
			for (var i = 0; i < DataRegistryBuilder.InvalidXPathChars.Length; i++)
			{
				value = StringHelper.Replace(value, DataRegistryBuilder.InvalidXPathChars[i][0], DataRegistryBuilder.InvalidXPathChars[i][1]);
			}

			// If there are any number keys, precede them with an underscore		
			if (isDataPath)
			{
				var parts = value.Split(new[] { '/' });

				if (parts.Length != 0)
				{
					var newKey = new StringBuilder();

					foreach (var part in parts)
					{
						// The delimiter goes before every segment except the first. For example,
						// "2020/opts" becomes "_2020/opts".
						if (newKey.Length > 0) newKey.Append("/"); // Add back the delimiter after each part

						// If the first char is a letter, we can rebuild, otherwise add _
						if (part.Length == 0 || !char.IsLetter(part[0])) newKey.Append("_" + part);
						else newKey.Append(part);
					}

					value = newKey.ToString();
				}
			}
		}
	}
}
