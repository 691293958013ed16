using System;

namespace Sage
{
	/// <summary>
	/// Static methods for working with the string class. Only add utility methods dealing with strings here.
	/// </summary>
	public static class StringHelper
	{
		/// <summary>
		/// Gets the ordinal hash code, for null strings this is zero
		/// </summary>
		/// <param name="s">The string</param>
		/// <returns>The hashcode, or 0 if the string is null</returns>
		public static int GetOrdinalHashCode(string s)
		{
			// A null string hashes the same as an empty string.
			s = s ?? string.Empty;
			return s.GetHashCode();
		}

		/// <summary>
		/// Replaces the specified string.
		/// </summary>
		/// <param name="str">The string.</param>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		/// <returns></returns>
		public static string Replace(string str, string oldValue, string newValue)
		{
			// Null arguments are treated as empty strings, so this never throws for null. An empty
			// oldValue matches nothing, so the string comes back unchanged.
			str = str ?? string.Empty;
			oldValue = oldValue ?? string.Empty;
			newValue = newValue ?? string.Empty;
			return oldValue.Length == 0 ? str : str.Replace(oldValue, newValue);
		}

		/// <summary>
		/// Truncates the specified value.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="maxLength">Maximum length of the string.</param>
		/// <returns>id</returns>
		public static string Truncate(string value, int maxLength)
		{
			// Null and empty strings are returned unchanged, and null is not turned into empty. A
			// negative maxLength makes Substring throw for any non-empty value.
			if (string.IsNullOrEmpty(value))
			{
				return value;
			}

			if (value.Length > maxLength)
			{
				return value.Substring(0, maxLength);
			}

			return value;
		}
	}
}
