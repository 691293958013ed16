/*
 * Maps one named assembly into an estimate and prepares it for takeoff. Register looks the
 * assembly up through the shared SageEstimateContext and installs a fresh AssemblyTakeoffSession
 * on that context. It then loads the session's missing items, stores the assembly note as plain
 * text and records whether any detail is select-at-takeoff. Last, InitItems stamps each matched
 * estimate item with the context's building element and CAD project values. The context's session,
 * Notes and select-at-takeoff flag are overwritten each time, so the last registered mapping sets
 * them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DorriVia.Data;
using DorriVia.Takeoff;

namespace renlaVio.Bridge.DorriVia.SQL.Resources
{
    public class EstMappingAsm : SageEstMapping
    {
        private readonly string _assembly;
        private readonly SageEstimateContext _estimateContext;

        public EstMappingAsm(SageEstimateContext estimateContext, string assembly, string description) : base(Helper.CreateAssemblyId(assembly), description)
        {
            _estimateContext = estimateContext;
            _assembly = assembly;
            EstResDesc = description;
        }

        /// <summary>
        /// Walks the assembly's details in ordinal order and pairs each item detail with the
        /// estimate item whose AssemblyOrdinal equals the detail's Ordinal; details of other kinds,
        /// or with no matching item, are skipped. For each pair the first live attachment under
        /// each of the three field names is deleted, then a new one is added with the context's
        /// current value.
        /// </summary>
        private void InitItems(EstimateItemEntityCollection items)
        {
            foreach (var assemblyEntity in _estimateContext.AssemblyTakeoffSession.Assembly.Details.OrderBy(d => d.Ordinal))
            {
                var assemblyItemEntity = assemblyEntity as AssemblyItemDetailEntity;
                if (assemblyItemEntity == null) continue;
                var estimateItemEntity = items.FirstOrDefault(ti => ti.AssemblyOrdinal == assemblyItemEntity.Ordinal);
                if (estimateItemEntity == null) continue;

                var attachment = estimateItemEntity.Attachments.FirstOrDefault(a => a.Name == SageEstimateContext.BuildElementIdField && !a.IsEntityStateDeletedOrDeletePending);
                attachment?.Delete();
                attachment = estimateItemEntity.Attachments.FirstOrDefault(a => a.Name == SageEstimateContext.BuildElementNameField && !a.IsEntityStateDeletedOrDeletePending);
                attachment?.Delete();
                attachment = estimateItemEntity.Attachments.FirstOrDefault(a => a.Name == SageEstimateContext.CadProjectIdField && !a.IsEntityStateDeletedOrDeletePending);
                attachment?.Delete();

                estimateItemEntity.Attachments.Add(new ItemAttachmentEntity(SageEstimateContext.BuildElementIdField, _estimateContext.BuildingElementId));
                estimateItemEntity.Attachments.Add(new ItemAttachmentEntity(SageEstimateContext.BuildElementNameField, _estimateContext.BuildingElementName));
                estimateItemEntity.Attachments.Add(new ItemAttachmentEntity(SageEstimateContext.CadProjectIdField, _estimateContext.CadProjectId));
            }
        }

        public override bool Register()
        {
            try
            {
                var standardDbAssemblyEntity = _estimateContext.GetAssembly(_assembly);

                _estimateContext.AssemblyTakeoffSession = new AssemblyTakeoffSession(standardDbAssemblyEntity, _estimateContext.TakeoffSessionCache) 
                { WriteZeroQuantityItems = _estimateContext.WriteZeroQuantityItems.Value };
                
                _estimateContext.AssemblyTakeoffSession.LoadMissingItems();
                _estimateContext.Notes = standardDbAssemblyEntity.Note;
                // An RTF note, one starting with the {\rtf1 header, is loaded into a throwaway
                // RichTextBox and read back through Text, leaving only its plain text.
                if (_estimateContext.Notes.StartsWith(@"{\rtf1", StringComparison.Ordinal))
                    using (var rtbNote = new RichTextBox()) { rtbNote.Rtf = _estimateContext.Notes; _estimateContext.Notes = rtbNote.Text; } 
                var items = _estimateContext.AssemblyTakeoffSession.GetItems();

                //now generate the rows to be added...
                _estimateContext.SetHasSelectAtTakeoffItems(false);
                // The flag is cleared first so a previous assembly's value does not carry over,
                // then set if any detail is an EstimateAssemblySelectAtTakeoffDetailEntity.
                if (_estimateContext.AssemblyTakeoffSession.Assembly.Details.OrderBy(d => d.Ordinal).Select(
                        d => d).OfType<EstimateAssemblySelectAtTakeoffDetailEntity>().ToList().Any())
                    _estimateContext.SetHasSelectAtTakeoffItems(true);

                InitItems(items);

                return true;
            }
            catch
            {
                // On any failure the shared takeoff session cache is reset, then the exception is
                // rethrown unchanged.
                _estimateContext.ResetTakeoffSessionCache();
                throw;
            }
        }
    }
}
