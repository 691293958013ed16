using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Sage.Preferences
{
	/// <summary>
	/// A point stored as "X,Y".
	/// </summary>
	[TypeConverter(typeof(PreferenceTypeConverter))]
	public struct PointSettings
	{
		public static PointSettings Empty => new PointSettings();

		public int X { get; set; }

		public int Y { get; set; }

		public static bool operator ==(PointSettings setting1, PointSettings setting2) => setting1.Equals(setting2);

		public static bool operator !=(PointSettings setting1, PointSettings setting2) => !setting1.Equals(setting2);

		public override bool Equals(object obj) => obj is PointSettings other && X == other.X && Y == other.Y;

		public override int GetHashCode() => X ^ Y;

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "X={0},Y={1}", X, Y);

		public static string Convert(PointSettings value)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0},{1}", value.X, value.Y);
		}

		/// <summary>
		/// Text that does not hold two whole numbers gives Empty.
		/// </summary>
		public static PointSettings Parse(string value)
		{
			int[] parts = PreferenceTypeConverter.ParseNumbers(value, 2);
			return parts == null ? Empty : new PointSettings { X = parts[0], Y = parts[1] };
		}
	}

	/// <summary>
	/// A rectangle by its edges, stored as "Left,Top,Right,Bottom".
	/// </summary>
	[TypeConverter(typeof(PreferenceTypeConverter))]
	public struct RectangleSettings
	{
		public static RectangleSettings Empty => new RectangleSettings();

		/// <summary>
		/// A normal window at 0,0 of the default window size.
		/// </summary>
		public static RectangleSettings DefaultWindowRectangle =>
			new RectangleSettings { Right = WindowSettings.DefaultWidth, Bottom = WindowSettings.DefaultHeight };

		public int Left { get; set; }

		public int Top { get; set; }

		public int Right { get; set; }

		public int Bottom { get; set; }

		public static bool operator ==(RectangleSettings setting1, RectangleSettings setting2) => setting1.Equals(setting2);

		public static bool operator !=(RectangleSettings setting1, RectangleSettings setting2) => !setting1.Equals(setting2);

		public override bool Equals(object obj) =>
			obj is RectangleSettings other && Left == other.Left && Top == other.Top && Right == other.Right && Bottom == other.Bottom;

		public override int GetHashCode() => Left ^ Top ^ Right ^ Bottom;

		public override string ToString() =>
			string.Format(CultureInfo.InvariantCulture, "Left={0},Top={1},Right={2},Bottom={3}", Left, Top, Right, Bottom);

		public static string Convert(RectangleSettings value)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", value.Left, value.Top, value.Right, value.Bottom);
		}

		/// <summary>
		/// Text that does not hold four whole numbers gives Empty.
		/// </summary>
		public static RectangleSettings Parse(string value)
		{
			int[] parts = PreferenceTypeConverter.ParseNumbers(value, 4);
			return parts == null ? Empty : new RectangleSettings { Left = parts[0], Top = parts[1], Right = parts[2], Bottom = parts[3] };
		}
	}

	/// <summary>
	/// A font as the Windows LOGFONT fields, stored as its 13 numbers and the face name, e.g.
	/// "-13,0,0,0,700,255,0,0,0,3,2,1,34,Arial" (height -13, bold, italic, Arial).
	/// </summary>
	[TypeConverter(typeof(PreferenceTypeConverter))]
	public struct FontSettings
	{
		private const string RegexPattern = @"^(?<Numbers>(-?\d+,){13})(?<FaceName>.*)$";

		public static FontSettings Empty => new FontSettings();

		public int Height { get; set; }

		public int Width { get; set; }

		public int Escapement { get; set; }

		public int Orientation { get; set; }

		public int Weight { get; set; }

		public byte Italic { get; set; }

		public byte Underline { get; set; }

		public byte StrikeOut { get; set; }

		public byte CharSet { get; set; }

		public byte OutPrecision { get; set; }

		public byte ClipPrecision { get; set; }

		public byte Quality { get; set; }

		public byte PitchAndFamily { get; set; }

		public string FaceName { get; set; }

		public override string ToString() => Convert(this);

		public static string Convert(FontSettings value)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11},{12},{13}",
				value.Height, value.Width, value.Escapement, value.Orientation, value.Weight, value.Italic, value.Underline,
				value.StrikeOut, value.CharSet, value.OutPrecision, value.ClipPrecision, value.Quality, value.PitchAndFamily, value.FaceName);
		}

		/// <summary>
		/// Text not in that form, or with a number out of range, gives Empty.
		/// </summary>
		public static FontSettings Parse(string value)
		{
			Match match = string.IsNullOrEmpty(value) ? Match.Empty : Regex.Match(value, RegexPattern);
			if (!match.Success)
			{
				return Empty;
			}

			try
			{
				string[] n = match.Groups["Numbers"].Value.TrimEnd(',').Split(',');
				return new FontSettings
				{
					Height = int.Parse(n[0], CultureInfo.InvariantCulture),
					Width = int.Parse(n[1], CultureInfo.InvariantCulture),
					Escapement = int.Parse(n[2], CultureInfo.InvariantCulture),
					Orientation = int.Parse(n[3], CultureInfo.InvariantCulture),
					Weight = int.Parse(n[4], CultureInfo.InvariantCulture),
					Italic = byte.Parse(n[5], CultureInfo.InvariantCulture),
					Underline = byte.Parse(n[6], CultureInfo.InvariantCulture),
					StrikeOut = byte.Parse(n[7], CultureInfo.InvariantCulture),
					CharSet = byte.Parse(n[8], CultureInfo.InvariantCulture),
					OutPrecision = byte.Parse(n[9], CultureInfo.InvariantCulture),
					ClipPrecision = byte.Parse(n[10], CultureInfo.InvariantCulture),
					Quality = byte.Parse(n[11], CultureInfo.InvariantCulture),
					PitchAndFamily = byte.Parse(n[12], CultureInfo.InvariantCulture),
					FaceName = match.Groups["FaceName"].Value
				};
			}
			catch (OverflowException)
			{
				return Empty;
			}
		}
	}

	/// <summary>
	/// How text is drawn: back and fore colours ("R,G,B") and font (FontSettings text), each kept
	/// as its stored string, plus which of them printing ignores. Stored as
	/// "Ignore|Back|Fore|Font".
	/// </summary>
	[TypeConverter(typeof(PreferenceTypeConverter))]
	public struct TextSettings
	{
		private const string RegexPattern = @"^(?<Ignore>\d+)\|(?<Back>[^|]*)\|(?<Fore>[^|]*)\|(?<Font>.*)$";

		public static TextSettings Empty => new TextSettings();

		public string BackgroundColorName { get; set; }

		public string ForegroundColorName { get; set; }

		public string FontName { get; set; }

		public TextIgnoreOptions Ignore { get; set; }

		public override string ToString() => Convert(this);

		public static string Convert(TextSettings value)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}",
				(int)value.Ignore, value.BackgroundColorName, value.ForegroundColorName, value.FontName);
		}

		/// <summary>
		/// Text not in that form gives Empty.
		/// </summary>
		public static TextSettings Parse(string value)
		{
			Match match = string.IsNullOrEmpty(value) ? Match.Empty : Regex.Match(value, RegexPattern);
			if (!match.Success || !int.TryParse(match.Groups["Ignore"].Value, NumberStyles.None, CultureInfo.InvariantCulture, out int ignore))
			{
				return Empty;
			}

			return new TextSettings
			{
				Ignore = (TextIgnoreOptions)ignore,
				BackgroundColorName = match.Groups["Back"].Value,
				ForegroundColorName = match.Groups["Fore"].Value,
				FontName = match.Groups["Font"].Value
			};
		}
	}

	/// <summary>
	/// Converts the preference structs to and from their stored text through the type's own
	/// static Convert and Parse, and any other type through its standard converter.
	/// </summary>
	public class PreferenceTypeConverter : TypeConverter
	{
		private const BindingFlags StaticMembers = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		private readonly Type type;

		public PreferenceTypeConverter(Type type)
		{
			this.type = type;
		}

		/// <summary>
		/// Turns stored text back into a value of the given type; an array type is read as Base64
		/// bytes, the form BasePreferences stores arrays in.
		/// </summary>
		public static object ConvertGenericObject(Type type, string value)
		{
			if (type.IsArray)
			{
				return System.Convert.FromBase64String(value);
			}

			return TypeDescriptor.GetConverter(type).ConvertFromString(value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string text)
			{
				return this.type.GetMethod("Parse", StaticMembers, null, new[] { typeof(string) }, null).Invoke(null, new object[] { text });
			}

			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value != null && value.GetType() == this.type)
			{
				return (string)this.type.GetMethod("Convert", StaticMembers, null, new[] { this.type }, null).Invoke(null, new[] { value });
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// The comma-separated whole numbers of the text, or null unless there are exactly count.
		/// </summary>
		internal static int[] ParseNumbers(string value, int count)
		{
			string[] parts = (value ?? string.Empty).Split(',');
			if (parts.Length != count)
			{
				return null;
			}

			int[] numbers = new int[count];
			for (int i = 0; i < count; i++)
			{
				if (!int.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out numbers[i]))
				{
					return null;
				}
			}

			return numbers;
		}
	}
}
