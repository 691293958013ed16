/*
 * One name/value pair of an ItemDetailCacheInfo, stored in the R stream under the short keywords
 * "Id" for Name and "Vl" for Value.
 */
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Model
{
    public class ItemDetailCacheInfoLineItem : IRStreamable
    {
        public string Name { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// The keyword text comes from the enum member names, so renaming Id or Vl changes the
        /// stored keywords, and older text would no longer be read into these properties.
        /// </summary>
        internal static RKwdMap ItemDetailCacheInfoLineItemKeywordArray = new RKwdMap(new RKwd[]
           { 
                new RKwd((int)ItemDetailCacheInfoLineItemProperty.Id, ItemDetailCacheInfoLineItemProperty.Id.ToString()),
                new RKwd((int)ItemDetailCacheInfoLineItemProperty.Vl, ItemDetailCacheInfoLineItemProperty.Vl.ToString())
           });

        internal enum ItemDetailCacheInfoLineItemProperty
        {
            Id,
            Vl,
        }

        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                int id = reader.GetPropertyId(ItemDetailCacheInfoLineItemKeywordArray);
                switch (id)
                {
                    case (int)ItemDetailCacheInfoLineItemProperty.Id:
                        Name = reader.ReadString();
                        break;
                    case (int)ItemDetailCacheInfoLineItemProperty.Vl:
                        Value = reader.ReadString();
                        break;
                }
            }
        }

        /// <summary>
        /// Fields are written in keyword-map order, Id then Vl. StreamIn accepts them in any order,
        /// and any keyword it does not match leaves both properties untouched.
        /// </summary>
        public void StreamOut(RStrmOut writer)
        {
            foreach (var kwd in ItemDetailCacheInfoLineItemKeywordArray.RKwdCollection)
            {
                string name = kwd.Name;
                int id = kwd.Id;
                switch (id)
                {
                    case (int)ItemDetailCacheInfoLineItemProperty.Id:
                        writer.WriteString(name, Name);
                        break;
                    case (int)ItemDetailCacheInfoLineItemProperty.Vl:
                        writer.WriteString(name, Value);
                        break;
                }
            }
        }
    }
}
