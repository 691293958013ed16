/*
 * Names what a formatted field applies to, and is hidden from editor completion lists.
 */
using System.ComponentModel;

namespace DorriVia.Data
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum FormattedFieldTarget
    {
        UserDefinedField,

        ProjectType,
        Estimator,
    }
}
