/*
 * Keeps per-item detail preferences as a list of ItemDetailColumnPref entries keyed by ColumnName,
 * where each Value is the serialized text of an ItemDetailCacheInfo holding variable name/value
 * pairs. Saving or reading one variable means deserializing that text, changing or reading the
 * pairs, and serializing again. A reserved "#M#" entry holds manually entered fill-column values:
 * they are loaded into a dictionary on the first cache call, changed only in memory by the cache
 * methods, and written back into "#M#" when StreamOut runs. Until then the "#M#" text in the list
 * is out of date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using renlaVio.Bridge.DataProvider;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Model
{
    public class ItemDetailPref : IRStreamable
    {
        /// <summary>
        /// Created on first read, and again after null is assigned, so it never returns null.
        /// </summary>
        public List<ItemDetailColumnPref> ItemDetailColumnPrefCollection
        {
            get
            {
                if (_itemDetailColumnPrefCollection == null)
                {
                    _itemDetailColumnPrefCollection = new List<ItemDetailColumnPref>();
                }
                return _itemDetailColumnPrefCollection;
            }
            set
            {
                _itemDetailColumnPrefCollection = value;
            }
        }

        /// <summary>
        /// itemId is matched exactly against ColumnName. A first Save("I1","W","5") creates entry
        /// I1 with one pair; a later Save("I1","W","7") reads I1 back, replaces W with 7 and
        /// rewrites the whole text, while the other pairs in I1 keep their values.
        /// </summary>
        public void SaveItemDetailPreference(string itemId, string variableName, string value)
        {
            ItemDetailColumnPref itemDetailColumnPref = null;
            itemDetailColumnPref = ItemDetailColumnPrefCollection.FirstOrDefault(item => item.ColumnName == itemId);
            if (itemDetailColumnPref == null)
            {
                itemDetailColumnPref = new ItemDetailColumnPref() { ColumnName = itemId };
                ItemDetailCacheInfo _itemDetailInfo = new ItemDetailCacheInfo();
                _itemDetailInfo.Add(variableName, value);
                RStringWriter writer = new RStringWriter();
                _itemDetailInfo.StreamOut(writer);
                itemDetailColumnPref.Value = writer.GetText();
                this.ItemDetailColumnPrefCollection.Add(itemDetailColumnPref);
            }
            else
            {
                string contents = itemDetailColumnPref.Value;
                // The value is copied to a local because the reader takes its text by ref, and a
                // property cannot be passed by ref.
                RStringReader reader = new RStringReader(ref contents);
                ItemDetailCacheInfo _itemDetailInfo = new ItemDetailCacheInfo();
                _itemDetailInfo.StreamIn(reader);
                _itemDetailInfo.Add(variableName, value);
                RStringWriter writer = new RStringWriter();
                _itemDetailInfo.StreamOut(writer);
                itemDetailColumnPref.Value = writer.GetText();
            }
        }

        private List<ItemDetailColumnPref> _itemDetailColumnPrefCollection;

        /// <summary>
        /// Null until a cache method first runs InitializeManualFillColumnCache; keys are variable
        /// names, compared ordinally and case-sensitively by the default string comparer.
        /// </summary>
        private Dictionary<string, FillColumnManualValueInfo> _fillColumnManualValueCache;

        /// <summary>
        /// ColumnName reserved for the manual-entry pairs. TryGetItemDetailPreference and
        /// SaveItemDetailPreference do not exclude it, so passing this id reaches the same entry.
        /// </summary>
        private const string manualEntryKeyName = "#M#";

        /// <summary>
        /// Appends to any entries already present and leaves the fill-column cache as it is, so on
        /// an instance whose cache is already loaded the cache is not refreshed.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                int id = reader.GetPropertyId(ModelSchema.ItemDetailPrefKeywordArray);
                switch (id)
                {
                    case (int)ItemDetailPrefProperty.Column:
                        var prefValue = new ItemDetailColumnPref();
                        prefValue.StreamIn(reader);
                        this.ItemDetailColumnPrefCollection.Add(prefValue);
                        break;
                }
            }
        }

        public void StreamOut(RStrmOut writer)
        {
            // Only a loaded cache is written back; if no cache method ran, the stored "#M#" text
            // goes out unchanged. Only each value's text is kept, so IsAppliedInCurrentSession is
            // lost and reloaded entries come back as false. A loaded but empty cache still
            // overwrites "#M#" with the text of an empty pair list.
            if (_fillColumnManualValueCache != null)
            {
                var iteams = new ItemDetailCacheInfo();
                foreach (var item in _fillColumnManualValueCache)
                {
                    iteams.VariableValueCollection.Add(new ItemDetailCacheInfoLineItem()
                    {
                        Name = item.Key,
                        Value = item.Value.Value
                    });
                }
                RStringWriter writerItems = new RStringWriter();
                iteams.StreamOut(writerItems);
                String valuesToSync = writerItems.GetText();

                // This changes the list itself, so StreamOut alters the object it writes: a newly
                // added "#M#" entry stays in ItemDetailColumnPrefCollection afterwards.
                var prefForManualEntry = this.ItemDetailColumnPrefCollection.FirstOrDefault(item => item.ColumnName == manualEntryKeyName);
                if (prefForManualEntry != null)
                {
                    prefForManualEntry.Value = valuesToSync;
                }
                else
                {
                    this.ItemDetailColumnPrefCollection.Add(new ItemDetailColumnPref()
                    {
                        ColumnName = manualEntryKeyName,
                        Value = valuesToSync
                    });
                }
            }
            foreach (var kwd in ModelSchema.ItemDetailPrefKeywordArray.RKwdCollection)
            {
                string name = kwd.Name;
                int id = kwd.Id;
                switch (id)
                {
                    case (int)ItemDetailPrefProperty.Column:
                        {
                            
                            foreach (ItemDetailColumnPref itm in this.ItemDetailColumnPrefCollection)
                            {
                                writer.ObjectBegin(name);
                                itm.StreamOut(writer);
                                writer.ObjectEnd();
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Each call deserializes a fresh ItemDetailCacheInfo, so edits to the returned object are
        /// lost unless written back through SaveItemDetailPreference. On a miss the result is false
        /// and value is null.
        /// </summary>
        public bool TryGetItemDetailPreference(string itemId, out ItemDetailCacheInfo value)
        {
            value = null;

            ItemDetailColumnPref itemDetailColumnPref = null;
            itemDetailColumnPref = ItemDetailColumnPrefCollection.FirstOrDefault(item => item.ColumnName == itemId);
            if (itemDetailColumnPref != null)
            {
                string contents = itemDetailColumnPref.Value;
                value = new ItemDetailCacheInfo();
                value.StreamIn(new RStringReader(ref contents));
            }

            return itemDetailColumnPref != null;
        }

        
        /// <summary>
        /// Gets the last successful manual value entered for a column assignment key
        /// </summary>
        /// <param name="variableName">Name of the takeoff variable</param>
        /// <param name="result">FillColumnManualValueInfo instance having the result if key matching is found else null</param>
        /// <returns></returns>
        public bool GetValueFromFillColumnCache(string variableName, out FillColumnManualValueInfo result)
        {
            result = null;

            // The cache is built from the "#M#" text as last stored only if it was never loaded;
            // an emptied cache stays empty.
            if (_fillColumnManualValueCache == null || !_fillColumnManualValueCache.Any())
            {
                InitializeManualFillColumnCache();
            }

            // Returns the cached instance itself, so changing its Value changes what StreamOut
            // writes later.
            if (_fillColumnManualValueCache.ContainsKey(variableName))
            {
                result = _fillColumnManualValueCache[variableName];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Remove a value from cache
        /// </summary>
        /// <param name="variableName">Name of the takeoff variable</param>
        public void RemoveValueFromFillColumnCache(string variableName)
        {
            if (_fillColumnManualValueCache == null || !_fillColumnManualValueCache.Any())
            {
                InitializeManualFillColumnCache();
            }
            if (_fillColumnManualValueCache.ContainsKey(variableName))
            {
                _fillColumnManualValueCache.Remove(variableName);
            }
        }
        
        /// <summary>
        /// Confirms if a assignment exists for a specified key
        /// </summary>
        /// <param name="variableName">Name of the takeoff variable</param>
        /// <returns></returns>
        public bool HasFillColumnCacheValue(string variableName)
        {
            if (_fillColumnManualValueCache == null || !_fillColumnManualValueCache.Any())
            {
                InitializeManualFillColumnCache();
            }
            return this._fillColumnManualValueCache.ContainsKey(variableName);
        }

        /// <summary>
        /// Add a report column assignment to the FillColumn cache
        /// </summary>
        /// <param name="variableName">Name of the takeoff variable</param>
        /// <param name="value">Report column value</param>
        public void AddFillColumnCacheEntry(string variableName, string value)
        {
            // Any earlier value for the name is dropped first, and a non-empty value is then
            // stored flagged as applied in this session. So AddFillColumnCacheEntry("W","7")
            // replaces W, while "" or null as the value only removes it. A null variableName makes
            // the dictionary throw ArgumentNullException.
            if (_fillColumnManualValueCache == null || !_fillColumnManualValueCache.Any())
            {
                InitializeManualFillColumnCache();
            }

            if (_fillColumnManualValueCache.ContainsKey(variableName))
            {
                _fillColumnManualValueCache.Remove(variableName);
            }

            if (!string.IsNullOrEmpty(value))
            {
                _fillColumnManualValueCache.Add(variableName, new FillColumnManualValueInfo(value, true));
            }
        }

        /// <summary>
        /// Builds the dictionary only while it is null, from the "#M#" entry as it stands, and
        /// marks every loaded value as not applied this session. A missing entry or empty text
        /// gives an empty dictionary. Two pairs with the same name in the stored text make
        /// Dictionary.Add throw ArgumentException; text that StreamOut writes from the dictionary
        /// never has such repeats.
        /// </summary>
        private void InitializeManualFillColumnCache()
        {
            if (_fillColumnManualValueCache == null)
            {
                _fillColumnManualValueCache = new Dictionary<string, FillColumnManualValueInfo>();
                var prefForManualEntry = ItemDetailColumnPrefCollection.FirstOrDefault(item => item.ColumnName == manualEntryKeyName);
                if (prefForManualEntry != null)
                {
                    var columnConfigurationForManualEntry = prefForManualEntry.Value;
                    var value = new ItemDetailCacheInfo();

                    if (!string.IsNullOrEmpty(columnConfigurationForManualEntry))
                    {
                        value.StreamIn(new RStringReader(ref columnConfigurationForManualEntry));
                        foreach (var valueCollection in value.VariableValueCollection)
                        {
                            _fillColumnManualValueCache.Add(valueCollection.Name, new FillColumnManualValueInfo(valueCollection.Value, false));
                        }
                    }
                }
            }
        }
    }
}
