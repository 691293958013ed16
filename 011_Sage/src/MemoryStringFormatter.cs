using System;
using System.Globalization;

namespace Sage
{
	/// <summary>
	/// Provides utility methods for reporting memory sizes, e.g., sizes returned
	/// from memory profiler stats.
	/// </summary>
	public static class MemoryStringFormatter
	{
		/// <summary>
		/// Binary units, e.g. Megabyte is 1,048,576.
		/// </summary>
		private static readonly double Terabyte = Math.Pow(2, 40);
		private static readonly double Gigabyte = Math.Pow(2, 30);
		private static readonly double Megabyte = Math.Pow(2, 20);
		private static readonly double Kilobyte = Math.Pow(2, 10);

		/// <summary>
		/// Returns a formatted string, given a byte count.
		/// </summary>
		/// <param name="bytes">Count of bytes.</param>
		/// <returns>Formatted size of bytes.</returns>
		public static string FormatByteString(ulong bytes)
		{
			// The comparisons are strict, so exactly 1,024 bytes prints as "1,024 bytes".
			// 1,572,864 bytes prints as "1.50 MB (1,572,864 bytes)" in an English UI culture.
			if (bytes > Terabyte)
			{
				return string.Format(
					CultureInfo.CurrentUICulture,
					"{0:F2} TB ({1:N0} bytes)",
					bytes / Terabyte,
					bytes);
			}

			if (bytes > Gigabyte)
			{
				return string.Format(
					CultureInfo.CurrentUICulture,
					"{0:F2} GB ({1:N0} bytes)",
					bytes / Gigabyte,
					bytes);
			}

			if (bytes > Megabyte)
			{
				return string.Format(
					CultureInfo.CurrentUICulture,
					"{0:F2} MB ({1:N0} bytes)",
					bytes / Megabyte,
					bytes);
			}

			if (bytes > Kilobyte)
			{
				return string.Format(
					CultureInfo.CurrentUICulture,
					"{0:F2} KB ({1:N0} bytes)",
					bytes / Kilobyte,
					bytes);
			}

			// Also covers zero, which prints as "0 bytes".
			return string.Format(CultureInfo.CurrentUICulture, "{0:N0} bytes", bytes);
		}
	}
}
