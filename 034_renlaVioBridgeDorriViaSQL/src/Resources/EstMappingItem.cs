/*
 * Maps one item, identified by phase and item code, into an estimate. Register reads the item and
 * forces its takeoff unit to load. It adds the item to the ItemTakeoffSession captured from the
 * context at construction and copies any note into the context as plain text. It then passes the
 * new takeoff item to the context's InitItems.
 */
using System;
using System.Windows.Forms;
using DorriVia.Data;
using DorriVia.Takeoff;

namespace renlaVio.Bridge.DorriVia.SQL.Resources
{
    public class EstMappingItem : SageEstMapping
    {
        private readonly string _phaseCode;
        private readonly string _itemCode;
        private readonly SageEstimateContext _estimateContext;
        private readonly ItemTakeoffSession _itemTakeoffSession;
        private EstimateItemEntity _takeoffItem;

        public EstMappingItem(SageEstimateContext estimateContext, string phaseCode, string itemCode, string description) : base(Helper.CreateItemId(phaseCode, itemCode), description)
        {
            _phaseCode = phaseCode;
            _itemCode = itemCode;
            _estimateContext = estimateContext;
            // The session is taken once here, so a session the context installs later is not used
            // by this mapping.
            _itemTakeoffSession = _estimateContext.ItemTakeoffSession;
            EstResDesc = description;
        }

        internal string PhaseCode
        {
            get { return _phaseCode; }
        }

        internal string ItemCode
        {
            get { return _itemCode; }
        }

        public override bool Register()
        {
            var standardDbItemEntity = _estimateContext.GetItem(_phaseCode, _itemCode);
            
            //load takeoff unit as it is used by s3d code during rollup calc when QuantityMethod.TakeoffUnitInSetup is used 
            if (standardDbItemEntity.IsTakeoffUnitReadPending)
                _ = standardDbItemEntity.TakeoffUnit;
            
            _takeoffItem = _itemTakeoffSession.AddItem(standardDbItemEntity);

            // An item without a note leaves the context's Notes as they were; an RTF note is
            // reduced to its plain text the same way as for assemblies.
            if (!string.IsNullOrEmpty(standardDbItemEntity.Note))
            {
                _estimateContext.Notes = standardDbItemEntity.Note;

                if (_estimateContext.Notes.StartsWith(@"{\rtf1", StringComparison.Ordinal))
                    using (var rtbNote = new RichTextBox()) { rtbNote.Rtf = _estimateContext.Notes; _estimateContext.Notes = rtbNote.Text; }
            }

            _estimateContext.InitItems(_takeoffItem);
            return true;
        }
    }
}
