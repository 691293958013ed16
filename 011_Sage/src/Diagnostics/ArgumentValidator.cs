/*
 * Checks method arguments and throws the standard argument exceptions, each with a message formed
 * as the source, a colon, then a resource text. ValidateNonEmptyString runs the null check first,
 * so a null string raises ArgumentNullException rather than ArgumentException.
 */
namespace Sage.Diagnostics
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Argument checks that throw with the parameter name and the source (class) that received the
    /// bad value.
    /// </summary>
    public static class ArgumentValidator
    {
        public static void ValidateNonNullReference(object argument, string argumentName, string source)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(argumentName, Message(Strings.NullReferenceErrorFormat, source));
            }
        }

        public static void ValidateNonEmptyString(string argument, string argumentName, string source)
        {
            ValidateNonNullReference(argument, argumentName, source);
            if (argument.Length == 0)
            {
                throw new ArgumentException(Message(Strings.EmptyStringErrorFormat, source), argumentName);
            }
        }

        /// <summary>
        /// Takes the name before the value, unlike the other checks. Null passes. With
        /// maximumLength 10, an 11-character string throws and reports 11 as the actual value.
        /// </summary>
        public static void ValidateMaxStringLength(string argumentName, string argument, string source, int maximumLength)
        {
            if (argument != null && argument.Length > maximumLength)
            {
                throw new ArgumentOutOfRangeException(argumentName, argument.Length,
                    Message(string.Format(CultureInfo.CurrentCulture, Strings.AboveMaximumIntErrorFormat, maximumLength), source));
            }
        }

        private static string Message(string text, string source)
        {
            // For example, source "Estimate" and text "x" give "Estimate: x".
            return string.Format(CultureInfo.CurrentCulture, "{0}: {1}", source, text);
        }
    }
}
