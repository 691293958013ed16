/*
 * A list of name/value pairs that is written to and read from the R stream format as repeated
 * "Itm" objects, each holding one ItemDetailCacheInfoLineItem. Add works as an upsert by name, and
 * TryGetValue reads the first match. ItemDetailPref stores the serialized text as the value of a
 * column preference.
 */
using System.Collections.Generic;
using System.Linq;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Model
{
    public class ItemDetailCacheInfo : IRStreamable
    {
        private List<ItemDetailCacheInfoLineItem> _variableValueCollection;
        public List<ItemDetailCacheInfoLineItem> VariableValueCollection
        {
            // Created on first read, and again after null is assigned, so callers never see null.
            get { return _variableValueCollection ?? (_variableValueCollection = new List<ItemDetailCacheInfoLineItem>()); }
            set { _variableValueCollection = value; }
        }

        internal static RKwdMap ItemDetailCacheInfoKeywordArray = new RKwdMap(new RKwd[]
           { 
                new RKwd((int)ItemDetailCacheInfoProperty.Itm, ItemDetailCacheInfoProperty.Itm.ToString())
           });

        internal enum ItemDetailCacheInfoProperty
        {
            Itm,
        }

        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                // Only the Itm keyword is matched. Each Itm object is appended as it is read, so a
                // stream that repeats a name keeps both entries.
                int id = reader.GetPropertyId(ItemDetailCacheInfoKeywordArray);
                switch (id)
                {
                    case (int)ItemDetailCacheInfoProperty.Itm:
                        ItemDetailCacheInfoLineItem itm = new ItemDetailCacheInfoLineItem();
                        itm.StreamIn(reader);
                        this.VariableValueCollection.Add(itm);
                        break;
                }
            }
        }

        public void StreamOut(RStrmOut writer)
        {
            // Walking the keyword map writes one "Itm" object per line item, in list order; an
            // empty list writes nothing.
            foreach (var kwd in ItemDetailCacheInfoKeywordArray.RKwdCollection)
            {
                string name = kwd.Name;
                int id = kwd.Id;
                switch (id)
                {
                    case (int)ItemDetailCacheInfoProperty.Itm:
                        {
                            foreach (ItemDetailCacheInfoLineItem _itm in this.VariableValueCollection)
                            {
                                writer.ObjectBegin(name);

                                _itm.StreamOut(writer);
                                writer.ObjectEnd();
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Matches the first entry by exact, case-sensitive name. On a miss the value is the empty
        /// string and the result is false, so an empty value alone does not mean the name is
        /// absent.
        /// </summary>
        public bool TryGetValue(string key, out string value)
        {
            value = string.Empty;
            ItemDetailCacheInfoLineItem result = this.VariableValueCollection.FirstOrDefault(a => a.Name == key);
            if (result != null)
            {
                value = result.Value;
            }
            return result != null;
        }

        /// <summary>
        /// Replaces the value of the first entry with this name, or else appends a new one:
        /// Add("W","5") then Add("W","7") leaves a single W = 7.
        /// </summary>
        public void Add(string name, string value)
        {
            ItemDetailCacheInfoLineItem result = this.VariableValueCollection.FirstOrDefault(a => a.Name == name);
            if (result != null)
            {
                result.Value = value;
            }
            else
            {
                this.VariableValueCollection.Add(
                    new ItemDetailCacheInfoLineItem()
                    {
                        Name = name,
                        Value = value
                    });
            }
        }
    }
}
