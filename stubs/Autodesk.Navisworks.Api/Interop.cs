// Stand-in for the viewer's native value conversion (Autodesk.Navisworks.Api.Interop): maps SQLite storage to the .NET types the viewer's provider hands out.
using System;

namespace Autodesk.Navisworks.Api.Interop
{
    internal static class SqliteValues
    {
        internal static object ToDb(object value)
        {
            if (value == null)
                return DBNull.Value;
            return value is Guid guid ? guid.ToByteArray() : value;
        }

        internal static object FromDb(object value, string declaredType)
        {
            if (value == null || value is DBNull)
                return DBNull.Value;
            switch ((declaredType ?? string.Empty).ToLowerInvariant())
            {
                case "guid":
                    return value is byte[] bytes ? new Guid(bytes) : Guid.Parse(value.ToString());
                case "boolean":
                case "bool":
                    return Convert.ToInt64(value) != 0;
                default:
                    return value;
            }
        }
    }
}
