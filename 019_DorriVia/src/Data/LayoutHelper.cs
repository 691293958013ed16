/*
 * Holds naming values for spreadsheet layout files and decides whether two layout payloads have
 * the same content. EqualContents works in escalating steps: first a byte-for-byte match, then
 * both payloads are decoded to text so empty input can be settled, and last both are parsed as XML
 * and compared structurally. A null payload is handled as an empty array throughout, so two nulls,
 * or a null and an empty array, compare equal.
 */
using Sage;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Linq;

namespace DorriVia.Data
{
    internal static class LayoutHelper
    {
        private const string DefaultPrefix = "SsLayout_";
        private const string SharedPrefix = "SsSharedLayout_";
        
        internal static string FileExtension { get { return ".xds"; } }
        internal static string LayoutNameAttributeName { get { return "LayoutName"; } }
        internal static string CommentAttributeName { get { return nameof(SpreadsheetLayoutEntity.Comment); } }
        internal static string FixedKeysAttributeName { get { return "FixedKeys"; } }

        /// <summary>
        /// Picks the file-name prefix for a layout, so shared and per-user layouts use different
        /// names.
        /// </summary>
        internal static string GetSpreadsheetLayoutFilePrefix(bool shared)
        {
            return shared ? SharedPrefix : DefaultPrefix;
        }

        internal static bool EqualContents(byte[] value1, byte[] value2)
        {
            // Check for standard array comparison, may work for simple content (disregarding whitespace)
            // Treat as empty byte arrays if null
            byte[] xmlArray1 = value1 ?? new byte[0];
            byte[] xmlArray2 = value2 ?? new byte[0];
            if (xmlArray1.SequenceEqual(xmlArray2))
            {
                return true;
            }
            
            // Decodes with the platform default encoding, so the text, and therefore the result,
            // depends on the machine's encoding settings.
            string data1 = System.Text.Encoding.Default.GetString(xmlArray1);
            string data2 = System.Text.Encoding.Default.GetString(xmlArray2);
            // Handle empty/null as equal.
            if (string.IsNullOrEmpty(data1) && string.IsNullOrEmpty(data2))
            {
                return true;
            }
            // Handle empty/null as not-equal.
            if (string.IsNullOrEmpty(data1) || string.IsNullOrEmpty(data2))
            {
                return false;
            }
            try
            {
                // Parse keeps only the element structure and drops insignificant whitespace by
                // default, so "<a> <b/></a>" and "<a><b/></a>" compare equal even though their
                // bytes differ; content without a single root element throws and falls to the
                // catch.
                var element1 = System.Xml.Linq.XElement.Parse(data1);
                var element2 = System.Xml.Linq.XElement.Parse(data2);
                // Compare the parsed xml structures
                return System.Xml.Linq.XNode.DeepEquals(element1, element2);
            }
            catch (Exception ex) when (ExceptionHelper.IsCatchableExceptionType(ex))
            {
                // Content that cannot be parsed is treated as not equal.
            }

            // Reached only when parsing failed with a catchable exception.
            return false;
        }
    }
}
