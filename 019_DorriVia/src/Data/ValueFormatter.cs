using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace DorriVia.Data
{
	/// <summary>
	/// This class is internal to the data layer classes and exists to handle
	/// strange value formatting intricacies associated with the parameter data.
	/// </summary>
	internal static class ValueFormatter
	{
		internal static string FormatUserTextToDBText(string text, int maximumTextLength, ValueFormatSkipNonDigitMode skipNonDigitMode)
		{
			// Null input is treated as empty, so the method returns an empty string.
			text = text ?? string.Empty;

			string textWithoutSpaces = StripSpaces(text);

			// Make sure it is not empty.
			if (string.IsNullOrEmpty(textWithoutSpaces))
			{
				return string.Empty;
			}

			bool justifyText = IsAllDigits(textWithoutSpaces, skipNonDigitMode);

			// Digit-only input is stripped of all whitespace and padded on the left. For example,
			// " 12 3" with length 6 becomes "   123". Other input keeps its inner spaces and loses
			// only trailing whitespace, so "AB 1 " becomes "AB 1".
			return justifyText ? RightJustify(textWithoutSpaces, maximumTextLength) : text.TrimEnd(new char[0]);
		}

		/// <summary>
		/// Returns a string that has been right justified within a space of a certain length.
		/// If the original value is too long, it is truncated.
		/// </summary>
		/// <param name="text">The text to right justify.</param>
		/// <param name="desiredTextLength">The desired length of the resulting string.</param>
		/// <returns>Text right justified and spaced format to a desired length.</returns>
		[SuppressMessage("Microsoft.Globalization", "CA1303", Justification = "Strings are never displayed.", Scope = "member", Target = "DorriVia.Data.ValueFormatter.#RightJustify(System.String,System.Int32)")]
		internal static string RightJustify(string text, int desiredTextLength)
		{
			text = text ?? string.Empty;

			int charactersToAdd = desiredTextLength - text.Length;

			if (charactersToAdd > 0)
			{
				return new string(' ', charactersToAdd) + text;
			}

			// Overlong text keeps its leading characters, so "12345" with length 3 becomes "123".
			// A negative length makes Substring throw ArgumentOutOfRangeException.
			return (charactersToAdd == 0) ? text : text.Substring(0, desiredTextLength);
		}

		internal static bool IsAllDigits(string text, ValueFormatSkipNonDigitMode skipNonDigitMode)
		{
			text = text ?? string.Empty;

			bool allDigits = true;
			// An empty string counts as all digits. char.IsDigit also accepts non-ASCII decimal
			// digits.
			for (int charactersIndex = 0; allDigits && charactersIndex < text.Length; charactersIndex++)
			{
				// Only the first '.' is tolerated, so "1.5" passes and "1.5.2" does not.
				if (skipNonDigitMode == ValueFormatSkipNonDigitMode.SkipFirstDecimal && text[charactersIndex] == '.')
				{
					skipNonDigitMode = ValueFormatSkipNonDigitMode.DoNotSkipNonDigits;
				}
				else
				{
					allDigits = char.IsDigit(text, charactersIndex);
				}
			}

			return allDigits;
		}

		internal static string StripSpaces(string text)
		{
			text = text ?? string.Empty;

			StringBuilder sb = new StringBuilder(text);

			// Strip any space characters.
			for (int characterIndex = sb.Length - 1; characterIndex >= 0; characterIndex--)
			{
				if (char.IsWhiteSpace(sb[characterIndex]))
				{
					sb.Remove(characterIndex, 1);
				}
			}

			return sb.ToString();
		}
	}
}
