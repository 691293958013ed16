/*
 * Builds a level 2 resource row for a group phase, identified by GroupPhaseCode, whose children
 * are level 1 phase rows. Each access to Data, and Fetch through it, clears and reloads the
 * children. In search mode they come from the level 1 entries in the context's search results that
 * belong to this group. Otherwise the row reads the group's phases from the standard database and
 * builds one phase row per phase, sorted by code. One-time items can never be added here.
 */
using System.Linq;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;
using DorriVia.Data;

namespace renlaVio.Bridge.DorriVia.SQL.Resources
{
    public class EstRowDataIGrp : EstRowData
    {
        private readonly SageEstimateContext _estimateContext;
        private bool _searchFiltered;

        private readonly EstRowDataCollection _data = new EstRowDataCollection(0);

        internal EstRowDataIGrp(EstimateContext context, EstResSchema schema) : base(schema, true)
        {
            Level = 2;
            _estimateContext = context as SageEstimateContext;
        }
        public override bool CanAddOneTimeItem(out string error)
        {
            // Returning false with this message blocks one-time items on a group row, whereas
            // phase and item rows return true.
            error = $"You cannot drop a measurement onto a Group Phase.{System.Environment.NewLine}Either drop the measurement onto an existing item to create a new assignment,or drop the measurement onto a Detail Phase to create a One-Time Item";
            return false;
        }
        public override string ResourceId { get { return GroupPhaseCode; } }
        public override EstRowDataCollection Data
        {
            get
            {
                RootLoad();
                return _data;
            }
        }

        internal string GroupPhaseCode { get; set; }

        #region helper method(s)
        private void RootLoad()
        {
            _searchFiltered = _estimateContext.ResourceSearchActivated;
            if (_searchFiltered)
            {
                _data.Clear();
                // Every level 1 search result is cast to EstRowDataIPhase, so search results at
                // that level must be phase rows; they keep the search collection's order.
                foreach (var dataItem in _estimateContext.ResourceSearchResultCollection.Where(a => a.Level == 1 &&
                    ((EstRowDataIPhase)a).GroupPhaseCode == GroupPhaseCode))
                {
                    _data.Add(dataItem);
                }
                return;
            }

            _data.Clear();
            PhaseService ps = new PhaseService(_estimateContext.StandardDbConnectionInfo);
            ps.ReadOptions = new EntityReadOptions()
            {
                ReadWithAll = false,
                LazyReadingEnabled = true
            };
            var phaseEntityCollection = ps.ReadPhasesInGroup(GroupPhaseCode).ToList();
            // Sorting is ordinal and case-insensitive, so "a10" and "A10" compare equal and "A10"
            // comes before "A2".
            phaseEntityCollection.Sort((x, y) => string.Compare(x.PhaseCode, y.PhaseCode, System.StringComparison.OrdinalIgnoreCase));

            var fldPhase = Schema["Phase"];
            var fldDesc = Schema["Description"];

            phaseEntityCollection.ForEach((phaseEntity) =>
            {
                // Passing this group's code down lets the phase row build its ResourceId and match
                // its own search filter.
                var rowData = new EstRowDataIPhase(_estimateContext, Schema)
                {
                    GroupPhaseCode = GroupPhaseCode,
                    PhaseCode = phaseEntity.PhaseCode
                };
                var tag = new RVar();
                tag.SetString(phaseEntity.PhaseCode);
                rowData.SetFieldValue(fldPhase, tag);

                tag = new RVar();
                tag.SetString(phaseEntity.Description);
                rowData.SetFieldValue(fldDesc, tag);

                _data.Add(rowData);
            });
        }

        public override EstRowDataCollection Fetch()
        {
            return Data;
        }
        #endregion

    }
}
