/*
 * Builds EstMapItem rows for the estimate detail grid from takeoff items and assembly details.
 * Each row holds an ordered list of named variables: Phase, Item, Description, Quantity, Unit,
 * Location, then Alternate when assembly takeoff is supported, then one variable per WBS
 * definition. GetEstMapItem fills this list from a plain takeoff item. ConstructEstimateItem fills
 * it for an assembly line that may be an item, an item table or a select-at-takeoff entry, and
 * marks fields that do not apply as read-only. GetAssemblyItemByIndex turns a row number into a
 * takeoff item, and AddAttachments stamps building-element and CAD identifiers onto an item.
 */
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;
using DorriVia.Data;
using DorriVia.Takeoff;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// Dorrivia integration class
    /// </summary>
    public partial class SageEstimateContext : EstimateContext
    {
        /// <summary>
        /// Method to construct an estimateItem from a takeoffItem
        /// </summary>
        /// <param name="takeoffItem"></param>
        /// <returns></returns>
        private EstMapItem GetEstMapItem(EstimateItemEntity takeoffItem, bool checkForDuplicateWbsVariables = false)
        {
            // The id is built from the phase code and item code. Categories joins the text of the
            // applicable categories with ";", so two applicable categories A and B give "A;B", and
            // none gives an empty string.
            EstMapItem estimateItem = new EstMapItem(Helper.CreateItemId(takeoffItem.Phase.PhaseCode, takeoffItem.ItemCode), takeoffItem.Description)
            {
                Unit = takeoffItem.TakeoffUnit.Name,
                Description = takeoffItem.Description,
                Categories = string.Join(";", takeoffItem.AllCategories.Where(a => a.IsCategoryApplicable).Select(a => a.Category.ToString())),
                QuantityGenerated = takeoffItem.TakeoffQuantity
            };
            // Determines if item is added or substituted
            estimateItem.IsAddAndSubstituteItem = NewDbItemCollection != null && NewDbItemCollection.Any(a => a.Phase.PhaseCode == takeoffItem.Phase.PhaseCode && a.ItemCode == takeoffItem.ItemCode);
            // checks if a item is to be treated as one time item
            if (takeoffItem.ItemCode == "|")
            {
                // Only an item code that is exactly "|" sets the flag; any other code leaves
                // IsOneTimeItem at its default.
                estimateItem.IsOneTimeItem = true;
            }

            // Each fixed variable takes ItemIdx from the collection count just before it is added,
            // so Phase through Location get 0 to 5, and Alternate gets 6 when present. The add
            // order therefore fixes the column positions that the WBS loop below builds on.
            estimateItem.VariableCollection = new Collection<EstItemVariable>();
            var variable = new EstItemVariable()
            {
                ItemIdx = estimateItem.VariableCollection.Count,
                Name = "Phase",
                DfltVar = new RVar(),
            };
            // The phase code is stored as a string default, the same way the item code,
            // description, unit and location name are stored below; only Quantity uses SetDouble.
            variable.DfltVar.SetString(takeoffItem.Phase.PhaseCode);
            estimateItem.VariableCollection.Add(variable);

            variable = new EstItemVariable()
            {
                ItemIdx = estimateItem.VariableCollection.Count,
                Name = "Item",
                DfltVar = new RVar(),
            };
            variable.DfltVar.SetString(takeoffItem.ItemCode);
            estimateItem.VariableCollection.Add(variable);
            variable = new EstItemVariable()
            {
                ItemIdx = estimateItem.VariableCollection.Count,
                Name = "Description",
                DfltVar = new RVar(),
            };
            variable.DfltVar.SetString(takeoffItem.Description);
            estimateItem.VariableCollection.Add(variable);
            variable = new EstItemVariable()
            {
                ItemIdx = estimateItem.VariableCollection.Count,
                Name = "Quantity",
                DfltVar = new RVar(),
            };
            variable.DfltVar.SetDouble(takeoffItem.TakeoffQuantity);
            estimateItem.VariableCollection.Add(variable);
            variable = new EstItemVariable()
            {
                ItemIdx = estimateItem.VariableCollection.Count,
                Name = "Unit",
                DfltVar = new RVar(),
            };
            variable.DfltVar.SetString(takeoffItem.TakeoffUnit.Name);
            estimateItem.VariableCollection.Add(variable);
            variable = new EstItemVariable()
            {
                ItemIdx = estimateItem.VariableCollection.Count,
                Name = "Location",
                DfltVar = new RVar(),
            };
            // With no location, SetString is never called, so the default stays as a freshly
            // constructed RVar. ConstructEstimateItem sets an empty string in this case instead.
            if (takeoffItem.Location != null)
            {
                variable.DfltVar.SetString(takeoffItem.Location.Name);
            }

            estimateItem.VariableCollection.Add(variable);
            // The Alternate column exists only when assembly takeoff is supported. Without it
            // every WBS variable starts one position earlier, and "Alternate" cannot clash in the
            // duplicate check.
            if (IsAssemblyTakeoffSupported())
            {
                variable = new EstItemVariable()
                {
                    ItemIdx = estimateItem.VariableCollection.Count,
                    Name = "Alternate",
                    DfltVar = new RVar(),
                };
                if (takeoffItem.Alternate != null)
                {
                    variable.DfltVar.SetString(takeoffItem.Alternate.Name);
                }

                estimateItem.VariableCollection.Add(variable);
            }
            // One variable is appended per WBS definition, in the order the definition collection
            // returns them.
            var wbsCollection = GetWbsEstimateDbDefinitionCollection();
            for (var index = 0; index < wbsCollection.Count; index++)
            {
                var def = wbsCollection[index];
                string wbsName = def.Description;
                // The takeoff item's WBS value is matched by its parent's description using an
                // ordinal, case-sensitive comparison. "Area" and "area" do not match, and no match
                // leaves the value as an empty string.
                var wbs = takeoffItem.WbsValues.FirstOrDefault(value => string.Equals(value.ParentEntity.Description, wbsName, StringComparison.Ordinal));
                variable = new EstItemVariable();
                // ItemIdx adds the definition's WbsIndex to the current count, and the count grows
                // by one after each WBS variable is added. For example, with six fixed variables,
                // a first definition with WbsIndex 0 gets 6, and a second with WbsIndex 1 gets 7 +
                // 1 = 8.
                variable.ItemIdx = estimateItem.VariableCollection.Count + def.WbsIndex;
                variable.Name = wbsName;
                variable.DfltVar = new RVar();
                string wbsValue = string.Empty;
                if (wbs != null)
                {
                    wbsValue = wbs.Value;
                }

                variable.DfltVar.SetString(wbsValue);

                // check for duplicate wbs
                if (checkForDuplicateWbsVariables)
                {
                    // The check is case-insensitive and runs before the new variable is added, so
                    // it only sees the fixed columns and earlier WBS variables. A WBS named
                    // "location", or two WBS names that differ only by case, raise the exception.
                    if (estimateItem.VariableCollection.Count(a => string.Equals(a.Name, wbsName, StringComparison.InvariantCultureIgnoreCase)) != 0)
                    {
                        throw new EstimateEngineException(
                            @"Invalid Location/WBS code. There are multiple occurrences of the code" +
                            string.Format(" '{0}' in the Estimate Detail window.", wbsName) +
                            string.Format("{0}", Environment.NewLine) +
                            "Each WBS column name must be unique, and the existing Estimate Detail columns - PHASE, ITEM, DESCRIPTION, QUANTITY, UNIT, LOCATION and ALTERNATE are reserved and cannot be used as WBS codes." +
                            string.Format("{0}", Environment.NewLine) +
                            string.Format("{0}", Environment.NewLine) +
                            "Even a small change, such as adding a period to the WBS code name, would satisfy the requirement, as long as it’s not an exact duplicate of the existing column headers.");
                    }
                }

                // add wbs to item
                estimateItem.VariableCollection.Add(variable);
            }

            return estimateItem;
        }

        /// <summary>
        /// Replaces the building-element id, the building-element name and the CAD project id
        /// attachments on subItem with the context's current values. The item is changed in place
        /// and the same instance is returned.
        /// </summary>
        public EstimateItemEntity AddAttachments(EstimateItemEntity subItem)
        {
            EstimateItemEntity mainItem = null;
            // The first item of the assembly session is used when _isItems is false, and the first
            // item of the item session otherwise. The item serves only as a presence check.
            if (!_isItems)
            {
                mainItem = AssemblyTakeoffSession.GetItems().FirstOrDefault();
            }
            else
            {
                mainItem = ItemTakeoffSession.GetItems().FirstOrDefault();
            }

            // If the chosen session has no items, subItem is returned with its attachments
            // untouched.
            if (mainItem != null)
            {
                // If idName exists - remove it
                var currentIdName = subItem.Attachments.FirstOrDefault(a => a.Name == BuildElementIdField && !a.IsEntityStateDeletedOrDeletePending);
                if (currentIdName != null)
                {
                    // Only the first live attachment with this name is deleted, and ones already
                    // deleted or pending deletion are skipped. Any further live attachments with
                    // the same name stay.
                    currentIdName.Delete();
                }

                // If elementName exists - remove it
                var currentElementName = subItem.Attachments.FirstOrDefault(a => a.Name == BuildElementNameField && !a.IsEntityStateDeletedOrDeletePending);
                if (currentElementName != null)
                {
                    currentElementName.Delete();
                }

                // If cadProjectId exists - remove it
                var currentCadProjectId = subItem.Attachments.FirstOrDefault(a => a.Name == CadProjectIdField && !a.IsEntityStateDeletedOrDeletePending);
                if (currentCadProjectId != null)
                {
                    currentCadProjectId.Delete();
                }

                // add new values
                subItem.Attachments.Add(new ItemAttachmentEntity(BuildElementIdField, BuildingElementId));
                subItem.Attachments.Add(new ItemAttachmentEntity(BuildElementNameField, BuildingElementName));
                subItem.Attachments.Add(new ItemAttachmentEntity(CadProjectIdField, CadProjectId));
            }

            return subItem;
        }

        /// <summary>
        /// Maps a row number to a takeoff item by walking the assembly's details in ordinal order.
        /// Rows are counted from 1.
        /// </summary>
        internal EstimateItemEntity GetAssemblyItemByIndex(int rowIndex)
        {
            EstimateItemEntityCollection itemCategory = AssemblyTakeoffSession.GetItems();

            // Ordering by Ordinal makes the counting follow the assembly's display order, not the
            // stored order.
            var detailCollection = AssemblyTakeoffSession.Assembly.Details.OrderBy(d => d.Ordinal);

            int currIndex = 0;
            foreach (var detail in detailCollection)
            {
                // Every detail takes one row, whatever its type, before any of its expanded items
                // are counted.
                currIndex++;
                if (detail is AssemblyItemDetailEntity itemDetail)
                {
                    // check to see which one matches the index of the rowIndex.  If not, skip over it.
                    if (currIndex != rowIndex)
                    {
                        // A plain item detail takes one row. It is resolved only when that row is
                        // the one requested, by matching the phase code and item code in the
                        // session's items.
                        continue;
                    }

                    // found a match
                    return itemCategory.FirstOrDefault(a => a.Phase.PhaseCode == itemDetail.Phase.PhaseCode && a.ItemCode == itemDetail.ItemCode);
                }
                else if (detail is AssemblyItemTableDetailEntity)
                {
                    // An item table takes one row for itself, then one row for each session item
                    // in the table's phase, sorted by item code. Example: details [item A, table T
                    // with items x and y, item B] give rows A=1, T=2, x=3, y=4, B=5. Asking for
                    // row 2 reaches no return here, and the method finally yields null.
                    var assemblyItemTableDetail = detail as AssemblyItemTableDetailEntity;
                    var filteredCol = itemCategory.Where(a => a.Phase.PhaseCode == assemblyItemTableDetail.ItemTable.PhaseCode);
                    foreach (var eEntity in filteredCol.OrderBy(a => a.ItemCode).ToList())
                    {
                        currIndex++;
                        // found a match
                        if (currIndex == rowIndex)
                        {
                            return eEntity;
                        }
                    }
                }
                else if (detail is AssemblySelectAtTakeoffDetailEntity)
                {
                    var assemblySelectAtTakeoffDetailEntity = detail as AssemblySelectAtTakeoffDetailEntity;
                    // A select-at-takeoff entry expands the same way, using the session items
                    // whose Phase equals the entry's default phase, sorted by item code.
                    foreach (var eEntity in itemCategory.Where(a => a.Phase == assemblySelectAtTakeoffDetailEntity.DefaultPhase).OrderBy(a => a.ItemCode).ToList())
                    {
                        currIndex++;
                        // found a match
                        if (currIndex == rowIndex)
                        {
                            return eEntity;
                        }
                    }
                }
            }

            // Reached when the row is past the end, or when it lands on a table or
            // select-at-takeoff row itself.
            return null;
        }

        /// <summary>
        /// Method to construct an estimateItem from a takeoffItem
        /// </summary>
        /// <param name="takeoffItem"></param>
        /// <returns></returns>
        private EstMapItem ConstructEstimateItem(AssemblyDetailEntity detail, EstimateItemEntity takeoffItem, int itemIndex)
        {
            // The line type is chosen in order. A non-null takeoffItem always makes an Item line,
            // even when the detail is a table or select-at-takeoff. Otherwise an item table makes
            // an ItemTable line, and a select-at-takeoff makes a SelectAtTakeoff line. Any other
            // detail with no item returns null, and no variables are built.
            EstMapItem estimateItem = null;
            var itemTable = detail as AssemblyItemTableDetailEntity;
            var selectAtTakeoff = detail as AssemblySelectAtTakeoffDetailEntity;

            // first determine the variable collections
            if (takeoffItem != null)
            {
                estimateItem = new EstMapItem(Helper.CreateItemId(takeoffItem.Phase.PhaseCode, takeoffItem.ItemCode), takeoffItem.Description);
                estimateItem.LineType = LineType.Item;

                // check if a item is to be treated as one time item
                if (takeoffItem.ItemCode == "|")
                {
                    estimateItem.IsOneTimeItem = true;
                }

                estimateItem.QuantityGenerated = takeoffItem.TakeoffQuantity;

                // add attachments for item(s)
                if (!takeoffItem.Attachments.Any())
                {
                    // Attachments are stamped only on items that have none at all. Items with
                    // existing attachments keep them unchanged.
                    AddAttachments(takeoffItem);
                }
            }
            else if (itemTable != null)
            {
                // For an item table, both the id and the description are the table name.
                estimateItem = new EstMapItem(itemTable.ItemTableName.ToString(), itemTable.ItemTableName);

                estimateItem.LineType = LineType.ItemTable;
            }
            else if (selectAtTakeoff != null)
            {
                // For a select-at-takeoff entry, both the id and the description are its
                // description text.
                estimateItem = new EstMapItem(selectAtTakeoff.SelectAtTakeoffDescription.ToString(), selectAtTakeoff.SelectAtTakeoffDescription);

                estimateItem.LineType = LineType.SelectAtTakeoff;
            }
            else
            {
                return null;
            }

            // The columns follow the same order and ItemIdx scheme as GetEstMapItem. Unlike there,
            // every branch writes an explicit default, so no variable is left unset.
            estimateItem.VariableCollection = new Collection<EstItemVariable>();
            var variable = new EstItemVariable()
            {
                ItemIdx = estimateItem.VariableCollection.Count,
                Name = "Phase",
                DfltVar = new RVar(),
            };
            if (estimateItem.LineType == LineType.Item)
            {
                variable.DfltVar.SetString(takeoffItem.Phase.PhaseCode);
            }
            else if (estimateItem.LineType == LineType.SelectAtTakeoff)
            {
                if (selectAtTakeoff.DefaultPhase != null)
                {
                    // A select-at-takeoff line shows its default phase code when one is set, and
                    // an empty string otherwise. Item tables always show an empty phase.
                    variable.DfltVar.SetString(selectAtTakeoff.DefaultPhase.PhaseCode);
                }
                else
                {
                    variable.DfltVar.SetString(string.Empty);
                }
            }
            else
            {
                variable.DfltVar.SetString(string.Empty);
            }

            estimateItem.VariableCollection.Add(variable);

            variable = new EstItemVariable()
            {
                ItemIdx = estimateItem.VariableCollection.Count,
                Name = "Item",
                DfltVar = new RVar(),
            };
            if (estimateItem.LineType == LineType.Item)
            {
                variable.DfltVar.SetString(takeoffItem.ItemCode);
            }
            else if (estimateItem.LineType == LineType.SelectAtTakeoff)
            {
                if (!string.IsNullOrEmpty(selectAtTakeoff.DefaultItemCode))
                {
                    // A select-at-takeoff line uses its default item code, and null or empty
                    // becomes an empty string.
                    variable.DfltVar.SetString(selectAtTakeoff.DefaultItemCode);
                }
                else
                {
                    variable.DfltVar.SetString(string.Empty);
                }
            }
            else
            {
                variable.DfltVar.SetString(string.Empty);
            }

            estimateItem.VariableCollection.Add(variable);
            variable = new EstItemVariable()
            {
                ItemIdx = estimateItem.VariableCollection.Count,
                Name = "Description",
                DfltVar = new RVar(),
            };
            if (estimateItem.LineType == LineType.Item)
            {
                // An Item line uses the takeoff description and stays editable. The other two line
                // types lock their description.
                variable.DfltVar.SetString(takeoffItem.Description);
            }
            else if (estimateItem.LineType == LineType.ItemTable)
            {
                // item table uses a table name as description while editing
                variable.DfltVar.SetString(itemTable.ItemTableName);
                variable.IsReadOnly = true; // Item Table descriptions shouldn't be editable.
            }
            else if (estimateItem.LineType == LineType.SelectAtTakeoff)
            {
                variable.DfltVar.SetString(selectAtTakeoff.SelectAtTakeoffDescription);
                variable.IsReadOnly = true; // SAT descriptions shouldn't be editable.
            }

            estimateItem.VariableCollection.Add(variable);
            variable = new EstItemVariable()
            {
                ItemIdx = estimateItem.VariableCollection.Count,
                Name = "Quantity",
                DfltVar = new RVar(),
            };
            if (estimateItem.LineType == LineType.Item)
            {
                variable.DfltVar.SetDouble(takeoffItem.TakeoffQuantity);
                // This .NET custom format has three sections: positive, negative and zero. 12.3456
                // shows as "12.346", -2 as "-2", and 0 as an empty cell.
                variable.Format = "0.###;-0.###;\"\"";
            }
            else if (estimateItem.LineType == LineType.SelectAtTakeoff || estimateItem.LineType == LineType.ItemTable)
            {
                // Table and select-at-takeoff lines carry an empty string here, not a number.
                variable.DfltVar.SetString(string.Empty);
                variable.IsReadOnly = true; // SAT and Item Table quantities shouldn't be editable.
            }

            estimateItem.VariableCollection.Add(variable);
            variable = new EstItemVariable()
            {
                ItemIdx = estimateItem.VariableCollection.Count,
                Name = "Unit",
                DfltVar = new RVar(),
            };
            if (estimateItem.LineType == LineType.Item)
            {
                // The null-conditional passes null to SetString when the item has no unit.
                variable.DfltVar.SetString(takeoffItem.TakeoffUnit?.Name);
            }
            else if (estimateItem.LineType == LineType.SelectAtTakeoff)
            {
                if (selectAtTakeoff.SelectAtTakeoffUnit != null)
                {
                    // A select-at-takeoff line shows its own unit name, or an empty string when it
                    // has none.
                    variable.DfltVar.SetString(selectAtTakeoff.SelectAtTakeoffUnit?.Name);
                }
                else
                {
                    variable.DfltVar.SetString(string.Empty);
                }

                variable.IsReadOnly = true; // SAT units shouldn't be editable.
            }
            else if (estimateItem.LineType == LineType.ItemTable)
            {
                variable.DfltVar.SetString(string.Empty);
                variable.IsReadOnly = true; // Item Table units shouldn't be editable.
            }
            else
            {
                variable.DfltVar.SetString(string.Empty);
            }

            estimateItem.VariableCollection.Add(variable);
            variable = new EstItemVariable()
            {
                ItemIdx = estimateItem.VariableCollection.Count,
                Name = "Location",
                DfltVar = new RVar(),
            };
            if (estimateItem.LineType == LineType.Item)
            {
                // A missing location becomes an empty string, where GetEstMapItem leaves the
                // default unset.
                variable.DfltVar.SetString(takeoffItem.Location == null ? string.Empty : takeoffItem.Location.Name);
            }
            else if (estimateItem.LineType == LineType.ItemTable || estimateItem.LineType == LineType.SelectAtTakeoff)
            {
                variable.DfltVar.SetString(string.Empty);
                variable.IsReadOnly = true; // Item Table or SAT should not show Locations
            }
            else
            {
                variable.DfltVar.SetString(string.Empty);
                variable.IsReadOnly = true; // Item Table or SAT should not show Locations
            }

            estimateItem.VariableCollection.Add(variable);
            // Adding Alternate only when assembly takeoff is supported keeps the column layout
            // identical to GetEstMapItem.
            if (IsAssemblyTakeoffSupported())
            {
                variable = new EstItemVariable()
                {
                    ItemIdx = estimateItem.VariableCollection.Count,
                    Name = "Alternate",
                    DfltVar = new RVar(),
                };
                if (estimateItem.LineType == LineType.Item)
                {
                    // A missing alternate becomes an empty string.
                    variable.DfltVar.SetString(takeoffItem.Alternate == null ? string.Empty : takeoffItem.Alternate.Name);
                }
                else if (estimateItem.LineType == LineType.ItemTable || estimateItem.LineType == LineType.SelectAtTakeoff)
                {
                    variable.DfltVar.SetString(string.Empty);
                    variable.IsReadOnly = true; // Item Table or SAT should not show Alternates
                }
                else
                {
                    variable.DfltVar.SetString(string.Empty);
                    variable.IsReadOnly = true; // Item Table or SAT should not show Alternates
                }

                estimateItem.VariableCollection.Add(variable);
            }

            // The WBS variables are built with the same ItemIdx arithmetic as GetEstMapItem, so
            // both builders place WBS columns identically.
            var wbsCollection = GetWbsEstimateDbDefinitionCollection();
            foreach (var def in wbsCollection)
            {
                string idValue = string.Empty;
                string wbsName = def.Description;
                variable = new EstItemVariable();
                variable.ItemIdx = estimateItem.VariableCollection.Count + def.WbsIndex;
                variable.Name = wbsName;
                variable.DfltVar = new RVar();
                if (estimateItem.LineType == LineType.Item)
                {
                    // Only Item lines look up a WBS value, by ordinal match on the parent
                    // description. Table and select-at-takeoff lines keep idValue empty.
                    var wbs = takeoffItem.WbsValues.FirstOrDefault(value => string.Equals(value.ParentEntity.Description, def.Description, StringComparison.Ordinal));
                    if (wbs != null)
                    {
                        idValue = wbs.Value;
                    }
                }
                else if (estimateItem.LineType == LineType.ItemTable || estimateItem.LineType == LineType.SelectAtTakeoff)
                {
                    variable.IsReadOnly = true; // Item Table and SAT should not show WBS.
                }

                // if item is a Select at takeoff, default to nothing.
                if (estimateItem.LineType == LineType.SelectAtTakeoff)
                {
                    // A select-at-takeoff line always gets an empty WBS default. An item table
                    // also ends up empty, because its idValue is never filled.
                    variable.DfltVar.SetString(string.Empty);
                }
                else
                {
                    variable.DfltVar.SetString(idValue);
                }

                // check for duplicate wbs
                if (itemIndex == 1)
                {
                    if (estimateItem.VariableCollection.Count(a => string.Equals(a.Name, wbsName, StringComparison.InvariantCultureIgnoreCase)) != 0)
                    {
                        throw new EstimateEngineException(
                            @"Invalid Location/WBS code. There are multiple occurrences of the code" +
                            string.Format(" '{0}' in the Estimate Detail window.", wbsName) +
                            string.Format("{0}", Environment.NewLine) +
                            "Each WBS column name must be unique, and the existing Estimate Detail columns - PHASE, ITEM, DESCRIPTION, QUANTITY, UNIT, LOCATION and ALTERNATE are reserved and cannot be used as WBS codes." +
                            string.Format("{0}", Environment.NewLine) +
                            string.Format("{0}", Environment.NewLine) +
                            "Even a small change, such as adding a period to the WBS code name, would satisfy the requirement, as long as it’s not an exact duplicate of the existing column headers.");
                    }
                }

                // The variable is added after the check, so it never counts as its own duplicate.
                estimateItem.VariableCollection.Add(variable);
            }

            // The caller's index is stored on the row only after the variables are built. It is
            // the same value that decides whether the duplicate check ran.
            estimateItem.Index = itemIndex;

            return estimateItem;
        }
    }
}
