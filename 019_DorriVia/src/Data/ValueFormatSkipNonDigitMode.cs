/*
 * Non-digit skipping mode for value formatting, with zero skipping nothing.
 */
namespace DorriVia.Data
{
	internal enum ValueFormatSkipNonDigitMode : int
	{
		DoNotSkipNonDigits = 0, 
		SkipFirstDecimal = 1
	}
}
