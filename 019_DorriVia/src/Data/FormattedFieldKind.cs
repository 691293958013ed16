/*
 * Lists the kinds of value a formatted field can hold, and is hidden from editor completion lists.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace DorriVia.Data
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum FormattedFieldKind
    {
        Text,
        Date,
        List,
        Numeric,
    }
}
