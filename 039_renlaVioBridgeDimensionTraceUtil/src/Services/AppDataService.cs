/*
 * Holds the shared service that turns estimate rows into dimension trace records, builds and edits
 * each record's variable assignment history, and keeps an in-memory register of secondary traces.
 * An assignment history comes from the trace database when one is stored. Otherwise it is built
 * from the estimate resource, the default takeoff variables, the WBS codes and the configured
 * auto-mapping rules, and then inserted. The auto-mapping methods load the history, change
 * mappings, persist only on change, and remove matching targets from the primary's cached
 * secondary traces. Secondary traces are keyed by primary trace Id and take letter suffixes from a
 * precomputed list, while display attributes come from fixed rules per quantity type or from a
 * standard trace definition.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Specialized;
using System.Text;
using System.Text.RegularExpressions;
using renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Domain;
using CommonServiceLocator;
using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;
using renlaVio.Bridge.DimensionTraceUtility.Core.Data;
using System.ComponentModel.Composition;
using ResourceType = renlaVio.Bridge.Common.ResourceType;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Services
{
    // Exported to MEF as a single shared instance, so the secondary trace register and the suffix
    // list below are shared by everything that imports IAppDataService from the same container.
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IAppDataService))]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    public class AppDataService : IAppDataService
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        /// <summary>
        /// Estimate database, used for resource variable definitions, the item detail schema, WBS
        /// codes and the assembly takeoff check.
        /// </summary>
        private readonly ISageEstimateDbContext _estimateContext;
        /// <summary>
        /// Supplies the auto-mapping switch, the configured auto resource and item mapping rules,
        /// and the underscore setting used when formatting extension variable names.
        /// </summary>
        private readonly IAppConfigService _appConfigService;
        private readonly IReferenceDataService _referenceDataService;
        /// <summary>
        /// Trace database: trace items and assignment histories are read from it and written to it
        /// through this context.
        /// </summary>
        private readonly ITraceUtilityDbContext _dbContext;
        /// <summary>
        /// Set only by Init; GetAlternateAndWbsCodes and AddNewWbsValue branch on it, while
        /// GetDimensionTraceItem reads the reference data service's own DatabaseSource instead.
        /// </summary>
        private DatabaseSource _databaseSource;

        /// <summary>
        /// Dependencies are resolved through the service locator when MEF creates the part, so all
        /// four services must already be registered; the trace database is opened right away.
        /// </summary>
        public AppDataService()
        {
            _estimateContext = ServiceLocator.Current.GetInstance<ISageEstimateDbContext>();
            _appConfigService = ServiceLocator.Current.GetInstance<IAppConfigService>();
            _referenceDataService = ServiceLocator.Current.GetInstance<IReferenceDataService>();
            _dbContext = ServiceLocator.Current.GetInstance<ITraceUtilityDbContext>();
            _dbContext.Open(true);
            // This assignment runs after the field initializer of _alphaCollection, so it replaces
            // the empty list. GenerateAlphabetString yields 26 single letters plus 676 pairs, so
            // Take(1000) keeps all 702: index 0 is "a", 25 is "z", 26 is "aa", 27 is "ab" and 701
            // is "zz".
            _alphaCollection = GenerateAlphabetString().Take(1000).ToList();
        }

        /// <summary>
        /// Applies auto item-variable rules to one record, persists the history and returns true
        /// only if a mapping changed. Items receive the rules in their first estimate item's
        /// variable list and assemblies in the item header drop list, both keyed by ToVariableName
        /// so that each target holds one source.
        /// </summary>
        public bool AddAutoItemVariableMapping(DimensionTraceInfo record, IEnumerable<ItemVariableAssignment> newAutoVariableMapping, bool applyOnlyToNewRecords = false)
        {
            // do not apply for old records
            if (record.AssignmentHistory != null && applyOnlyToNewRecords) return false;
            // With applyOnlyToNewRecords set, a history already in memory counts as an old record.
            // Otherwise LoadAssignmentHistory reads or builds one, but leaves it null when the
            // record has no DataType, and the next check returns false in that case.
            LoadAssignmentHistory(record);

            if (record.AssignmentHistory == null) return false;
            
            var mappingChanged = false;
            foreach (var mapping in newAutoVariableMapping)
            {
                if (record.IsItem)
                {
                    // Only the first estimate item is used; when there is none, one is created
                    // from the history's resource id and description so the rule has somewhere to
                    // go.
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

                    // Upsert by target: a new target adds an assignment, an existing target with
                    // another source is repointed, and an identical pair leaves mappingChanged as
                    // it was. Example: rule Area→Qty over an existing Length→Qty changes the
                    // source to Area.
                    var itemAssignment = estItem.VariableAssignmentList.FirstOrDefault(a => a.ToVariableName == mapping.ToVariableName);
                    if (itemAssignment == null)
                    {
                        mappingChanged = true;
                        estItem.VariableAssignmentList.Add(new VariableAssignment() { FromVariableName = mapping.FromVariableName, ToVariableName = mapping.ToVariableName });
                    }
                    else if (itemAssignment.FromVariableName != mapping.FromVariableName)
                    {
                        mappingChanged = true;
                        itemAssignment.FromVariableName = mapping.FromVariableName;
                    }
                }
                else if(mapping.ToVariableName != "Description")
                {
                    // Assemblies never take a rule that targets "Description"; other targets are
                    // upserted into the item header drop list the same way as item assignments.
                    var dropInfo = record.AssignmentHistory.ItemHeaderDropInfo.FirstOrDefault(a => a.ToVariableName == mapping.ToVariableName);
                    
                    if (dropInfo == null)
                    {
                        mappingChanged = true;
                        record.AssignmentHistory.ItemHeaderDropInfo.Add(new VariableAssignment() { FromVariableName = mapping.FromVariableName, ToVariableName = mapping.ToVariableName });
                    }
                    else if (dropInfo.FromVariableName != mapping.FromVariableName)
                    {
                        mappingChanged = true;
                        dropInfo.FromVariableName = mapping.FromVariableName;
                    }
                }
            }

            if (mappingChanged)
            {
                // Any change clears IsAutoMapped and refreshes the completed status before the
                // history is written.
                record.IsAutoMapped = false;
                record.UpdateAssignmentHistoryCompletedStatus();
                _dbContext.UpdateAssignmentHistory(record);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes auto item-variable rules, matching both source and target, so a mapping whose
        /// source the user changed stays in place. It returns false straight away whenever
        /// applyOnlyToNewRecords is true; otherwise it persists and returns true only if something
        /// was removed.
        /// </summary>
        public bool RemoveAutoItemVariableMapping(DimensionTraceInfo record, IEnumerable<ItemVariableAssignment> removedAutoVariableMapping, bool applyOnlyToNewRecords = false)
        {
            // do not apply for old records
            if (applyOnlyToNewRecords) return false;
            if (record.AssignmentHistory != null && applyOnlyToNewRecords) return false;
            LoadAssignmentHistory(record);

            if (record.AssignmentHistory == null) return false;
            
            var mappingChanged = false;
            foreach (var mapping in removedAutoVariableMapping)
            {
                if (record.IsItem)
                {
                    // For items only the first estimate item is searched; without an estimate item
                    // there is nothing to remove.
                    var estItem = record.AssignmentHistory.EstItemList.FirstOrDefault();
                    if (estItem != null)
                    {
                        var itemAssignment = estItem.VariableAssignmentList.FirstOrDefault(a => a.FromVariableName == mapping.FromVariableName && a.ToVariableName == mapping.ToVariableName);
                        if (itemAssignment != null)
                        {
                            estItem.VariableAssignmentList.Remove(itemAssignment);
                            mappingChanged = true;
                        }
                    }
                }
                else
                {
                    // For assemblies the exact source and target pair is removed from the item
                    // header drop list; a pair with a different source is left alone.
                    var dropInfo = record.AssignmentHistory.ItemHeaderDropInfo.FirstOrDefault(a => a.FromVariableName == mapping.FromVariableName && a.ToVariableName == mapping.ToVariableName);
                    if (dropInfo != null)
                    {
                        record.AssignmentHistory.ItemHeaderDropInfo.Remove(dropInfo);
                        mappingChanged = true;
                    }
                }
            }

            if (mappingChanged)
            {
                record.IsAutoMapped = false;
                record.UpdateAssignmentHistoryCompletedStatus();
                _dbContext.UpdateAssignmentHistory(record);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Renames each extension variable of the record to the formatted form of its Description
        /// and rewrites every reference to the old name. Once a history exists it always writes the
        /// history and returns true, even when no name changed.
        /// </summary>
        public bool UpdateExtensionVariableFormat(DimensionTraceInfo record, bool applyOnlyToNewRecords = false)
        {
            // do not apply for old records
            if (record.AssignmentHistory != null && applyOnlyToNewRecords) return false;
            LoadAssignmentHistory(record);

            if (record.AssignmentHistory == null) return false;
            
            foreach (var variable in record.AssignmentHistory.ExtensionVariableCollection)
            {
                // Example: Description "wall height" becomes "wallHeight", or "wall_Height" with
                // the underscore setting. A description equal to a dimension variable, such as
                // "Area", already comes back as "Area_", so it cannot clash with the built-in
                // variables.
                var formattedVariableName = FormatExtensionVariableName(variable.Description);
                
                if (_dimensionVariableCollection.Contains(formattedVariableName.ToLower()))
                    formattedVariableName = $"{formattedVariableName}_";
                    
                // References are matched on the old variable.Name, so all rewrites must run before
                // variable.Name is replaced at the end of the loop body.
                foreach (var ass in record.AssignmentHistory.AssignList.Where(a => a.FromVariableName == variable.Name))
                    ass.FromVariableName = formattedVariableName;
                
                // Takeoff variables and drop mappings only refer to extension variable names when
                // the record creates an extension, so they are renamed only in that case.
                if (record.CreateExtension)
                {
                    var assignment = record.AssignmentHistory.TkoVariableCollection.FirstOrDefault(a => a.VariableName == variable.Name);
                    if (assignment != null) assignment.VariableName = formattedVariableName;
                    
                    if (!record.IsItem)
                    {
                        foreach (var ass in record.AssignmentHistory.ItemHeaderDropInfo.Where(a => a.FromVariableName == variable.Name))
                            ass.FromVariableName = formattedVariableName;
                    }
                    else
                    {
                        var estItem = record.AssignmentHistory.EstItemList.FirstOrDefault();
                        if (estItem != null)
                        {
                            foreach (var ass in estItem.VariableAssignmentList.Where(a => a.FromVariableName == variable.Name))
                                ass.FromVariableName = formattedVariableName;
                        }
                    }
                }

                variable.Name = formattedVariableName;
            }

            _dbContext.UpdateAssignmentHistory(record);
            return true;
        }

        /// <summary>
        /// Removes auto resource-variable rules from the record's assignment list. When the record
        /// creates an extension and an extension variable's Description equals the removed target,
        /// the target is mapped again from that extension variable. For a primary trace, the
        /// removed targets are also deleted from the cached secondary traces' assignment lists.
        /// </summary>
        public bool RemoveAutoResourceVariableMapping(DimensionTraceInfo record, List<ResourceVariableAssignment> removedAutoResourceVariableMapping, bool applyOnlyToNewRecords = false)
        {
            var mappingChanged = false;
            // do not apply for old records
            if (record.AssignmentHistory != null && applyOnlyToNewRecords) return false;
            LoadAssignmentHistory(record);

            if (record.AssignmentHistory == null) return false;
            
            var extensionVariableCollection = record.AssignmentHistory.ExtensionVariableCollection;
            // Read once before the loop from the in-memory register; a primary with no registered
            // secondaries yields an empty list.
            var secondaryTraceItems = GetAllSecondaryTraceItems(record.Id);

            foreach (var mapping in removedAutoResourceVariableMapping)
            {
                var assignment = record.AssignmentHistory.AssignList.FirstOrDefault(a => a.FromVariableName == mapping.FromVariableName && a.ToVariableName == mapping.ToVariableName);
                if (assignment != null)
                {
                    record.AssignmentHistory.AssignList.Remove(assignment);

                    if (record.CreateExtension)
                    {
                        var extensionVariable = extensionVariableCollection.FirstOrDefault(a => a.Description == mapping.ToVariableName);
                        if (extensionVariable != null)
                        {
                            // replace variable mapping to extension variable
                            record.AssignmentHistory.AssignList.Add(new VariableAssignment() { FromVariableName = extensionVariable.Name, ToVariableName = mapping.ToVariableName, Index = extensionVariable.Order });
                        }
                    }
                    mappingChanged = true;
                }

                // mappingChanged is not reset per mapping, so after the first removal in the
                // batch, every later mapping's target is also removed from the secondaries, even
                // if that mapping was not found on the primary.
                if (mappingChanged && !record.IsSecondaryTraceItem)
                {
                    foreach (var secondaryTrace in secondaryTraceItems)
                    {
                        if (secondaryTrace.DimensionTraceInfo.AssignmentHistory != null)
                        {
                            // Only the first secondary assignment with that target is removed, and
                            // its source is not compared.
                            var dimToVariable = secondaryTrace.DimensionTraceInfo.AssignmentHistory.AssignList.FirstOrDefault(a => a.ToVariableName == mapping.ToVariableName);
                            if (dimToVariable != null)
                            {
                                secondaryTrace.DimensionTraceInfo.AssignmentHistory.AssignList.Remove(dimToVariable);
                            }
                        }
                    }
                }
            }

            if (mappingChanged)
            {
                record.IsAutoMapped = false;
                record.UpdateAssignmentHistoryCompletedStatus();
                _dbContext.UpdateAssignmentHistory(record);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Applies auto resource-variable rules to the assignment list, upserting by target, and
        /// persists when anything changed. Unlike the build in LoadAssignmentHistory, targets are
        /// compared ordinally and may match either a resource variable name or an extension
        /// variable name.
        /// </summary>
        public bool AddAutoResourceVariableMapping(DimensionTraceInfo record,
            IEnumerable<ResourceVariableAssignment> newAutoResourceVariableMapping, bool applyOnlyToNewRecords = false)
        {
            var mappingChanged = false;
            // do not apply for old records
            if (record.AssignmentHistory != null && applyOnlyToNewRecords) return false;
            LoadAssignmentHistory(record);

            if (record.AssignmentHistory == null) return false;

            foreach (var mapping in newAutoResourceVariableMapping)
            {
                // because this is a default rule for all drops.
                if (mapping.ToVariableName == "#Description#" && record.IsItem) // item description is applicable since RSMeans specs
                    continue;

                //append assembly description
                if (mapping.ToVariableName == "#Description#")
                {
                    //update description append option for tko file generation
                    if (record.AssignmentHistory.AppendAssemblyDescription != mapping.AppendAssemblyDescription)
                    {
                        // For assemblies the #Description# rule carries the append flag; a
                        // differing flag counts as a change even when no assignment changes.
                        record.AssignmentHistory.AppendAssemblyDescription = mapping.AppendAssemblyDescription;
                        mappingChanged = true;
                    }
                }

                // only apply available variables
                if (record.AssignmentHistory.ResourceVariableCollection != null && 
                    record.AssignmentHistory.ResourceVariableCollection.Any(a => string.Equals(a.VariableName, mapping.ToVariableName)) ||
                    record.AssignmentHistory.ExtensionVariableCollection != null &&
                    record.AssignmentHistory.ExtensionVariableCollection.Any(a => string.Equals(a.Name, mapping.ToVariableName)))
                {
                    // The availability test above relies on && binding tighter than ||: the target
                    // must exist in the non-null resource collection or in the non-null extension
                    // collection, otherwise the rule is skipped.
                    var assignment = record.AssignmentHistory.AssignList.FirstOrDefault(a => a.ToVariableName == mapping.ToVariableName);
                    if (assignment == null)
                    {
                        mappingChanged = true;
                        record.AssignmentHistory.AssignList.Add(new VariableAssignment()
                        {
                            FromVariableName = mapping.FromVariableName,
                            ToVariableName = mapping.ToVariableName
                        });
                    }
                    else if (string.IsNullOrEmpty(assignment.FromVariableName) ||
                             assignment.FromVariableName != mapping.FromVariableName)
                    {
                        // An existing assignment with an empty source counts as a change even when
                        // the rule's source is also empty, so such a record is written again.
                        mappingChanged = true;
                        assignment.FromVariableName = mapping.FromVariableName;
                    }
                }
                // Here the secondaries are fetched again for each mapping, and, as in the removal
                // method, mappingChanged carries over from earlier mappings in the batch.
                if (mappingChanged && !record.IsSecondaryTraceItem)
                {
                    var secondaryTraceItems = GetAllSecondaryTraceItems(record.Id);
                    foreach (var secondaryTrace in secondaryTraceItems)
                    {
                        if (secondaryTrace.DimensionTraceInfo.AssignmentHistory != null)
                        {
                            var dimToVariable = secondaryTrace.DimensionTraceInfo.AssignmentHistory.AssignList.FirstOrDefault(a => a.ToVariableName == mapping.ToVariableName);
                            if (dimToVariable != null)
                            {
                                secondaryTrace.DimensionTraceInfo.AssignmentHistory.AssignList.Remove(dimToVariable);
                            }
                        }
                    }
                }
            }

            if (mappingChanged)
            {
                record.IsAutoMapped = false;
                record.UpdateAssignmentHistoryCompletedStatus();
                _dbContext.UpdateAssignmentHistory(record);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Ensures item.AssignmentHistory is set. It does nothing if a history is already attached
        /// or the item has no DataType, uses the stored history when the trace database has one,
        /// and otherwise builds a new history and inserts it. Callers still test AssignmentHistory
        /// for null afterwards because of the DataType case.
        /// </summary>
        public void LoadAssignmentHistory(DimensionTraceInfo item)
        {
            if (item.AssignmentHistory != null || item.DataType == null) return;

            AssignmentHistory assignmentHistory =  null;

            assignmentHistory = _dbContext.GetAssignmentHistory(item);

            if (assignmentHistory != null)
            {
                item.AssignmentHistory = assignmentHistory;
                return;
            }

            var estimateDbContext = _estimateContext;
            // Taken before building; the WBS list depends on the source passed to Init and on the
            // estimate's assembly takeoff support.
            var alternateAndWbsCollection = GetAlternateAndWbsCodes();

            var itemVariableCollection = _estimateContext.ItemDetailSchema.GetItemVariableCollection();

            assignmentHistory = new AssignmentHistory();
            assignmentHistory.TakeoffSystemId = "renlaVio";
            assignmentHistory.EstSystemId = "SAGESQL";
            assignmentHistory.AssignmentHistoryType = AssignmentHistoryType.Record;
            assignmentHistory.TakeoffObjectType = item.FullDescription;

            assignmentHistory.EstResourceType = item.IsItem ? ResourceType.Item : ResourceType.Assembly;
            assignmentHistory.EstResourceId = item.ResourceId; // KeyValue of EstRowData is different from assignmentHistory.EstResourceId for assemblies
            assignmentHistory.EstResourceDesc = item.ResourceFullDescription;

            // The default takeoff variables occupy orders 0 to 9; AddExtensionVariables later
            // rebuilds this list with the extension variables inserted after Area, which moves the
            // later orders.
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { VariableName = "Count", Order = 0 });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { VariableName = "Length", Order = 1 });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { VariableName = "Perimeter", Order = 2 });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { VariableName = "Area", Order = 3 });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { VariableName = "Description", Order = 4 });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { VariableName = "MeasurementType", Order = 5 });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { VariableName = "DrawingDescription", Order = 6 });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { VariableName = "BidCode", Order = 7 });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { VariableName = "Created by", Order = 8 });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { VariableName = "#Description#", Order = 9 });

            if (alternateAndWbsCollection != null)
            {
                // The pre-increment gives the first WBS code order 11, not 10; with "Alternate"
                // and two WBS codes the orders are 11, 12 and 13.
                var order = 10;
                foreach (var wbsCode in alternateAndWbsCollection)
                {
                    assignmentHistory.TkoVariableCollection.Add(new HistoryVariable{ TakeoffVariableType = TakeoffVariableType.WbsCode, VariableName = wbsCode.Description, Order = ++order });
                }
            }

            // Resource variables with built-in defaults use negative orders (Quantity -1, #Notes#
            // -2, #Description# -3), which keeps them apart from the resource's own variables,
            // whose order is their ItemIdx.
            assignmentHistory.ResourceVariableCollection.Add(new HistoryVariable {VariableName = "Quantity", Order = -1, DefaultValueExists = true });

            if (item.IsItem)
            {
                assignmentHistory.ResourceVariableCollection.Add(new HistoryVariable {VariableName = "#Notes#", Order = -2, DefaultValueExists = true });
                // An item without a formula exposes one variable named after its resource
                // description, with a default. An item with a formula exposes each variable
                // definition of its estimate item resource.
                if (!item.HasFormula)
                {
                    assignmentHistory.ResourceVariableCollection.Add(new HistoryVariable { VariableName = item.ResourceDescription, Order = 0, DefaultValueExists = true });
                }
                else
                {
                    var itemResource = estimateDbContext.GetItemResource(item.ResourceId);
                    foreach (var variable in itemResource.VariableDefinition)
                    {
                        assignmentHistory.ResourceVariableCollection.Add(new HistoryVariable {VariableName = variable.Name, Order = variable.ItemIdx, DefaultValueExists = variable.DefaultValueExists });
                    }
                }
            }
            else
            {
                // Assemblies always read their definitions from the estimate assembly resource,
                // and they also expose #Description#, which items do not.
                var assemblyResource = estimateDbContext.GetAssemblyResource(item.ResourceId);

                assignmentHistory.ResourceVariableCollection.Add(new HistoryVariable {VariableName = "#Description#", Order = -3, DefaultValueExists = true });
                assignmentHistory.ResourceVariableCollection.Add(new HistoryVariable {VariableName = "#Notes#", Order = -2, DefaultValueExists = true });
                foreach (var variable in assemblyResource.VariableDefinition)
                {
                    assignmentHistory.ResourceVariableCollection.Add(new HistoryVariable {VariableName = variable.Name, Order = variable.ItemIdx, DefaultValueExists = variable.DefaultValueExists });
                }
            }

            if (itemVariableCollection != null && itemVariableCollection.Any())
            {
                foreach (var variable in itemVariableCollection)
                {
                    // The item detail schema's "Description" variable is offered to items only.
                    if (!item.IsItem && variable.VariableName == "Description")
                        continue;
                    assignmentHistory.ItemVariableCollection.Add(new HistoryVariable { VariableName = variable.VariableName, Order = variable.Order });
                }
            }

            // A no-formula item gets a default assignment from the dimension variable matching its
            // DataType to its single resource variable. Example: a DataType equal to Area gives
            // Area → ResourceDescription. A DataType outside the four built-in types leaves the
            // source as an empty string.
            if (!item.HasFormula)
            {
                var variableName = string.Empty;
                if (item.DataType == (int)DimensionQuantityType.Count)
                {
                    variableName = "Count";
                }
                else if (item.DataType == (int)DimensionQuantityType.Area)
                {
                    variableName = "Area";
                }
                else if (item.DataType == (int)DimensionQuantityType.Perimeter)
                {
                    variableName = "Perimeter";
                }
                else if (item.DataType == (int)DimensionQuantityType.Length)
                {
                    variableName = "Length";
                }

                assignmentHistory.AssignList.Add(new VariableAssignment
                {
                    FromVariableName = variableName,
                    ToVariableName = item.ResourceDescription
                });
            }

            // Auto resource rules run after the default assignment, so a rule aimed at the same
            // target overwrites its source. Target matching here ignores case and checks resource
            // variables only.
            if (_appConfigService.GetAutoMappingActiveSetting())
            {
                foreach (var mapping in _appConfigService.GetAutoResourceVariableMappingCollection())
                {
                    // because this is a default rule for all drops.
                    if (mapping.ToVariableName == "#Description#" && item.IsItem) // item description is applicable since RSMeans specs
                        continue;

                    // For an assembly the #Description# rule copies its append flag onto the new
                    // history before the usual availability check.
                    if(mapping.ToVariableName == "#Description#")
                    {
                        //update description append option for tko file generation
                        assignmentHistory.AppendAssemblyDescription = mapping.AppendAssemblyDescription;
                    }

                    // only apply available variables
                    if (assignmentHistory.ResourceVariableCollection.Any(a => string.Equals(a.VariableName, mapping.ToVariableName,
                        StringComparison.InvariantCultureIgnoreCase)))
                    {
                        var assignment = assignmentHistory.AssignList.FirstOrDefault(a => a.ToVariableName == mapping.ToVariableName);
                        if (assignment == null)
                        {
                            assignmentHistory.AssignList.Add(new VariableAssignment()
                            {
                                FromVariableName = mapping.FromVariableName,
                                ToVariableName = mapping.ToVariableName
                            });
                        }
                        else
                        {
                            assignment.FromVariableName = mapping.FromVariableName;
                        }
                    }
                }
            }

            // Auto item rules fill a new estimate item carrying the resource id and description
            // for items, and the item header drop list for assemblies. Both upsert by target, so
            // when two rules share a target the later source wins.
            if (_appConfigService.GetAutoMappingActiveSetting())
            {
                var mappingCollection = _appConfigService.GetAutoItemVariableMappingCollection();
                if (item.IsItem)
                {
                    var estItem = new AssignmentEstItem();
                    estItem.EstItemId = item.ResourceId;
                    estItem.Description = item.Description;
                    foreach (var mapping in mappingCollection)
                    {
                        var itemAssignment = estItem.VariableAssignmentList.FirstOrDefault(a => a.ToVariableName == mapping.ToVariableName);
                        if (itemAssignment == null)
                        {
                            estItem.VariableAssignmentList.Add(new VariableAssignment()
                            {
                                FromVariableName = mapping.FromVariableName,
                                ToVariableName = mapping.ToVariableName
                            });
                        }
                        else
                        {
                            itemAssignment.FromVariableName = mapping.FromVariableName;
                        }
                    }

                    assignmentHistory.EstItemList.Add(estItem);
                }
                else
                {
                    foreach (var mapping in mappingCollection)
                    {
                        // do not simulate drop to Building Head Count
                        if (mapping.ToVariableName == "Description")
                            continue;

                        var dropInfo = assignmentHistory.ItemHeaderDropInfo.FirstOrDefault(a => a.ToVariableName == mapping.ToVariableName);
                        if (dropInfo == null)
                        {
                            assignmentHistory.ItemHeaderDropInfo.Add(new VariableAssignment()
                            {
                                FromVariableName = mapping.FromVariableName,
                                ToVariableName = mapping.ToVariableName
                            });
                        }
                        else
                        {
                            dropInfo.FromVariableName = mapping.FromVariableName;
                        }
                    }
                }
            }

            // The history is attached and its completed status refreshed before
            // AddAssignmentHistory inserts it; the other history writes in this class go through
            // UpdateAssignmentHistory or DeleteAssignmentHistory.
            item.AssignmentHistory = assignmentHistory;
            item.UpdateAssignmentHistoryCompletedStatus();
            _dbContext.AddAssignmentHistory(item);
        }

        /// <summary>
        /// Plain pass-through to the trace database; UpdateTraceItem calls it right after it drops
        /// extension variables.
        /// </summary>
        public void UpdateAssignmentHistory(DimensionTraceInfo item)
        {
            _dbContext.UpdateAssignmentHistory(item);
        }

       
        /// <summary>
        /// Rebuilds the default dimension-to-resource assignment after the record's DataType or
        /// formula state changed. It only edits the in-memory history and writes nothing.
        /// </summary>
        public void UpdateNoFormulaItemMapping(DimensionTraceInfo item)
        {
            // load availability of any custom variables after item is loaded
            if (item.AssignmentHistory == null)
            {
                // When there is no history yet, loading already builds the default assignment from
                // the current DataType, so there is nothing left to rebuild.
                LoadAssignmentHistory(item);
                return;
            }

            if (item.DataType == null)
            {
                // Without a DataType the in-memory history is dropped, so a later
                // LoadAssignmentHistory, once a DataType is set, reads or rebuilds it.
                item.AssignmentHistory = null;
                return;
            }

            if (item.AssignmentHistory.AssignList != null && item.AssignmentHistory.AssignList.Any())
            {
                // The first assignment targeting the resource description is removed whatever its
                // source. It is added again below for a no-formula item and stays removed for an
                // item with a formula.
                var assignment =
                    item.AssignmentHistory.AssignList.FirstOrDefault(a => a.ToVariableName == item.ResourceDescription);
                if (assignment != null)
                {
                    item.AssignmentHistory.AssignList.Remove(assignment);
                }
            }


            if (!item.HasFormula)
            {
                // Same DataType-to-variable choice as in LoadAssignmentHistory; a custom DataType
                // yields an empty source.
                var variableName = string.Empty;
                if (item.DataType == (int)DimensionQuantityType.Count)
                {
                    variableName = "Count";
                }
                else if (item.DataType == (int)DimensionQuantityType.Area)
                {
                    variableName = "Area";
                }
                else if (item.DataType == (int)DimensionQuantityType.Perimeter)
                {
                    variableName = "Perimeter";
                }
                else if (item.DataType == (int)DimensionQuantityType.Length)
                {
                    variableName = "Length";
                }
                item.AssignmentHistory.AssignList.Add(new VariableAssignment
                {
                    FromVariableName = variableName,
                    ToVariableName = item.ResourceDescription
                });
            }

        }

        /// <summary>
        /// Checks whether a record's mappings are complete and reports the first failing rule in
        /// errorCode, which stays empty on success. AssignmentHistory and DimensionQuantityRefId
        /// must be set, since both are read without a null check, and .Value on an empty nullable
        /// throws InvalidOperationException.
        /// </summary>
        public bool CanCompleteAssignmentHistory(DimensionTraceInfo traceItem, out string errorCode)
        {
            var assignmentHistory = traceItem.AssignmentHistory;
            errorCode = string.Empty;

            // ToList copies the shared static list, so adding the extra name below leaves
            // PrimaryDimensionVariableCollection unchanged. The extra name is the dimension
            // quantity's DataType1 extension variable and can be null.
            var primaryVariableCollection = PrimaryDimensionVariableCollection.ToList();
            var dataType1 = GetDataType1(traceItem.DimensionQuantityRefId.Value);
            primaryVariableCollection.Add(dataType1);

            // if from-variable should always match any variable from primary dimension
            if (!assignmentHistory.AssignList.Any(a => primaryVariableCollection.Contains(a.FromVariableName)))
            {
                errorCode = ErrorCode.E001; // Dimension variable not mapped
                return false;
            }

            // Only SecondaryTrace histories must cover every resource variable. A variable without
            // a default passes if this history or any cached secondary of this trace maps it.
            // Example: with Qty (default) and Height (no default), Height mapped only in a
            // secondary passes, and Height mapped nowhere gives E002.
            if (assignmentHistory.AssignmentHistoryType == AssignmentHistoryType.SecondaryTrace)
            {
                var allSecondaryTraceItems = GetAllSecondaryTraceItems(traceItem.Id);
                var allSecondaryTraceInfoCollection = allSecondaryTraceItems.Select(a => a.DimensionTraceInfo).ToList();
                var allAssignedVariableCollection = new List<string>();

                // collect all assigned variables from all secondary items
                foreach (var secondaryTraceInfo in allSecondaryTraceInfoCollection)
                {
                    if (secondaryTraceInfo.AssignmentHistory != null &&
                        secondaryTraceInfo.AssignmentHistory.AssignList != null)
                    {
                        foreach (var variableAssignment in secondaryTraceInfo.AssignmentHistory.AssignList)
                        {
                            allAssignedVariableCollection.Add(variableAssignment.ToVariableName);
                        }
                    }
                }

                // !HACK: ideally this is executed within B3RB-8824 but does not matter in a huge overhaul
                var defaultCompleteStatus = true;

                foreach (var resVar in assignmentHistory.ResourceVariableCollection)
                {
                    if (!resVar.DefaultValueExists &&
                        !assignmentHistory.AssignList.Any(a => a.ToVariableName == resVar.VariableName) &&
                        !allAssignedVariableCollection.Contains(resVar.VariableName))
                    {
                        defaultCompleteStatus = false;
                        break;
                    }
                }

                if (!defaultCompleteStatus)
                {
                    errorCode = ErrorCode.E002; // Variable not mapped
                    return false; // could not find any assigned variables
                }
            }

            return true;
        }

        /// <summary>
        /// Persists a new trace item; the secondary register is not touched here.
        /// </summary>
        public void AddTraceItem(DimensionTraceInfo traceItem)
        {
            _dbContext.AddTraceItem(traceItem);
        }

        /// <summary>
        /// Deletes a trace from the database. For a secondary trace it also removes the entry from
        /// its primary's cached list and renumbers the rest so that their suffixes stay consecutive
        /// in list order.
        /// </summary>
        public void DeleteTraceItem(DimensionTraceInfo traceItem)
        {
            _dbContext.DeleteTraceItem(traceItem);
            // if secondary trace item then also delete from cache
            if (!string.IsNullOrEmpty(traceItem.ParentTraceId))
            {
                if (_secondaryTraceCache.ContainsKey(traceItem.ParentTraceId))
                {
                    // The primary is read from the database. Its prefix index restarts at 0 and
                    // ends equal to the number of remaining secondaries, so the next
                    // RegisterSecondaryTraceItem continues after them.
                    var primaryTraceInfo = GetTraceItem(traceItem.ParentTraceId);
                    var secondaryTraceCollection = _secondaryTraceCache[traceItem.ParentTraceId];
                    var secondaryTraceRequestParam = secondaryTraceCollection.FirstOrDefault(a => a.Id == traceItem.Id);
                    secondaryTraceCollection.Remove(secondaryTraceRequestParam);
                    primaryTraceInfo.CurrentSecondaryTracePrefixIndex = 0;
                    var alphabet = _alphaCollection[primaryTraceInfo.CurrentSecondaryTracePrefixIndex];
                    // Always update suffix based on current count of sec. trace items since
                    // suffix and code must be in ascending order based on position
                    // This will ensure that the suffix is retained after delete ops
                    foreach (var secondaryTraceItemRequestParam in secondaryTraceCollection)
                    {
                        // Example: a primary with Id "P1" and secondaries a, b and c; deleting b
                        // leaves two entries, renamed "P1a" and "P1b", with Code, SageId and
                        // ResourceId suffixed the same way.
                        alphabet = _alphaCollection[primaryTraceInfo.CurrentSecondaryTracePrefixIndex];
                        primaryTraceInfo.CurrentSecondaryTracePrefixIndex++;
                        secondaryTraceItemRequestParam.Id = primaryTraceInfo.Id + alphabet;
                        secondaryTraceItemRequestParam.Code = primaryTraceInfo.Code + alphabet;
                        secondaryTraceItemRequestParam.SageId = primaryTraceInfo.SageId + alphabet;
                        secondaryTraceItemRequestParam.ResourceId = primaryTraceInfo.ResourceId + alphabet;
                        if (secondaryTraceItemRequestParam.DimensionTraceInfo != null)
                        {
                            // Six spaces follow a one-letter suffix and five follow a two-letter
                            // one, so the description starts at the same column for codes ending
                            // in "a" and in "aa".
                            var fullDescription = $"{secondaryTraceItemRequestParam.Code.Trim()}      {secondaryTraceItemRequestParam.DimensionTraceInfo.Description}";
                            if (alphabet.Length == 2)
                            {
                                fullDescription = $"{secondaryTraceItemRequestParam.Code.Trim()}     {secondaryTraceItemRequestParam.DimensionTraceInfo.Description}";
                            }
                            secondaryTraceItemRequestParam.DimensionTraceInfo.ResourceId = secondaryTraceItemRequestParam.ResourceId; // !HACK uses in extension name
                            secondaryTraceItemRequestParam.DimensionTraceInfo.Id = secondaryTraceItemRequestParam.Id;
                            secondaryTraceItemRequestParam.DimensionTraceInfo.Code = secondaryTraceItemRequestParam.Code;
                            secondaryTraceItemRequestParam.DimensionTraceInfo.SageId = secondaryTraceItemRequestParam.SageId;
                            secondaryTraceItemRequestParam.DimensionTraceInfo.ResourceFullDescription = fullDescription;
                            secondaryTraceItemRequestParam.DimensionTraceInfo.FullDescription = fullDescription;
                            // The suffix and the trace record's fields change only when a trace
                            // record is attached; the register entry's Id and codes are renumbered
                            // either way.
                            secondaryTraceItemRequestParam.Suffix = alphabet;
                        }

                        if (secondaryTraceCollection.Count == 0 && primaryTraceInfo != null)
                        {
                            primaryTraceInfo.CurrentSecondaryTracePrefixIndex = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Persists a trace item after two adjustments when it has a history: an extension that no
        /// mapping uses is switched off, and a primary's SecondaryTkoVariableMapping is rebuilt
        /// from its cached secondaries.
        /// </summary>
        public void UpdateTraceItem(DimensionTraceInfo traceItem)
        {
            // update trace info preference to primary trace item
            // after updating primary attributes change, update all secondary traceitem attributes to map accordingly

            if (traceItem.AssignmentHistory != null)
            {
                if (traceItem.CreateExtension)
                {
                    // May 09, 2014 - Fix B3RB-7234: remove extension variable usage in any primary or secondary trace items
                    var hasVariableMapping = traceItem.ExtensionVariableUsedInMapping();
                    // CreateExtension is true here, so the test reduces to "no extension variable
                    // is used in any mapping". In that case the flag is cleared, extension
                    // variable names are filtered out of the takeoff variables, and the history is
                    // written at once.
                    if (!hasVariableMapping && hasVariableMapping != traceItem.CreateExtension)
                    {
                        traceItem.CreateExtension = false;
                        if (traceItem.AssignmentHistory.TkoVariableCollection != null)
                        {
                            // IsExtensionVariableName decides, name by name, which takeoff
                            // variables are dropped; the filtered list then replaces the
                            // collection.
                            traceItem.AssignmentHistory.TkoVariableCollection = traceItem.AssignmentHistory.TkoVariableCollection.Where(a => !traceItem.AssignmentHistory.IsExtensionVariableName(a.VariableName)).ToList();
                            UpdateAssignmentHistory(traceItem);
                        }
                    }
                }

                // must be an primary trace item and not secondary trace item
                if (!traceItem.IsSecondaryTraceItem)
                {
                    var allSecondaryTraceItems = GetAllSecondaryTraceItems(traceItem.Id);
                    // must have secondary trace items

                    if (allSecondaryTraceItems != null && allSecondaryTraceItems.Any())
                    {
                        // clear primary sec. trace mapping to apply new changes
                        traceItem.AssignmentHistory.SecondaryTkoVariableMapping.Clear();

                        // create new mapping based on user mapped variables in their secondary trace items
                        foreach (var secondaryTraceMapping in allSecondaryTraceItems)
                        {
                            // must be user performed mapping
                            if (secondaryTraceMapping.DimensionTraceInfo.AssignmentHistory != null)
                            {
                                // One entry is added per assignment in each secondary that has a
                                // loaded history. FormattedVariableName is built from the
                                // secondary's full description with underscores forced on,
                                // whatever the setting; for example "P1a      Wall Height" becomes
                                // "P1a_Wall_Height".
                                foreach (var userVariable in secondaryTraceMapping.DimensionTraceInfo.AssignmentHistory.AssignList)
                                {
                                    var secondaryTkoVariableInfo = new SecondaryTkoVariableInfo();
                                    secondaryTkoVariableInfo.ToVariableName = userVariable.ToVariableName;
                                    secondaryTkoVariableInfo.DimensionTraceInfo = secondaryTraceMapping.DimensionTraceInfo;
                                    secondaryTkoVariableInfo.FormattedVariableName = FormatExtensionVariableName(secondaryTraceMapping.DimensionTraceInfo.FullDescription, true);

                                    traceItem.AssignmentHistory.SecondaryTkoVariableMapping.Add(secondaryTkoVariableInfo);
                                }

                            }
                        }
                    }
                }
            }

            _dbContext.UpdateTraceItem(traceItem);
        }

        /// <summary>
        /// Returns the stored trace items as they are, without the per-unit data type choices that
        /// GetAllTraceItems attaches.
        /// </summary>
        public IEnumerable<DimensionTraceInfo> GetAllTsxTraceItems(string databaseId)
        {
            return _dbContext.GetAllTraceItems(databaseId);
        }

        public IEnumerable<DimensionTraceInfo> GetAllTraceItems(string databaseId)
        {
            var dimTraceList = _dbContext.GetAllTraceItems(databaseId);

            // !HACK: Fix for B3RB-6944 to allow if there is no dimresource but a trace
            foreach (var traceInfo in dimTraceList)
            {
                // Each trace receives the data type choices for its takeoff unit from the
                // reference data, so even a trace without a dimension resource has options.
                traceInfo.DataTypeCollection = _referenceDataService.GetDataTypeCollection(traceInfo.SagrenlaVioUnit);
            }

            return dimTraceList;
        }

        public DimensionTraceInfo GetTraceItem(string traceItem)
        {
            return _dbContext.GetTraceItem(traceItem);
        }

        public string AddDatabase(string dbName)
        {
            return _dbContext.AddDatabase(dbName);
        }

        public string GetDatabase(string dbName)
        {
            return _dbContext.GetDatabase(dbName);
        }

        /// <summary>
        /// Lists the WBS-style takeoff columns. For the Tsx source this is the collection held by
        /// TsxDbContext.Instance. Otherwise it is a new list with an "Alternate" entry first, when
        /// the estimate supports assembly takeoff, followed by every estimate WBS code.
        /// </summary>
        public IEnumerable<WbsCode> GetAlternateAndWbsCodes()
        {
            if(_databaseSource == DatabaseSource.Tsx)
            {
                return TsxDbContext.Instance.WbsCodeCollection;
            }

            var result = new List<WbsCode>();

            if (_estimateContext.IsAssemblyTakeoffSupported())
            {
                result.Add(new WbsCode
                {
                    Description = "Alternate"
                });
            }

            foreach (var wbsCode in _estimateContext.WbsCodeCollection)
            {
                result.Add(wbsCode);
            }

            return result;
        }

        /// <summary>
        /// Replaces the secondary trace register, whose keys are trace Ids from the previous
        /// database; unlike Clear, it does not clear the trace database context.
        /// </summary>
        public void OnDatabaseChanged()
        {
            _secondaryTraceCache = new Dictionary<string, List<SecondaryTraceItemRequestParam>>();
        }

        /// <summary>
        /// Secondary trace register: maps a primary trace Id to the ordered list of its secondary
        /// entries. List position drives the suffix letters, and DeleteTraceItem renumbers entries
        /// by it.
        /// </summary>
        private Dictionary<string, List<SecondaryTraceItemRequestParam>> _secondaryTraceCache = new Dictionary<string, List<SecondaryTraceItemRequestParam>>();
        /// <summary>
        /// Suffix table, replaced in the constructor by the 702 generated suffixes.
        /// </summary>
        private List<string> _alphaCollection = new List<string>();
        /// <summary>
        /// Returns the register entry for the primary's secondary trace bound to variableName,
        /// creating it when needed; secondaryTraceItemExists tells the caller which case applied. A
        /// new entry takes its suffix from the primary's CurrentSecondaryTracePrefixIndex and
        /// advances that index.
        /// </summary>
        public SecondaryTraceItemRequestParam RegisterSecondaryTraceItem(DimensionTraceInfo primaryTraceItem, string variableName, out bool secondaryTraceItemExists)
        {
            secondaryTraceItemExists = false;
            List<SecondaryTraceItemRequestParam> collection = null;
            if (_secondaryTraceCache.ContainsKey(primaryTraceItem.Id))
            {
                collection = _secondaryTraceCache[primaryTraceItem.Id];
            }
            else
            {
                collection = new List<SecondaryTraceItemRequestParam>();
                _secondaryTraceCache.Add(primaryTraceItem.Id, collection);
            }

            // At most one entry exists per variable name under a primary, found by exact name
            // match.
            var existingInfo = collection.FirstOrDefault(a => a.VariableName == variableName);
            if (existingInfo != null)
            {
                secondaryTraceItemExists = true;
                return existingInfo;
            }

            var secondaryTraceItemRequestParam = new SecondaryTraceItemRequestParam();
            secondaryTraceItemRequestParam.VariableName = variableName;
            secondaryTraceItemRequestParam.ParentTraceId = primaryTraceItem.Id;
            // Example: a primary with Id "100", Code "03.10" and prefix index 2 gets suffix "c",
            // Id "100c" and Code "03.10c", and its index becomes 3. The suffix table ends at index
            // 701, and a higher index makes the list indexer throw ArgumentOutOfRangeException.
            var alphabet = _alphaCollection[primaryTraceItem.CurrentSecondaryTracePrefixIndex];
            primaryTraceItem.CurrentSecondaryTracePrefixIndex++;
            secondaryTraceItemRequestParam.Suffix = alphabet;
            secondaryTraceItemRequestParam.Id = primaryTraceItem.Id + alphabet;
            secondaryTraceItemRequestParam.Code = primaryTraceItem.Code + alphabet;
            secondaryTraceItemRequestParam.SageId = primaryTraceItem.SageId + alphabet;
            secondaryTraceItemRequestParam.ResourceId = primaryTraceItem.ResourceId + alphabet;
            // Index records the entry's position in the list when it was created.
            secondaryTraceItemRequestParam.Index = collection.Count;
            collection.Add(secondaryTraceItemRequestParam);
            return secondaryTraceItemRequestParam;
        }

        /// <summary>
        /// Exposes the live dictionary, so callers see and can change the register directly.
        /// OnDatabaseChanged and Clear swap in a new dictionary, and a reference taken earlier then
        /// no longer reflects the register.
        /// </summary>
        public Dictionary<string, List<SecondaryTraceItemRequestParam>> GetSecondaryTraceItemRegister()
        {
            return _secondaryTraceCache;
        }

        /// <summary>
        /// A primary without registered secondaries gets a new empty list that is not stored, so
        /// adding to it registers nothing.
        /// </summary>
        public List<SecondaryTraceItemRequestParam> GetAllSecondaryTraceItems(string primaryTraceItemId)
        {
            return _secondaryTraceCache.ContainsKey(primaryTraceItemId) ? _secondaryTraceCache[primaryTraceItemId] : new List<SecondaryTraceItemRequestParam>();
        }

        /// <summary>
        /// Attaches a trace record to the entry for variableName under currentTraceItem.Id; if that
        /// primary or variable is not registered, nothing happens.
        /// </summary>
        public void UpdateSecondaryTraceItem(DimensionTraceInfo currentTraceItem, string variableName, DimensionTraceInfo traceItem)
        {
            if (_secondaryTraceCache.ContainsKey(currentTraceItem.Id))
            {
                var dimTraceInfo = _secondaryTraceCache[currentTraceItem.Id].FirstOrDefault(a => a.VariableName == variableName);
                if (dimTraceInfo != null)
                {
                    dimTraceInfo.DimensionTraceInfo = traceItem;
                }
            }
        }

        /// <summary>
        /// Same lookup as UpdateSecondaryTraceItem; the history is set only when the entry already
        /// has a trace record attached.
        /// </summary>
        public void UpdateSecondaryTraceItemAssignmentHistory(DimensionTraceInfo currentTraceItem, string variableName, AssignmentHistory assignmentHistory)
        {
            if (_secondaryTraceCache.ContainsKey(currentTraceItem.Id))
            {
                var dimTraceInfo = _secondaryTraceCache[currentTraceItem.Id].FirstOrDefault(a => a.VariableName == variableName);
                if (dimTraceInfo != null && dimTraceInfo.DimensionTraceInfo != null)
                {
                    dimTraceInfo.DimensionTraceInfo.AssignmentHistory = assignmentHistory;
                }
            }
        }

        /// <summary>
        /// Returns the name of the extension variable tied to a dimension quantity, or null when
        /// the reference data has no such quantity; CanCompleteAssignmentHistory accepts it as a
        /// primary source.
        /// </summary>
        public string GetDataType1(int dimensionQuantityRefId)
        {
            var dimQty = _referenceDataService.GetDimensionQuantity(dimensionQuantityRefId);
            return dimQty?.ExtensionVariableName;
        }

        /// <summary>
        /// Lazily yields "a" to "z" and then the pairs "aa", "ab" … "zz" in that order, 702 strings
        /// in total.
        /// </summary>
        private IEnumerable<string> GenerateAlphabetString()
        {
            for (char c = 'a'; c <= 'z'; c++)
            {
                yield return new string(c, 1);
            }

            for (char c = 'a'; c <= 'z'; c++)
            {
                for (char c1 = 'a'; c1 <= 'z'; c1++)
                {
                    yield return new string(new[] { c, c1 });
                }
            }
        }
        /// <summary>
        /// Clears the trace database context and replaces the secondary trace register.
        /// </summary>
        public void Clear()
        {
            _dbContext.Clear();
            _secondaryTraceCache = new Dictionary<string, List<SecondaryTraceItemRequestParam>>();
        }

        /// <summary>
        /// Built-in dimension variable names accepted as the source of a primary mapping. The list
        /// is public, static and mutable, so CanCompleteAssignmentHistory copies it before adding
        /// to it.
        /// </summary>
        public static List<string> PrimaryDimensionVariableCollection = new List<string>()
        {
            "Count",
            "Area",
            "Length",
            "Perimeter",
        };

        /// <summary>
        /// Maps a takeoff unit to a DimensionQuantityType value stored as a string; InitTraceItem
        /// uses it when a row names no dimension quantity. StringDictionary stores keys in
        /// lowercase, so lookups ignore case; for example "LF" finds "lf" and gives the Length
        /// value.
        /// </summary>
        private static StringDictionary _dimensionQuantityUnitMapping = new StringDictionary()
        {
            { "each", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "ea", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "door", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "ea-", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "fl", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "flgt", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "flr", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "flts", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "leaf", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "opng", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "pail", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "pair", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "pick", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "pr", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "room", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "rows", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "rsr", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "set", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "stop", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "unit", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "bag", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "c", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "car", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "drum", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "flgh", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "fxtr", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "hdr", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "sctn", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "sgnl", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "shlf", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "spkr", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "trd", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "trss", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "risr", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},

            { "Feet".ToLower(), (Convert.ToInt32(DimensionQuantityType.Length).ToString())},
            { "Ft".ToLower(), (Convert.ToInt32(DimensionQuantityType.Length).ToString())},
            { "Lf".ToLower(), (Convert.ToInt32(DimensionQuantityType.Length).ToString())},
            { "Linear feet".ToLower(), (Convert.ToInt32(DimensionQuantityType.Length).ToString())},
            { "Centimeters".ToLower(), (Convert.ToInt32(DimensionQuantityType.Length).ToString())},
            { "cm".ToLower(), (Convert.ToInt32(DimensionQuantityType.Length).ToString())},
            { "m".ToLower(), (Convert.ToInt32(DimensionQuantityType.Length).ToString())},
            { "lm".ToLower(), (Convert.ToInt32(DimensionQuantityType.Length).ToString())},
            { "linm".ToLower(), (Convert.ToInt32(DimensionQuantityType.Length).ToString())},
            { "l.m".ToLower(), (Convert.ToInt32(DimensionQuantityType.Length).ToString())},
            { "lnft".ToLower(), (Convert.ToInt32(DimensionQuantityType.Length).ToString())},


            { "Sqft".ToLower(), (Convert.ToInt32(DimensionQuantityType.Area).ToString())},
            { "Sq ft".ToLower(), (Convert.ToInt32(DimensionQuantityType.Area).ToString())},
            { "Sf".ToLower(), (Convert.ToInt32(DimensionQuantityType.Area).ToString())},
            { "Square feet".ToLower(), (Convert.ToInt32(DimensionQuantityType.Area).ToString())},
            { "Square centimeters".ToLower(), (Convert.ToInt32(DimensionQuantityType.Area).ToString())},
            { "Sq cm".ToLower(), (Convert.ToInt32(DimensionQuantityType.Area).ToString())},
            { "Sq km".ToLower(), (Convert.ToInt32(DimensionQuantityType.Area).ToString())},
            { "Acres".ToLower(), (Convert.ToInt32(DimensionQuantityType.Area).ToString())},
            { "Hectares".ToLower(), (Convert.ToInt32(DimensionQuantityType.Area).ToString())},
            { "Square meters".ToLower(), (Convert.ToInt32(DimensionQuantityType.Area).ToString())},
            { "Sq m".ToLower(), (Convert.ToInt32(DimensionQuantityType.Area).ToString())},
            { "m2".ToLower(), (Convert.ToInt32(DimensionQuantityType.Area).ToString())},
            { "sqm".ToLower(), (Convert.ToInt32(DimensionQuantityType.Area).ToString())},
            { "msq".ToLower(), (Convert.ToInt32(DimensionQuantityType.Area).ToString())},
            { "sq.m".ToLower(), (Convert.ToInt32(DimensionQuantityType.Area).ToString())},
            { "sm".ToLower(), (Convert.ToInt32(DimensionQuantityType.Area).ToString())}

            
        };


        /// <summary>
        /// Maps a dimension quantity name to its DimensionQuantityType value as a string. "Count"
        /// is written without ToLower, but StringDictionary lowercases keys, so InitTraceItem's
        /// lowercased lookups still find it.
        /// </summary>
        private static StringDictionary _dimensionQuantityMapping = new StringDictionary()
        {
            { "Count", (Convert.ToInt32(DimensionQuantityType.Count).ToString())},
            { "Length".ToLower(), (Convert.ToInt32(DimensionQuantityType.Length).ToString())},
            { "Area".ToLower(), (Convert.ToInt32(DimensionQuantityType.Area).ToString())},
            { "Perimeter".ToLower(), (Convert.ToInt32(DimensionQuantityType.Perimeter).ToString())},
        };

        /// <summary>
        /// Maps a takeoff unit to one of two unit codes, "LFt" or "LMt", which InitTraceItem copies
        /// to DimensionTakeoffUnit. It lists more units than the quantity-type map, such as "vlf"
        /// and the cubic and weight units, so a unit can get a code without giving a data type.
        /// </summary>
        private static StringDictionary _dimensionUnitMapping = new StringDictionary()
        {
            { "each"        , "LFt"},
            { "ea"          , "LFt"},
            { "door"        , "LFt"},
            { "ea-"         , "LFt"},
            { "fl"          , "LFt"},
            { "flgt"        , "LFt"},
            { "flr"         , "LFt"},
            { "flts"        , "LFt"},
            { "leaf"        , "LFt"},
            { "opng"        , "LFt"},
            { "pail"        , "LFt"},
            { "pair"        , "LFt"},
            { "pick"        , "LFt"},
            { "pr"          , "LFt"},
            { "room"        , "LFt"},
            { "rows"        , "LFt"},
            { "rsr"         , "LFt"},
            { "set"         , "LFt"},
            { "stop"        , "LFt"},
            { "unit"        , "LFt"},
            { "bag"         , "LFt"},
            { "c"           , "LFt"},
            { "car"         , "LFt"},
            { "drum"        , "LFt"},
            { "flgh"        , "LFt"},
            { "fxtr"        , "LFt"},
            { "hdr"         , "LFt"},
            { "sctn"        , "LFt"},
            { "sgnl"        , "LFt"},
            { "shlf"        , "LFt"},
            { "spkr"        , "LFt"},
            { "trd"         , "LFt"},
            { "trss"        , "LFt"},
            { "risr"        , "LFt"},

            { "Feet".ToLower()  , "LFt"},
            { "Ft".ToLower()    , "LFt"},
            { "Lf".ToLower()    , "LFt"},
            { "Linear feet".ToLower()   , "LFt"},
            { "Centimeters".ToLower()   , "LFt"},
            { "cm".ToLower()    , "LMt"},
            { "m".ToLower()     , "LMt"},
            { "lm".ToLower()     , "LMt"},
            { "linm".ToLower()     , "LMt"},
            { "l.m".ToLower()      , "LMt"},
            { "lnft".ToLower()    , "LFt"},
            { "Vlf".ToLower()    , "LFt"},

            { "Sqft".ToLower()   , "LFt"},
            { "Sq ft".ToLower()   , "LFt"},
            { "Sf".ToLower()    , "LFt"},
            { "Square feet".ToLower() , "LFt"},
            { "Square centimeters".ToLower() , "LMt"},
            { "Sq cm".ToLower() , "LMt"},
            { "Sq km".ToLower() , "LMt"},
            { "Acres".ToLower() , "LFt"},
            { "Hectares".ToLower() , "LFt"},
            { "Square meters".ToLower() , "LMt"},
            { "Sq m".ToLower()  , "LMt"},
            { "m2".ToLower()    , "LMt"},
            { "sqm".ToLower()   , "LMt"},
            { "msq".ToLower()   , "LMt"},
            { "sq.m".ToLower()  , "LMt"},
            { "sm".ToLower()    , "LMt"},
            { "C inch".ToLower()    , "LMt"},
            { "Cubic Feet".ToLower()    , "LMt"},
            { "C Ft".ToLower()    , "LMt"},
            { "CF".ToLower()    , "LMt"},
            { "C Feet".ToLower()    , "LMt"},
            { "Cubic Yards".ToLower()    , "LMt"},
            { "Cyds".ToLower()    , "LMt"},
            { "Cyd".ToLower()    , "LMt"},
            { "Cuyd".ToLower()    , "LMt"},
            { "CY".ToLower()    , "LMt"},
            { "Tn".ToLower()    , "LMt"},
            { "Tons".ToLower()    , "LMt"},
            { "Ton".ToLower()    , "LMt"},
            { "Tns".ToLower()    , "LMt"},
            { "LB".ToLower()    , "LMt"},
            { "Lbs".ToLower()    , "LMt"},
            { "SQ".ToLower()    , "LMt"},
            { "Sqyd".ToLower()    , "LMt"},
            { "Sq yd".ToLower()    , "LMt"},
            { "Sy".ToLower()    , "LMt"},
            { "Acre".ToLower()    , "LMt"},
            { "C Cm".ToLower()    , "LFt"},
            { "Cubic Centimeters".ToLower()    , "LFt"},
            { "Cubic Meters".ToLower()    , "LFt"},
            { "C mm".ToLower()    , "LFt"},
            
        };

        /// <summary>
        /// Lowercase reserved names; an extension variable name equal to one of them, ignoring
        /// case, gets a trailing underscore.
        /// </summary>
        private static List<string> _dimensionVariableCollection = new List<string>()
        {
            "count",
            "area",
            "length",
            "perimeter"
        };

        #region Reference Data

        /// <summary>
        /// Sets the source that decides where WBS codes come from; until Init is called the field
        /// holds the enum's default value.
        /// </summary>
        public void Init(DatabaseSource databaseSource)
        {
            _databaseSource = databaseSource;
        }

        /// <summary>
        /// For the Tsx source, adds a value to the WBS code whose Description equals wbsCode and
        /// sorts that code's values by Name; description is stored as the value's Name and value as
        /// its Description. An unknown code, or any other source, leaves everything unchanged.
        /// </summary>
        public void AddNewWbsValue(string wbsCode, string description, string value)
        {
            if (_databaseSource == DatabaseSource.Tsx)
            {
                var wbsCodeModel = TsxDbContext.Instance.WbsCodeCollection.FirstOrDefault(a => a.Description == wbsCode);
                if (wbsCodeModel != null)
                {
                    wbsCodeModel.Values.Add(new WbsCodeValue(){Name = description, Description = value});
                    wbsCodeModel.Values = new List<WbsCodeValue>(wbsCodeModel.Values.OrderBy(a => a.Name));
                }
            }
        }

        #endregion

        /// <summary>
        /// Converts an estimate row into a trace record, using TsxTraceInfo with quantities 2 to 4
        /// when the reference data source is Tsx. Spaces are removed from row, parent and group
        /// ids, so " 12 A" becomes "12A", and ResourceFullDescription joins SageId and Description
        /// with three spaces.
        /// </summary>
        public DimensionTraceInfo GetDimensionTraceItem(EstRowData item, string databaseId)
        {
            DimensionTraceInfo dimTraceInfo;
            if (_referenceDataService.DatabaseSource != DatabaseSource.Tsx)
            {
                dimTraceInfo = new DimensionTraceInfo(databaseId, item.FullDescription, item.ExtensionName)
                {
                    ResourceId = item.ResourceId,
                    IsItem = item.IsItem,
                    DimensionQuantity = item.DimensionQuantity,
                    Id = item.RowId.Replace(" ", ""),
                    ParentId = item.RowParentId?.Replace(" ", ""),
                    ParentFolder = item.ParentFolder,
                    GroupId = item.GroupId?.Replace(" ", ""),
                    Level = item.Level,
                    HasFormula = item.HasFormula,
                    SagrenlaVioUnit = item.TakeoffUnit,
                    Folder = item.Folder,
                    FullDescription = item.FullDescription,
                    Description = item.Description,
                    ResourceFullDescription = $"{item.SageId}   {item.Description}",
                    ResourceDescription = item.Description,
                    Code = item.Code,
                    SageId = item.SageId,
                    ExtensionName = item.ExtensionName
                };
            }
            else
            {
                // A row that is not an EstRowDataTsxItem leaves DataType2 to DataType4 null
                // through the null-conditional access.
                var tsxItem = item as EstRowDataTsxItem;
                dimTraceInfo = new TsxTraceInfo(databaseId, item.FullDescription, item.ExtensionName)
                {
                    ResourceId = item.ResourceId,
                    IsItem = item.IsItem,
                    DimensionQuantity = item.DimensionQuantity,
                    DimensionQuantity2 = item.DimensionQuantity2,
                    DimensionQuantity3 = item.DimensionQuantity3,
                    DimensionQuantity4 = item.DimensionQuantity4,
                    DataType2 = tsxItem?.DataType2Id,
                    DataType3 = tsxItem?.DataType3Id,
                    DataType4 = tsxItem?.DataType4Id,
                    Id = item.RowId.Replace(" ", ""),
                    ParentId = item.RowParentId?.Replace(" ", ""),
                    ParentFolder = item.ParentFolder,
                    GroupId = item.GroupId?.Replace(" ", ""),
                    Level = item.Level,
                    HasFormula = item.HasFormula,
                    SagrenlaVioUnit = item.TakeoffUnit,
                    Folder = item.Folder,
                    FullDescription = item.FullDescription,
                    Description = item.Description,
                    ResourceFullDescription = $"{item.SageId}   {item.Description}",
                    ResourceDescription = item.Description,
                    Code = item.Code,
                    SageId = item.SageId,
                    ExtensionName = item.ExtensionName
                };
            }

            // WBS defaults are appended to the record's existing collection rather than replacing
            // it.
            if (item.WbsDefaultCollection != null && item.WbsDefaultCollection.Any())
            {
                foreach (var wbsDefault in item.WbsDefaultCollection)
                {
                    dimTraceInfo.WbsDefaultCollection.Add(wbsDefault);
                }
            }

            return dimTraceInfo;
        }

        /// <summary>
        /// Derives a record's data types and display attributes from its dimension quantity names
        /// or its takeoff unit. Property change notifications stay off while fields are set, and
        /// the finally block turns them back on even if a step throws.
        /// </summary>
        public void InitTraceItem(DimensionTraceInfo record, bool secondaryTraceItem = false)
        {
            // reset all settings to null to invalidate previous binding
            record.LineStyle = null;
            record.PointStyle = null;
            record.FillStyle = null;

            try
            {

                // A secondary trace keeps its chosen DataType and only copies it to
                // DimensionQuantityRefId; a secondary without a DataType follows the name and unit
                // rules below like a primary.
                if (secondaryTraceItem && record.DataType.HasValue)
                {
                    record.DimensionQuantityRefId = record.DataType;
                    record.NotifyOnPropertyChange = false;
                    InitTraceAttributes(record);
                    record.IsDefaultValueApplied = true;
                }
                else
                {
                    // A known dimension quantity name wins. An unknown name flagged as custom
                    // keeps its current reference id, and an unknown non-custom name sets nothing
                    // and does not fall back to the unit. The takeoff unit is used only when the
                    // name is empty; for example the unit "Sq ft" gives Area.
                    if (!string.IsNullOrEmpty(record.DimensionQuantity))
                    {
                        if (_dimensionQuantityMapping.ContainsKey(record.DimensionQuantity.ToLower()))
                        {
                            record.NotifyOnPropertyChange = false;
                            record.DataType = Convert.ToInt16(_dimensionQuantityMapping[record.DimensionQuantity.ToLower()]);
                            record.DimensionQuantityRefId = record.DataType;
                            InitTraceAttributes(record);
                            record.IsDefaultValueApplied = true;
                        }
                        else if (record.UsesCustomDimensionQuantity)
                        {
                            record.NotifyOnPropertyChange = false;
                            InitTraceAttributes(record);
                            record.IsDefaultValueApplied = true;
                        }
                    }
                    else if (!string.IsNullOrEmpty(record.SagrenlaVioUnit) && _dimensionQuantityUnitMapping.ContainsKey(record.SagrenlaVioUnit.ToLower()))
                    {
                        record.NotifyOnPropertyChange = false;
                        record.DataType = Convert.ToInt16(_dimensionQuantityUnitMapping[record.SagrenlaVioUnit.ToLower()]);
                        record.DimensionQuantityRefId = record.DataType;
                        InitTraceAttributes(record);
                        record.IsDefaultValueApplied = true;
                    }
                    // Quantities 2 to 4 accept only the four built-in names and, unlike the first
                    // quantity, do not run InitTraceAttributes.
                    if(!string.IsNullOrEmpty(record.DimensionQuantity2) && _dimensionQuantityMapping.ContainsKey(record.DimensionQuantity2.ToLower()))
                    {
                        record.NotifyOnPropertyChange = false;
                        record.DataType2 = Convert.ToInt16(_dimensionQuantityMapping[record.DimensionQuantity2.ToLower()]);
                        record.DimensionQuantityRefId2 = record.DataType2;
                        record.NotifyOnPropertyChange = true;
                    }
                    if(!string.IsNullOrEmpty(record.DimensionQuantity3) && _dimensionQuantityMapping.ContainsKey(record.DimensionQuantity3.ToLower()))
                    {
                        record.NotifyOnPropertyChange = false;
                        record.DataType3 = Convert.ToInt16(_dimensionQuantityMapping[record.DimensionQuantity3.ToLower()]);
                        record.DimensionQuantityRefId3 = record.DataType3;
                        record.NotifyOnPropertyChange = true;
                    }
                    if(!string.IsNullOrEmpty(record.DimensionQuantity4) && _dimensionQuantityMapping.ContainsKey(record.DimensionQuantity4.ToLower()))
                    {
                        record.NotifyOnPropertyChange = false;
                        record.DataType4 = Convert.ToInt16(_dimensionQuantityMapping[record.DimensionQuantity4.ToLower()]);
                        record.DimensionQuantityRefId4 = record.DataType4;
                        record.NotifyOnPropertyChange = true;
                    }
                }
                

                // The unit code is applied on every path, whichever way the data type was chosen;
                // an unlisted unit leaves the previous code in place.
                if (!string.IsNullOrEmpty(record.SagrenlaVioUnit) && _dimensionUnitMapping.ContainsKey(record.SagrenlaVioUnit.ToLower()))
                {
                    record.DimensionTakeoffUnit = _dimensionUnitMapping[record.SagrenlaVioUnit.ToLower()];
                }

                record.UpdateStatus();
            }
            finally
            {
                record.NotifyOnPropertyChange = true;
            }
        }

        /// <summary>
        /// Re-applies display rules after the data type changed. A cleared data type deletes the
        /// stored assignment history and empties all display attributes; otherwise the attributes
        /// are rebuilt for the new type and the status is refreshed.
        /// </summary>
        public void UpdateTraceAttributes(DimensionTraceInfo record)
        {
            if (record.DataType == null)
            {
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
            _dbContext.DeleteAssignmentHistory(record);
        }

        /// <summary>
        /// Nulls every display attribute but leaves the Required flags as they are, so those still
        /// reflect the last InitTraceAttributes run.
        /// </summary>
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
        /// Sets which display attributes are required and fills their defaults from the record's
        /// dimension quantity reference id. Every Required flag is cleared first, so no flag from a
        /// previous type survives a change such as Area to Count.
        /// </summary>
        private void InitTraceAttributes(DimensionTraceInfo record)
        {
            // reset all quantity type previous varibles even if prim. and sec. trace type differes
            record.PointStyleRequired = false;
            record.PointColorRequired = false;
            record.PointSizeRequired = false;
            record.PointTransparencyRequired = false;

            record.LineColorRequired = false;
            record.LineWidthRequired = false;
            record.LineStyleRequired = false;
            record.LineTransparencyRequired = false;

            record.FillColorRequired = false;
            record.FillStyleRequired = false;
            record.FillTransparencyRequired = false;


            // The four built-in types use fixed values; any other id is treated as a custom
            // quantity described by a standard trace.
            switch (record.DimensionQuantityRefId)
            {
                // Count uses points only: size 110, transparency 100, the record's default point
                // style and colour, and only the Count quantity is shown.
                case (int)DimensionQuantityType.Count:
                    record.FillStyle = null;
                    record.FillColor = null;
                    record.LineStyle = null;
                    record.LineColor = null;
                    record.LineTransparency = null;
                    record.FillTransparency = null;

                    // for count we only need point attributes
                    record.PointSizeRequired = true;
                    record.PointStyleRequired = true;
                    record.PointColorRequired = true;
                    record.PointTransparencyRequired = true;

                    record.PointSize = 110; // should keep for safety
                    record.PointStyle = record.DefaultPointStyle;
                    record.PointColor = record.DefaultPointColor;
                    record.PointTransparency = 100;

                    record.LineWidth = null;
                    record.LineClose = false;

                    // no area, no negative warning
                    record.DisplayNegativeAreaWarning = false;

                    record.ShowQuantityOptions?.Clear();
                    record.ShowQuantityOptions.Add("Count");

                    break;
                // Length and Perimeter share line defaults of width 3 and transparency 100; they
                // differ in LineClose, false here and true for Perimeter, and in the quantity
                // shown.
                case (int)DimensionQuantityType.Length:
                    record.FillStyle = null; // not required
                    record.PointStyle = null; // not required

                    record.FillColor = null;
                    record.PointColor = null;
                    record.LineTransparency = null;
                    record.PointTransparency = null;
                    record.PointSize = null;

                    record.LineStyleRequired = true;
                    record.LineColorRequired = true;
                    record.LineTransparencyRequired = true;
                    record.LineWidthRequired = true;

                    record.LineStyle = record.DefaultLineStyle;
                    record.LineColor = record.DefaultLineColor;
                    record.LineTransparency = 100;
                    record.LineWidth = 3;
                    record.LineClose = false;

                    // no area, no negative warning
                    record.DisplayNegativeAreaWarning = false;

                    record.ShowQuantityOptions?.Clear();
                    record.ShowQuantityOptions.Add("Length");

                    break;
                case (int)DimensionQuantityType.Perimeter:
                    record.FillStyle = null; // not required
                    record.PointStyle = null; // not required

                    record.FillColor = null;
                    record.PointColor = null;
                    record.FillTransparency = null;
                    record.PointTransparency = null;
                    record.PointSize = null;

                    record.LineStyleRequired = true;
                    record.LineColorRequired = true;
                    record.LineTransparencyRequired = true;
                    record.LineWidthRequired = true;

                    record.LineStyle = record.DefaultLineStyle;
                    record.LineColor = record.DefaultLineColor;
                    record.LineTransparency = 100;
                    record.LineWidth = 3;
                    record.LineClose = true;

                    // no area, no negative warning
                    record.DisplayNegativeAreaWarning = false;

                    record.ShowQuantityOptions?.Clear();
                    record.ShowQuantityOptions.Add("Perimeter");
                    break;
                // Area requires both line and fill attributes and shows both Area and Perimeter
                // quantities.
                case (int)DimensionQuantityType.Area:
                    record.PointStyle = null; // not required
                    record.PointColor = null;
                    record.PointTransparency = null;

                    record.LineStyleRequired = true;
                    record.LineColorRequired = true;
                    record.LineTransparencyRequired = true;
                    record.LineWidthRequired = true;

                    record.FillTransparencyRequired = true;
                    record.FillColorRequired = true;
                    record.FillStyleRequired = true;

                    record.FillStyle = record.DefaultFillStyle;
                    record.LineStyle = record.DefaultLineStyle;

                    record.FillColor = record.DefaultFillColor;
                    record.LineColor = record.DefaultLineColor;

                    record.LineTransparency = 100;
                    // Fill transparency depends on the default fill style: style Id 1 gives 35,
                    // any other style gives 50, and no fill style leaves the current value.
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

                    // area, display negative warning
                    record.DisplayNegativeAreaWarning = true;

                    record.ShowQuantityOptions?.Clear();
                    record.ShowQuantityOptions.Add("Area");
                    record.ShowQuantityOptions.Add("Perimeter");
                    break;
                default: // custom dimension quantity
                    // Everything is nulled before the standard trace is read, so any attribute the
                    // standard trace does not define stays empty and is not required.
                    record.FillStyle = null;
                    record.FillColor = null;
                    record.LineWidth = null;
                    record.LineStyle = null;
                    record.LineColor = null;
                    record.PointColor = null;
                    record.PointStyle = null;
                    record.PointTransparency = null;
                    record.LineTransparency = null;
                    record.FillTransparency = null;
                    record.PointSize = null;

                    // Needs DimensionQuantityRefId to have a value. Without a standard trace for
                    // the id, the attributes stay null, nothing is required and the quantity
                    // options are left as they were.
                    var standardTrace = _referenceDataService.GetStandardTrace(record.DimensionQuantityRefId.Value);

                    if (standardTrace != null)
                    {
                        // A defined style or colour only switches the requirement on, and the
                        // value comes from the record's own default; transparency, size and width
                        // instead take the standard trace's values directly.
                        if (standardTrace.PointStyleId != null)
                        {
                            record.PointStyleRequired = true;
                            record.PointStyle = record.DefaultPointStyle;
                        }
                        
                        if (!string.IsNullOrEmpty(standardTrace.PointHexColor))
                        {
                            record.PointColorRequired = true;
                            record.PointColor = record.DefaultPointColor;
                        }

                        if (standardTrace.FillStyleId != null)
                        {
                            record.FillStyleRequired = true;
                            record.FillStyle = record.DefaultFillStyle;
                        }

                        if (!string.IsNullOrEmpty(standardTrace.FillHexColor))
                        {
                            record.FillColorRequired = true;
                            record.FillColor = record.DefaultFillColor;
                        }

                        if (standardTrace.LineStyleId != null)
                        {
                            record.LineStyleRequired = true;
                            record.LineStyle = record.DefaultLineStyle;
                        }

                        if (!string.IsNullOrEmpty(standardTrace.LineHexColor))
                        {
                            record.LineColorRequired = true;
                            record.LineColor = record.DefaultLineColor;
                        }

                        if (standardTrace.PointTransparency != null)
                        {
                            record.PointTransparencyRequired = true;
                            record.PointTransparency = standardTrace.PointTransparency;
                        }

                        if (standardTrace.LineTransparency != null)
                        {
                            record.LineTransparencyRequired = true;
                            record.LineTransparency = standardTrace.LineTransparency;
                        }

                        if (standardTrace.FillTransparency != null)
                        {
                            record.FillTransparencyRequired = true;
                            record.FillTransparency = standardTrace.FillTransparency;
                        }

                        if (standardTrace.PointSize != null)
                        {
                            record.PointSizeRequired = true;
                            record.PointSize = standardTrace.PointSize;
                        }

                        if (standardTrace.LineWidth != null)
                        {
                            record.LineWidthRequired = true;
                            record.LineWidth = standardTrace.LineWidth;
                        }

                        record.LineClose = standardTrace.LineClose;
                        record.DisplayNegativeAreaWarning = standardTrace.DisplayNegativeAreaWarning;

                        // Quantity options follow the standard trace flags, in the order Area,
                        // Perimeter, Length, Count.
                        record.ShowQuantityOptions?.Clear();
                        if (standardTrace.ShowAreaQuantity)
                        {
                            record.ShowQuantityOptions.Add("Area");
                        }
                        if (standardTrace.ShowPerimeterQuantity)
                        {
                            record.ShowQuantityOptions.Add("Perimeter");
                        }
                        if (standardTrace.ShowLengthQuantity)
                        {
                            record.ShowQuantityOptions.Add("Length");
                        }
                        if (standardTrace.ShowCountQuantity)
                        {
                            record.ShowQuantityOptions.Add("Count");
                        }
                    }
                    break;
            }

            // A record with a data type and no layer takes its layer from the parent folder
            // through Truncate(80); an existing layer is kept.
            if (record.DataType != null && string.IsNullOrEmpty(record.Layer))
            {
                record.Layer = record.ParentFolder?.Truncate(80);
            }
            
        }

        /// <summary>
        /// Appends the standard trace's generic extension variables to a custom-quantity record's
        /// history and rebuilds the takeoff variable list from all of its extension variables.
        /// Nothing is written to the trace database here.
        /// </summary>
        public void AddGenericExtensionVariables(DimensionTraceInfo item)
        {
            var assignmentHistory = item.AssignmentHistory;
            if (assignmentHistory == null)
            {
                LoadAssignmentHistory(item);
                assignmentHistory = item.AssignmentHistory;
            }

            if (assignmentHistory == null) return;
            if (assignmentHistory.ExtensionVariableCollection == null)
            {
                assignmentHistory.ExtensionVariableCollection = new Collection<ExtensionVariable>();
            }
                

            // extension could be added from standard trace
            if (item.UsesCustomDimensionQuantity)
            {
                // The generic variables are appended to whatever the collection already holds,
                // without checking for entries that are already there.
                var extensionVariables = GetGenericExtensionVariables(item);
                if (extensionVariables != null && extensionVariables.Any())
                {
                    foreach (var extensionVariable in extensionVariables)
                    {
                        assignmentHistory.ExtensionVariableCollection.Add(extensionVariable);
                    }
                }
            }

            AddExtensionVariables(assignmentHistory, assignmentHistory.ExtensionVariableCollection.ToList());
        }

        /// <summary>
        /// Replaces the history's extension variables with the full set from
        /// GetAllExtensionVariables, generic ones first and resource ones after, then rebuilds the
        /// takeoff variables from that set.
        /// </summary>
        public void AddAllExtensionVariables(DimensionTraceInfo item)
        {
            var assignmentHistory = item.AssignmentHistory;
            if (assignmentHistory == null)
            {
                LoadAssignmentHistory(item);
                assignmentHistory = item.AssignmentHistory;
            }

            if (assignmentHistory == null) return;
            if (assignmentHistory.ExtensionVariableCollection == null)
            {
                assignmentHistory.ExtensionVariableCollection = new Collection<ExtensionVariable>();
            }

            assignmentHistory.ExtensionVariableCollection = GetAllExtensionVariables(item);

            AddExtensionVariables(assignmentHistory, assignmentHistory.ExtensionVariableCollection.ToList());
        }

        /// <summary>
        /// Rebuilds the takeoff variable list from scratch: the four dimension variables, then each
        /// extension variable, then the fixed descriptive variables and the WBS codes. Each order
        /// is the list count at insertion; with two extension variables, they get 4 and 5,
        /// Description gets 6, #Description# 11 and the first WBS code 12.
        /// </summary>
        public void AddExtensionVariables(AssignmentHistory assignmentHistory, List<ExtensionVariable> extensionVariableCollection)
        {
            var alternateAndWbsCollection = GetAlternateAndWbsCodes();

            assignmentHistory.TkoVariableCollection.Clear();
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { VariableName = "Count", Order = 0 });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { VariableName = "Length", Order = 1 });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { VariableName = "Perimeter", Order = 2 });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { VariableName = "Area", Order = 3 });

            foreach (var variable in extensionVariableCollection)
            {
                var tkoVariable = new HistoryVariable
                {
                    TakeoffVariableType = TakeoffVariableType.ExtensionVariable,
                    VariableName = variable.Name,
                    Order = assignmentHistory.TkoVariableCollection.Count,
                    AllowOverrideDefaultValue = variable.AllowOverrideDefaultValue,
                    IsRequired = variable.IsRequired ?? false,
                    DisplayVariableStatus = variable.DisplayVariableStatus,
                    IsFromGenericTrace = variable.IsFromGenericTrace,
                    IsDataType1 = variable.IsDataType1,
                    Hide = variable.Hide,
                };

                assignmentHistory.TkoVariableCollection.Add(tkoVariable);
            }

            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { VariableName = "Description", Order = assignmentHistory.TkoVariableCollection.Count });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { VariableName = "MeasurementType", Order = assignmentHistory.TkoVariableCollection.Count });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { VariableName = "DrawingDescription", Order = assignmentHistory.TkoVariableCollection.Count });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { VariableName = "BidCode", Order = assignmentHistory.TkoVariableCollection.Count });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { VariableName = "Created by", Order = assignmentHistory.TkoVariableCollection.Count });
            assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { VariableName = "#Description#", Order = assignmentHistory.TkoVariableCollection.Count });

            if (alternateAndWbsCollection != null)
            {
                foreach (var wbs in alternateAndWbsCollection)
                {
                    assignmentHistory.TkoVariableCollection.Add(new HistoryVariable { TakeoffVariableType = TakeoffVariableType.WbsCode, VariableName = wbs.Description, Order = assignmentHistory.TkoVariableCollection.Count});
                }
            }
        }

        /// <summary>
        /// Drops extension variables from the history's takeoff list, keeping those that came from
        /// the generic standard trace; the remaining orders are not renumbered and nothing is
        /// persisted.
        /// </summary>
        public void RemoveExtensionVariables(DimensionTraceInfo item)
        {
            var assignmentHistory = item.AssignmentHistory;
            if (assignmentHistory == null)
            {
                LoadAssignmentHistory(item);
                assignmentHistory = item.AssignmentHistory;
            }

            if (assignmentHistory == null) return;
            
            assignmentHistory.TkoVariableCollection = new Collection<HistoryVariable>(assignmentHistory.TkoVariableCollection.Where(a=>a.TakeoffVariableType != TakeoffVariableType.ExtensionVariable || a.IsFromGenericTrace).ToList());
        }

        /// <summary>
        /// Builds the extension variables a record offers. A custom quantity contributes the
        /// generic ones from its standard trace, ordered 0 to n-1, and a record with a formula adds
        /// one per variable of its estimate item or assembly resource.
        /// </summary>
        public ICollection<ExtensionVariable> GetAllExtensionVariables(DimensionTraceInfo item)
        {
            ICollection<EstResVariable> resourceVariables = null;
            var extensionVariableCollection = new Collection<ExtensionVariable>();
            var order = 0;

            // extension could be added for both standard trace expression or custom expression 
            if (item.UsesCustomDimensionQuantity)
            {
                var standardTrace = _referenceDataService.GetStandardTrace(item.DimensionQuantityRefId.Value);
                var extensionVariables = GetGenericExtensionVariables(item);
                if (extensionVariables != null && extensionVariables.Any())
                {
                    foreach (var extensionVariable in extensionVariables)
                    {
                        extensionVariable.Order = extensionVariableCollection.Count;
                        extensionVariableCollection.Add(extensionVariable);
                    }
                }
            }

            // Resource variable orders are offset by the number of generic variables; with three
            // generic variables, a resource variable at ItemIdx 2 gets order 5.
            order = extensionVariableCollection.Count;

            // we need from resource all custom takeoff variable
            if (item.HasFormula)
            {
                if (item.IsItem)
                {
                    resourceVariables = _estimateContext.GetItemResource(item.ResourceId).VariableDefinition;
                }
                else
                {
                    resourceVariables = _estimateContext.GetAssemblyResource(item.ResourceId).VariableDefinition;
                }

                foreach (var variable in resourceVariables)
                {
                    // Name is the formatted form while Description keeps the resource variable's
                    // own name, which UpdateExtensionVariableFormat formats again later.
                    var formattedVariableName = FormatExtensionVariableName(variable.Name);
                    var extensionVariable = new ExtensionVariable
                    {
                        Name = formattedVariableName,
                        Description = variable.Name,
                        Notes = variable.Help,
                        Order = variable.ItemIdx + order,
                        Uom = variable.Uom,
                        IsYesNoType = variable.Type == (RVar.VarType.Bool),
                    };

                    // A yes/no default becomes "True" or "False", and a double default is
                    // formatted with "#.###", so 2.5 gives "2.5" and 1.23456 gives "1.235". Under
                    // this pattern a double default of 0 formats as an empty string.
                    if (extensionVariable.IsYesNoType)
                    {
                        extensionVariable.DefaultValue = variable.Value.GetBoolean().ToString();
                    }

                    if (variable.Value.Type == RVar.VarType.Double)
                    {
                        extensionVariable.DefaultValue = variable.Value.GetDouble().ToString("#.###");
                    }

                    // A variable left without a default, including one whose default was 0, must
                    // be entered by the user, so it becomes required and overridable.
                    if (string.IsNullOrWhiteSpace(extensionVariable.DefaultValue))
                    {
                        extensionVariable.AllowOverrideDefaultValue = true;
                        extensionVariable.IsRequired = true;
                    }

                    // Minimum and maximum limits are kept only when they are stored as doubles,
                    // using the same "#.###" format.
                    if (variable.MaxValue.Type == RVar.VarType.Double)
                    {
                        extensionVariable.MaxValue = variable.MaxValue.GetDouble().ToString("#.###");
                    }

                    if (variable.MinValue.Type == RVar.VarType.Double)
                    {
                        extensionVariable.MinValue = variable.MinValue.GetDouble().ToString("#.###");
                    }

                    // Names stay unique, ignoring case, by appending the first free number: a
                    // second "Height" becomes "Height1" and a third "Height2". Generic variables
                    // already in the collection count in this check.
                    var duplicateVariableCount = extensionVariableCollection.Count(a => string.Equals(a.Name, extensionVariable.Name, StringComparison.InvariantCultureIgnoreCase));
                    if (duplicateVariableCount > 0)
                    {
                        // append num
                        var origVarName = extensionVariable.Name;
                        var num = 1;
                        extensionVariable.Name = $"{origVarName}{num}";

                        while (extensionVariableCollection.Any(a => string.Equals(a.Name, extensionVariable.Name, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            num++;
                            extensionVariable.Name = $"{origVarName}{num}";
                        }
                    }
                    extensionVariableCollection.Add(extensionVariable);
                }
            }

            return extensionVariableCollection;
        }

        /// <summary>
        /// Returns the extension variables of the record's standard trace. Each one is flagged as
        /// generic, and the one whose name matches the standard trace's DataType1, ignoring case,
        /// is also flagged as the data type 1 variable. Needs DimensionQuantityRefId and a standard
        /// trace for it.
        /// </summary>
        public ICollection<ExtensionVariable> GetGenericExtensionVariables(DimensionTraceInfo item)
        {
            var extensionVariableCollection = new Collection<ExtensionVariable>();
            var standardTrace = _referenceDataService.GetStandardTrace(item.DimensionQuantityRefId.Value);
            foreach (var extensionVariable in standardTrace.ExtensionVariableCollection)
            {
                // mark those as reserved variable as RED in Ext. Var. Manager
                if (extensionVariable.Name.Equals(standardTrace.DataType1, StringComparison.CurrentCultureIgnoreCase))
                {
                    extensionVariable.IsDataType1 = true;
                }
                extensionVariable.IsFromGenericTrace = true;
                extensionVariableCollection.Add(extensionVariable);
            }

            return extensionVariableCollection;
        }

        /// <summary>
        /// Turns free text into a variable name: whitespace runs collapse and are trimmed, the
        /// letter or digit after a space is upper-cased (and preceded by '_' when the option is
        /// on), and other characters are dropped. Examples: "wall  height" gives "wallHeight" or
        /// "wall_Height", "Area (sq)" gives "AreaSq", and "length" gives "length_".
        /// </summary>
        public string FormatExtensionVariableName(string input, bool? useUnderScoreForExtensionVariable = null)
        {
            // A null option defers to the application setting; passing true or false overrides it,
            // as UpdateTraceItem does with true.
            if (!useUnderScoreForExtensionVariable.HasValue)
            {
                useUnderScoreForExtensionVariable = _appConfigService.GetUseUnderScoreForExtVarSetting();
            }

            if (string.IsNullOrEmpty(input)) return string.Empty;

            input = Regex.Replace(input, @"\s+", " ").Trim();

            var sb = new StringBuilder();
            // toUpperNext records a pending space, and punctuation between that space and the next
            // letter does not cancel it. isFirstLetterAppended prevents a leading underscore, so
            // "- x" gives "X".
            bool toUpperNext = false;
            bool isFirstLetterAppended = false;

            foreach (char c in input)
            {
                if (Char.IsLetterOrDigit(c))
                {
                    if (toUpperNext)
                    {
                        if (useUnderScoreForExtensionVariable.Value && isFirstLetterAppended)
                        {
                            sb.Append('_');
                        }
                        var ch = Char.ToUpper(c);
                        sb.Append(ch);
                        toUpperNext = false;
                    }
                    else
                    {
                        sb.Append(c);
                    }

                    isFirstLetterAppended = true;
                }
                else if (Char.IsWhiteSpace(c))
                {
                    // Detect white space but do not use actual char, instead append underscore for whitespace
                    toUpperNext = true;
                }
            }

            var output = sb.ToString();

            // Reserved dimension names are compared ignoring case, so "Count" becomes "Count_".
            if (_dimensionVariableCollection.Contains(output.ToLower()))
                output = $"{output}_";

            return output;
        }

        /// <summary>
        /// Returns a new list of every takeoff variable on offer: the four dimension variables
        /// typed as such, the fixed descriptive variables at orders 4 to 9, and the WBS codes after
        /// them.
        /// </summary>
        public List<HistoryVariable> GetAllTkoVariables()
        {
            var tkoVariables = new List<HistoryVariable>();
            var alternateAndWbsCollection = GetAlternateAndWbsCodes();

            tkoVariables.Add(new HistoryVariable { VariableName = "Count", Order = 0, TakeoffVariableType = TakeoffVariableType.DimensionVariable });
            tkoVariables.Add(new HistoryVariable { VariableName = "Length", Order = 1, TakeoffVariableType = TakeoffVariableType.DimensionVariable });
            tkoVariables.Add(new HistoryVariable { VariableName = "Perimeter", Order = 2, TakeoffVariableType = TakeoffVariableType.DimensionVariable });
            tkoVariables.Add(new HistoryVariable { VariableName = "Area", Order = 3, TakeoffVariableType = TakeoffVariableType.DimensionVariable });
            tkoVariables.Add(new HistoryVariable { VariableName = "Description", Order = 4 });
            tkoVariables.Add(new HistoryVariable { VariableName = "MeasurementType", Order = 5 });
            tkoVariables.Add(new HistoryVariable { VariableName = "DrawingDescription", Order = 6 });
            tkoVariables.Add(new HistoryVariable { VariableName = "BidCode", Order = 7 });
            tkoVariables.Add(new HistoryVariable { VariableName = "Created by", Order = 8 });
            tkoVariables.Add(new HistoryVariable { VariableName = "#Description#", Order = 9 });
            if (alternateAndWbsCollection != null)
            {
                // The pre-increment from 11 gives the first WBS code order 12, whereas
                // LoadAssignmentHistory starts its WBS codes at 11.
                var order = 11;
                foreach (var item in alternateAndWbsCollection)
                {
                    tkoVariables.Add(new HistoryVariable { TakeoffVariableType = TakeoffVariableType.WbsCode, VariableName = item.Description, Order = ++order});
                }
            }
            return tkoVariables;
        }

        /// <summary>
        /// Resets the record's extension link. For a custom quantity it then copies the extension
        /// name from the dimension quantity and marks the link when that quantity comes from a
        /// standard trace; any other record ends with an empty extension name.
        /// </summary>
        public void UpdateExtensionReference(DimensionTraceInfo item)
        {
            // may 06, 2014 - B3RB-7065 linked trace shows "(No Change)"
            item.LinkedToStandardTraceExtension = false;
            item.ExtensionName = string.Empty;

            if (item.UsesCustomDimensionQuantity)
            {
                var dimQty = _referenceDataService.GetDimensionQuantity(item.DimensionQuantityRefId.Value);
                if (dimQty != null)
                {
                    item.ExtensionName = dimQty.ExtensionName;
                    if (dimQty.FromStandardTrace)
                        item.LinkedToStandardTraceExtension = true;
                }
            }
        }
    }
}
