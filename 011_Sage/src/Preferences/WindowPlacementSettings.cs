using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using DorriVia.Preferences;

namespace Sage.Preferences
{
	/// <summary>
	/// Value type stored as one comma-separated text preference. Convert and Parse define that text
	/// form; ToString is only for display and is not read back.
	/// </summary>
	[TypeConverter(typeof(PreferenceTypeConverter))]
	public struct WindowPlacementSettings
	{
		/// <summary>
		/// Gets an empty setting comprised of default values.
		/// </summary>
		public static WindowPlacementSettings Empty
		{
			get
			{
				return new WindowPlacementSettings 
				{ 
					Length = 0, 
					MaxPosition = PointSettings.Empty, 
					MinPosition = PointSettings.Empty, 
					NormalPosition = RectangleSettings.Empty, 
					Options = WindowPlacementOptions.None, 
					ShowCommand = WindowShowStyle.ShowNormal 
				};
			}
		}

		#region Properties

		/// <summary>
		/// Gets or sets the options for the window.
		/// </summary>
		public WindowPlacementOptions Options { get; set; }

		/// <summary>
		/// Gets or sets the length, in bytes, of the structure.
		/// </summary>
		public uint Length { get; set; }

		/// <summary>
		/// Gets or sets the maximum postion of the window in its maximized state.
		/// </summary>
		public PointSettings MaxPosition { get; set; }

		/// <summary>
		/// Gets or sets the minimum postion of the window in its minimized state.
		/// </summary>
		public PointSettings MinPosition { get; set; }

		/// <summary>
		/// Gets or sets the postion of the window in its normal state.
		/// </summary>
		public RectangleSettings NormalPosition { get; set; }
		
		/// <summary>
		/// Gets or sets the current show command.
		/// </summary>
		public WindowShowStyle ShowCommand { get; set; }

		/// <summary>
		/// Gets if the this instance is "default".
		/// </summary>
		public bool IsDefault
		{
			// Every field is compared with Empty, so a parsed value whose fields all match Empty
			// also counts as default.
			get { return Equals(Empty); }
		}

		#endregion

		#region Operator Overloads

		public static bool operator ==(WindowPlacementSettings setting1, WindowPlacementSettings setting2)
		{
			return (setting1.Equals(setting2));
		}

		public static bool operator !=(WindowPlacementSettings setting1, WindowPlacementSettings setting2)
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
		public bool Equals(WindowPlacementSettings other)
		{
			// All six fields take part. GetHashCode must use the same set so that equal values
			// hash alike.
			return Length == other.Length &&
				MaxPosition == other.MaxPosition &&
				MinPosition == other.MinPosition &&
				NormalPosition == other.NormalPosition &&
				Options == other.Options &&
				ShowCommand == other.ShowCommand;
		}

		/// <summary>
		/// Determines whether the specified Object is equal to the current Object.
		/// </summary>
		/// <param name="obj">The Object to compare with the current Object.</param>
		/// <returns>true if the specified Object is equal to the current Object; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			if (obj is WindowPlacementSettings)
			{
				WindowPlacementSettings other = (WindowPlacementSettings)obj;
				return Equals(other);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return Length.GetHashCode() ^
				MaxPosition.GetHashCode() ^
				MinPosition.GetHashCode() ^
				NormalPosition.GetHashCode() ^
				Options.GetHashCode() ^
				ShowCommand.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, 
				"Length={0},MaxPosition={1},MinPosition={2},NormalPosition={3},Options={4},ShowCommand={5}", 
				Length, 
				MaxPosition, 
				MinPosition, 
				NormalPosition, 
				Options, 
				ShowCommand);
		}

		#endregion

		/// <summary>
		/// Method that converts the settings object into string format.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		internal static string Convert(WindowPlacementSettings value)
		{
			// The point and rectangle parts are converted first and placed last in the output, in
			// min, max, normal order.
			var min = PointSettings.Convert(value.MinPosition);
			var max = PointSettings.Convert(value.MaxPosition);
			var rectangle = RectangleSettings.Convert(value.NormalPosition);

			// Field order must match the group order of the expression in Parse. Enums are written
			// as unsigned numbers so the text does not depend on member names, and invariant
			// culture keeps it independent of the user's locale.
			return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4},{5}",
				value.Length, (uint)value.Options, (uint)value.ShowCommand, min, max, rectangle);
		}

		internal static WindowPlacementSettings Parse(string value)
		{
			// Null, empty or non-matching text returns this default-constructed value.
			var setting = new WindowPlacementSettings();
			if (!string.IsNullOrEmpty(value))
			{
				// Groups follow Convert's order. Each point group spans one comma and the
				// rectangle group spans three, so the expression needs at least eleven
				// comma-separated parts to match.
				string expression = @"(?<Length>.+),(?<Options>.+),(?<ShowCommand>.+),(?<MinPosition>.+,.+),(?<MaxPosition>.+,.+),(?<NormalPosition>.+,.+,.+,.+)";
				Match match = Regex.Match(value, expression);
				if (match.Success)
				{
					// If one number fails to convert, the fields assigned before it keep their
					// parsed values and the rest stay at their defaults.
					try
					{
						setting.Length = System.Convert.ToUInt32(match.Groups["Length"].Value, CultureInfo.InvariantCulture);
						setting.Options = (WindowPlacementOptions)System.Convert.ToUInt32(match.Groups["Options"].Value, CultureInfo.InvariantCulture);
						setting.ShowCommand = (WindowShowStyle)System.Convert.ToUInt32(match.Groups["ShowCommand"].Value, CultureInfo.InvariantCulture);
						setting.MinPosition = PointSettings.Parse(match.Groups["MinPosition"].Value);
						setting.MaxPosition = PointSettings.Parse(match.Groups["MaxPosition"].Value);
						setting.NormalPosition = RectangleSettings.Parse(match.Groups["NormalPosition"].Value);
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
