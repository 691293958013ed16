namespace renlaVio.Shared.Utils
{
    using System;
    using System.Globalization;

    /// <summary>
    ///     Useful commonly used methods of number and string type conversion.
    /// </summary>
    public class FormatStrUtility
    {
        /// <summary>
        ///     Convert guid type to string with rounding.
        /// </summary>
        /// <param name="guid">Guid number.</param>
        /// <returns>String round value.</returns>
        public static string GuidToString(Guid guid)
        {
            // "D" gives 32 lower-case hex digits in hyphenated 8-4-4-4-12 groups, without braces.
            return guid.ToString(AppConstants.GuidFormat);
        }

        /// <summary>
        ///     Convert long type to string.
        /// </summary>
        /// <param name="value">Long number.</param>
        /// <returns>String value.</returns>
        public static string Int64ToString(long value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        ///     Convert double type to string.
        /// </summary>
        /// <param name="value">Double number.</param>
        /// <returns>String value.</returns>
        public static string DoubleToString(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        ///     Convert double type to string with rounding.
        /// </summary>
        /// <param name="value">Double number.</param>
        /// <returns>String round value.</returns>
        public static string DoubleToRoundedString(double value)
        {
            // Math.Round defaults to round-half-to-even, so 0.0625 becomes "0.062", not "0.063".
            // The output uses the invariant "." as decimal mark.
            return DoubleToString(Math.Round(value, AppConstants.NumberFractionalDigits));
        }

        /// <summary>
        ///     Convert Boolean type to string.
        /// </summary>
        /// <param name="value">True or false.</param>
        /// <returns>String value.</returns>
        public static string BooleanToString(bool value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        ///     Convert Boolean type to bit string.
        /// </summary>
        /// <param name="value">True or false.</param>
        /// <returns>String value 0 or 1.</returns>
        public static string BooleanToBitString(bool value)
        {
            // true becomes "1" and false becomes "0".
            return Int32ToString(Convert.ToInt32(value));
        }

        /// <summary>
        ///     Convert int type to string.
        /// </summary>
        /// <param name="value">Int number.</param>
        /// <returns>String value.</returns>
        public static string Int32ToString(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        ///     Convert int enum type to string.
        /// </summary>
        /// <param name="portionType">Description portion type.</param>
        /// <returns>String value.</returns>
        public static string PortionTypeToString(DescriptionPortionType portionType)
        {
            // Writes the underlying number: 0, 1 or 2, and "2147483647" for CustomUserDescription.
            return Int32ToString((int) portionType);
        }

        /// <summary>
        ///     Convert double type to specific format string.
        /// </summary>
        /// <param name="value">Double number.</param>
        /// <returns>String value.</returns>
        public static string DoubleToFormatString(double value)
        {
            // "N03" follows the current culture, unlike the invariant methods above. 1234.5 gives
            // "1,234.500" under en-US but other separators elsewhere.
            return value.ToString(AppConstants.NumberFormat);
        }

        /// <summary>
        ///     Convert int type to specific format string.
        /// </summary>
        /// <param name="value">Int number.</param>
        /// <returns>String value.</returns>
        public static string Int32ToFormatString(int value)
        {
            // Integers also get three decimals: 7 becomes "7.000".
            return value.ToString(AppConstants.NumberFormat);
        }

        /// <summary>
        ///     Convert long type to string.
        /// </summary>
        /// <param name="value">Long number.</param>
        /// <returns>String value.</returns>
        public static string Int64ToFormatString(long value)
        {
            return value.ToString(AppConstants.NumberFormat);
        }

        /// <summary>
        ///     Convert date-time to specific format string.
        /// </summary>
        /// <param name="value">DateTime object.</param>
        /// <returns>String value.</returns>
        public static string DateTimeToFormatString(DateTime value)
        {
            // The dots in the format are literal, so date and time separators do not depend on
            // culture. HH is the 24-hour clock.
            return value.ToString(AppConstants.DateTimePrefixFormat);
        }
    }
}
