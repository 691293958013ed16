/*
 * Translates data read through the estimating interface (field schemas, resource rows, estimate
 * items and their variables) into the bridge's grid, tree and assignment models, and reconciles a
 * newly read item list with one held from before. The private converters turn schemas into column
 * definitions and rows into tree records, and the public extensions on the estimate context fetch
 * data and pass it through them. Merge walks both item lists with a shared cursor, reuses matched
 * variable objects from the old list and flags inserted ones. It also reads the process-wide
 * BridgeContext to tell whether review loading is underway. Both variable-collection overloads put
 * hidden synthetic variables ahead of the fetched ones.
 */
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace renlaVio.Bridge.Core.Extensions
{
    public static class EstimatingSystemExtensions
    {
        #region "Private methods"

        /// <summary>
        /// Builds one column definition per schema entry, in input order. A null schema yields an
        /// empty collection rather than null, so callers can bind the result directly.
        /// </summary>
        private static ColumnInfoCollection GetColumnInfoCollection(this IEnumerable<EstResFieldSchema> schema)
        {
            var result = new ColumnInfoCollection();
            if (schema != null)
            {
                foreach (var item in schema)
                {
                    var newItem = new ColumnInfo
                    {
                        FieldName = item.Name,
                        Index = item.Index,
                        Title = item.Title,
                        MaxLength = item.MaxLength,
                        IsReadOnly = item.IsReadOnly,
                        IsDropAllowed = item.IsDropAllowed,
                        DisplayFormatString = item.DisplayFormatString,
                        Type = item.Type,
                        AllowAutoPopulate = item.AllowAutoPopulate,
                        AllowOverride = item.AllowOverride,
                        IsCalculated = item.IsCalculated,
                        AllowTruncate = item.AllowTruncate,
                    };

                    // Only the seven known field types listed here carry over; any other value
                    // maps to None.
                    if (item.KnownFieldType == EstimatingInterface.KnownFieldType.Description)
                    {
                        newItem.KnownFieldType = Common.ItemVariableKnownFieldType.Description;
                    }
                    else if (item.KnownFieldType == EstimatingInterface.KnownFieldType.Phase)
                    {
                        newItem.KnownFieldType = Common.ItemVariableKnownFieldType.Phase;
                    }
                    else if (item.KnownFieldType == EstimatingInterface.KnownFieldType.Unit)
                    {
                        newItem.KnownFieldType = Common.ItemVariableKnownFieldType.Unit;
                    }
                    else if (item.KnownFieldType == EstimatingInterface.KnownFieldType.Location)
                    {
                        newItem.KnownFieldType = Common.ItemVariableKnownFieldType.Location;
                    }
                    else if (item.KnownFieldType == EstimatingInterface.KnownFieldType.Wbs)
                    {
                        newItem.KnownFieldType = Common.ItemVariableKnownFieldType.Wbs;
                    }
                    else if (item.KnownFieldType == EstimatingInterface.KnownFieldType.Item)
                    {
                        newItem.KnownFieldType = Common.ItemVariableKnownFieldType.Item;
                    }
                    else if (item.KnownFieldType == EstimatingInterface.KnownFieldType.Quantity)
                    {
                        newItem.KnownFieldType = Common.ItemVariableKnownFieldType.Quantity;
                    }
                    else
                    {
                        newItem.KnownFieldType = Common.ItemVariableKnownFieldType.None;
                    }

                    // Edit controls other than text, drop-down list and checkbox are not assigned
                    // here, so such a column keeps whatever EditControl it was constructed with.
                    if (item.EditControl == EstimatingInterface.FieldType.Text)
                    {
                        newItem.EditControl = Common.ItemVariableFieldType.Text;
                    }
                    else if (item.EditControl == EstimatingInterface.FieldType.DropDownList)
                    {
                        newItem.EditControl = Common.ItemVariableFieldType.DropDownList;

                        // When the schema supplies choices, a blank entry goes first so the list
                        // can show and pick no value. With no choice collection the list stays as
                        // constructed and gets no blank entry.
                        if (item.EstDropDownItemCollection != null)
                        {
                            newItem.ColumnDropDownItemCollection.Add(new ComboboxItem { Id = string.Empty, Name = string.Empty, Description = string.Empty });
                            foreach (var itemDropDown in item.EstDropDownItemCollection)
                            {
                                // Each choice displays its name and description joined, e.g. Name
                                // "EA" with Description "Each" displays "EA - Each". A blank or
                                // whitespace-only description shows the name alone, while
                                // Description2 keeps the raw description.
                                newItem.ColumnDropDownItemCollection.Add(new ComboboxItem
                                {
                                    Id = itemDropDown.Id,
                                    Name = itemDropDown.Name,
                                    Description = !string.IsNullOrWhiteSpace(itemDropDown.Description) ? string.Format("{0} - {1}", itemDropDown.Name, itemDropDown.Description) : itemDropDown.Name,
                                    Description2 = itemDropDown.Description,
                                });
                            }
                        }
                    }
                    else if (item.EditControl == EstimatingInterface.FieldType.Checkbox)
                    {
                        newItem.EditControl = Common.ItemVariableFieldType.Checkbox;
                    }

                    // The three checks are independent, but the values exclude each other, so at
                    // most one applies. An unmatched justification leaves TextAlignment at its
                    // default.
                    if (item.Just == EstimatingInterface.Justify.Left)
                    {
                        newItem.TextAlignment = Justification.Left;
                    }

                    if (item.Just == EstimatingInterface.Justify.Right)
                    {
                        newItem.TextAlignment = Justification.Right;
                    }

                    if (item.Just == EstimatingInterface.Justify.Center)
                    {
                        newItem.TextAlignment = Justification.Center;
                    }

                    result.Add(newItem);
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike the column converter, a null input returns null, and the root-node fetches pass
        /// that null straight through to their callers.
        /// </summary>
        private static ResourceItemTreeRecordCollection GetResourceItemTreeRecordCollection(this IEnumerable<EstRowData> input)
        {
            if (input == null)
            {
                return null;
            }

            var recordCollection = new ResourceItemTreeRecordCollection();
            // Each row becomes a collapsed tree record that keeps the original row in RowData,
            // which AddResource later calls back into.
            input.ToList().ForEach(item =>
            {
                ResourceItemTreeRecord newRecord = new ResourceItemTreeRecord(false)
                {
                    ResourceId = item.ResourceId,
                    IsItem = item.IsItem,
                    Id = item.RowId,
                    Level = item.Level,
                    RowData = item,
                    WasExpanded = false,

                };
                EstResSchema schema = item.Schema;
                // Each row must carry its own schema. Fields are read in schema order, so the grid
                // record lists them in that order, along with each field's index and known type.
                int count = schema.Count;
                int i;
                EstResFieldSchema fieldSchema;
                RVar fieldValue;
                GridControlField gridControlField;
                GridControlRecord gridControlRecord = new GridControlRecord();
                ObservableCollection<GridControlField> fields = gridControlRecord.Fields;
                for (i = 0; i < count; i++)
                {
                    fieldSchema = schema[i];
                    fieldValue = item.GetFieldValue(fieldSchema);
                    // Converting to the string type first lets a value of any variant type be read
                    // through GetString for display.
                    fieldValue.TypeChange(RVar.VarType.String);
                    gridControlField = new GridControlField
                    {
                        Name = fieldSchema.Name,
                        Value = fieldValue.GetString(),
                        Index = fieldSchema.Index,
                        KnownFieldType = fieldSchema.KnownFieldType
                    };
                    fields.Add(gridControlField);
                }
                newRecord.GridControlRecord = gridControlRecord;
                recordCollection.Items.Add(newRecord);

            });

            return recordCollection;
        }

        #endregion "Private methods"

        #region "Extensions"

        /// <summary>
        /// added resource from one of the given collection based on the input
        /// </summary>
        /// <param name="input"> The record of the resource to add </param>
        /// <param name="currentPassIndex"> the value of the current pass index</param>
        /// <exception cref="Exception">thrown when the resource could not be loaded</exception>
        public static BridgeAssignmentResource AddResource(this ResourceItemTreeRecord input, int currentPassIndex)
        {
            // The pass index goes to the row's own AddResource. A null mapping means nothing was
            // loaded, and it becomes a general exception, so callers never get a half-filled
            // resource.
            EstMapping estMapping = input.RowData.AddResource(currentPassIndex);

            if (estMapping == null)
            {
                throw new Exception("Error occurred when trying to load the resource.");
            }
            // The bridge resource takes its id and description from the mapping and its type from
            // the tree record: item rows become Item, and every other row becomes Assembly.
            return new BridgeAssignmentResource
            {
                Description = estMapping.EstResDesc,
                ResourceId = estMapping.EstResId,
                ResourceType = input.IsItem ? ResourceType.Item : ResourceType.Assembly,
            };
        }

        /// <summary>
        /// Compares the current value of the resultant variable in the database to the value that is currently being sent by the takeoff system.
        /// This is useful to check if the cached value that was stored some time ago is still accurate or if the data has changed.
        /// </summary>
        /// <returns>True if the data is the same</returns>
        public static bool AreEqual(this string estVariable, string newValue)
        {
            // Values are compared as numbers only when both are non-empty and both parse as
            // doubles under the current culture. A gap of up to 0.01 then still counts as equal,
            // so "12.004" and "12.01" match while "12" and "12.5" do not.
            if (!string.IsNullOrEmpty(estVariable) && !string.IsNullOrEmpty(newValue))
            {
                if (double.TryParse(estVariable, out var existingNumber) && double.TryParse(newValue, out var newNumber))
                {
                    return Math.Abs(newNumber - existingNumber) <= 0.01;
                }
                else
                {
                    // If either side is not a number, the text is compared ignoring case, so
                    // "Concrete" against "CONCRETE" yields true.
                    return string.Equals(estVariable, newValue, StringComparison.InvariantCultureIgnoreCase);
                }
            }
            else
            {
                // With either side null or empty, null is treated as empty, so null against "" is
                // equal while null against "5" is not.
                estVariable = estVariable ?? string.Empty;
                newValue = newValue ?? string.Empty;

                return string.Equals(estVariable, newValue, StringComparison.InvariantCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Extension that fetches all of the child records of the given resource based on a consistent criteria and then sets the parentId of each one of them to parentId that is passed into the method.
        /// </summary>
        /// <param name="parentId">The resource Id of the parent</param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static ResourceItemTreeRecordCollection FetchChildRecords(this ResourceItemTreeRecord data, int parentId)
        {
            // Child rows go through the same row converter as the root-node fetches, so each child
            // comes back with its fields as strings.
            var result = GetResourceItemTreeRecordCollection(data.Children);
            result.Items.ToList().ForEach(item =>
            {
                // Each child is attached to the parent id passed in and marked as not yet
                // expanded.
                item.ParentId = parentId;
                item.WasExpanded = false;
            });

            return result;
        }

        /// <summary>
        /// Reads the item-detail schema from the context and turns it into column definitions, so a
        /// missing schema still gives an empty column set.
        /// </summary>
        public static ColumnInfoCollection GetItemDetailSchemaEx(this IEstimateContext context)
        {
            return context.GetItemDetailSchema().GetColumnInfoCollection();
        }

        public static Collection<BridgeAssignmentEstItem> GetItemsEx(this IEstimateContext context)
        {
            // A null item list yields an empty collection, never null.
            var estItemCollection = context.GetItems();
            var bridgeAssigenmentEstItemCollection = new Collection<BridgeAssignmentEstItem>();
            if (estItemCollection == null)
            {
                return bridgeAssigenmentEstItemCollection;
            }

            foreach (var item in estItemCollection)
            {
                var newItem = new BridgeAssignmentEstItem
                {
                    IsSelectAtTakeoffLineItem = item.IsSelectAtTakeoffLineItem,
                    LineItemRefId = item.LineItemRefId,
                    ItemTableName = item.ItemTableName,
                    IsAddAndSubstituteItem = item.IsAddAndSubstituteItem,
                    IsItemTableLineItem = item.IsItemTableLineItem,
                    IsOneTimeItem = item.IsOneTimeItem,
                    LineType = item.LineType,
                    QuantityGenerated = item.QuantityGenerated,
                    Index = item.Index,
                    Description = item.Description,
                    EstItemId = item.EstItemId,
                    VariableAssignmentList = new ObservableCollection<VariableAssignment>(),
                };

                // Each variable becomes an assignment named after its source variable. Value types
                // other than string and double leave VariableValue unset.
                foreach (var variable in item.VariableCollection)
                {
                    var bridgeAssignmentVariable = new VariableAssignment();
                    if (variable.DfltVar.Type == RVar.VarType.String)
                    {
                        bridgeAssignmentVariable.VariableValue = variable.DfltVar.GetString();
                    }
                    else if (variable.DfltVar.Type == RVar.VarType.Double)
                    {
                        //if the format is not null. It will use the specified format...otherwise defaults to general format.
                        if (string.IsNullOrEmpty(variable.Format))
                        {
                            bridgeAssignmentVariable.VariableValue = variable.DfltVar.GetDouble().ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            // A custom format string is applied with the current culture, unlike
                            // the invariant default path, so the decimal separator can differ
                            // between the two paths.
                            bridgeAssignmentVariable.VariableValue = variable.DfltVar.GetDouble().ToString(variable.Format);
                        }
                    }

                    // Every variable takes its parent item's line type, which Merge checks when
                    // deciding whether a variable's value may be refreshed.
                    bridgeAssignmentVariable.LineType = item.LineType;
                    bridgeAssignmentVariable.IsReadOnly = variable.IsReadOnly;
                    bridgeAssignmentVariable.Help = variable.Help;
                    bridgeAssignmentVariable.UnitOfMeasurement = variable.Uom;
                    bridgeAssignmentVariable.ToVariableName = variable.Name;

                    newItem.VariableAssignmentList.Add(bridgeAssignmentVariable);
                }
                bridgeAssigenmentEstItemCollection.Add(newItem);
            }
            return bridgeAssigenmentEstItemCollection;
        }

        /// <summary>
        /// Lighter variant of GetItemsEx. Only id, line type, generated quantity and description
        /// are copied per item, so fields such as IsAddAndSubstituteItem and LineItemRefId keep
        /// their defaults.
        /// </summary>
        public static Collection<BridgeAssignmentEstItem> GetMinifiedItemsEx(this IEstimateContext context)
        {
            var estItemCollection = context.GetItems();
            var result = new Collection<BridgeAssignmentEstItem>();
            if (estItemCollection == null)
            {
                return result;
            }

            foreach (var item in estItemCollection)
            {
                var newItem = new BridgeAssignmentEstItem
                {
                    EstItemId = item.EstItemId,
                    LineType = item.LineType,
                    QuantityGenerated = item.QuantityGenerated,
                    Description = item.Description,
                    VariableAssignmentList = new ObservableCollection<VariableAssignment>(),
                };

                foreach (var variable in item.VariableCollection)
                {
                    // Values start as the empty string, so types other than string and double
                    // produce "" rather than no value. Doubles ignore the variable's Format and
                    // always use the invariant culture, e.g. 1.5 becomes "1.5".
                    var rowItem = string.Empty;
                    if (variable.DfltVar.Type == RVar.VarType.String)
                    {
                        rowItem = variable.DfltVar.GetString();
                    }
                    else if (variable.DfltVar.Type == RVar.VarType.Double)
                    {
                        rowItem = variable.DfltVar.GetDouble().ToString(CultureInfo.InvariantCulture);
                    }

                    // The source value type is kept on the assignment alongside its name and text.
                    var bridgeAssignmentVariable = new VariableAssignment(variable.Name, rowItem)
                    {
                        Type = variable.DfltVar.Type,
                    };

                    newItem.VariableAssignmentList.Add(bridgeAssignmentVariable);
                }
                result.Add(newItem);
            }
            return result;
        }

        /// <summary>
        /// Async extension for indexed resource root node
        /// </summary>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        public static async Task<ResourceItemTreeRecordCollection> GetResourceRootNodeCollectionEx(this IEstimateContext context, bool isItems, string sortOrder = "")
        {
            // The fetched root nodes pass through the row converter, so a null fetch returns null
            // rather than an empty collection.
            var result = await context.GetResourceRootNodeCollection(isItems, sortOrder);
            return result.GetResourceItemTreeRecordCollection();
        }

        /// <summary>
        /// Async extension for filtered resource root node
        /// </summary>
        /// <param name="context"></param>
        /// <param name="searchText"></param>
        /// <param name="isItems"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        public static async Task<ResourceItemTreeRecordCollection> GetResourceRootNodeCollectionEx(this IEstimateContext context, string searchText, bool isItems, string sortOrder = "")
        {
            // Same as the overload above, except that the search text is forwarded to the context
            // between the item flag and the sort order.
            var result = await context.GetResourceRootNodeCollection(isItems, searchText, sortOrder);
            return result.GetResourceItemTreeRecordCollection();
        }

        /// <summary>
        /// Builds one assignment per resource variable, in input order. The input collection must
        /// not be null.
        /// </summary>
        public static Collection<VariableAssignment> GetVariablesEx(this ICollection<EstResVariable> result)
        {
            var variableCollection = new Collection<VariableAssignment>();
            foreach (var variable in result)
            {
                var newItem = new VariableAssignment
                {
                    Index = variable.ItemIdx
                };
                // Drop-down choices are copied with id and name only. Unlike the column converter,
                // there is no blank leading entry and no combined description.
                if (variable.VariableFieldType == FieldType.DropDownList)
                {
                    newItem.FieldType = ResourceVariableFieldType.DropDownList;
                    foreach (var item in variable.EstDropDownItemCollection)
                    {
                        newItem.ComboboxItemCollection.Add(new ComboboxItem
                        {
                            Id = item.Id,
                            Name = item.Name
                        });
                    }
                }

                newItem.Hidden = variable.Hidden;
                newItem.ToVariableDisplayName = variable.Description;

                // As in the column converter, at most one justification matches, and an unmatched
                // one leaves the default alignment.
                if (variable.Just == Justify.Left)
                {
                    newItem.TextAlignment = Justification.Left;
                }

                if (variable.Just == Justify.Right)
                {
                    newItem.TextAlignment = Justification.Right;
                }

                if (variable.Just == Justify.Center)
                {
                    newItem.TextAlignment = Justification.Center;
                }

                // Doubles become invariant-culture text that ignores DisplayFormatString, which is
                // copied separately below. Other value types leave VariableValue unset.
                if (variable.Value.Type == RVar.VarType.Double)
                {
                    newItem.VariableValue = variable.Value.GetDouble().ToString(CultureInfo.InvariantCulture);
                }
                else if (variable.Value.Type == RVar.VarType.String)
                {
                    newItem.VariableValue = variable.Value.GetString();
                }

                newItem.DefaultValueExists = variable.DefaultValueExists;
                newItem.Help = variable.Help;
                newItem.Type = variable.Type;
                newItem.DisplayFormatString = variable.DisplayFormatString;
                newItem.UnitOfMeasurement = variable.Uom;
                newItem.ToVariableName = variable.Name;
                newItem.AffectsDisplayOrder = variable.AffectsDisplayOrder;
                newItem.RestrictCaching = variable.RestrictCaching;
                variableCollection.Add(newItem);
            }
            return variableCollection;
        }

        /// <summary>
        /// Reconciles the freshly read items in newCollection with the previously held items in
        /// source and returns newCollection, changed in place. oldIndex is a cursor into source
        /// that advances on a match, so inserted items do not shift the comparison. With source [A,
        /// B] and new [A, X, B], A matches and the cursor goes to 1, X is flagged new and the
        /// cursor stays, then B matches source[1]. Source items and their variables are changed
        /// too.
        /// </summary>
        public static Collection<BridgeAssignmentEstItem> Merge(this Collection<BridgeAssignmentEstItem> source, Collection<BridgeAssignmentEstItem> newCollection, bool reviewMode)
        {
            //Merge new with the destination
            //the two should be the same otherwise look for the item that has been added.

            var oldIndex = 0;
            foreach (var newItem in newCollection)
            {
                // Once source is used up, every remaining new item and each of its variables is
                // flagged new.
                if (oldIndex >= source.Count)
                {
                    foreach (var id in newItem.VariableAssignmentList)
                    {
                        id.IsNew = true;
                    }
                    newItem.IsNew = true;
                    continue;
                }
                // The candidate is the old item at the cursor. Add-and-substitute items are merged
                // against whichever candidate is chosen, even when its id differs.
                var sourceItem = source[oldIndex];
                // newItem.LineType != LineType.SelectAtTakeoff this check is here because a well header is altered by both takeoff and the estimate so we should assume it is the same
                if (newItem.LineType != LineType.SelectAtTakeoff && !string.Equals(newItem.EstItemId, sourceItem.EstItemId, StringComparison.Ordinal))
                {
                    // When the candidate has another id, the whole source list is searched for an
                    // item with the same id ignoring case, the same line type, the same line-item
                    // reference and the same select-at-takeoff flag. If none is found, the
                    // positional candidate stays.
                    var existingItem = source.FirstOrDefault(
                       item => string.Equals(item.EstItemId, newItem.EstItemId, StringComparison.CurrentCultureIgnoreCase) &&
                       (item.LineType == newItem.LineType) &&
                       (string.Equals(item.LineItemRefId, newItem.LineItemRefId, StringComparison.InvariantCultureIgnoreCase)) &&
                       item.IsSelectAtTakeoffLineItem == newItem.IsSelectAtTakeoffLineItem);
                    if (existingItem != null)
                    {
                        sourceItem = existingItem;
                    }
                }

                //if the id is different. It means that the new item was inserted.
                if (!string.Equals(newItem.EstItemId, sourceItem.EstItemId, StringComparison.Ordinal)
                    && (!newItem.IsAddAndSubstituteItem))
                {
                    // When the counts match in review mode, the new item is taken as a
                    // replacement, so the cursor also moves past the old item it replaced.
                    // Otherwise the cursor stays for the next new item to compare against.
                    if (source.Count == newCollection.Count && reviewMode)
                    {
                        oldIndex++;
                    }

                    newItem.IsNew = true;

                    // Counts each variable's position from 0.
                    var variableIndex = -1;
                    // For item-line variables the zero-quantity flag is set only from the sixth
                    // variable on (position above 4), and only when the item generated no
                    // quantity. Earlier positions and non-zero quantities clear it.
                    foreach (var item in newItem.VariableAssignmentList)
                    {
                        variableIndex++;
                        item.IsNew = true;
                        //Ideally not showing the new line or line header is better.
                        if (item != null && item.LineType == LineType.Item)
                        {
                            //if the quantity is 0 and we have not checked for certain variables because they could be just changed and still yield a 0 value
                            //this will allow us to show that the quantity is 0.
                            if (newItem.QuantityGenerated == 0 && variableIndex > 4)
                            {
                                item.IsQuantityZero = true;
                            }
                            else
                            {
                                item.IsQuantityZero = false;
                            }
                        }
                    }
                }
                else
                {
                    // A match advances the cursor by one, even when the match came from the search
                    // above rather than from the cursor position.
                    oldIndex++;
                    newItem.IsNew = false;
                    newItem.ScannedForManualCacheEntry = sourceItem.ScannedForManualCacheEntry;
                    // An old item that has become select-at-takeoff at the same index takes the
                    // new line type, so the two are treated alike from here on.
                    if ((sourceItem.LineType == LineType.Item) && (newItem.LineType == LineType.SelectAtTakeoff) && sourceItem.Index == newItem.Index)
                    {
                        sourceItem.LineType = newItem.LineType;
                    }

                    // This loop updates old variable objects in place. The list rebuilt afterwards
                    // decides which of them survive.
                    int variableAssignmentIndex = -1;
                    foreach (var sourceVariable in sourceItem.VariableAssignmentList)
                    {
                        variableAssignmentIndex++;
                        // Variables with an error are left completely untouched, including their
                        // values.
                        if (sourceVariable.HasError)
                        {
                            continue;
                        }

                        // The missing-takeoff flag is saved here and written back at the end of
                        // each pass, so it leaves the loop with the value it entered with.
                        var resetMissingTkoMappingProperty = sourceVariable.MissingTkoVariable;

                        // Outside review loading, an earlier estimate-side change is cleared:
                        // message, flag, cached database value and colour are reset. Because this
                        // clears ModifiedInEstimate, the "EMPTY" branches below can only fire
                        // while assignments are being loaded for review.
                        if (sourceVariable.ModifiedInEstimate && !BridgeContext.Instance.BridgeEvent.OnLoadingAssignmentForReview)
                        {
                            sourceVariable.ErrorMessage = string.Empty;
                            sourceVariable.ModifiedInEstimate = false;
                            sourceVariable.CurrentVariableValueInBridgeDatabase = null;
                            sourceVariable.Foreground = Constants.BlackColor;
                        }

                        // New variables are matched to old ones by exact, case-sensitive name.
                        var newVariable = newItem.VariableAssignmentList.FirstOrDefault(variable =>
                            string.Equals(variable.ToVariableName, sourceVariable.ToVariableName, StringComparison.Ordinal));
                        if (newVariable != null && (newVariable.LineType == LineType.Item))
                        {
                            // The third variable (position 2) is updated only when the item
                            // generated a quantity and its value is already unchanged. Every other
                            // position always enters when it is matched on an item line.
                            if ((newItem.QuantityGenerated != 0 && sourceVariable.VariableValue == newVariable.VariableValue) || variableAssignmentIndex != 2)
                            {
                                // For a zero quantity from the sixth variable on, the old value is
                                // kept and only marked as zero-quantity. The exception is an
                                // estimate-side change that meets an empty new value, which is
                                // recorded as the literal "EMPTY".
                                if (newItem.QuantityGenerated == 0 && variableAssignmentIndex > 4)
                                {
                                    if (sourceVariable.ModifiedInEstimate && string.IsNullOrEmpty(newVariable.VariableValue))
                                    {
                                        sourceVariable.VariableValue = "EMPTY";
                                    }
                                    else
                                    {
                                        sourceVariable.IsQuantityZero = true;
                                    }
                                }
                                else
                                {
                                    // Otherwise the new value replaces the old one, with the same
                                    // "EMPTY" marker for an emptied estimate-side change.
                                    if (sourceVariable.ModifiedInEstimate && string.IsNullOrEmpty(newVariable.VariableValue))
                                    {
                                        sourceVariable.VariableValue = "EMPTY";
                                    }
                                    else
                                    {
                                        sourceVariable.VariableValue = newVariable.VariableValue;
                                    }

                                    // A variable coming back from zero quantity has its link
                                    // re-evaluated, unless mapping is disabled for it.
                                    if (sourceVariable.IsQuantityZero && !sourceVariable.DisableMapping)
                                    {
                                        sourceVariable.ReEvaluateLink = true;
                                    }

                                    sourceVariable.IsQuantityZero = false;
                                }
                            }
                        }
                        else
                        {
                            // Variables that vanished from the new item, or that are not on an
                            // item line, are made read-only rather than updated.
                            sourceVariable.IsReadOnly = true;
                        }

                        sourceVariable.MissingTkoVariable = resetMissingTkoMappingProperty;
                    }

                    //at the end of all of this for take  the source and remove the one that is no longer in the new list.
                    //bring the new items from the estimate that are new
                    var estDriven = new ObservableCollection<VariableAssignment>();
                    // The rebuilt list follows the new item's variable order. Old objects are kept
                    // where the names match, carrying their flags and values, and old variables
                    // with no counterpart are dropped.
                    for (int i = 0; i < newItem.VariableAssignmentList.Count; i++)
                    {
                        var newVariable = newItem.VariableAssignmentList[i];

                        var oldVariable = sourceItem.VariableAssignmentList.FirstOrDefault(variable =>
                              string.Equals(variable.ToVariableName, newVariable.ToVariableName, StringComparison.Ordinal));

                        if (oldVariable != null)
                        {
                            estDriven.Add(oldVariable);
                        }
                        else
                        {
                            // Variables new to this item are flagged new only outside review mode.
                            if (!reviewMode)
                            {
                                newVariable.IsNew = true;
                            }

                            estDriven.Add(newVariable);
                        }
                    }

                    newItem.VariableAssignmentList = estDriven;
                }
            }
            return newCollection;
        }

        /// <summary>
        /// Gets the collection of ESTRESVariable
        /// </summary>
        /// <param name="isItem"></param>
        /// <param name="context"></param>
        /// <param name="resourceId"></param>
        /// <returns></returns>
        public static ICollection<EstResVariable> GetResourceVariableCollectionEx(this IEstimateContext context, bool isItem, string resourceId)
        {
            // The fetched variables are copied into a new list, so the synthetic entries are
            // inserted without changing the context's collection. A null fetch returns null.
            var result = context.GetResourceVariableCollection(isItem, resourceId)?.ToList();
            if (result == null)
            {
                return null;
            }

            // For assemblies, a hidden variable for the assembly name is added with an empty value
            // and ItemIdx -3.
            if (!isItem)
            {
                //Special variable only used for assemblies. Only used internally.
                var assemblyDescription = new EstResVariable
                {
                    Hidden = true,
                    Name = Constants.AssemblyDescriptionVariableName,
                    Description = "Assembly Name",
                    Just = Justify.Right,
                    Value = new RVar(),
                    ItemIdx = -3,
                };
                result.Insert(0, assemblyDescription);
            }
            var notesDescription = new EstResVariable
            {
                Hidden = true,
                Name = Constants.NotesVariableName,
                Description = "Notes",
                Just = Justify.Right,
                Value = new RVar(),
                ItemIdx = -4,
            };
            // Because the notes entry is inserted last at position 0, it comes first. Assemblies
            // end up as notes, assembly name, then the fetched variables, and items as notes, then
            // the fetched variables.
            result.Insert(0, notesDescription);
            return result;
        }

        /// <summary>
        /// Gets the collection of ESTRESVariable for specified pass
        /// </summary>
        /// <param name="isItem"></param>
        /// <param name="context"></param>
        /// <param name="passIndex"></param>
        /// <returns></returns>
        public static ICollection<EstResVariable> GetResourceVariableCollectionEx(this IEstimateContext context, bool isItem, int passIndex)
        {
            string assemblyName;
            // Same layout as the other overload, but the variables come from the given pass, and
            // the synthetic entries carry values instead of staying empty.
            var result = context.GetResourceVariableCollection(passIndex).ToList();
            if (!isItem)
            {
                var assembleName = context.GetCurrentAssemblyName(out assemblyName);
                //Special variable only use for assemblies. Only use internally.
                var assemblyVariableData = new EstResVariable
                {
                    Hidden = true,
                    Name = Constants.AssemblyDescriptionVariableName,
                    Just = Justify.Right,
                    Description = "Assembly Name",
                    Value = new RVar(),
                    ItemIdx = -3,
                };
                // The assembly entry's value is the return value of GetCurrentAssemblyName.
                assemblyVariableData.Value.SetString(assembleName);
                result.Insert(0, assemblyVariableData);
            }

            var notesVariableData = new EstResVariable
            {
                Hidden = true,
                Name = Constants.NotesVariableName,
                Description = "Notes",
                Just = Justify.Right,
                Value = new RVar(),
                ItemIdx = -4,
            };
            // The notes entry carries the context's current notes text.
            notesVariableData.Value.SetString(context.Notes);
            result.Insert(0, notesVariableData);
            return result;
        }

        #endregion "Extensions"
    }
}
