/*
 * Builds and saves assignment history records for the current bridge assignment. For each resource
 * that is not a one-time item and is either an assembly or has resource variables, it creates one
 * AssignmentHistory. Each record holds the resource, takeoff and item-field variables, the
 * variable mappings from the assignment passes and from the latest resource mapping, the per-item
 * variable mappings, and the header drop information. Each mapping is classified by its source
 * takeoff number: primary objects, secondary objects, or neither, which becomes a manual entry.
 * Column drops cached on the manager replace header drops inherited from stored history. Records
 * are written to the data service and then to the estimate cache, and null is returned when no
 * pass qualifies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
using System.Collections.ObjectModel;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.Core.Extensions;

namespace renlaVio.Bridge.Core
{
    /// <summary>
    /// Represents a BridgeAssignment manager
    /// </summary>
    public partial class AssignmentManager : ModelBase
    {
        /// <summary>
        /// Save Assignment History
        /// </summary>
        /// <param name="isNewAssignment">Is New Assingnment History</param>
        /// <returns>Assignment history</returns>
        private Collection<AssignmentHistory> SaveAssignmentHistory(bool isNewAssignment)
        {
            // Gets one record per qualifying resource; it stays empty, and is returned empty
            // rather than null, when no resource qualifies.
            var assignmentHistoryList = new Collection<AssignmentHistory>();
            // Picks the last pass that contains primary takeoff objects; its first primary object
            // supplies the takeoff system and type stamped on every record built below.
            var firstPass = BridgeAssignment.AssignmentPassCollection.LastOrDefault(item => item.PrimaryTakeoffObjectCollection.Any());

            // When no pass has a primary object, or the chosen pass has no variable assignments,
            // nothing is saved and null is returned, so callers must tell null apart from an empty
            // collection.
            if (firstPass == null || !firstPass.VariableAssignmentList.Any())
            {
                return null;
            }

            // Cannot be null here, because the pass was picked for having at least one primary
            // takeoff object.
            var primaryTko = firstPass.PrimaryTakeoffObjectCollection.FirstOrDefault();
            // Reference ids of the primary takeoff objects; any assignment whose FromTakeoffNumber
            // is in this list is treated as a primary mapping below.
            var primaryTakeoffNumberCollection =
                BridgeAssignment.PrimaryTkoCollection.Select(rec => rec.TkoRefId).ToList();
            BridgeAssignment.GetAllPrimaryTakeoffObjects();
            // Fetched once and reused both to classify secondary mappings and to look up a
            // secondary object's type by its reference id.
            var secondaryTakeoffObjects = BridgeAssignment.GetAllSecondaryTakeoffObjects();
            // This is a deferred LINQ query over secondaryTakeoffObjects, so each Contains call
            // below enumerates it again.
            var secondaryTakeoffNumberCollection = secondaryTakeoffObjects.Select(a => a.TkoRefId);

            // An index loop is used because, for Item resources, the same index selects the entry
            // in ItemDetailCollection, so the two collections are matched by position.
            for (var index = 0; index < BridgeAssignment.ResourceCollection.Count; index++)
            {
                var resource = BridgeAssignment.ResourceCollection[index];
                if (!resource.IsOneTimeItem)
                {
                    // The boolean tells the estimate whether the resource is an Item; the result
                    // can be null.
                    var resourceVariableCollection = Estimate.GetResourceVariableCollectionEx(resource.ResourceType == ResourceType.Item, resource.ResourceId);
                    // Assemblies always get a record, while an Item gets one only if it has at
                    // least one resource variable; an Item with zero variables is skipped
                    // entirely.
                    if (resource.ResourceType == ResourceType.Assembly || (resourceVariableCollection != null && resourceVariableCollection.Any()))
                    {
                        // The resource type comes from the manager's _currentResourceType field,
                        // not from this resource, and every record gets the takeoff system and
                        // type of the same primary object.
                        var assignmentHistory = new AssignmentHistory(BridgeContext.Instance.Bridge.AssignmentHistoryCatalogId)
                        {
                            EstSystemId = BridgeContext.Instance.Bridge.Estimate.EstSystemId,
                            EstResourceDesc = resource.FullDescription,
                            EstResourceId = resource.ResourceId,
                            EstResourceType = _currentResourceType,
                            AssignmentHistoryType = SelectedAssignmentHistoryType,
                            TakeoffSystemId = primaryTko.TkoSystemId,
                            TakeoffObjectType = primaryTko.TkoTypeId,
                            ResourceVariableCollection = new Collection<HistoryVariable>()
                        };

                        if (resourceVariableCollection != null)
                        {
                            // Resource variables keep their ItemIdx as Order; the names copied
                            // here later decide which mappings are kept.
                            resourceVariableCollection.ToList().ForEach(item =>
                            {
                                assignmentHistory.ResourceVariableCollection.Add(new HistoryVariable()
                                {
                                    VariableName = item.Name,
                                    Order = item.ItemIdx
                                });

                            });
                        }

                        assignmentHistory.TkoVariableCollection = new Collection<HistoryVariable>();
                        assignmentHistory.TkoCollection = new Collection<HistoryTko>();
                        var primaryHistoryTko = new HistoryTko(false) { TakeoffObjectType = primaryTko.TkoTypeId };
                        // Each HistoryVariable instance is added both to the record-level
                        // TkoVariableCollection and to the primary HistoryTko, so the two
                        // collections hold the same objects.
                        primaryTko.TakeoffVariableCollection?.ToList().ForEach(item =>
                        {
                            var tkoVariable = new HistoryVariable()
                            {
                                VariableName = item.VariableName,
                                Order = item.Index
                            };
                            assignmentHistory.TkoVariableCollection.Add(tkoVariable);
                            primaryHistoryTko.TkoVariableCollection.Add(tkoVariable);
                        });

                        assignmentHistory.AddPrimaryTko(primaryHistoryTko);

                        // Tracks takeoff types already recorded, so only the first secondary
                        // object of each type adds a HistoryTko; for example, objects of types A,
                        // A, B give two entries, and A's variables come from the first A object.
                        var tkoTypeList = new List<string>();
                        foreach (var tko in secondaryTakeoffObjects)
                        {
                            if (!tkoTypeList.Any(a => a == tko.TkoTypeId))
                            {
                                tkoTypeList.Add(tko.TkoTypeId);
                                var secondaryHistoryTko = new HistoryTko(false) { TakeoffObjectType = tko.TkoTypeId };
                                tko.TakeoffVariableCollection?.ToList().ForEach(item =>
                                {
                                    var tkoVariable = new HistoryVariable()
                                    {
                                        VariableName = item.VariableName,
                                        Order = item.Index
                                    };
                                    secondaryHistoryTko.TkoVariableCollection.Add(tkoVariable);
                                });

                                assignmentHistory.AddSecondaryTko(secondaryHistoryTko);
                            }
                        }

                        assignmentHistory.ItemVariableCollection = new Collection<HistoryVariable>();
                        var itemFieldSchemaCollection = BridgeContext.Instance.Bridge.ItemFieldSchemaCollection;

                        assignmentHistory.ItemVariableCollection = new Collection<HistoryVariable>();
                        foreach (var colInfo in itemFieldSchemaCollection)
                        {
                            // Only writable columns that accept drops are recorded, and the
                            // Item known field is always excluded.
                            if (!colInfo.IsReadOnly && colInfo.IsDropAllowed && colInfo.KnownFieldType != ItemVariableKnownFieldType.Item)
                            {
                                assignmentHistory.ItemVariableCollection.Add(new HistoryVariable { VariableName = colInfo.FieldName, Order = colInfo.Index });
                            }
                        }

                        // Fetched here but processed only after the secondary mappings, so the
                        // manual-entry check in the second loop can see them.
                        var resourceVariableMapping = BridgeAssignment.GetLatestResourceVariableMapping();
                        var variableAssignmentToWrite = new Collection<VariableAssignment>();
                        // Collects mapped secondary assignments from every pass, not only the
                        // chosen one; for example, Length to LEN appearing in two passes is kept
                        // once, from the first pass.
                        foreach (var takeoffAssignments in BridgeAssignment.AssignmentPassCollection)
                        {
                            // A pass with no secondary takeoff objects contributes nothing.
                            if (takeoffAssignments.HasSecondaryTko())
                            {
                                foreach (var variable in takeoffAssignments.VariableAssignmentList)
                                {
                                    // An assignment qualifies only if it is mapped to a takeoff
                                    // variable whose source number is among that pass's own
                                    // secondary takeoff numbers.
                                    if (variable.IsMappedToTakeoffVariable &&
                                            takeoffAssignments.SecondaryTakeoffNumberCollection.Contains(variable.FromTakeoffNumber))
                                    {
                                        // Duplicates are detected by the from/to variable name
                                        // pair, ignoring case.
                                        if (!variableAssignmentToWrite.Any(a =>
                                                string.Equals(a.FromVariableName, variable.FromVariableName, StringComparison.OrdinalIgnoreCase) &&
                                                string.Equals(a.ToVariableName, variable.ToVariableName, StringComparison.OrdinalIgnoreCase)))
                                        {
                                            variableAssignmentToWrite.Add(variable);
                                        }
                                    }
                                }
                            }
                        }

                        foreach (var variable in variableAssignmentToWrite)
                        {
                            // For Item resources the target must match a resource variable name
                            // exactly (ordinal, case-sensitive), while assemblies skip this check;
                            // Items only get here with a non-null, non-empty variable collection.
                            if (resource.ResourceType != ResourceType.Item || resourceVariableCollection.Any(item =>
                                    item.Name.Equals(variable.ToVariableName, StringComparison.Ordinal)))

                            {
                                // A mapping is kept only when its target is among the resource
                                // variables copied into the record, compared with default string
                                // equality.
                                var hasAssemblyVariableName =
                                    assignmentHistory.ResourceVariableCollection.Any(a =>
                                        a.VariableName == variable.ToVariableName);
                                if (hasAssemblyVariableName)
                                {
                                    // The mapping is stored under the secondary object's type,
                                    // found by reference id; an assignment whose source object is
                                    // not found adds nothing.
                                    var tko = secondaryTakeoffObjects.FirstOrDefault(a => a.TkoRefId == variable.FromTakeoffNumber);
                                    if (tko != null)
                                    {
                                        assignmentHistory.AddSecondaryTkoVariableMapping(variable, tko.TkoTypeId);
                                    }
                                }
                            }
                        }

                        foreach (var variable in resourceVariableMapping)
                        {
                            // Imp Note: Associating resourceVariableCollection with resource type Detail not assembly.
                            if (resource.ResourceType != ResourceType.Item || resourceVariableCollection.Any(item => item.Name.Equals(variable.ToVariableName, StringComparison.Ordinal)))
                            {
                                // Unmapped values have their source set to -1 and an empty name,
                                // which changes the assignment objects yielded by the mapping; -1
                                // then goes to the manual-entry branch unless a primary object has
                                // that id.
                                if (!variable.IsMappedToTakeoffVariable)
                                {
                                    variable.FromTakeoffNumber = -1;
                                    variable.FromVariableName = string.Empty;
                                }

                                var hasAssemblyVariableName =
                                    assignmentHistory.ResourceVariableCollection.Any(a =>
                                        a.VariableName == variable.ToVariableName);
                                if (hasAssemblyVariableName)
                                {
                                    // A primary source adds a primary mapping. Otherwise a manual
                                    // entry is added only when no secondary mapping for the same
                                    // target is registered; the secondary loop has already run, so
                                    // its mappings are in place.
                                    if (primaryTakeoffNumberCollection.Any(a => a == variable.FromTakeoffNumber))
                                    {
                                        assignmentHistory.AddPrimaryTkoVariableMapping(variable, primaryTko.TkoTypeId);
                                    }
                                    else if (!assignmentHistory.IsSecondaryResourceVariableMappingExisting(variable.ToVariableName))
                                    {
                                        assignmentHistory.AddManualEntry(variable);
                                    }
                                }
                            }
                        }

                        var estItemsCollection = new Collection<AssignmentEstItem>();

                        // An Item resource records only the item detail at its own index; when
                        // ItemDetailCollection is shorter than that, no item is recorded.
                        if (resource.ResourceType == ResourceType.Item)
                        {
                            if (BridgeAssignment.ItemDetailCollection.Count > index)
                            {
                                var estItem = BridgeAssignment.ItemDetailCollection[index];
                                var assignmentEstItem = new AssignmentEstItem()
                                {
                                    EstItemId = estItem.EstItemId,
                                    Description = estItem.Description
                                };

                                // Each assignment first gets the same -1 reset if unmapped, then
                                // is classified by source number as primary, secondary or manual.
                                foreach (var assignment in estItem.VariableAssignmentList)
                                {
                                    if (!assignment.IsMappedToTakeoffVariable)
                                    {
                                        assignment.FromTakeoffNumber = -1;
                                        assignment.FromVariableName = string.Empty;
                                    }

                                    if (primaryTakeoffNumberCollection.Contains(assignment.FromTakeoffNumber))
                                    {
                                        assignmentEstItem.AddPrimaryTkoVariableMapping(assignment, primaryTko.TkoTypeId);
                                    }
                                    else if (secondaryTakeoffNumberCollection.Contains(assignment.FromTakeoffNumber))
                                    {
                                        var tko = secondaryTakeoffObjects.FirstOrDefault(a => a.TkoRefId == assignment.FromTakeoffNumber);
                                        assignmentEstItem.AddSecondaryTkoVariableMapping(assignment, tko.TkoTypeId);
                                    }
                                    else
                                    {
                                        assignmentEstItem.AddManualEntry(assignment);
                                    }
                                }

                                estItemsCollection.Add(assignmentEstItem);
                            }
                        }
                        else if (resource.ResourceType == ResourceType.Assembly)
                        {
                            // For assemblies, the description is replaced with the full assembly
                            // name from the estimate.
                            assignmentHistory.EstResourceDesc = Estimate.GetResourceAssemblyFullName(assignmentHistory.EstResourceId);
                            // Unlike the Item branch, an assembly records every non-one-time item
                            // detail whose line type is Item, not a single detail chosen by index.
                            foreach (var estItem in BridgeAssignment.ItemDetailCollection.Where(a => !a.IsOneTimeItem))
                            {
                                //only save item detail variable assignment if this is a materials(line) type
                                if (estItem.LineType == LineType.Item)
                                {
                                    // This branch also records ItemTableName and starts with an
                                    // empty VariableAssignmentList, which the Item branch does not
                                    // set.
                                    var assignmentEstItem = new AssignmentEstItem
                                    {
                                        VariableAssignmentList = new ObservableCollection<VariableAssignment>(),
                                        Description = estItem.Description,
                                        EstItemId = estItem.EstItemId,
                                        ItemTableName = estItem.ItemTableName
                                    };
                                    foreach (var assignment in estItem.VariableAssignmentList)
                                    {
                                        if (!assignment.IsMappedToTakeoffVariable)
                                        {
                                            assignment.FromTakeoffNumber = -1;
                                            assignment.FromVariableName = string.Empty;
                                        }

                                        if (primaryTakeoffNumberCollection.Contains(assignment.FromTakeoffNumber))
                                        {
                                            assignmentEstItem.AddPrimaryTkoVariableMapping(assignment, primaryTko.TkoTypeId);
                                        }
                                        else if (secondaryTakeoffNumberCollection.Contains(assignment.FromTakeoffNumber))
                                        {
                                            var tko = secondaryTakeoffObjects.FirstOrDefault(a => a.TkoRefId == assignment.FromTakeoffNumber);
                                            assignmentEstItem.AddSecondaryTkoVariableMapping(assignment, tko.TkoTypeId);
                                        }
                                        else
                                        {
                                            assignmentEstItem.AddManualEntry(assignment);
                                        }
                                    }

                                    estItemsCollection.Add(assignmentEstItem);
                                }
                            }
                        }

                        var estSystemId = BridgeContext.Instance.Bridge.Estimate.EstSystemId;
                        // History already stored for this estimate and resource supplies the
                        // starting header drops.
                        var historyCollection =
                            GetAssignmentHistoryForItemVariableInitialization(estSystemId, resource.ResourceType, resource.ResourceId)
                                .ToList();
                        if (historyCollection.Any())
                        {
                            // The last stored entry that has ItemHeaderDropInfo is used, and its
                            // ItemTableHeaderDropInfo is taken along with it even if that value is
                            // null.
                            var lastAssignment = historyCollection.LastOrDefault(x => x.ItemHeaderDropInfo != null);
                            if (lastAssignment != null)
                            {
                                assignmentHistory.ItemHeaderDropInfo = lastAssignment.ItemHeaderDropInfo;
                                assignmentHistory.ItemTableHeaderDropInfo = lastAssignment.ItemTableHeaderDropInfo;
                            }
                        }

                        // Column drops cached on the manager override the inherited ones, keyed by
                        // column name. Drops whose reference id has no takeoff type, or belongs to
                        // neither a primary nor a secondary object, are ignored.
                        if (_fillColumnTkoDropCache != null && _fillColumnTkoDropCache.Any())
                        {
                            foreach (var colDropInfo in _fillColumnTkoDropCache.FetchAll())
                            {
                                var tkoType = BridgeAssignment.GetTkoType(colDropInfo.Value.TakeoffVariable.TkoRefId);
                                if (!string.IsNullOrEmpty(tkoType))
                                {
                                    if (primaryTakeoffNumberCollection.Contains(colDropInfo.Value.TakeoffVariable.TkoRefId))
                                    {
                                        // Removing any existing drop for the column before adding
                                        // keeps at most one drop per column; for example, an
                                        // inherited drop on column Qty is replaced by the cached
                                        // one.
                                        assignmentHistory.ItemHeaderDropInfo = assignmentHistory.ItemHeaderDropInfo.Where(a => a.ToVariableName != colDropInfo.Key).ToList();
                                        // Primary drops carry the primary object's type and set
                                        // the primary measurement flag.
                                        var colAssignment = new VariableAssignment
                                        {
                                            ToVariableName = colDropInfo.Key,
                                            FromVariableName = colDropInfo.Value.TakeoffVariable.VariableName,
                                            FromTakeoffNumber = colDropInfo.Value.TakeoffVariable.TkoRefId,
                                            VariableValue = colDropInfo.Value.TakeoffVariable.Quantity,
                                            IsDroppedInCurrentAssignment = colDropInfo.Value.TakeoffVariable.IsDroppedInCurrentAssignment,
                                            TakeoffObjectType = primaryTko.TkoTypeId,
                                            MappedToPrimaryMeasurement = true,
                                            MappedToSecondaryMeasurement = false,
                                            AppendVariableValue = colDropInfo.Value.AppendVariableValue
                                        };
                                        assignmentHistory.ItemHeaderDropInfo.Add(colAssignment);
                                    }
                                    else if (secondaryTakeoffNumberCollection.Contains(colDropInfo.Value.TakeoffVariable.TkoRefId))
                                    {
                                        assignmentHistory.ItemHeaderDropInfo = assignmentHistory.ItemHeaderDropInfo.Where(a => a.ToVariableName != colDropInfo.Key).ToList();
                                        // Secondary drops carry the type found for their own
                                        // reference id and set the secondary measurement flag.
                                        var colAssignment = new VariableAssignment
                                        {
                                            ToVariableName = colDropInfo.Key,
                                            FromVariableName = colDropInfo.Value.TakeoffVariable.VariableName,
                                            FromTakeoffNumber = colDropInfo.Value.TakeoffVariable.TkoRefId,
                                            VariableValue = colDropInfo.Value.TakeoffVariable.Quantity,
                                            IsDroppedInCurrentAssignment = colDropInfo.Value.TakeoffVariable.IsDroppedInCurrentAssignment,
                                            TakeoffObjectType = tkoType,
                                            MappedToPrimaryMeasurement = false,
                                            MappedToSecondaryMeasurement = true,
                                            AppendVariableValue = colDropInfo.Value.AppendVariableValue
                                        };
                                        assignmentHistory.ItemHeaderDropInfo.Add(colAssignment);
                                    }
                                }
                            }
                        }

                        // Item table column drops are matched by table name plus target variable,
                        // and only drops from primary takeoff objects are recorded; secondary
                        // drops in this cache are skipped.
                        if (_itemTableColumnTkoDropCache != null && _itemTableColumnTkoDropCache.Any())
                        {
                            foreach (var colDropInfo in _itemTableColumnTkoDropCache.FetchAll())
                            {
                                var tkoType = BridgeAssignment.GetTkoType(colDropInfo.Value.TakeoffVariable.TkoRefId);
                                if (!string.IsNullOrEmpty(tkoType))
                                {
                                    if (primaryTakeoffNumberCollection.Contains(colDropInfo.Value.TakeoffVariable.TkoRefId))
                                    {
                                        // the following LINQ result is added in this manier deliberately so as to avoid error for the compiler to not understand 
                                        // intermediate assignment's type
                                        var existingItemTableAssignment = assignmentHistory.ItemTableHeaderDropInfo.FirstOrDefault(a => a.ItemTableName == colDropInfo.Value.ItemTableName && a.ToVariableName == colDropInfo.Value.ToVariableName);
                                        // Replacing any earlier entry keeps one drop per table and
                                        // column pair.
                                        if (existingItemTableAssignment != null)
                                        {
                                            assignmentHistory.ItemTableHeaderDropInfo.Remove(existingItemTableAssignment);
                                        }

                                        var colAssignment = new ItemTableVariableAssignment
                                        {
                                            ItemTableName = colDropInfo.Value.ItemTableName,
                                            ToVariableName = colDropInfo.Value.ToVariableName,
                                            FromVariableName = colDropInfo.Value.TakeoffVariable.VariableName,
                                            FromTakeoffNumber = colDropInfo.Value.TakeoffVariable.TkoRefId,
                                            VariableValue = colDropInfo.Value.TakeoffVariable.Quantity,
                                            IsDroppedInCurrentAssignment = colDropInfo.Value.TakeoffVariable.IsDroppedInCurrentAssignment,
                                            TakeoffObjectType = primaryTko.TkoTypeId,
                                            MappedToPrimaryMeasurement = true,
                                            MappedToSecondaryMeasurement = false,
                                            AppendVariableValue = colDropInfo.Value.AppendVariableValue
                                        };
                                        assignmentHistory.ItemTableHeaderDropInfo.Add(colAssignment);
                                    }

                                }
                            }
                        }
                        assignmentHistory.EstItemList = estItemsCollection;
                        // A null AppendAssemblyDescription is stored as false.
                        assignmentHistory.AppendAssemblyDescription = (BridgeAssignment.AppendAssemblyDescription.HasValue &&
                                                           BridgeAssignment.AppendAssemblyDescription.Value);
                        assignmentHistoryList.Add(assignmentHistory);
                    }
                }
            }

            // Saves only when at least one record was built; isNewAssignment is passed on to the
            // data service unchanged.
            if (assignmentHistoryList.Any())
            {
                //save histories to assignment history schema, so the assignment can be fetched back from it, if catalogue is updated from server.
                _bridgeDataService.SaveAssignmentHistory(BridgeContext.Instance.Bridge.AssignmentHistoryCatalogId, assignmentHistoryList, isNewAssignment, true);

                //save histories to cache, so this assignment can be referenced back from cache to cache snapshot assignment.
                foreach (var assignmentHistory in assignmentHistoryList)
                {
                    // Each record is then also written to the estimate cache, one at a time, after
                    // the catalog save.
                    _estimateCacheService.SaveAssignmentHistoryRecord(assignmentHistory);
                }
            }

            // Returns the list even when it is empty, unlike the early null return.
            return assignmentHistoryList;
        }
    }
}
