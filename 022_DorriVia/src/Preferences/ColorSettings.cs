using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using Sage.Preferences;

namespace DorriVia.Preferences
{
	/// <summary>
	/// Color settings (used by <see cref="BasePreferences"/>).
	/// </summary>
	[TypeConverter(typeof(PreferenceTypeConverter))]
	public struct ColorSettings
	{
		/// <summary>
		/// Returns an empty Color setting.
		/// </summary>
		public static ColorSettings Empty { get; } =
				new ColorSettings { Red = System.Drawing.Color.White.R, Green = System.Drawing.Color.White.G, Blue = System.Drawing.Color.White.B };

		/// <summary>
		/// The color Red.
		/// </summary>
		public int Red { get; set;}

		/// <summary>
		/// The color Green.
		/// </summary>
		public int Green { get; set;}

		/// <summary>
		/// The color Blue.
		/// </summary>
		public int Blue { get; set;}

		/// <summary>
		/// Returns <c>true</c> if the instance of the Color setting is empty; otherwise, <c>false</c>.
		/// </summary>
		public bool IsDefault { get { return Equals(Empty); } }

		public static bool operator ==(ColorSettings setting1, ColorSettings setting2)
		{
			return setting1.Equals(setting2);
		}

		public static bool operator !=(ColorSettings setting1, ColorSettings setting2)
		{
			return !setting1.Equals(setting2);
		}

		public bool Equals(ColorSettings other)
		{
			// Compares red, green and blue only. Because Empty is white, a new ColorSettings
			// (0,0,0) is not IsDefault.
			return Red == other.Red && Green == other.Green && Blue == other.Blue;
		}

		public override bool Equals(object obj)
		{
			if (obj is ColorSettings)
			{
				ColorSettings setting = (ColorSettings)obj;
				return Equals(setting);
			}

			return false;
		}

		public override int GetHashCode()
		{
			// Different colours can share a hash. For example, 1,2,3 and 0,0,0 both give 0.
			return Red ^ Green ^ Blue;
		}

		/// <summary>
		/// Returns the value of the ColorSetting object as a string
		/// </summary>
		/// <returns>The value of the ColorSetting as a string</returns>
		public override string ToString()
		{
			return string.Format(
					CultureInfo.InvariantCulture,
					"Red={0},Green={1},Blue={2}", Red, Green, Blue);
		}

		/// <summary>
		/// Converts the ColorSettings object to a string.
		/// </summary>
		/// <param name="value">The ColorSettings to convert</param>
		/// <returns>The converted ColorSettings</returns>
		internal static string Convert(ColorSettings value)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", value.Red, value.Green, value.Blue);
		}

		/// <summary>
		/// Parses the values string returning an instance of ColorSettings.
		/// </summary>
		/// <param name="value">The value to parse</param>
		/// <returns>The parsed value.</returns>
		internal static ColorSettings Parse(string value)
		{
			// Parsing empty or unparsable text gives 0,0,0 (black), not Empty, which is white.
			ColorSettings result = new ColorSettings();

			if (!string.IsNullOrEmpty(value))
			{
				// The text must have three comma-separated parts, as written by Convert, for
				// example "255,128,0". ToString's "Red=255,..." form matches the pattern but fails
				// conversion, which leaves 0,0,0.
				Match match = Regex.Match(value, @"(?<Red>.+),(?<Green>.+),(?<Blue>.+)");

				if (match.Success)
				{
					try
					{
						result.Red = System.Convert.ToInt32(match.Groups["Red"].Value, CultureInfo.InvariantCulture);
						result.Green = System.Convert.ToInt32(match.Groups["Green"].Value, CultureInfo.InvariantCulture);
						// Fields converted before a failure keep their values. For example,
						// "10,x,5" gives red 10, green 0 and blue 0.
						result.Blue = System.Convert.ToInt32(match.Groups["Blue"].Value, CultureInfo.InvariantCulture);
					}
					catch (FormatException)
					{
					}
					catch (OverflowException)
					{
					}
				}
			}

			return result;
		}
	}
}
