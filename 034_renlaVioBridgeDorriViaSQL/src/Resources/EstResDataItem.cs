/*
 * Lists item group phases as the top rows of the item resource; they are built on the first read
 * of Data and cached after that. Phases are read straight from the standard database through a
 * PhaseService. When none exist, a single placeholder row with a null code and "Group not found"
 * is shown instead. Otherwise there is one row per phase with its code and description.
 */
using System.Linq;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;
using DorriVia.Data;

namespace renlaVio.Bridge.DorriVia.SQL.Resources
{
    public class EstResDataItem : EstResData
    {
        private readonly SageEstimateContext _estimateContext;
        private readonly EstRowDataCollection _data = new EstRowDataCollection();
        private bool _loaded;

        public EstResDataItem(EstimateContext context, EstResSchema schema) : base(schema)
        {
            _estimateContext = context as SageEstimateContext;
        }

        public EstRowDataCollection Data
        {
            get
            {
                if (!_loaded)
                {
                    RootLoad();
                    _loaded = true;
                }
                return _data;
            }
        }

        private void RootLoad()
        {
            var phaseService = new PhaseService(_estimateContext.StandardDbConnectionInfo);
            // ReadWithAll is off and lazy reading is on, so related data is read only when it is
            // touched.
            phaseService.ReadOptions = new EntityReadOptions(){ReadWithAll = false, LazyReadingEnabled = true};
            var phases = phaseService.ReadGroupPhases().ToList();

            EstResFieldSchema fldPhase = Schema["Phase"], fldDesc = Schema["Description"];
            var hasItems = _estimateContext.GetAllItems().Any(a => a.GroupPhase == null);
            if (phases == null || phases.Count < 1) //at least 1 phase should exist user has not added or restored any items?
            {
                var group = new EstRowDataIGrp(_estimateContext, Schema);
                group.GroupPhaseCode = null;
                var v = new RVar();
                v.SetString(null);
                group.SetFieldValue(fldPhase, v);
                v = new RVar();
                v.SetString("Group not found"); 
                group.SetFieldValue(fldDesc, v);
                _data.Add(group);
            } 
            // Rows keep the order ReadGroupPhases returns; unlike the assembly list, no sort is
            // applied here.
            phases.ForEach(group =>
            {
                EstRowDataIGrp grp = new EstRowDataIGrp(_estimateContext, Schema)
                {
                    GroupPhaseCode = group.PhaseCode
                };
                RVar v = new RVar();
                v.SetString(group.PhaseCode);
                grp.SetFieldValue(fldPhase, v);
                v = new RVar();
                v.SetString(group.Description);
                grp.SetFieldValue(fldDesc, v);
                _data.Add(grp);
            });
        }

        public override EstRowDataCollection Fetch()
        {
            return Data;
        }
    }
}
