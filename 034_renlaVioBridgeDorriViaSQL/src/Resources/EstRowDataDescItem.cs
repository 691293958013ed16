/*
 * Builds a level 1 resource row that groups items by the leading text of their description, with
 * FirstLetter serving as both the prefix and the ResourceId. Reading Data, or calling Fetch, which
 * goes through it, reloads the children every time. In search mode the row keeps the matching item
 * rows from the context's current search results. Otherwise it builds new item rows from every
 * item in the context. In both cases the matches are added in ascending Desc order.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;
using DorriVia.Data;

namespace renlaVio.Bridge.DorriVia.SQL.Resources
{
    public class EstRowDataDescItem : EstRowData
    {
        #region private fields
        private readonly SageEstimateContext _estimateContext;
        private bool _searchFiltered;

        /// <summary>
        /// The collection is created once and cleared on every load, so a caller holding it sees it
        /// refilled by the next access to Data.
        /// </summary>
        private readonly EstRowDataCollection _data = new EstRowDataCollection(0);
        #endregion

        #region constructor
        internal EstRowDataDescItem(EstimateContext context, EstResSchema schema) : base(schema, true)
        {
            Level = 1;
            _estimateContext = context as SageEstimateContext;
        }
        #endregion

        #region overriden methods,properties
        public override string ResourceId { get { return FirstLetter; } }
        public override EstRowDataCollection Data
        {
            get
            {
                RootLoad();
                return _data;
            }
        }
        #endregion

        #region public properties
        internal string FirstLetter { get; set; }

        #endregion

        #region helper method(s)
        private void RootLoad()
        {
            _searchFiltered = _estimateContext.ResourceSearchActivated;
            var fldDesc = Schema["Description"];

            var itemSortedCollection = new Collection<EstRowDataItem>();
            if (_searchFiltered)
            {
                _data.Clear();
                _estimateContext.ResourceSearchResultCollection.ToList().ForEach(item =>
                {
                    if (item is EstRowDataItem)
                    {
                        var estItem = (EstRowDataItem)item;
                        // A search result matches on either a case-sensitive item code prefix or a
                        // case-insensitive prefix of the trimmed description. For FirstLetter "C",
                        // an item with code "C100" and description "Beam" is kept.
                        if (estItem.ItemCode.StartsWith(FirstLetter) ||
                            estItem.Desc.Trim().StartsWith(FirstLetter, StringComparison.InvariantCultureIgnoreCase))
                        {
                            itemSortedCollection.Add(estItem);
                        }
                    }
                });
            }
            else
            {
                _data.Clear();
                _estimateContext.GetAllItems().ForEach((itemEntity) =>
                {
                    // Items with a null description are skipped because the null-conditional
                    // comparison yields null rather than true. Leading blanks are trimmed first,
                    // so " Concrete" falls under "C".
                    if (itemEntity.Description?.Trim().StartsWith(FirstLetter, StringComparison.InvariantCultureIgnoreCase) == true)
                    {
                        var rowData = new EstRowDataItem(_estimateContext, Schema)
                            {
                                PhaseCode = itemEntity.Phase.PhaseCode,
                                ItemCode = itemEntity.ItemCode,
                                Desc = itemEntity.Description?.Trim()
                            };
                        var tagStr = new RVar();
                        // The Description field keeps the untrimmed text, while Desc, which is
                        // used for sorting, holds the trimmed text.
                        tagStr.SetString(itemEntity.Description);
                        rowData.SetFieldValue(fldDesc, tagStr);
                        itemSortedCollection.Add(rowData);
                    }
                });
            }

            foreach (var itemRowData in itemSortedCollection.OrderBy(a => a.Desc))
            {
                _data.Add(itemRowData);
            }
        }

        public override EstRowDataCollection Fetch()
        {
            return Data;
        }
        #endregion
    }
}
