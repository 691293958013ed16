/*
 * Builds a level 1 resource row for one phase inside a group, identified by GroupPhaseCode joined
 * to PhaseCode, whose children are level 0 item rows. Each access to Data, and Fetch through it,
 * clears and reloads the children. In search mode they come from the level 0 search results whose
 * group and phase codes both equal this row's. Otherwise they come from the context's items for
 * PhaseCode, sorted by item code. One-time items may be added to this row.
 */
using System.Linq;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;
using DorriVia.Data;

namespace renlaVio.Bridge.DorriVia.SQL.Resources
{
    public class EstRowDataIPhase : EstRowData
    {
        #region private fields
        private readonly SageEstimateContext _estimateContext;
        private bool _searchFiltered;

        private readonly EstRowDataCollection _data = new EstRowDataCollection(0);
        #endregion

        #region constructor
        internal EstRowDataIPhase(EstimateContext context, EstResSchema schema) : base(schema, true)
        {
            Level = 1;
            _estimateContext = context as SageEstimateContext;
        }
        #endregion

        #region overriden methods,properties
        /// <summary>
        /// The two codes are joined with no separator, so group "A" and phase "01" give "A01".
        /// </summary>
        public override string ResourceId { get { return $"{GroupPhaseCode}{PhaseCode}"; } }

        public override bool CanAddOneTimeItem(out string error)
        {
            error = string.Empty;
            return true;
        }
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
        public string GroupPhaseCode { get; set; }
        public string PhaseCode { get; set; }
        #endregion

        #region helper method(s)
        private void RootLoad()
        {
            _searchFiltered = _estimateContext.ResourceSearchActivated;
            if (_searchFiltered)
            {
                _data.Clear();
                // Level 0 search results are cast to EstRowDataItem and must match both codes
                // exactly, with case counted; they keep their search order.
                foreach (var dataItem in _estimateContext.ResourceSearchResultCollection.Where(a => a.Level == 0))
                {
                    var itemRow = (EstRowDataItem)dataItem;
                    if (itemRow.GroupPhaseCode == GroupPhaseCode && itemRow.PhaseCode == PhaseCode)
                    {
                        _data.Add(dataItem);
                    }
                }
                return;
            }

            _data.Clear();
            var sdbItemEntityCollection = _estimateContext.GetItems(PhaseCode).ToList();
            if (sdbItemEntityCollection != null)
            {
                // The ordinal case-insensitive comparison compares characters one by one, so "10"
                // comes before "9".
                sdbItemEntityCollection.Sort((x, y) => string.Compare(x.ItemCode, y.ItemCode, System.StringComparison.OrdinalIgnoreCase));

                var fldPhase = Schema["Phase"];
                var fldDesc = Schema["Description"];

                sdbItemEntityCollection.ForEach((itemEntity) =>
                {
                    // Item rows take this row's group and phase codes, and the phase code feeds
                    // each item's ResourceId and its mapping label.
                    var rowData = new EstRowDataItem(_estimateContext, Schema)
                    {
                        GroupPhaseCode = GroupPhaseCode,
                        PhaseCode = PhaseCode,
                        ItemCode = itemEntity.ItemCode,
                        Desc = itemEntity.Description
                    };
                    var tag = new RVar();
                    // The Phase field of each item row is set to the item code, while Description
                    // holds the item description.
                    tag.SetString(itemEntity.ItemCode);
                    rowData.SetFieldValue(fldPhase, tag);

                    tag = new RVar();
                    tag.SetString(itemEntity.Description);
                    rowData.SetFieldValue(fldDesc, tag);

                    _data.Add(rowData);
                });
            }
        }

        public override EstRowDataCollection Fetch()
        {
            return Data;
        }
        #endregion
    }
}
