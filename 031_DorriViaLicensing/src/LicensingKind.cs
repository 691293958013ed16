/*
 * Names three licensing kinds; the attribute hides the enum from editor member lists.
 */
using DorriVia.Licensing.Internal;
using System.ComponentModel;
namespace DorriVia.Licensing
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum LicensingKind
    {
        LicenseServer,
        File,
        Demo,
    }
}
