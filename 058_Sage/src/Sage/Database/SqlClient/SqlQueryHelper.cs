using System;

namespace Sage.Database.SqlClient
{
    /// <summary>
    /// Helper class for bulding parts of Sql Queries.
    /// </summary>
    public static class SqlQueryHelper
    {
        #region Public

        /// <summary>
        /// Doubling a single quote character within the text.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string DoubleSingleQuotes(string text)
        {
            // Null is rejected rather than mapped to an empty string, so callers cannot silently
            // embed nothing in a literal.
            if (text == null)
            {
                throw new ArgumentNullException(nameof(text));
            }

            // Every single quote is doubled, for example O'Brien becomes O''Brien. Applying it
            // twice would double the quotes again.
            return text.Replace(@"'", @"''");
        }

        /// <summary>
        /// Doubling a closing bracket character within the text.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string DoubleCloseBrace(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException(nameof(text));
            }

            // Only the closing bracket is doubled, for example a]b becomes a]]b. The result is
            // meant to sit inside [ ] delimiters, which the caller adds.
            return text.Replace(@"]", @"]]");
        }

        #endregion Public
    }
}
