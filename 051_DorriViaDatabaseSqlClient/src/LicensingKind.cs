/*
 * Three licensing kinds, numbered implicitly from zero, so LicenseServer is the default value.
 */
using System.Runtime.CompilerServices;

namespace DorriVia.Database.SqlClient
{
    public enum LicensingKind
    {
        LicenseServer,
        File,
        Demo
    }
}
