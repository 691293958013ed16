/*
 * Finds the first column with the given known field type and returns its FieldName, or an empty
 * string when none matches.
 */
using System.Collections.ObjectModel;
using System.Linq;
using renlaVio.Bridge.Common;

namespace renlaVio.Bridge.Core.Model
{
    public class ColumnInfoCollection : Collection<ColumnInfo>
    {
        public string GetColumn(ItemVariableKnownFieldType type)
        {
            var col = Items.FirstOrDefault(a => a.KnownFieldType == type);
            if (col == null) return string.Empty;

            return col.FieldName;
        }
    }
}
