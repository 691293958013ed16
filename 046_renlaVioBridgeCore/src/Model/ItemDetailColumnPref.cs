/*
 * A column preference as a name and a string value, read and written through the
 * ItemDetailColumnPref keyword map in ModelSchema; ItemDetailPref stores serialized
 * ItemDetailCacheInfo text in Value.
 */
using renlaVio.Bridge.DataProvider;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Model
{
    public class ItemDetailColumnPref : IRStreamable
    {
        public string ColumnName { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// Properties may arrive in any order; each recognised keyword overwrites its property, so
        /// the last occurrence wins.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                int id = reader.GetPropertyId(ModelSchema.ItemDetailColumnPrefKeywordArray);
                switch (id)
                {
                    case (int)ItemDetailColumnPrefProperty.ColId:
                        ColumnName = reader.ReadString();
                        break;
                    case (int)ItemDetailColumnPrefProperty.Value:
                        Value = reader.ReadString();
                        break;
                }
            }
        }

        public void StreamOut(RStrmOut writer)
        {
            // Output order follows the keyword map, and both properties are written on every call.
            foreach (var kwd in ModelSchema.ItemDetailColumnPrefKeywordArray.RKwdCollection)
            {
                string name = kwd.Name;
                int id = kwd.Id;
                switch (id)
                {
                    case (int)ItemDetailColumnPrefProperty.ColId:
                        writer.WriteString(name, ColumnName);
                        break;
                    case (int)ItemDetailColumnPrefProperty.Value:
                        writer.WriteString(name, Value);
                        break;
                }
            }
        }
    }
}
