/*
 * Rows of the PECom resource trees. Group phase rows (level 2) hold detail phase rows (level 1),
 * which hold item rows (level 0); assembly rows and item rows are leaves, and first-letter rows
 * hold items by description. Container rows rebuild their children into one reused collection on
 * each Data read: from the context's search results while search is active, otherwise by iterating
 * the database. Leaf rows become mappings through AddResource, which returns the mapping only when
 * the context's OnNewResourceRequested accepts it.
 */
using System;
using System.Linq;
using Interop.PEDataObj;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;

namespace renlaVio.Bridge.DorriVia.Resources
{
    /// <summary>
    /// Item row at level 0 of the PECom item tree; it has no children.
    /// </summary>
    public class EstRowDataPEComItem : EstRowData
    {
        private readonly SageEstimateContext _estimateContext;

        internal EstRowDataPEComItem(SageEstimateContext context, EstResSchema schema) : base(schema, true)
        {
            Level = 0;
            _estimateContext = context;
        }

        public string Group { get; set; }
        public string Phase { get; set; }
        public string Item { get; set; }
        public string Desc { get; set; }

        /// <summary>
        /// The id is built from the untrimmed Phase and Item codes.
        /// </summary>
        public override string ResourceId => Helper.CreateItemId(Phase, Item);

        public override EstRowDataCollection Data => null;

        /// <summary>
        /// Item rows allow a one-time item in every case and report an empty error.
        /// </summary>
        public override bool CanAddOneTimeItem(out string error)
        {
            error = string.Empty;
            return true;
        }

        public override EstMapping AddResource(int currentPassIndex)
        {
            // The description trims the codes but not Desc. For example, phase "01 ", item "10"
            // and description "Brick" give "01 10 Brick".
            var mapping = new EstMappingPEComItem(_estimateContext, Phase, Item, string.Format("{0} {1} {2}", Phase.Trim(), Item.Trim(), Desc));
            // Item rows pass true here, where assembly rows pass false; a refusal returns null,
            // and Register on the mapping is not called here.
            return _estimateContext.OnNewResourceRequested(currentPassIndex, mapping, true) ? mapping : null;
        }
    }

    /// <summary>
    /// Detail phase row at level 1; its children are the phase's items.
    /// </summary>
    public class EstRowDataPEComIPhase : EstRowData
    {
        private readonly SageEstimateContext _estimateContext;
        /// <summary>
        /// Reused child collection: every Data read clears and refills it, so a collection returned
        /// earlier changes with the next read.
        /// </summary>
        private readonly EstRowDataCollection _data = new EstRowDataCollection(0);

        internal EstRowDataPEComIPhase(SageEstimateContext context, EstResSchema schema) : base(schema, true)
        {
            Level = 1;
            _estimateContext = context;
        }

        public string Group { get; set; }
        public string Phase { get; set; }

        /// <summary>
        /// Group and Phase are joined with no separator.
        /// </summary>
        public override string ResourceId => Group + Phase;

        public override bool CanAddOneTimeItem(out string error)
        {
            error = string.Empty;
            return true;
        }

        public override EstRowDataCollection Data
        {
            get
            {
                _data.Clear();
                // In search mode the children are the item hits of this group and phase.
                if (_estimateContext.ResourceSearchActivated)
                {
                    // Only level-0 item rows of this group and phase are taken from the search
                    // hits; the database is not read in search mode.
                    foreach (var row in _estimateContext.ResourceSearchResultCollection.OfType<EstRowDataPEComItem>()
                                 .Where(a => a.Level == 0 && a.Group == Group && a.Phase == Phase))
                    {
                        _data.Add(row);
                    }
                    return _data;
                }

                // Each child's Phase column gets the item code, because these rows list items
                // under the phase.
                EstResFieldSchema fldPhase = Schema["Phase"], fldDesc = Schema["Description"];
                // Every item in the database is walked and filtered by group and phase code, so
                // each read scans the whole item table.
                var iterator = _estimateContext.Database.DBItems.NewIterator(1);
                var status = iterator.First();
                while (status == eITERATOR_CONDITION.eIC_OK)
                {
                    var item = (IPEItem)iterator.Buffer;
                    if (item.GroupPhaseCode == Group && item.PhaseCode == Phase)
                    {
                        var row = new EstRowDataPEComItem(_estimateContext, Schema) { Group = Group, Phase = Phase, Item = item.Code, Desc = item.Description };
                        var v = new RVar();
                        v.SetString(item.Code);
                        row.SetFieldValue(fldPhase, v);
                        v = new RVar();
                        v.SetString(item.Description);
                        row.SetFieldValue(fldDesc, v);
                        _data.Add(row);
                    }
                    status = iterator.Next();
                }
                return _data;
            }
        }

        /// <summary>
        /// Fetch returns the same reused collection as Data.
        /// </summary>
        public override EstRowDataCollection Fetch()
        {
            return Data;
        }
    }

    /// <summary>
    /// Group phase row at level 2; its children are the group's detail phases.
    /// </summary>
    public class EstRowDataPEComIGrp : EstRowData
    {
        private readonly SageEstimateContext _estimateContext;
        private readonly EstRowDataCollection _data = new EstRowDataCollection(0);

        internal EstRowDataPEComIGrp(SageEstimateContext context, EstResSchema schema) : base(schema, true)
        {
            Level = 2;
            _estimateContext = context;
        }

        public string Group { get; set; }

        public override string ResourceId => Group;

        public override EstRowDataCollection Data
        {
            get
            {
                _data.Clear();
                // In search mode the children are the phase rows of this group among the hits.
                if (_estimateContext.ResourceSearchActivated)
                {
                    // Among the hits, only phase rows of this group are taken, whatever their
                    // phase.
                    foreach (var row in _estimateContext.ResourceSearchResultCollection.OfType<EstRowDataPEComIPhase>().Where(a => a.Group == Group))
                    {
                        _data.Add(row);
                    }
                    return _data;
                }

                EstResFieldSchema fldPhase = Schema["Phase"], fldDesc = Schema["Description"];
                // The group is looked up by code on a fresh group-phase iterator; a group that is
                // not found yields no children.
                var groupIterator = _estimateContext.Database.DBGroupPhases.NewIterator(1);
                ((IPEGroupPhase)groupIterator.Buffer).Code = Group;
                groupIterator.EQ(null);
                if (groupIterator.Current() != eITERATOR_CONDITION.eIC_OK)
                {
                    return _data;
                }
                // The found group's own Phases collection gives its detail phases, each turned
                // into a level-1 row with the phase code in the Phase column.
                var iterator = ((IPEGroupPhase)groupIterator.Buffer).Phases.NewIterator(1);
                var status = iterator.First();
                while (status == eITERATOR_CONDITION.eIC_OK)
                {
                    var phase = (IPEPhase)iterator.Buffer;
                    var row = new EstRowDataPEComIPhase(_estimateContext, Schema) { Group = Group, Phase = phase.Code };
                    var v = new RVar();
                    v.SetString(phase.Code);
                    row.SetFieldValue(fldPhase, v);
                    v = new RVar();
                    v.SetString(phase.Description);
                    row.SetFieldValue(fldDesc, v);
                    _data.Add(row);
                    status = iterator.Next();
                }
                return _data;
            }
        }

        public override EstRowDataCollection Fetch()
        {
            return Data;
        }
    }

    /// <summary>
    /// Assembly row at level 0; it has no children.
    /// </summary>
    public class EstRowDataPEComAsm : EstRowData
    {
        private readonly SageEstimateContext _estimateContext;

        /// <summary>
        /// Assembly rows pass false to the base constructor, unlike the item-side rows.
        /// </summary>
        internal EstRowDataPEComAsm(SageEstimateContext context, EstResSchema schema) : base(schema, false)
        {
            Level = 0;
            _estimateContext = context;
        }

        public string Group { get; set; }
        public string Assembly { get; set; }
        public string Desc { get; set; }

        public override string ResourceId => Helper.CreateAssemblyId(Assembly);

        public override EstRowDataCollection Data => null;

        public override EstMapping AddResource(int currentPassIndex)
        {
            // Example: assembly "A100 " and description "Wall" give "A100 Wall". The false
            // argument goes to OnNewResourceRequested, where item rows pass true.
            var mapping = new EstMappingPEComAsm(_estimateContext, Assembly, string.Format("{0} {1}", Assembly.Trim(), Desc));
            return _estimateContext.OnNewResourceRequested(currentPassIndex, mapping, false) ? mapping : null;
        }
    }

    /// <summary>
    /// First-letter row at level 1 of the by-description item list; its children are the items
    /// whose trimmed description starts with the letter, ignoring case, ordered by description.
    /// </summary>
    public class EstRowDataDescItem : EstRowData
    {
        private readonly SageEstimateContext _estimateContext;
        private readonly EstRowDataCollection _data = new EstRowDataCollection(0);

        internal EstRowDataDescItem(SageEstimateContext context, EstResSchema schema) : base(schema, true)
        {
            Level = 1;
            _estimateContext = context;
        }

        internal string FirstLetter { get; set; }

        public override string ResourceId => FirstLetter;

        public override EstRowDataCollection Data
        {
            get
            {
                _data.Clear();
                // In search mode the item rows among the hits are filtered, instead of reading
                // every item again through ReadItems.
                var rows = _estimateContext.ResourceSearchActivated
                    ? _estimateContext.ResourceSearchResultCollection.OfType<EstRowDataPEComItem>().ToList()
                    : EstResDataDescItem.ReadItems(_estimateContext, Schema);
                // Desc is trimmed for the prefix test, which ignores case under the invariant
                // culture, so "B" matches both "brick" and "Block". Sorting uses the untrimmed
                // Desc with the default comparer.
                foreach (var row in rows.Where(a => a.Desc.Trim().StartsWith(FirstLetter, StringComparison.InvariantCultureIgnoreCase)).OrderBy(a => a.Desc))
                {
                    _data.Add(row);
                }
                return _data;
            }
        }

        public override EstRowDataCollection Fetch()
        {
            return Data;
        }
    }
}
