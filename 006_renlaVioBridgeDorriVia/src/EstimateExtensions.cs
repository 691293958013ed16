namespace renlaVio.Bridge.DorriVia
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Interop.PEDataObj;
    using renlaVio.Bridge.EstimatingInterface;
    using renlaVio.Domain;

    /// <summary>
    /// Resource schemas of the PECom engine and the reads it makes from the PEDataObj estimate,
    /// database and takeoff objects.
    /// </summary>
    internal static class EstimateExtensions
    {
        internal static EstResSchema BuildAssemblyResourceSchema()
        {
            var schema = new EstResSchema();
            schema.Add(new EstResFieldSchema("Assembly", RVar.VarType.String, 20, Justify.Left));
            schema.Add(new EstResFieldSchema("Description", RVar.VarType.String, 70, Justify.Left) { KnownFieldType = KnownFieldType.Description });
            return schema;
        }

        /// <summary>
        /// Sorting by description (any case) leaves out the Phase and Item columns.
        /// </summary>
        internal static EstResSchema BuildItemResourceSchema(string sortOrder = "")
        {
            var schema = new EstResSchema();
            if (string.IsNullOrWhiteSpace(sortOrder) || !sortOrder.Equals("Description", StringComparison.InvariantCultureIgnoreCase))
            {
                schema.Add(new EstResFieldSchema("Phase", RVar.VarType.String, 9, Justify.Left));
                schema.Add(new EstResFieldSchema("Item", RVar.VarType.String, 4, Justify.Left));
            }
            schema.Add(new EstResFieldSchema("Description", RVar.VarType.String, 70, Justify.Left) { KnownFieldType = KnownFieldType.Description });
            return schema;
        }

        /// <summary>
        /// Positions a database iterator on the item "phase|item" or on the assembly code; the
        /// iterator buffer then holds the found record.
        /// </summary>
        private static IPEIterator Find(IPEDatabase database, string estResId, bool isItem)
        {
            IPEIterator iterator;
            if (isItem)
            {
                iterator = database.DBItems.NewIterator(1);
                var item = (IPEItem)iterator.Buffer;
                item.PhaseCode = Helper.GetPhase(estResId);
                item.Code = Helper.GetItemCode(estResId);
            }
            else
            {
                iterator = database.DBAssemblies.NewIterator(1);
                ((IPEAssembly)iterator.Buffer).Code = estResId;
            }
            iterator.EQ(null);
            return iterator.Current() == eITERATOR_CONDITION.eIC_OK ? iterator : null;
        }

        /// <summary>
        /// A malformed id or a failed lookup gives false.
        /// </summary>
        internal static bool IsResourceAvailable(this IPEDatabase database, string estResId, bool isItem)
        {
            try
            {
                return Find(database, estResId, isItem) != null;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The item "phase|item" shown as "phase_item description"; an item that is not found
        /// keeps its id as the description.
        /// </summary>
        internal static EstResourceItem GetResourceItem(this IPEDatabase database, string itemId)
        {
            var phase = Helper.GetPhase(itemId);
            var code = Helper.GetItemCode(itemId);
            var iterator = Find(database, itemId, true);
            if (iterator == null)
            {
                return new EstResourceItem(itemId, itemId) { PhaseCode = phase, ItemCode = code };
            }
            var item = (IPEItem)iterator.Buffer;
            return new EstResourceItem(itemId, string.Format("{0}_{1} {2}", phase.Trim(), code.Trim(), item.Description.Trim()))
            {
                PhaseCode = phase.Trim(),
                ItemCode = code.Trim(),
                DisplayName = item.Description.Trim()
            };
        }

        /// <summary>
        /// Columns of a takeoff item: Phase, Item, Description, Quantity, Unit, Location, then one
        /// column per WBS of the estimate, titled with the WBS name.
        /// </summary>
        internal static EstResSchema GetItemDetailSchema(this IPEEstimate estimate)
        {
            var schema = new EstResSchema();
            schema.Add(new EstResFieldSchema("Phase", RVar.VarType.String, 20) { EditControl = FieldType.Text, KnownFieldType = KnownFieldType.Phase, IsReadOnly = true });
            schema.Add(new EstResFieldSchema("Item", RVar.VarType.String, 15) { EditControl = FieldType.Text, KnownFieldType = KnownFieldType.Item, IsReadOnly = true });
            schema.Add(new EstResFieldSchema("Description", RVar.VarType.String, 150) { EditControl = FieldType.Text, KnownFieldType = KnownFieldType.Description, IsDropAllowed = true, AllowTruncate = true });
            schema.Add(new EstResFieldSchema("Quantity", RVar.VarType.Double, 12) { EditControl = FieldType.Text, KnownFieldType = KnownFieldType.Quantity, DisplayFormatString = "N3", IsCalculated = true, IsDropAllowed = true, AllowOverride = true });
            schema.Add(new EstResFieldSchema("Unit", RVar.VarType.String, 8) { EditControl = FieldType.Text, KnownFieldType = KnownFieldType.Unit });
            schema.Add(new EstResFieldSchema("Location", RVar.VarType.String, 15) { EditControl = FieldType.Text, KnownFieldType = KnownFieldType.Location, IsDropAllowed = true });
            for (var wbsId = 1; wbsId <= estimate.WbsCount; wbsId++)
            {
                var wbsName = estimate.get_WbsName(wbsId);
                // Two WBS with one name get distinct column names; the title stays the WBS name.
                var name = schema.Contains(wbsName) ? wbsName + wbsId : wbsName;
                schema.Add(new EstResFieldSchema(name, RVar.VarType.String, estimate.get_WbsMaxLength(wbsId)) { Title = wbsName, EditControl = FieldType.Text, KnownFieldType = KnownFieldType.Wbs, IsDropAllowed = true, AllowTruncate = true });
            }
            return schema;
        }

        internal static ICollection<EstMapItem> GetItems(this PEItemTakeoff takeoff)
        {
            return GetItems(takeoff.TakeoffItemArray);
        }

        internal static ICollection<EstMapItem> GetItems(this IPEAssemblyTakeoffEx takeoff)
        {
            return GetItems(takeoff.TakeoffItemArray);
        }

        /// <summary>
        /// One mapped item per takeoff line, with the 1-based line position as Index and the
        /// line's editable values (Description, Quantity, Unit, Location and WBS) as variables.
        /// </summary>
        private static ICollection<EstMapItem> GetItems(IPEArray takeoffItems)
        {
            var items = new Collection<EstMapItem>();
            for (var index = 1; index <= takeoffItems.Count; index++)
            {
                var line = (IPRenlaVioItem)takeoffItems[index];
                var item = new EstMapItem(Helper.CreateItemId(line.PhaseCode, line.ItemCode), line.Description)
                {
                    Index = index,
                    LineType = line.LineType == eLINE_TYPE.LT_SPECIAL ? LineType.SelectAtTakeoff : LineType.Item,
                    QuantityGenerated = line.TakeoffQuantity,
                    Unit = line.TakeoffUnit,
                    Categories = Helper.GetCategory(line.Category),
                    IsOneTimeItem = line.IsOneTime
                };
                AddVariable(item, "Description", line.Description);
                var quantity = new EstItemVariable { ItemIdx = item.VariableCollection.Count, Name = "Quantity" };
                quantity.DfltVar.SetDouble(line.TakeoffQuantity);
                item.VariableCollection.Add(quantity);
                AddVariable(item, "Unit", line.TakeoffUnit);
                AddVariable(item, "Location", line.Location);
                var lineEx = (IPRenlaVioItemEx)line;
                for (var wbsId = 1; wbsId <= lineEx.WbsCount; wbsId++)
                {
                    AddVariable(item, lineEx.get_WbsName(wbsId), lineEx.get_WbsValue(wbsId));
                }
                items.Add(item);
            }
            return items;
        }

        private static void AddVariable(EstMapItem item, string name, string value)
        {
            var variable = new EstItemVariable { ItemIdx = item.VariableCollection.Count, Name = name };
            variable.DfltVar.SetString(value);
            item.VariableCollection.Add(variable);
        }
    }
}
