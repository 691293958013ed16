/*
 * Builds the resource search list, adds and updates standard-database items, and collects the
 * current takeoff's items into EstMapItem lines. Search rows are built from
 * StandardDBItemCollection or GetAllAssemblies(), either as a flat list grouped by first letter or
 * as a group-phase/phase/item hierarchy, and are also kept in ResourceSearchResultCollection. Item
 * and assembly takeoff work goes to _takeoffFactory.Current, which is re-initialized whenever the
 * items/assemblies mode changes. The mode is recorded in _isItems by OnNewResourceRequested and
 * AddOneTimeItem, and GetItems reads it to choose between ItemTakeoffSession and
 * AssemblyTakeoffSession. AddItem closes resource search while its dialog is open and reopens it
 * when the dialog finishes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Waf.Applications.Services;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.DorriVia.SQL.Resources;
using renlaVio.Domain;
using CommonServiceLocator;
using DorriVia;
using DorriVia.Data;
using DorriVia.Takeoff;
using System.Threading.Tasks;

namespace renlaVio.Bridge.DorriVia.SQL
{
    public partial class SageEstimateContext : EstimateContext
    {
        /// <summary>
        /// Matching is a case-insensitive substring test: on item code or description for items,
        /// and on description only for assemblies that are not groups. An empty searchText matches
        /// every entry, because IndexOf of an empty string returns 0.
        /// </summary>
        public override async Task<EstRowDataCollection> GetResourceRootNodeCollection(bool isItems, string searchText, string sortOrder = "")
        {
            // Waiting for the database load means StandardDBItemCollection is filled before it is
            // filtered. A failed load is swallowed, so the search runs on whatever was loaded.
            try
            {
                if(_loadDatabaseTask!= null)
                    await _loadDatabaseTask;
            }
            catch {
            }
            // The item schema depends on the sort order, while the assembly schema takes none.
            var fields = isItems ? EstimateExtensions.BuildItemResourceSchema(sortOrder) : EstimateExtensions.BuildAssemblyResourceSchema();
            var rowDataCollection = new EstRowDataCollection(0);
            if (isItems)
            {
                var items = StandardDBItemCollection
                    .Where(a => (a.ItemCode.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0 || a.Description.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();
                var descriptions = new List<string>();
                // The description sort gives a flat list: one level-0 row per item, then one
                // level-1 row per distinct first letter of the descriptions.
                if (!string.IsNullOrWhiteSpace(sortOrder) && sortOrder.Equals("Description", StringComparison.InvariantCultureIgnoreCase))
                {
                    var descriptionField = fields["Description"];
                    foreach (var item in items)
                    {
                        var row = new EstRowDataItem(this, fields)
                        {
                            GroupPhaseCode = item.GroupPhase?.PhaseCode,
                            PhaseCode = item.Phase?.PhaseCode,
                            ItemCode = item.ItemCode,
                            Desc =  item.Description,
                            Level = 0
                        };
                        var descriptionValue = new RVar();
                        descriptionValue.SetString(item.Description);
                        row.SetFieldValue(descriptionField, descriptionValue);
                        rowDataCollection.Add(row);
                        descriptions.Add(item.Description);
                    }
                    // The first letters come from trimmed, non-blank descriptions and are
                    // deduplicated ignoring case, keeping the first one seen. For example, "
                    // brick", "Block" and "Anchor" give "b" and "A", which are then ordered as
                    // "A", "b".
                    foreach (var desc in descriptions.Where(a => !string.IsNullOrWhiteSpace(a)).Select(a => a.Trim().Substring(0, 1)).Distinct(StringComparer.CurrentCultureIgnoreCase).OrderBy(a => a).ToList())
                    {
                        var rowDataDescItem = new EstRowDataDescItem(this, fields)
                        {
                            FirstLetter = desc,
                            Level = 1
                        };
                        rowDataCollection.Add(rowDataDescItem);
                    }
                }
                else
                {
                    // The default layout is a hierarchy with group phase at level 2, phase at
                    // level 1 and item at level 0. Rows are appended in item order, and each group
                    // phase and phase row is added only before the first item that brings it in.
                    var phaseField = fields["Phase"];
                    var descriptionField = fields["Description"];
                    var groupPhases = new HashSet<string>();
                    var addedPhases = new HashSet<string>();
                    foreach (var item in items)
                    {
                        // Group and phase row objects are built for every item, but only the first
                        // ones for a given code reach the collection.
                        var groupPhase = new EstRowDataIGrp(this, fields)
                        {
                            GroupPhaseCode = item.GroupPhase?.PhaseCode,
                            Level = 2
                        };
                        var phase = new EstRowDataIPhase(this, fields)
                        {
                            GroupPhaseCode = item.GroupPhase?.PhaseCode,
                            PhaseCode = item.Phase?.PhaseCode,
                            Level = 1
                        };
                        var value = new RVar();
                        value.SetString(item.Phase?.PhaseCode);
                        phase.SetFieldValue(phaseField, value);
                        value = new RVar();
                        value.SetString(item.Phase?.Description);
                        phase.SetFieldValue(descriptionField, value);
                        var itemRow = new EstRowDataItem(this, fields)
                        {
                            GroupPhaseCode = item.GroupPhase?.PhaseCode,
                            PhaseCode = item.Phase?.PhaseCode,
                            ItemCode = item.ItemCode,
                            Level = 0
                        };
                        // In this layout the Phase column of an item row holds the item code,
                        // while the phase row's Phase column holds the phase code.
                        value = new RVar();
                        value.SetString(item.ItemCode);
                        itemRow.SetFieldValue(phaseField, value);
                        value = new RVar();
                        value.SetString(item.Description);
                        itemRow.SetFieldValue(descriptionField, value);
                        // A HashSet accepts null, so all items without a group phase share a
                        // single group row with a null code.
                        if (!groupPhases.Contains(groupPhase.GroupPhaseCode))
                        {
                            rowDataCollection.Add(groupPhase);
                            groupPhases.Add(groupPhase.GroupPhaseCode);
                        }
                        // The phase key joins the group and phase codes as text. For example,
                        // group "A" with phase "10" gives the key "A10".
                        if (!addedPhases.Contains(phase.GroupPhaseCode + phase.PhaseCode))
                        {
                            rowDataCollection.Add(phase);
                            addedPhases.Add(phase.GroupPhaseCode + phase.PhaseCode);
                        }

                        rowDataCollection.Add(itemRow);
                    }
                }
            }
            else
            {
                // Group assemblies never appear, and assembly names are not searched.
                var assemblyEntities = GetAllAssemblies().Where(assembly => !assembly.IsGroup && (assembly.Description.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();

                var assemblyField = fields["Assembly"];
                var descriptionField = fields["Description"];

                foreach (var assembly in assemblyEntities)
                {
                    // Both Group and Assembly are set to the assembly name.
                    var row = new EstRowDataAsm(this, fields)
                    {
                        Group = assembly.Name,
                        Assembly = assembly.Name,
                        Desc = assembly.Description
                    };
                    
                    var value = new RVar();
                    value.SetString(assembly.Name);
                    row.SetFieldValue(assemblyField, value);
                    value = new RVar();
                    value.SetString(assembly.Description);
                    row.SetFieldValue(descriptionField, value);

                    rowDataCollection.Add(row);
                }
            }
            // The result is kept on the context as well as returned.
            ResourceSearchResultCollection = rowDataCollection;
            return rowDataCollection;
        }

        /// <summary>
        /// Items are checked by EstimateExtensions. An assembly counts as available only if it can
        /// be read and is not a group; any exception while reading it gives false.
        /// </summary>
        public override bool IsResourceAvailable(string estResId, bool isItem)
        {
            if (isItem)
                return EstimateExtensions.IsResourceAvailable(this, estResId);
            try
            {
                var assembly = ReadAssembly(estResId);
                if (assembly == null || assembly.IsGroup)
                    return false;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the flag that AddItem saves and then restores around its dialog.
        /// </summary>
        public override void ActivateResourceSearch()
        {
            _resourceSearchActivated = true;
        }

        public override void CloseResourceSearch()
        {
            _resourceSearchActivated = false;
        }

        /// <summary>
        /// The factory is re-initialized when it has never been initialized or was set up for the
        /// other mode. _isItems is then updated, so a later GetItems reads the matching session.
        /// </summary>
        internal bool OnNewResourceRequested(int currentPassIndex, SageEstMapping newResource, bool isItems)
        {
            if (!_takeoffFactory.Initalized || (_takeoffFactory.IsItems != isItems))
                _takeoffFactory.Initialize(isItems);
            _isItems = isItems; 
            return _takeoffFactory.Current.OnNewResourceRequested(currentPassIndex, newResource);
        }
        /// <summary>
        /// The loop ends only when the dialog's completion callback clears displaySelectionWindow.
        /// If ShowDialog returns without calling it, a fresh view model is fetched and the dialog
        /// is shown again. The result is the IsAdded value of the dialog that completed, and error
        /// is always returned empty.
        /// </summary>
        public override bool AddItem(out string error)
        {
            error = string.Empty;
            var modalDialogService = ServiceLocator.Current.GetInstance<IModalDialogService>();
            var displaySelectionWindow = true;
            var result = false;
            while (displaySelectionWindow)
            {
                var viewModel = ServiceLocator.Current.GetInstance<AddItemViewModel>();
                var view = viewModel.View as IAddItemView;
                // The search state is captured before closing, so the callback can reactivate
                // search only if it was active.
                var resourceSearchActivated = ResourceSearchActivated;
                if (resourceSearchActivated)
                    CloseResourceSearch();
                viewModel.Initialize(this);
                modalDialogService.ShowDialog(view, viewModel, itemViewModel =>
                {
                    result = itemViewModel.IsAdded;
                    displaySelectionWindow = false;
                    if (resourceSearchActivated)
                        ActivateResourceSearch();
                });
            }
            return result;
        }
        /// <summary>
        /// The new code must be 1 to 15 ASCII letters or digits. For example, "ABC123" passes,
        /// while "AB-1" and a 16-character code are rejected with an error and a null result. Valid
        /// codes go to the current takeoff handler, which sets error itself.
        /// </summary>
        public override ItemResource AddAndSubstituteItem(string newItemCode, int itemIndex, out string error)
        {

            var regex = new Regex("^[a-zA-Z0-9]*$");
            if (string.IsNullOrEmpty(newItemCode) || (newItemCode.Length > 15) || !regex.IsMatch(newItemCode))
            {
                error = "Please enter a alphanumeric value upto maximum of 15 characters long";
                return null;
            }

            return _takeoffFactory.Current.AddAndSubstituteItem(newItemCode, itemIndex, out error);
        }

        /// <summary>
        /// The phase suffix is read from the general settings on every call, not cached.
        /// </summary>
        internal string GetFormattedPhaseCode(string phaseCode)
        {
            var suffix = _standardDBService.ReadGeneralSettingsInfo().PhaseSuffix;
            return PhaseEntity.FormatPhaseCode(phaseCode, suffix);
        }

        /// <summary>
        /// Returns null for a null or empty code. Otherwise the code is formatted with the phase
        /// suffix before lookup, while GetGroupPhaseEntity looks its code up as given.
        /// </summary>
        internal PhaseEntity GetPhaseEntity(string phaseCode)
        {
            if (string.IsNullOrEmpty(phaseCode))
                return null;
            var phaseService = new PhaseService(StandardDbConnectionInfo);
            phaseCode = GetFormattedPhaseCode(phaseCode);
            return phaseService.ReadPhase(phaseCode);
        }

        internal PhaseEntity GetGroupPhaseEntity(string groupPhaseCode)
        {
            if (string.IsNullOrEmpty(groupPhaseCode))
                return null;
            var phaseService = new PhaseService(StandardDbConnectionInfo);
            return phaseService.ReadGroupPhase(groupPhaseCode);
        }

        /// <summary>
        /// Returns the new item on success, or null with error set. A description that matches,
        /// ignoring case, any non-empty description in StandardDbEntities.Items is rejected before
        /// anything is written. Exceptions from building or writing the item are logged and turned
        /// into the error text rather than thrown.
        /// </summary>
        public StandardDBItemEntity AddItemToStandardDatabase(string itemCode, PhaseEntity groupPhase, PhaseEntity phaseEntity,
            string unitCode, List<CostCategory> categories, string description, out string error)
        {
            error = string.Empty;
            StandardDBItemEntity standardItem = null;
            if (StandardDbEntities.Items.Any(a =>
                !string.IsNullOrEmpty(a.Description) && string.Equals(a.Description, description, StringComparison.InvariantCultureIgnoreCase)))
            {
                error = $"An item with description '{description}' already exists in the database.";
                return null;
            }
            var unitService = new UnitService(StandardDbConnectionInfo);
            var unit = unitService.ReadUnit(unitCode);
            // A missing unit is written to the database and then read back, so the item is built
            // with the stored unit.
            if (unit == null)
            {
                WriteUnitEntity(unitCode);
                unit = unitService.ReadUnit(unitCode);
            }
            try
            {
                // The takeoff unit is the stored unit that was looked up, or written and then read
                // back, just above.
                var item = new StandardDBItemEntity(phaseEntity, itemCode)
                {
                    Phase = phaseEntity,
                    ItemCode = itemCode,
                    Description = description,
                    TakeoffUnit = unit
                }; 
                // Each requested cost category is made applicable with the takeoff unit as its
                // order unit. Categories not requested are left as the new entity sets them.
                if (categories.Contains(CostCategory.Subcontract))
                {
                    item.SubcontractCategory.IsApplicable = true;
                    item.SubcontractCategory.OrderUnit = unit;
                }
                if (categories.Contains(CostCategory.Other))
                {
                    item.OtherCategory.IsApplicable = true;
                    item.OtherCategory.OrderUnit = unit;
                }
                if (categories.Contains(CostCategory.Material))
                {
                    item.MaterialCategory.IsApplicable = true;
                    item.MaterialCategory.OrderUnit = unit;
                }
                if (categories.Contains(CostCategory.Labor))
                {
                    item.LaborCategory.IsApplicable = true;
                    item.LaborCategory.OrderUnit = unit;
                }
                if (categories.Contains(CostCategory.Equipment))
                {
                    item.EquipmentCategory.IsApplicable = true;
                    item.EquipmentCategory.OrderUnit = unit;
                }
                
                // The group phase is set through StandardDBItemGroupPhaseSetter only when the
                // installed version is below 19.11. On later versions the groupPhase argument is
                // not applied here.
                if (groupPhase != null)
                {
                    var version = new Version("19.11");
                    if (SageInstalledVersion.CompareTo(version) < 0)
                    {
                        StandardDBItemGroupPhaseSetter.SetGroupPhases(new List<PhaseEntity> {groupPhase},
                            new List<StandardDBItemEntity> {item});
                    }
                }
                // The database write comes before the cache add and the notification, so a failed
                // write leaves the cache unchanged and returns null.
                WriteStandardDBItemEntity(item);
                StandardDbEntities.Items.Add(item);
                standardItem = item;
                // The notification key is the group phase code followed by the phase code, with a
                // missing one contributing nothing.
                NotifyItemUpdateEvent($"{item.GroupPhase?.PhaseCode}{item.Phase?.PhaseCode}");
            }
            catch (EstimateEngineException ex)
            {
                _logger.LogError(ex);
                error = ex.Message;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex);
                error = ex.Message;
                // A duplicate-key message from the database is replaced by a message naming the
                // item code. Other messages are passed on as they are.
                if (ex.Message.Contains("Cannot insert duplicate key row in object"))
                    error = $"An item with item code '{itemCode}' already exists in the database.";
            }
            return standardItem;
        }

        /// <summary>
        /// The cached item is matched on phase code and item code. If none matches, nothing
        /// happens. Only the description, takeoff unit and order units are copied, and category
        /// applicability is not changed. Any exception is logged and swallowed, so callers get no
        /// signal of failure.
        /// </summary>
        internal void UpdateStandardDbItem(StandardDBItemEntity dbItem)
        {
            try
            {
                var standardDBItemEntity = StandardDBItemCollection.FirstOrDefault(a =>
                    a.Phase.PhaseCode == dbItem.Phase.PhaseCode && a.ItemCode == dbItem.ItemCode);
                if (standardDBItemEntity == null)
                    return;
                standardDBItemEntity.Description = dbItem.Description;
                var unitService = new UnitService(StandardDbConnectionInfo);
                var unit = unitService.ReadUnit(dbItem.TakeoffUnit.Name);
                if (unit == null)
                {
                    WriteUnitEntity(dbItem.TakeoffUnit.Name);
                    unit = unitService.ReadUnit(dbItem.TakeoffUnit.Name);
                }
                // The takeoff unit is replaced with the unit read from the database, which is read
                // again if it had to be written first. The order unit is updated only for categories the
                // incoming item marks as applicable.
                standardDBItemEntity.TakeoffUnit = unit;
                if (dbItem.SubcontractCategory.IsApplicable)
                {
                    standardDBItemEntity.SubcontractCategory.OrderUnit = unit;
                }
                if (dbItem.OtherCategory.IsApplicable)
                {
                    standardDBItemEntity.OtherCategory.OrderUnit = unit;
                }
                if (dbItem.MaterialCategory.IsApplicable)
                {
                    standardDBItemEntity.MaterialCategory.OrderUnit = unit;
                }
                if (dbItem.LaborCategory.IsApplicable)
                {
                    standardDBItemEntity.LaborCategory.OrderUnit = unit;
                }
                if (dbItem.EquipmentCategory.IsApplicable)
                {
                    standardDBItemEntity.EquipmentCategory.OrderUnit = unit;
                }
                WriteStandardDBItemEntity(standardDBItemEntity);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                return;
            }
        }

        /// <summary>
        /// Initializes the factory and records _isItems the same way as OnNewResourceRequested,
        /// then delegates the add to the current handler.
        /// </summary>
        public override ItemResource AddOneTimeItem(EstRowData selectedResource, bool isItem, string phase, string description, string unit, double quantity, int passIndex, bool supressUI,
           out string error)
        {
            if (!_takeoffFactory.Initalized || (_takeoffFactory.IsItems != isItem))
                _takeoffFactory.Initialize(isItem);
            _isItems = isItem; 
            return _takeoffFactory.Current.AddOneTimeItem(selectedResource, phase, description, unit, quantity, passIndex, supressUI,
                out error);
        }

        /// <summary>
        /// In item mode each session item becomes one line, with Index set to its position from 0,
        /// and only the first gets true as the second GetEstMapItem argument. In assembly mode the
        /// details are walked by Ordinal, and index rises by one for each detail and each sub-line,
        /// starting at 1. For example, an item detail, then a table with two rows, then another
        /// item give indexes 1, 2 (table header), 3, 4 and 5.
        /// </summary>
        public override ICollection<EstMapItem> GetItems()
        {
            var items = new Collection<EstMapItem>();

            if (_isItems)
            {
                var estimateItems = ItemTakeoffSession.GetItems();
                for (var index = 0; index < estimateItems.Count; index++)
                {
                    var item = estimateItems[index];
                    var estMapItem = GetEstMapItem(item, items.Count == 0);
                    estMapItem.Index = index;
                    items.Add(estMapItem);
                }
            }
            else
            {
                // Session items are matched to details by item code for plain item details, and by
                // detail name for item tables and select-at-takeoff details.
                var estimateItems = AssemblyTakeoffSession.GetItems(); //returns all items

                var orderedDetail = AssemblyTakeoffSession.Assembly.Details.OrderBy(a => a.Ordinal);

                var index = 0;
                foreach (var detail in orderedDetail)
                {
                    index++;
                    if (detail is AssemblyItemDetailEntity)
                    {
                        var assemblyItemDetail = detail as AssemblyItemDetailEntity;
                        // This takes the first session item with the detail's item code, which may
                        // be null. A null result from ConstructEstimateItem drops the line.
                        var estimateItemEntity = estimateItems.FirstOrDefault(a => a.ItemCode == assemblyItemDetail.ItemCode);
                        var item = ConstructEstimateItem(detail, estimateItemEntity, index);
                        if (item != null)
                        {
                            // Each plain item line gets, as its reference id, the count of lines
                            // already collected that share its item id: the first line with
                            // id "X" gets "0" and a third gets "2". This keeps repeated item
                            // ids apart.
                            item.LineItemRefId = (items.Count(a => !string.IsNullOrEmpty(a.EstItemId) && a.EstItemId.Equals(item.EstItemId))).ToString();
                            items.Add(item);
                        }
                    }
                    else if (detail is AssemblyItemTableDetailEntity)
                    {
                        var assemblyItemTableDetail = detail as AssemblyItemTableDetailEntity;

                        // The header line has no estimate item. Its sub-lines follow, ordered by
                        // their own detail ordinal.
                        var item = ConstructEstimateItem(detail, null, index); //doing this for ordering the way the user entered the rows
                        items.Add(item);

                        foreach (var subItem in estimateItems.Where(a => assemblyItemTableDetail != null && assemblyItemTableDetail.Name == a.AssemblyDetailEntity.Name).OrderBy(a => a.AssemblyDetailEntity.Ordinal).ToList())
                        {
                            index++;
                            // Attachments are loaded only for sub-items that have none yet.
                            if(!subItem.Attachments.Any())
                            {
                                AddAttachments(subItem);
                            }

                            item = ConstructEstimateItem(detail, subItem, index);
                            // Each table sub-line's reference id is the table detail's Ordinal,
                            // which ties the lines to their table.
                            item.LineItemRefId = assemblyItemTableDetail.Ordinal.ToString();
                            item.IsItemTableLineItem = true;
                            item.ItemTableName = (detail as AssemblyItemTableDetailEntity).ItemTableName;
                            items.Add(item);
                        }
                    }
                    else if (detail is AssemblySelectAtTakeoffDetailEntity)
                    {
                        var assemblySelectAtTakeoffDetail = detail as AssemblySelectAtTakeoffDetailEntity;
                        var item = ConstructEstimateItem(detail, null, index); //doing this for ordering the way the user entered the rows
                        items.Add(item);
                        foreach (var subItem in estimateItems.Where(a => assemblySelectAtTakeoffDetail != null && assemblySelectAtTakeoffDetail.Name == a.AssemblyDetailEntity.Name).OrderBy(a => a.AssemblyDetailEntity.Ordinal).ToList())
                        {
                            index++;
                            item = ConstructEstimateItem(detail, subItem, index);
                            // Select-at-takeoff sub-lines take the detail's Ordinal as their
                            // reference id in the same way and are flagged so they can be told
                            // apart from table lines.
                            item.LineItemRefId = assemblySelectAtTakeoffDetail.Ordinal.ToString();
                            item.IsSelectAtTakeoffLineItem = true;
                            items.Add(item);
                        }
                    }
                }
                // The flag is only ever set here, never cleared, so it stays true after any
                // assembly that contained select-at-takeoff lines.
                if (!_isItems && items.Any(a => a.IsSelectAtTakeoffLineItem))
                    _hasSelectAtTakeoffItems = true;
            }
            // In both modes the current handler is told that collection is finished, and its
            // status message is published through Notify.
            _takeoffFactory.Current.OnGetItemsCompleted();
            Notify(_takeoffFactory.Current.StatusMessage);
            return items;
        }
    }
}
