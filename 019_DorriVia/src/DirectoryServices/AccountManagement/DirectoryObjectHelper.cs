/*
 * Static helpers that read values from picker results: a case-insensitive test for the user schema
 * class, bounds-checked access to fetched attributes, a formatted info string, and a SID parse
 * that returns null instead of throwing.
 */
using Sage;
using DorriVia.Resources;
using DorriVia.Windows.Forms.ActiveDirectoryObjectPicker;
using System;
using System.Globalization;
using System.Security.Principal;

namespace DorriVia.DirectoryServices.AccountManagement
{
    internal static class DirectoryObjectHelper
    {
        internal static bool IsUserObject(DirectoryObject obj)
        {
            // A null object or a null class name becomes empty, which never matches, so either
            // case yields false.
            string schemaClassName = obj?.SchemaClassName ?? string.Empty;

            return string.Compare(schemaClassName, "user", StringComparison.OrdinalIgnoreCase) == 0;
        }

        internal static string GetStringAttribute(DirectoryObject directoryObj, int index)
        {
            // An index that is negative or past the end returns empty instead of throwing, and a
            // null attribute value also becomes empty.
            if ((index >= 0) && (index < directoryObj.FetchedAttributes.Length))
            {
                return directoryObj.FetchedAttributes[index]?.ToString() ?? string.Empty;
            }

            return string.Empty;
        }

        internal static string GetDirectoryObjInfo(DirectoryObject directoryObj)
        {
            return string.Format(CultureInfo.CurrentCulture, Strings.DirectoryObjectInfoText, directoryObj.Name, directoryObj.Path, directoryObj.Upn);
        }

        internal static SecurityIdentifier TryParseSecurityId(object objBytes)
        {
            byte[] bytes = objBytes as byte[];
            if (bytes == null)
            {
                return null;
            }

            // Arrays outside the SID size limits are rejected before the constructor can throw on
            // them.
            if ((bytes.Length < SecurityIdentifier.MinBinaryLength) ||
                (bytes.Length > SecurityIdentifier.MaxBinaryLength))
            {
                return null;
            }

            try
            {
                return new SecurityIdentifier(bytes, 0);
            }
            catch (Exception ex) when (ExceptionHelper.IsCatchableExceptionType(ex))
            {
                return null;
            }
        }
    }
}
