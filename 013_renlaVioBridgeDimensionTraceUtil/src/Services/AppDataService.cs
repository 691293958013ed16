/*
 * Keeps, for each trace item, an assignment history that links takeoff variables (dimensions,
 * extension variables, WBS codes) to estimating resource and item variables. It also derives the
 * item's measurement code and drawing style from its unit of measure. LoadAssignmentHistory is the
 * shared entry point: it returns the stored history or builds, auto-maps and inserts a new one.
 * The Add/Remove mapping methods call it first, edit the history's lists, and write back through
 * the trace database context. InitTraceItem and UpdateTraceAttributes work with DataType codes 1
 * area, 2 count, 3 length and 4 perimeter. Extension variable names are built from resource
 * variable names by FormatExtensionVariableName.
 */
using renlaVio.Bridge.Common;
using renlaVio.Bridge.DimensionTraceUtility.Data;
using renlaVio.Bridge.DimensionTraceUtility.EstimatingInterface;
using renlaVio.Bridge.DimensionTraceUtility.Model;
using renlaVio.Bridge.DimensionTraceUtility.Sage;
using renlaVio.Domain.Assembly;
using renlaVio.Domain.Item;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace renlaVio.Bridge.DimensionTraceUtility.Services
{
    /// <summary>
    /// MEF Shared creation policy means one instance per container, so the database context opened
    /// in the constructor is reused by every caller of this service.
    /// </summary>
    [Export(typeof(IAppDataService)), PartCreationPolicy(CreationPolicy.Shared)]
    public class AppDataService : IAppDataService
    {
        /// <summary>
        /// Supplies the auto-mapping switch, the auto-mapping collections and the underscore naming
        /// setting read by LoadAssignmentHistory and FormatExtensionVariableName.
        /// </summary>
        private readonly IAppConfigService _appConfigService;

        /// <summary>
        /// Persists assignment histories and trace items; every history change in this class is
        /// written through it.
        /// </summary>
        private readonly ITraceUtilityDbContext _dbContext;

        /// <summary>
        /// Resolves dependencies through the global service locator instead of constructor
        /// injection, so both services must be registered before MEF creates this part.
        /// </summary>
        public AppDataService()
        {
            _appConfigService = ServiceLocator.Current.GetInstance<IAppConfigService>();
            _dbContext = ServiceLocator.Current.GetInstance<ITraceUtilityDbContext>();
            // The context is opened once here, before any method can read or write histories.
            _dbContext.Open(true);
        }

        /// <summary>
        /// Merges auto item-variable mappings into a record's history, matching each mapping by
        /// target name; returns true only when something was added or re-pointed and the history
        /// was saved.
        /// </summary>
        public bool AddAutoItemVariableMapping(DimensionTraceInfo record, IEnumerable<ItemVariableAssignment> newAutoVariableMapping, bool applyOnlyToNewRecords = false)
        {
            // With applyOnlyToNewRecords set, a record that already holds a history in memory is
            // left alone and false is returned; only records without one go on to be loaded or
            // created.
            if (record.AssignmentHistory != null && applyOnlyToNewRecords)
                return default;

            // Loads from the store or builds a new history; it stays null when the record has no
            // DataType, which ends the method with false.
            LoadAssignmentHistory(record);
            if (record.AssignmentHistory == null)
                return false;
            bool isChanged = false;
            foreach (var mapping in newAutoVariableMapping)
            {
                // Items keep their item-variable mappings on a single estimating item entry, while
                // assemblies keep them in ItemHeaderDropInfo.
                if (record.IsItem)
                {
                    // Only the first estimating item is used; when none exists, one is created
                    // from the history's own resource id and description so the mapping has
                    // somewhere to go.
                    var estItem = record.AssignmentHistory.EstItemList.FirstOrDefault();
                    if (estItem == null)
                    {
                        estItem = new AssignmentEstItem()
                        {
                            VariableAssignmentList = new ObservableCollection<VariableAssignment>(),
                            EstItemId = record.AssignmentHistory.EstResourceId,
                            Description = record.AssignmentHistory.EstResourceDesc
                        };
                        record.AssignmentHistory.EstItemList.Add(estItem);
                    }

                    // Matched on ToVariableName alone, so at most one source per target: an
                    // existing target only has its source replaced, e.g. Length->Height becomes
                    // Perimeter->Height.
                    var variableAssignment = estItem.VariableAssignmentList.FirstOrDefault(a => a.ToVariableName == mapping.ToVariableName);
                    if (variableAssignment == null)
                    {
                        isChanged = true;
                        estItem.VariableAssignmentList.Add(new VariableAssignment()
                        {
                            FromVariableName = mapping.FromVariableName,
                            ToVariableName = mapping.ToVariableName
                        });
                    }
                    else if (variableAssignment.FromVariableName != mapping.FromVariableName)
                    {
                        isChanged = true;
                        variableAssignment.FromVariableName = mapping.FromVariableName;
                    }
                }
                else
                {
                    // Assemblies never take a mapping onto Description here, matching the skip
                    // LoadAssignmentHistory applies when it auto-maps assemblies.
                    if (mapping.ToVariableName != "Description")
                    {
                        var variableAssignment = record.AssignmentHistory.ItemHeaderDropInfo.FirstOrDefault(a => a.ToVariableName == mapping.ToVariableName);
                        if (variableAssignment == null)
                        {
                            isChanged = true;
                            record.AssignmentHistory.ItemHeaderDropInfo.Add(new VariableAssignment()
                            {
                                FromVariableName = mapping.FromVariableName,
                                ToVariableName = mapping.ToVariableName
                            });
                        }
                        else if (variableAssignment.FromVariableName != mapping.FromVariableName)
                        {
                            isChanged = true;
                            variableAssignment.FromVariableName = mapping.FromVariableName;
                        }
                    }
                }
            }

            // Any change marks the record as no longer auto-mapped and its history as not
            // completed before saving, so completion has to be checked again.
            if (isChanged)
            {
                record.IsAutoMapped = false;
                record.UpdateAssignmentHistoryCompletedStatus(false);
                _dbContext.UpdateAssignmentHistory(record);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes auto item-variable mappings from a record's history; an assignment is removed
        /// only when both its source and target names equal the mapping's.
        /// </summary>
        public bool RemoveAutoItemVariableMapping(DimensionTraceInfo record, IEnumerable<ItemVariableAssignment> removedAutoVariableMapping, bool applyOnlyToNewRecords = false)
        {
            // Returns false at once whenever applyOnlyToNewRecords is true, so removals apply only
            // when the flag is false.
            if (applyOnlyToNewRecords)
                return false;

            if (record.AssignmentHistory != null && applyOnlyToNewRecords)
                return default;

            LoadAssignmentHistory(record);
            if (record.AssignmentHistory == null)
                return false;
            bool isChanged = false;
            foreach (var mapping in removedAutoVariableMapping)
            {
                if (record.IsItem)
                {
                    // As in AddAutoItemVariableMapping, items keep their mappings on the first
                    // estimating item; with no such entry there is nothing to remove for that
                    // mapping.
                    var estItem = record.AssignmentHistory.EstItemList.FirstOrDefault();
                    if (estItem != null)
                    {
                        var variableAssignment = estItem.VariableAssignmentList.FirstOrDefault(a => a.FromVariableName == mapping.FromVariableName && a.ToVariableName == mapping.ToVariableName);
                        if (variableAssignment != null)
                        {
                            estItem.VariableAssignmentList.Remove(variableAssignment);
                            isChanged = true;
                        }
                    }
                }
                else
                {
                    var variableAssignment = record.AssignmentHistory.ItemHeaderDropInfo.FirstOrDefault(a => a.FromVariableName == mapping.FromVariableName && a.ToVariableName == mapping.ToVariableName);
                    if (variableAssignment != null)
                    {
                        record.AssignmentHistory.ItemHeaderDropInfo.Remove(variableAssignment);
                        isChanged = true;
                    }
                }
            }

            // Same bookkeeping as the add path: clear the auto-mapped flag, reset completion and
            // persist, but only if at least one assignment was removed.
            if (isChanged)
            {
                record.IsAutoMapped = false;
                record.UpdateAssignmentHistoryCompletedStatus(false);
                _dbContext.UpdateAssignmentHistory(record);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Renames each extension variable to the name FormatExtensionVariableName now gives its
        /// description, and rewrites every reference to the old name. Returns true once a history
        /// exists, even if no name changed, because the history is always saved.
        /// </summary>
        public bool UpdateExtensionVariableFormat(DimensionTraceInfo record, bool applyOnlyToNewRecords = false)
        {
            if (record.AssignmentHistory != null && applyOnlyToNewRecords)
                return default;

            LoadAssignmentHistory(record);

            if (record.AssignmentHistory == null)
                return default;

            // The variable keeps its old Name until the end of the loop body, because every lookup
            // below finds references by comparing against that old name.
            foreach (var variable in record.AssignmentHistory.ExtensionVariableCollection)
            {
                var modifiedName = FormatExtensionVariableName(variable.Description);
                if (_dimensionVariableCollection.Contains(modifiedName.ToLower()))
                {
                    modifiedName = string.Format("{0}_", modifiedName);
                }
                // Resource assignments are always rewritten; takeoff variables, header drops and
                // estimating item mappings are only rewritten when the record creates an
                // extension.
                foreach (var assignment in record.AssignmentHistory.AssignList.Where(a => a.FromVariableName == variable.Name))
                {
                    assignment.FromVariableName = modifiedName;
                }
                if (record.CreateExtension)
                {
                    var tkoVariable = record.AssignmentHistory.TkoVariableCollection.FirstOrDefault(a => a.VariableName == variable.Name);
                    if (tkoVariable != null)
                    {
                        tkoVariable.VariableName = modifiedName;
                    }

                    if (!record.IsItem)
                    {
                        foreach (var itemAssignment in record.AssignmentHistory.ItemHeaderDropInfo.Where(a => a.FromVariableName == variable.Name))
                        {
                            itemAssignment.FromVariableName = modifiedName;
                        }
                    }
                    else
                    {
                        var estItem = record.AssignmentHistory.EstItemList.FirstOrDefault();
                        if (estItem != null)
                        {
                            foreach (var item in estItem.VariableAssignmentList.Where(a => a.FromVariableName == variable.Name))
                            {
                                item.FromVariableName = modifiedName;
                            }
                        }
                    }
                }
                // Renamed last so the references above are matched on the old name; moving this
                // earlier would leave them pointing at a name that no longer exists.
                variable.Name = modifiedName;
            }

            _dbContext.UpdateAssignmentHistory(record);
            return true;
        }

        /// <summary>
        /// Removes auto resource-variable mappings that match on both source and target names,
        /// saving and returning true only when at least one was removed.
        /// </summary>
        public bool RemoveAutoResourceVariableMapping(DimensionTraceInfo record, List<ResourceVariableAssignment> removedAutoResourceVariableMapping, bool applyOnlyToNewRecords = false)
        {
            bool isChanged = false;

            if (record.AssignmentHistory != null && applyOnlyToNewRecords)
                return default;

            LoadAssignmentHistory(record);

            if (record.AssignmentHistory == null)
                return default;

            // Read once before the loop; it is used to redirect a target back to its own extension
            // variable after the auto mapping is dropped.
            var extensionVariableCollection = record.AssignmentHistory.ExtensionVariableCollection;

            foreach (var mapping in removedAutoResourceVariableMapping)
            {
                var variableAssignment = record.AssignmentHistory.AssignList.FirstOrDefault(a => a.FromVariableName == mapping.FromVariableName && a.ToVariableName == mapping.ToVariableName);
                if (variableAssignment != null)
                {
                    record.AssignmentHistory.AssignList.Remove(variableAssignment);
                    if (record.CreateExtension)
                    {
                        // When extensions are on, the removed target is re-linked to the extension
                        // variable whose Description equals the target name, e.g. an assignment
                        // Length->Width becomes ExtWidth->Width with the extension variable's
                        // Order as Index.
                        var extensionVariable = extensionVariableCollection.FirstOrDefault(a => a.Description == mapping.ToVariableName);
                        if (extensionVariable != null)
                        {
                            record.AssignmentHistory.AssignList.Add(new VariableAssignment() { FromVariableName = extensionVariable.Name, ToVariableName = mapping.ToVariableName, Index = extensionVariable.Order });
                        }
                    }
                    isChanged = true;
                }
            }

            if (isChanged)
            {
                record.IsAutoMapped = false;
                record.UpdateAssignmentHistoryCompletedStatus(false);
                _dbContext.UpdateAssignmentHistory(record);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Merges auto resource-variable mappings into the history and saves when anything changed.
        /// #Description# targets also carry the append-assembly-description flag.
        /// </summary>
        public bool AddAutoResourceVariableMapping(DimensionTraceInfo record, IEnumerable<ResourceVariableAssignment> newAutoResourceVariableMapping, bool applyOnlyToNewRecords = false)
        {
            if (record.AssignmentHistory != null && applyOnlyToNewRecords)
                return default;

            LoadAssignmentHistory(record);
            if (record.AssignmentHistory == null)
                return false;
            bool isChanged = false;
            foreach (var mapping in newAutoResourceVariableMapping)
            {
                // Items have no #Description# resource variable, so that mapping is skipped for
                // them entirely.
                if (mapping.ToVariableName == "#Description#" && record.IsItem)
                    continue;

                // For assemblies the #Description# mapping also copies its
                // AppendAssemblyDescription flag, and a differing flag alone counts as a change.
                if (mapping.ToVariableName == "#Description#" && record.AssignmentHistory.AppendAssemblyDescription != mapping.AppendAssemblyDescription)
                {
                    record.AssignmentHistory.AppendAssemblyDescription = mapping.AppendAssemblyDescription;
                    isChanged = true;
                }
                // A mapping is applied only if its target is a resource variable name or an
                // extension variable name, both compared case-sensitively here; other targets are
                // ignored.
                if ((record.AssignmentHistory.ResourceVariableCollection != null && record.AssignmentHistory.ResourceVariableCollection.Any(a => string.Equals(a.VariableName, mapping.ToVariableName))) || (record.AssignmentHistory.ExtensionVariableCollection != null && record.AssignmentHistory.ExtensionVariableCollection.Any(a => string.Equals(a.Name, mapping.ToVariableName))))
                {
                    // One assignment per target: a missing target is added, and an existing one
                    // with an empty or different source gets the mapping's source.
                    var variableAssignment = record.AssignmentHistory.AssignList.FirstOrDefault(a => a.ToVariableName == mapping.ToVariableName);
                    if (variableAssignment == null)
                    {
                        isChanged = true;
                        record.AssignmentHistory.AssignList.Add(new VariableAssignment()
                        {
                            FromVariableName = mapping.FromVariableName,
                            ToVariableName = mapping.ToVariableName
                        });
                    }
                    else if (string.IsNullOrEmpty(variableAssignment.FromVariableName) || variableAssignment.FromVariableName != mapping.FromVariableName)
                    {
                        isChanged = true;
                        variableAssignment.FromVariableName = mapping.FromVariableName;
                    }
                }
            }

            if (isChanged)
            {
                record.IsAutoMapped = false;
                record.UpdateAssignmentHistoryCompletedStatus(false);
                _dbContext.UpdateAssignmentHistory(record);
                return true;
            }
            return false;
        }


        /// <summary>
        /// Fills item.AssignmentHistory, first from the store and otherwise by building and
        /// inserting a default history. It does nothing when a history is already attached or no
        /// measurement type is set, so repeated calls are cheap.
        /// </summary>
        public void LoadAssignmentHistory(DimensionTraceInfo item)
        {
            if (item.AssignmentHistory != null || item.DataType == null)
                return;

            AssignmentHistory assignmentInfo = null;

            // A stored history wins outright; none of the defaults or auto mappings below are
            // applied to it.
            assignmentInfo = this._dbContext.GetAssignmentHistory(item);
            if (assignmentInfo != null)
            {
                item.AssignmentHistory = assignmentInfo;
                return;
            }

            var dbContext = StandardDbContext.Instance;
            var wbsCodeCollection = this.GetAlternateAndWbsCodes();

            var variableCollection = StandardDbContext.Instance.ItemDetailSchema.GetItemVariableCollection();

            assignmentInfo = new AssignmentHistory();
            // New histories are tagged as takeoff-to-resource histories, so the full-assignment
            // check in CanCompleteAssignmentHistory, which applies only to ResourceAssignment
            // histories, does not run on them.
            assignmentInfo.TakeoffSystemId = "renlaVio";
            assignmentInfo.EstSystemId = "SAGESQL";
            assignmentInfo.AssignmentHistoryType = AssignmentHistoryType.TakeoffResource;
            assignmentInfo.TakeoffObjectType = item.FullDescription;
            assignmentInfo.EstResourceType = item.IsItem ? ResourceType.Item : ResourceType.Assembly;
            assignmentInfo.EstResourceId = item.ResourceId;
            assignmentInfo.EstResourceDesc = item.ResourceFullDescription;

            // The fixed takeoff variables take orders 0 to 9, with #Description# last.
            assignmentInfo.TkoVariableCollection.Add(new HistoryVariable() { VariableName = "Count", Order = 0 });
            assignmentInfo.TkoVariableCollection.Add(new HistoryVariable() { VariableName = "Length", Order = 1 });
            assignmentInfo.TkoVariableCollection.Add(new HistoryVariable() { VariableName = "Perimeter", Order = 2 });
            assignmentInfo.TkoVariableCollection.Add(new HistoryVariable() { VariableName = "Area", Order = 3 });
            assignmentInfo.TkoVariableCollection.Add(new HistoryVariable() { VariableName = "Description", Order = 4 });
            assignmentInfo.TkoVariableCollection.Add(new HistoryVariable() { VariableName = "MeasurementType", Order = 5 });
            assignmentInfo.TkoVariableCollection.Add(new HistoryVariable() { VariableName = "DrawingDescription", Order = 6 });
            assignmentInfo.TkoVariableCollection.Add(new HistoryVariable() { VariableName = "BidCode", Order = 7 });
            assignmentInfo.TkoVariableCollection.Add(new HistoryVariable() { VariableName = "Created by", Order = 8 });
            assignmentInfo.TkoVariableCollection.Add(new HistoryVariable() { VariableName = @"#Description#", Order = 9 });

            if (wbsCodeCollection != null)
            {
                // The counter is increased before use, so the first WBS or Alternate entry gets
                // Order 11, the next 12, and so on.
                int i = 10;
                foreach (var wbsItem in wbsCodeCollection)
                {
                    ++i;
                    assignmentInfo.TkoVariableCollection.Add(new HistoryVariable() { TakeoffVariableType = TakeoffVariableType.WbsCode, VariableName = wbsItem.Description, Order = i });
                }
            }

            // Quantity is always present with a default, at Order -1, so it never has to be
            // assigned for completion.
            assignmentInfo.ResourceVariableCollection.Add(new HistoryVariable() { VariableName = @"Quantity", Order = -1, DefaultValueExists = true });

            if (item.IsItem)
            {
                // A formula-free item has just one resource variable, named after its resource
                // description; the default measurement assignment below targets that name.
                if (!item.HasFormula)
                {
                    assignmentInfo.ResourceVariableCollection.Add(new HistoryVariable() { VariableName = item.ResourceDescription, Order = 0, DefaultValueExists = true });
                }
                else
                {
                    // Formula items and assemblies copy their variable definitions from the
                    // standard database, keeping each variable's index as Order and its default
                    // flag.
                    var estRepItem = dbContext.GetItemResource(item.ResourceId);
                    foreach (var v in estRepItem.VariableDefinition)
                    {
                        assignmentInfo.ResourceVariableCollection.Add(new HistoryVariable() { VariableName = v.Name, Order = v.ItemIdx, DefaultValueExists = v.DefaultValueExists });
                    }
                }
            }
            else
            {
                var estRepAsq = dbContext.GetAssemblyResource(item.ResourceId);
                // Assemblies also get a #Description# resource variable at Order -2, which auto
                // mappings can target along with the append-description flag.
                assignmentInfo.ResourceVariableCollection.Add(new HistoryVariable() { VariableName = @"#Description#", Order = -2, DefaultValueExists = true });

                foreach (var v in estRepAsq.VariableDefinition)
                {
                    assignmentInfo.ResourceVariableCollection.Add(new HistoryVariable() { VariableName = v.Name, Order = v.ItemIdx, DefaultValueExists = v.DefaultValueExists });
                }
            }

            if (variableCollection != null && variableCollection.Any())
            {
                foreach (var v in variableCollection)
                {
                    // The item-detail Description variable is left out for assemblies, consistent
                    // with the Description skip in the auto item mapping paths.
                    if (!item.IsItem && v.VariableName == "Description")
                        continue;

                    assignmentInfo.ItemVariableCollection.Add(new HistoryVariable() { VariableName = v.VariableName, Order = v.Order });
                }
            }

            // Picks the dimension that feeds the resource from the measurement code: 2 Count, 1
            // Area, 4 Perimeter, 3 Length. An unknown code leaves an empty source name.
            if (!item.HasFormula)
            {
                string measurement = string.Empty;
                if (item.DataType == 2)
                {
                    measurement = @"Count";
                }
                else if (item.DataType == 1)
                {
                    measurement = "Area";
                }
                else if (item.DataType == 4)
                {
                    measurement = "Perimeter";
                }
                else if (item.DataType == 3)
                {
                    measurement = "Length";
                }

                assignmentInfo.AssignList.Add(new VariableAssignment()
                {
                    FromVariableName = measurement,
                    ToVariableName = item.ResourceDescription
                });
            }

            // Auto resource mappings are applied only when the configuration enables auto-mapping;
            // existence is checked case-insensitively against the resource variables.
            if (this._appConfigService.GetAutoMappingActiveSetting())
            {
                var itemAutoResourceVariableMapping = this._appConfigService.GetAutoResourceVariableMappingCollection();
                foreach (var mapping in itemAutoResourceVariableMapping)
                {
                    if (mapping.ToVariableName == "#Description#" && item.IsItem)
                        continue;

                    if (mapping.ToVariableName == "#Description#")
                    {
                        assignmentInfo.AppendAssemblyDescription = mapping.AppendAssemblyDescription;
                    }

                    if (assignmentInfo.ResourceVariableCollection.Any(a => string.Equals(a.VariableName, mapping.ToVariableName, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        // The existing-assignment lookup is case-sensitive, so it can overwrite
                        // the source of the default measurement assignment added above when the
                        // target names are equal.
                        var variableAssignment = assignmentInfo.AssignList.FirstOrDefault(a => a.ToVariableName == mapping.ToVariableName);
                        if (variableAssignment == null)
                        {
                            assignmentInfo.AssignList.Add(new VariableAssignment()
                            {
                                FromVariableName = mapping.FromVariableName,
                                ToVariableName = mapping.ToVariableName
                            });
                        }
                        else
                        {
                            variableAssignment.FromVariableName = mapping.FromVariableName;
                        }
                    }
                }
            }

            // Item-variable auto mappings go onto a fresh estimating item for items, or into
            // ItemHeaderDropInfo for assemblies, skipping Description there.
            if (this._appConfigService.GetAutoMappingActiveSetting())
            {
                var autoItemVariableMapping = _appConfigService.GetAutoItemVariableMappingCollection();
                if (item.IsItem)
                {
                    var estItem = new AssignmentEstItem();
                    estItem.EstItemId = item.ResourceId;
                    estItem.Description = item.Description;
                    foreach (var mapping in autoItemVariableMapping)
                    {
                        var variableAssignment = estItem.VariableAssignmentList.FirstOrDefault(a => a.ToVariableName == mapping.ToVariableName);
                        if (variableAssignment == null)
                        {
                            estItem.VariableAssignmentList.Add(new VariableAssignment()
                            {
                                FromVariableName = mapping.FromVariableName,
                                ToVariableName = mapping.ToVariableName
                            });
                        }
                        else
                        {
                            variableAssignment.FromVariableName = mapping.FromVariableName;
                        }
                    }
                    assignmentInfo.EstItemList.Add(estItem);
                }
                else
                {
                    foreach (var mapping in autoItemVariableMapping)
                    {
                        if (mapping.ToVariableName == "Description")
                            continue;

                        var variableAssignment = assignmentInfo.ItemHeaderDropInfo.FirstOrDefault(a => a.ToVariableName == mapping.ToVariableName);
                        if (variableAssignment == null)
                        {
                            assignmentInfo.ItemHeaderDropInfo.Add(new VariableAssignment()
                            {
                                FromVariableName = mapping.FromVariableName,
                                ToVariableName = mapping.ToVariableName
                            });
                        }
                        else
                        {
                            variableAssignment.FromVariableName = mapping.FromVariableName;
                        }
                    }
                }
            }

            // The history is attached and marked not completed before the insert, so the stored
            // copy and the in-memory record agree.
            item.AssignmentHistory = assignmentInfo;
            item.UpdateAssignmentHistoryCompletedStatus(false);
            this._dbContext.AddAssignmentHistory(item);


        }

        public void UpdateAssignmentHistory(DimensionTraceInfo item)
        {
            this._dbContext.UpdateAssignmentHistory(item);
        }

        /// <summary>
        /// Re-targets the default measurement assignment after the measurement type changes. It
        /// changes only the in-memory history; the store is not written here.
        /// </summary>
        public void UpdateNoFormulaItemMapping(DimensionTraceInfo item)
        {
            // With no history yet, loading builds one that already has the right measurement
            // assignment, so nothing more is needed.
            if (item.AssignmentHistory == null)
            {
                LoadAssignmentHistory(item);
                return;
            }

            // Clearing the measurement drops the in-memory history, matching
            // LoadAssignmentHistory, which never builds one without a DataType.
            if (item.DataType == null)
            {
                item.AssignmentHistory = null;
                return;
            }

            if (item.AssignmentHistory.AssignList != null && item.AssignmentHistory.AssignList.Any())
            {
                // The old assignment into the resource description is removed first, so re-adding
                // below leaves one mapping, not two.
                var mapping = item.AssignmentHistory.AssignList.FirstOrDefault(a => a.ToVariableName == item.ResourceDescription);
                if (mapping != null)
                    item.AssignmentHistory.AssignList.Remove(mapping);
            }

            // Uses the same code-to-dimension table as LoadAssignmentHistory, e.g. DataType 4
            // gives Perimeter -> ResourceDescription.
            if (!item.HasFormula)
            {
                string measurement = string.Empty;
                if (item.DataType.Value == 2)
                {
                    measurement = @"Count";
                }
                else if (item.DataType.Value == 1)
                {
                    measurement = "Area";
                }
                else if (item.DataType.Value == 4)
                {
                    measurement = "Perimeter";
                }
                else if (item.DataType.Value == 3)
                {
                    measurement = "Length";
                }
                item.AssignmentHistory.AssignList.Add(new VariableAssignment() { FromVariableName = measurement, ToVariableName = item.ResourceDescription });
            }
        }

        /// <summary>
        /// Returns true when the history can be marked complete, otherwise false with E001 or E002
        /// in errorCode; errorCode is empty on success.
        /// </summary>
        public bool CanCompleteAssignmentHistory(AssignmentHistory AssignmentHistory, out string errorCode)
        {
            errorCode = string.Empty;
            // atleast one measurement is being used e.g. var1="Perimeter".
            if (!AssignmentHistory.AssignList.Any(a => DimensionTraceHelper.PrimaryDimensionVariableCollection.Contains(a.FromVariableName)))
            {
                errorCode = ErrorCode.E001;
                return default;
            }

            //All variables are being assigned
            if (AssignmentHistory.AssignmentHistoryType == AssignmentHistoryType.ResourceAssignment)
            {
                bool IsAllvariablesAssigned = true;
                // Variables with a default value may stay unassigned; the first variable without
                // both a default and an assignment fails the check.
                foreach (var item in AssignmentHistory.ResourceVariableCollection)
                {
                    if (item.DefaultValueExists)
                        continue;

                    if (!AssignmentHistory.AssignList.Any(a => a.ToVariableName == item.VariableName))
                    {
                        IsAllvariablesAssigned = false;
                        break;
                    }
                }

                if (!IsAllvariablesAssigned)
                {
                    errorCode = ErrorCode.E002;
                    return default;
                }
            }

            return true;
        }

        public void AddTraceItem(DimensionTraceInfo traceItem)
        {
            this._dbContext.AddTraceItem(traceItem);
        }

        /// <summary>
        /// Before saving a trace item, turns off extension creation when no extension variable is
        /// actually used in any mapping, and strips extension-named takeoff variables from its
        /// history.
        /// </summary>
        public void UpdateTraceItem(DimensionTraceInfo traceItem)
        {
            if (traceItem.AssignmentHistory != null && traceItem.CreateExtension)
            {
                var found = traceItem.ExtensionVariableUsedInMapping();

                // Inside this block CreateExtension is true, so the condition holds exactly when
                // no extension variable is referenced.
                if (!found && found != traceItem.CreateExtension)
                {
                    traceItem.CreateExtension = false;
                    if (traceItem.AssignmentHistory.TkoVariableCollection != null)
                    {
                        // The pruned takeoff list is saved with the history before the trace item
                        // itself is updated below.
                        traceItem.AssignmentHistory.TkoVariableCollection = traceItem.AssignmentHistory.TkoVariableCollection.Where(a => traceItem.AssignmentHistory.IsExtensionVariableName(a.VariableName) == false).ToList();
                        this.UpdateAssignmentHistory(traceItem);
                    }
                }
            }

            this._dbContext.UpdateTraceItem(traceItem);
        }

        

        public IEnumerable<DimensionTraceInfo> GetAllTraceItems(string databaseId)
        {
            return this._dbContext.GetAllTraceItems(databaseId);
        }

        public string AddDatabase(string dbName)
        {
            return this._dbContext.AddDatabase(dbName);
        }

        public string GetDatabase(string dbName)
        {
            return this._dbContext.GetDatabase(dbName);
        }

        /// <summary>
        /// Returns Alternate first, when the standard database supports assembly takeoff, followed
        /// by the database's WBS codes, for use as takeoff variables.
        /// </summary>
        public IEnumerable<WbsCode> GetAlternateAndWbsCodes()
        {
            var collection = new List<WbsCode>();

            var dbContext = StandardDbContext.Instance;

            if (dbContext.IsAssemblyTakeoffSupported())
            {
                collection.Add(new WbsCode() { Description = "Alternate" });
            }

            foreach (var item in dbContext.WbsCodeCollection)
            {
                collection.Add(item);
            }

            return collection;
        }

        public void OnDatabaseChanged()
        {
        }

        /// <summary>
        /// Maps a lower-cased unit of measure to a measurement code stored as text: 2 count, 3
        /// length, 1 area. No unit maps to 4 (perimeter), so perimeter is only reached by setting
        /// DataType directly.
        /// </summary>
        private static StringDictionary _dimensionQuantityUnitMapping = new StringDictionary
            {
                //Count
                {"each", (2).ToString()},
                {"ea", (2).ToString()},
                {"door", (2).ToString()},
                {"ea-", (2).ToString()},
                {"fl", (2).ToString()},
                {"flgt", (2).ToString()},
                {"flr", (2).ToString()},
                {"flts", (2).ToString()},
                {"leaf", (2).ToString()},
                {"opng", (2).ToString()},
                {"pail", (2).ToString()},
                {"pair", (2).ToString()},
                {"pick", (2).ToString()},
                {"pr", (2).ToString()},
                {"room", (2).ToString()},
                {"rows", (2).ToString()},
                {"rsr", (2).ToString()},
                {"set", (2).ToString()},
                {"stop", (2).ToString()},
                {"unit", (2).ToString()},
                {"bag", (2).ToString()},
                {"c", (2).ToString()},
                {"car", (2).ToString()},
                {"drum", (2).ToString()},
                {"flgh", (2).ToString()},
                {"fxtr", (2).ToString()},
                {"hdr", (2).ToString()},
                {"sctn", (2).ToString()},
                {"sgnl", (2).ToString()},
                {"shlf", (2).ToString()},
                {"spkr", (2).ToString()},
                {"trd", (2).ToString()},
                {"trss", (2).ToString()},
                {"risr", (2).ToString()},

                //Linear Idem
                {"feet", (3).ToString()},
                {"ft", (3).ToString()},
                {"lf", (3).ToString()},
                {"linear feet", (3).ToString()},
                {"centimeters", (3).ToString()},
                {"cm", (3).ToString()},
                {"m", (3).ToString()},
                {"lm", (3).ToString()},
                {"linm", (3).ToString()},
                {"l.m",(3).ToString()},
                {"lnft",(3).ToString()},

                //Area
                {"sqft",(1).ToString()},
                {"sq ft",(1).ToString()},
                {"sf", (1).ToString()},
                {"square feet", (1).ToString()},
                {"square centimeters", (1).ToString()},
                {"sq cm", (1).ToString()},
                {"sq km", (1).ToString()},
                {"acres", (1).ToString()},
                {"hectares", (1).ToString()},
                {"square meters", (1).ToString()},
                {"sq m", (1).ToString()},
                {"m2",(1).ToString()},
                { "sqm",  (1).ToString()},
                {"msq",(1).ToString()},
                {"sq.m",(1).ToString()},
                {"sm",(1).ToString()}
            };

        /// <summary>
        /// Lower-case names of the four dimension variables; an extension variable name equal to
        /// one of these, ignoring case, gets a trailing underscore.
        /// </summary>
        private static List<string> _dimensionVariableCollection = new List<string> { "count", "area", "length", "perimeter" };

        /// <summary>
        /// Resets styles and DataType, then, if the unit is known, sets the measurement code and
        /// default styles and flags that defaults were applied. An unknown or empty unit leaves
        /// DataType null.
        /// </summary>
        public void InitTraceItem(DimensionTraceInfo record)
        {
            record.LineStyle = null;
            record.PointStyle = null;
            record.FillStyle = null;
            record.DataType = null;
            try
            {
                if (!string.IsNullOrEmpty(record.SagrenlaVioUnit) && _dimensionQuantityUnitMapping.ContainsKey(record.SagrenlaVioUnit.ToLower()))
                {
                    // Change notifications are suppressed while many properties are set together,
                    // and the finally block turns them back on even if a step throws.
                    record.NotifyOnPropertyChange = false;
                    // Example: unit "SF" is lower-cased to "sf", looks up "1" and becomes DataType
                    // 1, which InitTraceAttributes styles as an area.
                    record.DataType = Convert.ToInt16(_dimensionQuantityUnitMapping[record.SagrenlaVioUnit.ToLower()]);
                    InitTraceAttributes(record);
                    record.IsDefaultValueApplied = true;
                }
                // Status is refreshed whether or not a unit matched.
                record.UpdateStatus();
            }
            finally
            {
                record.NotifyOnPropertyChange = true;
            }
        }

        /// <summary>
        /// Applies a user's measurement change: an empty measurement deletes the stored history and
        /// clears every style, while any other value reapplies the default styles.
        /// </summary>
        public void UpdateTraceAttributes(DimensionTraceInfo record)
        {
            if (record.DataType == null)
            {
                //Ensure that assignment history tables are cleared if user changes the measurement to empty string.
                DeleteAssignmentHistory(record);
                ResetTraceAttributes(record);
            }
            else
            {
                InitTraceAttributes(record);
                record.UpdateStatus();
            }
        }

        private void DeleteAssignmentHistory(DimensionTraceInfo record)
        {
            this._dbContext.DeleteAssignmentHistory(record);
        }

        private void ResetTraceAttributes(DimensionTraceInfo record)
        {
            record.PointStyle = null;
            record.PointColor = null;
            record.FillStyle = null;
            record.FillColor = null;
            record.LineStyle = null;
            record.LineColor = null;
            record.LineWidth = null;
            record.LineClose = false;
            record.PointTransparency = null;
            record.PointSize = null;
            record.LineTransparency = null;
            record.FillTransparency = null;
            record.DisplayNegativeAreaWarning = false;
            record.Layer = null;
            record.ShowQuantityOptions?.Clear();
        }

        /// <summary>
        /// Sets drawing styles from the measurement code: points for count, an open line for
        /// length, a closed line for perimeter, and a closed filled shape for area. It also lists
        /// the quantities to show for each.
        /// </summary>
        private void InitTraceAttributes(DimensionTraceInfo record)
        {
            switch (record.DataType)
            {
                case 2:
                    record.FillStyle = null;
                    record.FillColor = null;
                    record.LineStyle = null;
                    record.LineColor = null;
                    record.LineTransparency = null;
                    record.FillTransparency = null;
                    record.PointSize = 110;
                    record.PointStyle = record.DefaultPointStyle;
                    record.PointColor = record.DefaultPointColor;
                    record.PointTransparency = 100;
                    record.LineWidth = null;
                    record.LineClose = false;
                    record.DisplayNegativeAreaWarning = false;
                    record.ShowQuantityOptions?.Clear();
                    record.ShowQuantityOptions.Add("Count");
                    break;
                case 3:
                    record.FillStyle = null;
                    record.PointStyle = null;
                    record.FillColor = null;
                    record.PointColor = null;
                    record.LineTransparency = null;
                    record.PointTransparency = null;
                    record.PointSize = null;
                    record.LineStyle = record.DefaultLineStyle;
                    record.LineColor = record.DefaultLineColor;
                    record.LineTransparency = 100;
                    record.LineWidth = 3;
                    record.LineClose = false;
                    record.DisplayNegativeAreaWarning = false;
                    record.ShowQuantityOptions?.Clear();
                    record.ShowQuantityOptions.Add("Length");
                    break;
                case 4:
                    record.FillStyle = null;
                    record.PointStyle = null;
                    record.FillColor = null;
                    record.PointColor = null;
                    record.FillTransparency = null;
                    record.PointTransparency = null;
                    record.PointSize = null;

                    record.LineStyle = record.DefaultLineStyle;
                    record.LineColor = record.DefaultLineColor;
                    record.LineTransparency = 100;
                    record.LineWidth = 3;
                    record.LineClose = true;
                    record.DisplayNegativeAreaWarning = false;
                    record.ShowQuantityOptions?.Clear();
                    record.ShowQuantityOptions.Add("Perimeter");
                    break;
                case 1:
                    record.PointStyle = null;
                    record.PointColor = null;
                    record.PointTransparency = null;

                    record.FillStyle = record.DefaultFillStyle;
                    record.LineStyle = record.DefaultLineStyle;
                    record.FillColor = record.DefaultFillColor;
                    record.LineColor = record.DefaultLineColor;
                    record.LineTransparency = 100;
                    // Area fill opacity depends on the fill style: 35 for style Id 1, 50 for any
                    // other style, and unchanged when there is no fill style.
                    if (record.FillStyle != null && record.FillStyle.Id == 1)
                    {
                        record.FillTransparency = 35;
                    }
                    if (record.FillStyle != null && record.FillStyle.Id != 1)
                    {
                        record.FillTransparency = 50;
                    }
                    record.LineWidth = 3;
                    record.LineClose = true;
                    record.PointSize = null;
                    record.LineClose = true;
                    record.DisplayNegativeAreaWarning = true;
                    record.ShowQuantityOptions?.Clear();
                    record.ShowQuantityOptions.Add("Area");
                    record.ShowQuantityOptions.Add("Perimeter");
                    break;
            }
            // The layer falls back to the parent folder name passed through Truncate(80), but only
            // when no layer is set and a measurement type exists.
            if (record.DataType !=null && string.IsNullOrEmpty(record.Layer))
            {
                record.Layer = record.ParentFolder?.Truncate(80);
            }
        }
        /// <summary>
        /// Makes sure a formula item has extension variables, filling them from its resource
        /// definition when the collection is empty or null. It then rebuilds the takeoff variable
        /// list with the overload below.
        /// </summary>
        public void AddExtensionVariables(DimensionTraceInfo item)
        {
            var dbContext = StandardDbContext.Instance;
            var assignmentHistory = item.AssignmentHistory;
            if (assignmentHistory == null)
            {
                LoadAssignmentHistory(item);
                assignmentHistory = item.AssignmentHistory;
            }
            if (assignmentHistory == null)
                return;
            if (item.HasFormula)
            {
                if (assignmentHistory.ExtensionVariableCollection == null || !assignmentHistory.ExtensionVariableCollection.Any())
                {
                    assignmentHistory.ExtensionVariableCollection = GetExtensionVariables(item);
                }
            }
            AddExtensionVariables(assignmentHistory);
        }
        /// <summary>
        /// Rebuilds TkoVariableCollection from scratch, with each Order equal to the list count at
        /// insertion. ExtensionVariableCollection must be non-null here, as it is iterated.
        /// </summary>
        public void AddExtensionVariables(AssignmentHistory assignmentHistory)
        {
            var wbsCodeCollection = this.GetAlternateAndWbsCodes();

            assignmentHistory.TkoVariableCollection.Clear();

            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable() { VariableName = "Count", Order = 0 });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable() { VariableName = "Length", Order = 1 });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable() { VariableName = "Perimeter", Order = 2 });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable() { VariableName = "Area", Order = 3 });

            // Example with two extension variables: dimensions 0-3, extensions 4 and 5, then
            // Description 6 through #Description# 11, and the first WBS or Alternate entry 12.
            foreach (var extensionVariable in assignmentHistory.ExtensionVariableCollection)
            {
                assignmentHistory.TkoVariableCollection.Add(
                new HistoryVariable() { TakeoffVariableType = TakeoffVariableType.ExtensionVariable, VariableName = extensionVariable.Name, Order = (assignmentHistory.TkoVariableCollection.Count), AllowOverrideDefaultValue = extensionVariable.AllowOverrideDefaultValue,IsRequired = extensionVariable.IsRequired??false,DisplayVariableStatus = extensionVariable.DisplayVariableStatus });
            }
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable() { VariableName = "Description", Order = assignmentHistory.TkoVariableCollection.Count });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable() { VariableName = "MeasurementType", Order = assignmentHistory.TkoVariableCollection.Count });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable() { VariableName = "DrawingDescription", Order = assignmentHistory.TkoVariableCollection.Count });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable() { VariableName = "BidCode", Order = assignmentHistory.TkoVariableCollection.Count });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable() { VariableName = "Created by", Order = assignmentHistory.TkoVariableCollection.Count });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable() { VariableName = @"#Description#", Order = assignmentHistory.TkoVariableCollection.Count });

            if (wbsCodeCollection != null)
            {
                foreach (var wbsItem in wbsCodeCollection)
                {
                    assignmentHistory.TkoVariableCollection.Add(new HistoryVariable() { TakeoffVariableType = TakeoffVariableType.WbsCode, VariableName = wbsItem.Description, Order = assignmentHistory.TkoVariableCollection.Count });
                }
            }
        }

        /// <summary>
        /// Drops extension-typed takeoff variables from the history in memory only; saving is left
        /// to the caller.
        /// </summary>
        public void RemoveExtensionVariables(DimensionTraceInfo item)
        {
            var assignmentHistory = item.AssignmentHistory;
            if (assignmentHistory == null)
            {
                LoadAssignmentHistory(item);
                assignmentHistory = item.AssignmentHistory;
            }
            if (assignmentHistory == null)
                return;
            assignmentHistory.TkoVariableCollection = new System.Collections.ObjectModel.Collection<HistoryVariable>(assignmentHistory.TkoVariableCollection.Where(a => a.TakeoffVariableType != TakeoffVariableType.ExtensionVariable).ToList());
        }

        /// <summary>
        /// Builds extension variables from the item's or assembly's resource variable definitions,
        /// formatting each name and copying help text, index, unit and value limits.
        /// </summary>
        public ICollection<ExtensionVariable> GetExtensionVariables(DimensionTraceInfo item)
        {
            var dbContext = StandardDbContext.Instance;
            ICollection<EstResVariable> varDefinition = null;
            var extensionVariableCollection = new Collection<ExtensionVariable>();

            if (item.IsItem)
            {
                varDefinition = dbContext.GetItemResource(item.ResourceId).VariableDefinition;
            }
            else
            {
                varDefinition = dbContext.GetAssemblyResource(item.ResourceId).VariableDefinition;
            }

            foreach (var resVariable in varDefinition)
            {
                var variableName = FormatExtensionVariableName(resVariable.Name);
                var extensionVariable = new ExtensionVariable()
                {
                    Name = variableName,
                    Description = resVariable.Name,
                    Notes = resVariable.Help,
                    Order = resVariable.ItemIdx,
                    Uom = resVariable.Uom,
                    IsYesNoType = resVariable.Type == renlaVio.Domain.RVar.VarType.Bool
                };
                
                if (extensionVariable.IsYesNoType)
                {
                    // Yes/no variables keep the bool's text as default; real values use "#.###",
                    // so 2.5 gives "2.5", 0.12345 gives ".123", and 0 gives an empty string.
                    extensionVariable.DefaultValue = resVariable.Value.GetBoolean().ToString();
                }

                if (resVariable.Value.Type == renlaVio.Domain.RVar.VarType.Real)
                {
                    extensionVariable.DefaultValue = resVariable.Value.GetDouble().ToString("#.###");
                }
                // No default text, including a real default of zero, makes the variable required
                // and lets the user override it.
                if (string.IsNullOrWhiteSpace(extensionVariable.DefaultValue))
                {
                    extensionVariable.AllowOverrideDefaultValue = true;
                    extensionVariable.IsRequired = true;
                }
                if (resVariable.MaxValue.Type == renlaVio.Domain.RVar.VarType.Real)
                {
                    extensionVariable.MaxValue = resVariable.MaxValue.GetDouble().ToString("#.###");
                }
                if (resVariable.MinValue.Type == renlaVio.Domain.RVar.VarType.Real)
                {
                    extensionVariable.MinValue = resVariable.MinValue.GetDouble().ToString("#.###");
                }

                // Names that collide ignoring case get a number: "Wall Height" and "wall height"
                // format to WallHeight and wallHeight, so the second becomes wallHeight1 and a
                // third wallHeight2.
                if (extensionVariableCollection.Count(a => string.Equals(a.Name, extensionVariable.Name, StringComparison.InvariantCultureIgnoreCase)) != 0)
                {
                    var newName = extensionVariable.Name;
                    int index = 1;
                    extensionVariable.Name = string.Format("{0}{1}", newName, index);
                    while (extensionVariableCollection.Any(a => string.Equals(a.Name, extensionVariable.Name, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        index++;
                        extensionVariable.Name = string.Format("{0}{1}",newName , index);
                    }
                }
                
                extensionVariableCollection.Add(extensionVariable);
            }
            
            return extensionVariableCollection;
        }

        /// <summary>
        /// Turns free text into a variable name: whitespace is collapsed, characters other than
        /// letters and digits are dropped, and each word after the first is capitalised. The
        /// underscore setting comes from configuration unless passed in.
        /// </summary>
        public string FormatExtensionVariableName(string input, bool? useUnderScoreForExtensionVariable = null)
        {
            if (!useUnderScoreForExtensionVariable.HasValue)
            {
                useUnderScoreForExtensionVariable = this._appConfigService.GetUseUnderScoreForExtVarSetting();
            }
            if (string.IsNullOrEmpty(input))
                return string.Empty;
            input = Regex.Replace(input, @"\s+", " ").Trim();
            var sb = new StringBuilder();
            // The following letter or digit is capitalised and, with the underscore option on,
            // preceded by '_'; non-alphanumeric characters in between keep this flag set.
            bool nextUp = false;    // previous character was whitespace
            // Despite its name, this is true once any letter or digit has been written, which
            // keeps a leading space from producing a leading underscore.
            bool isFirstChar = false;
            foreach (char inputChar in input)
            {
                char character = inputChar;
                if (Char.IsLetterOrDigit(character))    // letters and decimal digits
                {
                    if (nextUp)
                    {
                        if (useUnderScoreForExtensionVariable.Value && isFirstChar)
                        {
                            sb.Append('_');
                        }
                        character = Char.ToUpper(character);    // make it uppercase
                        nextUp = false;
                    }
                    sb.Append(character);    // accumulate regardless
                    isFirstChar = true;
                }
                else if (Char.IsWhiteSpace(character))
                    nextUp = true;
            }

            var modifiedName = sb.ToString();
            // Example: "wall height" gives wallHeight, or wall_Height with underscores, while
            // "Area" gives Area_, because its lower-case form is a dimension variable name.
            if (_dimensionVariableCollection.Contains(modifiedName.ToLower()))
            {
                modifiedName = string.Format("{0}_", modifiedName);
            }
            return modifiedName;
        }

        /// <summary>
        /// Returns a standalone list of the default takeoff variables without touching any history;
        /// only the four dimensions are typed as DimensionVariable.
        /// </summary>
        public List<HistoryVariable> GetAllTkoVariables()
        {
            var tkoVariableCollection = new List<HistoryVariable>();
            var dbContext = StandardDbContext.Instance;
            var wbsCodeCollection = this.GetAlternateAndWbsCodes();
            tkoVariableCollection.Add(new HistoryVariable() { VariableName = "Count", Order = 0, TakeoffVariableType = TakeoffVariableType.DimensionVariable });
            tkoVariableCollection.Add(new HistoryVariable() { VariableName = "Length", Order = 1, TakeoffVariableType = TakeoffVariableType.DimensionVariable });
            tkoVariableCollection.Add(new HistoryVariable() { VariableName = "Perimeter", Order = 2, TakeoffVariableType = TakeoffVariableType.DimensionVariable });
            tkoVariableCollection.Add(new HistoryVariable() { VariableName = "Area", Order = 3, TakeoffVariableType = TakeoffVariableType.DimensionVariable });
            tkoVariableCollection.Add(new HistoryVariable() { VariableName = "Description", Order = 4 });
            tkoVariableCollection.Add(new HistoryVariable() { VariableName = "MeasurementType", Order = 5 });
            tkoVariableCollection.Add(new HistoryVariable() { VariableName = "DrawingDescription", Order = 6 });
            tkoVariableCollection.Add(new HistoryVariable() { VariableName = "BidCode", Order = 7 });
            tkoVariableCollection.Add(new HistoryVariable() { VariableName = "Created by", Order = 8 });
            tkoVariableCollection.Add(new HistoryVariable() { VariableName = @"#Description#", Order = 9 });

            if (wbsCodeCollection != null)
            {
                // The counter is increased before use, so WBS and Alternate entries here start at
                // Order 12, while LoadAssignmentHistory starts them at 11.
                int i = 11;
                foreach (var wbsItem in wbsCodeCollection)
                {
                    ++i;
                    tkoVariableCollection.Add(new HistoryVariable() { TakeoffVariableType = TakeoffVariableType.WbsCode, VariableName = wbsItem.Description, Order = i });
                }
            }

            return tkoVariableCollection;
        }
    }
}
