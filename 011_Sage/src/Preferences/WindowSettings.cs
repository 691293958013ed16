using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using DorriVia.Preferences;

namespace Sage.Preferences
{
	/// <summary>
	/// Stored as one space-separated text preference: left, top, right, bottom and the numeric show
	/// style.
	/// </summary>
	[TypeConverter(typeof(PreferenceTypeConverter))]
	public struct WindowSettings
	{
		public static int DefaultWidth
		{
			get { return 800; }
		}

		public static int DefaultHeight
		{
			get { return 600; }
		}

		/// <summary>
		/// Gets an empty setting comprised of default values.
		/// </summary>
		public static WindowSettings Empty
		{
			get
			{
				// Right and Bottom are edges, not sizes. With Left and Top at 0, Empty describes a
				// DefaultWidth by DefaultHeight window, 800 by 600.
				return new WindowSettings 
				{ 
					Left = 0, 
					Top = 0,
					Right = DefaultWidth, 
					Bottom = DefaultHeight, 
					ShowStyle = WindowShowStyle.ShowNormal 
				};
			}
		}

		#region Properties

		/// <summary>
		/// Gets or sets the left border of the window.
		/// </summary>
		public int Left { get; set; }

		/// <summary>
		/// Gets or sets the top border of the window.
		/// </summary>
		public int Top { get; set; }

		/// <summary>
		/// Gets or sets the right border of the window.
		/// </summary>
		public int Right { get; set; }

		/// <summary>
		/// Gets or sets the bottom border of the window.
		/// </summary>
		public int Bottom { get; set; }

		/// <summary>
		/// Gets or sets the current show command.
		/// </summary>
		public WindowShowStyle ShowStyle { get; set; }

		/// <summary>
		/// Gets if the this instance is "default".
		/// </summary>
		public bool IsDefault
		{
			get { return Equals(Empty); }
		}

		#endregion

		#region Operator Overloads

		public static bool operator ==(WindowSettings setting1, WindowSettings setting2)
		{
			return (setting1.Equals(setting2));
		}

		public static bool operator !=(WindowSettings setting1, WindowSettings setting2)
		{
			return (!setting1.Equals(setting2));
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Determines whether the specified Object is equal to the current Object.
		/// </summary>
		/// <param name="other">The Object to compare with the current Object.</param>
		/// <returns>
		/// true if the specified Object is equal to the current Object;
		/// otherwise, false.</returns>
		public bool Equals(WindowSettings other)
		{
			return Bottom == other.Bottom && 
				Left == other.Left && 
				Right == other.Right &&
				ShowStyle == other.ShowStyle && 
				Top == other.Top;
		}

		/// <summary>
		/// Determines whether the specified Object is equal to the current Object.
		/// </summary>
		/// <param name="obj">The Object to compare with the current Object.</param>
		/// <returns>true if the specified Object is equal to the current Object; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			if (obj is WindowSettings)
			{
				WindowSettings other = (WindowSettings)obj;
				return Equals(other);
			}
			return false;
		}

		public override int GetHashCode()
		{
			// Swapping two coordinates gives the same hash. Equals still tells such values apart.
			return Bottom ^
				Left ^
				Right ^
				ShowStyle.GetHashCode() ^
				Top;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "Left={0},Top={1},Right={2},Bottom={3},Style={4}", 
				Left, Top, Right, Bottom, (int)ShowStyle);
		}

		#endregion
		/// <summary>
		/// Method that converts the settings object into string format.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		internal static string Convert(WindowSettings value)
		{
			// Space-separated, with the style as a plain integer. Empty becomes "0 0 800 600"
			// followed by the style number. Parse splits on single spaces, so the order here must
			// match it.
			return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4}",
				value.Left, value.Top, value.Right, value.Bottom, System.Convert.ToInt32(value.ShowStyle, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Converts the string value into a WindowSettings.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		internal static WindowSettings Parse(string value)
		{
			// Null, empty or non-matching text returns all coordinates at zero. This is not Empty,
			// whose right and bottom are 800 and 600.
			var setting = new WindowSettings();
			if (!string.IsNullOrEmpty(value))
			{
				// The groups are greedy. Text with more than five space-separated parts still
				// matches, but the extra parts land in the leading groups and fail conversion.
				string expression = "(?<Left>.+) (?<Top>.+) (?<Right>.+) (?<Bottom>.+) (?<Style>.+)";
				Match match = Regex.Match(value, expression);
				if (match.Success)
				{
					// If one number fails to convert, the fields assigned before it keep their
					// parsed values and the rest stay at zero.
					try
					{
						setting.Left = System.Convert.ToInt32(match.Groups["Left"].Value, CultureInfo.InvariantCulture);
						setting.Top = System.Convert.ToInt32(match.Groups["Top"].Value, CultureInfo.InvariantCulture);
						setting.Right = System.Convert.ToInt32(match.Groups["Right"].Value, CultureInfo.InvariantCulture);
						setting.Bottom = System.Convert.ToInt32(match.Groups["Bottom"].Value, CultureInfo.InvariantCulture);
						setting.ShowStyle = (WindowShowStyle)System.Convert.ToInt32(match.Groups["Style"].Value, CultureInfo.InvariantCulture);
					}
					catch (System.FormatException)
					{
						// ignore, throw away gnarly value.
					}
					catch (System.OverflowException)
					{
						// ignore, throw away gnarly value.
					}
				}
			}
			return setting;
		}
	}
}
