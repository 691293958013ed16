/*
 * Lets the estimating window edit the rows of a takeoff, in either item or assembly mode, and
 * describes the window's columns. LoadAssignment must run first: it clears state, sets _isItems
 * and initializes _takeoffFactory, and the other methods use _isItems to pick ItemTakeoffSession
 * or AssemblyTakeoffSession and use _takeoffFactory.Current for passes, assembly names, takeoff
 * and deletion. GetItemDetailSchema builds the column list once into _historySchema.
 * SetItemVariableValue later uses the order of that list's WBS columns to resolve WBS column names
 * that match no definition. Edits go through lookups against the estimate's units, locations,
 * alternates and WBS values, creating new entities when no name matches, and failures come back as
 * an error string rather than an exception.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Xml.Linq;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Bridge.DorriVia.SQL.Properties;
using static renlaVio.Domain.RVar;
using CommonServiceLocator;
using DorriVia;
using DorriVia.Data;
using DorriVia.Takeoff;


#endregion

namespace renlaVio.Bridge.DorriVia.SQL
{

#pragma warning disable 1591

    /// <summary>
    /// This is a derived implementation of Estimating Database context.
    /// </summary>
    public partial class SageEstimateContext : EstimateContext
    {
        #region Overriden methods
        /// <summary>
        /// Sets the value to the variable for the row identified
        /// Currently Supported Variables are Description,Quantity,Unit,Alternate,Location
        /// </summary>
        /// <param name="rowIndex">Current row</param>
        /// <param name="variableName">Variable name</param>
        /// <param name="variableValue">Variable Value</param>
        /// <param name="error">Out parameter containing description if error is encountered</param>
        /// <returns>true if successful else false</returns>
        public override bool SetItemVariableValue(int rowIndex, string variableName,
            string variableValue, out string error)
        {
            // The error text stays empty on success, so callers can read it whatever the result
            // is.
            error = string.Empty;
            try
            {
                // In assembly mode this list is not used for the lookup, because the row is
                // resolved through GetAssemblyItemByIndex. In item mode the row index goes
                // straight into the item session's list, and an index out of range is caught below
                // and returned as an error.
                var takeoffItems = _isItems
                    ? ItemTakeoffSession.GetItems()
                    : AssemblyTakeoffSession.GetItems();

                EstimateItemEntity item = null;
                if (!_isItems)
                {
                    // A row index that maps to no assembly item ends the call with false and
                    // leaves the error empty.
                    item = GetAssemblyItemByIndex(rowIndex);
                    if (item == null)
                        return false;
                }
                else
                    item = takeoffItems[rowIndex];

                // Each case edits one field of the item. A case that refuses the value sets error
                // and returns false, while a case that accepts it breaks to the shared return of
                // true.
                switch (variableName)
                {
                    case "Description":
                        if (string.IsNullOrEmpty(variableValue))
                        {
                            error = "Value cannot be empty";
                            return false;
                        }

                        // An item counts as already written to the database when
                        // NewDbItemCollection holds an entry with the same phase code and item
                        // code. Its description is then locked. The same test guards the Unit
                        // case.
                        if (NewDbItemCollection != null && NewDbItemCollection.Any(a => (a.Phase.PhaseCode == item.Phase.PhaseCode && a.ItemCode == item.ItemCode)))
                        {
                            error = "This field cannot be modified after an Item Code has been entered. The item has already been added to the Estimating Database.";
                            return false;
                        }
                        item.Description = variableValue;
                        break;
                    case "Quantity":
                        // An empty string, or text that does not parse, leaves the quantity at 0.
                        // For example, "abc" becomes 0 because TryParse also writes 0 when it
                        // fails.
                        var quantity = 0.0;
                        if (!string.IsNullOrEmpty(variableValue))
                            double.TryParse(variableValue, out quantity);
                        if (!_isItems)
                        {
                            AssemblyTakeoffSession.ChangrenlaVioQuantity(item, quantity);
                        }
                        else
                        {
                            ItemTakeoffSession.ChangrenlaVioQuantity(item, quantity);
                        }
                        // The new quantity goes both to the session that owns the rows and to the
                        // current takeoff object, so both hold the same figure.
                        _takeoffFactory.Current.ChangrenlaVioQuantity(item, quantity);
                        break;
                    case "Unit":
                        {
                            // The value is trimmed first, so input made only of spaces takes the
                            // else branch and is refused as empty.
                            var unit = (variableValue?.Trim());
                            if (!string.IsNullOrEmpty(unit))
                            {

                                if (string.IsNullOrWhiteSpace(variableValue))
                                {
                                    error = "Takeoff unit is required";
                                    return false;
                                }

                                if (NewDbItemCollection != null && NewDbItemCollection.Any(a => (a.Phase.PhaseCode == item.Phase.PhaseCode && a.ItemCode == item.ItemCode)))
                                {
                                    error = "This field cannot be modified after an Item Code has been entered. The item has already been added to the Estimating Database.";
                                    return false;
                                }
                            
                                // This first lookup matches only visible units by exact name. The
                                // loop below then replaces it with the first unit of any
                                // visibility whose trimmed name equals the trimmed value.
                                var targetUnit = EstimateService.ReadEntities().Units.FirstOrDefault(a => a.Isvisible == 1 && string.Equals(a.Name, unit.Trim()));
                                variableValue = variableValue?.Trim();
                                foreach (var candidateUnit in EstimateService.ReadEntities().Units)
                                {
                                    if (string.Equals(candidateUnit.Name?.Trim(), variableValue))
                                    {
                                        targetUnit = candidateUnit;
                                        break;
                                    }
                                }

                                // When no unit name matches, a new UnitEntity is built from the
                                // text. Any validation problem with it shows up through its Error
                                // property, which is checked next.
                                targetUnit ??= new UnitEntity(variableValue);

                                // The unit is assigned before the error check. A rejected unit
                                // therefore stays on the item even though false is returned.
                                item.TakeoffUnit = targetUnit;
                                if (!string.IsNullOrEmpty(item.TakeoffUnit.Error))
                                {
                                    error = item.TakeoffUnit.Error;
                                    return false;
                                }
                            }
                            else
                            {
                                error = "Value cannot be empty";
                                return false;
                            }

                            break;
                        }

                    case "Location":
                        {
                            // An empty or blank value clears the location instead of being
                            // refused, unlike Unit.
                            var location = (variableValue?.Trim());
                            if (!string.IsNullOrEmpty(location))
                            {
                                if (variableValue.Trim() == string.Empty)
                                {
                                    item.Location = null;
                                    break;
                                }

                                LocationEntity targetLoc = null;
                                variableValue = variableValue?.Trim();
                                foreach (var loc in EstimateService.ReadEntities().Locations)
                                {
                                    if (string.Equals(loc.Name?.Trim(), variableValue))
                                    {
                                        targetLoc = loc;
                                        break;
                                    }
                                }

                                // An unknown location name creates a new LocationEntity. It is not
                                // added to any shared list, so every edit that uses an unknown
                                // name gets its own instance.
                                targetLoc ??= new LocationEntity(variableValue);

                                item.Location = targetLoc;
                                if (!string.IsNullOrEmpty(item.Location.Error))
                                {
                                    error = item.Location.Error;
                                    return false;
                                }
                            }
                            else
                                item.Location = null;

                            break;
                        }

                    case "Alternate":
                        {
                            // A blank value clears the alternate. Otherwise the name is looked up
                            // in the estimate's alternates first, then in the locally created
                            // ones.
                            var alternateName = (variableValue?.Trim());
                            if (!string.IsNullOrEmpty(alternateName))
                            {
                                AlternateEntity alternate = null;
                                variableValue = variableValue?.Trim();
                                foreach (var alt in EstimateService.ReadEntities().Alternates)
                                {
                                    if (string.Equals(alt.Name?.Trim(), variableValue))
                                    {
                                        alternate = alt;
                                        break;
                                    }
                                }

                                // _localAlternateEntityCollection keeps alternates created by
                                // earlier edits. Two rows given the same new name therefore share
                                // one AlternateEntity instead of each making its own.
                                if (alternate == null)
                                {
                                    foreach (var alt in _localAlternateEntityCollection)
                                    {
                                        if (string.Equals(alt.Name?.Trim(), variableValue))
                                        {
                                            alternate = alt;
                                            break;
                                        }
                                    }
                                }

                                // A name found in neither list is created and remembered locally
                                // before validation, so the next row that uses it finds this
                                // instance.
                                if (alternate == null)
                                {
                                    alternate = new AlternateEntity(variableValue);
                                    _localAlternateEntityCollection.Add(alternate);
                                }
                                item.Alternate = alternate;
                                if (!string.IsNullOrEmpty(item.Alternate.Error))
                                {
                                    error = item.Alternate.Error;
                                    return false;
                                }
                            }
                            else
                                item.Alternate = null;

                            break;
                        }
                    default:
                        {
                            // Any name other than the fixed fields is treated as a WBS column. It
                            // is matched by definition description, which is the column name built
                            // in GetItemDetailSchema, or by its position among the WBS columns
                            // when the name carries a numeric suffix. A name with no matching
                            // definition is ignored and still returns true.
                            var wbsDefinitionEntityCollection = GetWbsEstimateDbDefinitionCollection();
                            // The first match is by exact description, which covers the first
                            // column built for each description in GetItemDetailSchema.
                            var wbsDefinition =
                                wbsDefinitionEntityCollection.FirstOrDefault(a => a.Description == variableName);
                            if (wbsDefinition == null && _historySchema != null)
                            {
                                var wbsFields = _historySchema.Where(a => a.KnownFieldType == KnownFieldType.Wbs).ToList();
                                var fieldIndex = wbsFields.FindIndex(a => a.Name == variableName);
                                var itemDefinitions = wbsDefinitionEntityCollection.Where(a => a.WbsType == WbsType.Takeoff || a.WbsType == WbsType.Detail).ToList();
                                // This fallback works because both lists keep the Takeoff and
                                // Detail definitions in the same order. For example, with schema
                                // WBS columns "Area" and "Area1", the name "Area1" matches no
                                // description, gets fieldIndex 1, and resolves to the second
                                // definition. A name not among the schema's WBS columns gives -1
                                // and is skipped.
                                if (fieldIndex >= 0 && fieldIndex < itemDefinitions.Count)
                                    wbsDefinition = itemDefinitions[fieldIndex];
                            }
                            if (wbsDefinition != null)
                            {
                                WbsValueEntity wbsValue = null;
                                // The index of the item's current value for this definition, or -1
                                // if the item has none. It is used later to replace that value in
                                // place.
                                var index = item.WbsValues.ToList().FindIndex(w => w.WbsDefinition == wbsDefinition);

                                // Setting the same trimmed value again returns true with no
                                // change, and so does an empty value on an item that has none.
                                if (index >= 0)
                                {
                                    wbsValue = item.WbsValues[index];
                                    var existingWbsValue = wbsValue.Value.Trim();
                                    var newWbsValue = variableValue?.Trim();
                                    if (string.Equals(existingWbsValue, newWbsValue,
                                        StringComparison.InvariantCulture))
                                    {
                                        break;
                                    }
                                }
                                else if (string.IsNullOrEmpty(variableValue))
                                    break;

                                // The value is looked up exactly after trimming. A value that is
                                // already known is reused, so rows that share a code share one
                                // WbsValueEntity.
                                var val = wbsDefinition.Values.FirstOrDefault(a => a.Value.Equals(variableValue.Trim()));

                                WbsValueEntity wbsValueEntity;
                                if (val != null)
                                    wbsValueEntity = val;
                                else
                                {
                                    // A new value is formatted to the definition's
                                    // FormattedWbsValueLength before it is stored.
                                    wbsValue = new WbsValueEntity(WbsValueEntity.FormatValue(variableValue,
                                        wbsDefinition.FormattedWbsValueLength));
                                    if (_standardDbWbsCodeCollection != null)
                                    {
                                        var readonlyvalueinsw = _standardDbWbsCodeCollection.FirstOrDefault(a => a.Name == wbsDefinition.Description);
                                        // When the standard database has a WBS code whose Id
                                        // equals the untrimmed input, its description is copied
                                        // onto the new value. Otherwise the description is left
                                        // unset.
                                        var dbdesc = readonlyvalueinsw?.WbsValueCollection.FirstOrDefault(a => a.Id == variableValue)?.Description;

                                        if (!string.IsNullOrEmpty(dbdesc))
                                        {
                                            wbsValue.Description = dbdesc;
                                        }
                                    }
                                    wbsDefinition.Values.Add(wbsValue);
                                    wbsValueEntity = wbsValue;
                                }

                                // The checks run after a new value has been added to the
                                // definition, which its validation needs. A refused new value is
                                // taken out again, and it is not attached to the item.
                                if (!string.IsNullOrEmpty(wbsValueEntity.Error))
                                {
                                    error = wbsValueEntity.Error;
                                    if (val == null)
                                        wbsDefinition.Values.Remove(wbsValueEntity);
                                    return false;
                                }

                                // The length is checked after formatting, against the same
                                // FormattedWbsValueLength, and a new value is removed from the
                                // definition again when it is too long.
                                if (wbsValueEntity.Value.Length > wbsDefinition.FormattedWbsValueLength)
                                {
                                    error = "The maximium length is " + wbsDefinition.FormattedWbsValueLength;
                                    if (val == null)
                                        wbsDefinition.Values.Remove(wbsValueEntity);
                                    return false;
                                }

                                // The old value is removed before the new one is added, so the
                                // item holds at most one value per definition through this method.
                                // The replacement goes to the end of WbsValues.
                                if (index >= 0)
                                    item.WbsValues.RemoveAt(index);
                                item.WbsValues.Add(wbsValueEntity);
                            }
                            break;
                        }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including an index out of range, becomes an error result. Its
                // message is used when it has one, and "Invalid Entry" otherwise.
                error = !string.IsNullOrEmpty(ex.Message) ? ex.Message : "Invalid Entry";
                return false;
            }
        }

        /// <summary>
        /// Returns true if the item at the given index can be edited.
        /// </summary>
        /// <param name="itemIndex">Item index</param>
        /// <returns>true if the item can be edited else false</returns>
        public override bool CanEditItem(int itemIndex)
        {
            try
            {
                // Both modes use the same rule: only a row whose item code is exactly "|" is
                // editable. A missing row, or any exception (which is logged), makes the row read
                // only.
                EstimateItemEntity estimateItem = null;
                if (!_isItems)
                {
                    estimateItem = GetAssemblyItemByIndex(itemIndex);
                    if (estimateItem == null)
                        return false;
                    return estimateItem.ItemCode == "|";
                }
                else
                    estimateItem = ItemTakeoffSession.GetItems()[itemIndex];

                if (estimateItem == null)
                    return false;
                return estimateItem.ItemCode == "|";
            }
            catch (Exception exception)
            {
                Logger.LogError(exception);
                return false;
            }
        }

        /// <summary>
        /// Returns true if assembly passes are supported,
        /// false otherwise (Item takeoff)
        /// </summary>
        /// <param name="error">Error encountered while adding assembly passes</param>
        /// <returns></returns>
        public override bool CanAddPass(out string error)
        {
            // The base class check runs first and can refuse on its own grounds, with its error
            // passed through.
            var status = base.CanAddPass(out error);
            if (!status)
                return false;

            if (_isItems)
            {
                // In item mode a pass can be added only after the current takeoff has had a
                // resource added. Otherwise the W004 message is returned. Assembly mode adds no
                // condition of its own.
                if (!_takeoffFactory.Current.ResourceAdded)
                {
                    error = Messages.W004;
                    return false;
                }

                return true;
            }

            return true;
        }

        /// <summary>
        ///  Adds a new pass to assembly
        /// </summary>
        ///<param name="error">
        ///     Error message if any while trying to add a new pass to assembly
        /// </param>
        /// <returns> true if successfully added false otherwise</returns>
        public override bool AddPass(out string error)
        {
            // Adding a pass is left to the current takeoff object, which LoadAssignment has set
            // up.
            return _takeoffFactory.Current.AddPass(out error);
        }

        /// <summary>
        /// Delete the particular pass from the current assembly
        /// </summary>
        /// <param name="passSequenceId">The pass to be deleted</param>
        /// <returns></returns>
        public override bool DeletePass(int passSequenceId)
        {
            // Delegate API
            return _takeoffFactory.Current.DeletePass(passSequenceId);
        }

        /// <summary>
        /// Sets takeoff source details (The model or building element id for which the takeoff is being performed)
        /// </summary>
        /// <param name="assignmentId">
        /// BuildingElementId the assignment on which takeoff is being performed
        ///</param>
        /// <param name="bridgeId">
        /// CadProjectId  the bridge project id set for quantity takeoff based on file extension
        /// <example>
        ///     <param name="DWGProject">For AutoCAD and BricsCAD files</param>
        ///     <param name="SKPProject">For SketchUp file</param>
        ///     <param name="RVTProject">For Revit file</param>
        /// </example>
        /// </param>
        /// <param name="fileExtension">
        /// File extension of the engine for which the right click is invoked
        /// <example>
        ///     <param name="dwg">For AutoCAD and BricsCAD files</param>
        ///     <param name="skp">For SketchUp file</param>
        ///     <param name="rvt">For Revit file</param>
        /// </example>
        /// </param>
        /// <param name="description">Building element name/ description</param>
        public override void SetTakeoffSourceDetails(string assignmentId, string bridgeId, string fileExtension,
            string description)
        {
            // Each property is overwritten only when a non-empty value arrives, so a call with
            // empty arguments keeps the previous source details.
            if (!string.IsNullOrEmpty(assignmentId))
                BuildingElementId = assignmentId;
            // The name combines the extension and the description with a space, for example "dwg"
            // and "Wall A" become "dwg Wall A". If either part is empty, the old name stays.
            if (!string.IsNullOrEmpty(fileExtension) && !string.IsNullOrEmpty(description))
                BuildingElementName = $"{fileExtension} {description}";
            if (!string.IsNullOrEmpty(bridgeId))
                CadProjectId = bridgeId;
        }

        /// <summary>
        /// Returns current assembly name (short)
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public override string GetCurrentAssemblyName(out string error)
        {
            // The short assembly name and its error come from the current takeoff object.
            return _takeoffFactory.Current.GetCurrentAssemblyName(out error);
        }

        /// <summary>
        /// Returns current assembly name (full)
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public override string GetCurrentAssemblyFullName(out string error)
        {
            // The full name comes from the current takeoff object in the same way.
            return _takeoffFactory.Current.GetCurrentAssemblyFullName(out error);
        }
        /// <summary>
        /// Gets the item detail schema.
        /// This is called to update the column entries in the estimating window
        /// The schema collection returned from currently is 
        ///     Phase,Item,Description,Quantity,Unit,Location,Alternates (if assembly takeoff) and
        /// any item WBS codes
        ///     </summary>
        /// <returns></returns>
        public override EstResSchema GetItemDetailSchema()
        {
            // The schema is built once and then cached for later calls, so unit, location,
            // alternate and WBS lists added afterwards are not shown until the flag is reset.
            if (!_isHistorySchemaInitialized)
            {
                _historySchema = new EstResSchema();

                // Phase
                var field = new EstResFieldSchema("Phase", VarType.String, 20)
                {
                    EditControl = FieldType.Text,
                    KnownFieldType = KnownFieldType.Phase,
                    IsReadOnly = true
                };
                _historySchema.Add(field);

                // Item
                field = new EstResFieldSchema("Item", VarType.String, 15)
                {
                    EditControl = FieldType.Text,
                    KnownFieldType = KnownFieldType.Item,
                    IsReadOnly = false,
                    IsDropAllowed = false
                };
                _historySchema.Add(field);

                // Description
                field = new EstResFieldSchema("Description", VarType.String, 150)
                {
                    EditControl = FieldType.Text,
                    EstDropDownItemCollection = new List<EstDropDownItem>(),
                    KnownFieldType = KnownFieldType.Description,
                    IsDropAllowed = true,
                    AllowAutoPopulate = true,
                    AllowTruncate = true
                };
                _historySchema.Add(field);

                // Quantity
                field = new EstResFieldSchema("Quantity", VarType.Double, 12, Justify.Left)
                {
                    EditControl = FieldType.Text,
                    KnownFieldType = KnownFieldType.Quantity,
                    DisplayFormatString = "N3",
                    AllowAutoPopulate = false,
                    IsCalculated = true,
                    IsDropAllowed = true,
                    AllowOverride = true
                };
                _historySchema.Add(field);

                // Unit
                field = new EstResFieldSchema("Unit", VarType.String, 8)
                {
                    EditControl = FieldType.DropDownList,
                    KnownFieldType = KnownFieldType.Unit,
                    AllowAutoPopulate = false
                };
                // The unit drop-down is read from the standard database connection, while
                // locations below come from the estimate connection. Each unit's name is used as
                // both its Id and its Name.
                var unitCollection = new UnitService(StandardDbConnectionInfo).ReadUnits().Select(unit => new EstDropDownItem
                {
                    Name = unit.Name, Id = unit.Name
                }).ToList();
                field.EstDropDownItemCollection = unitCollection;
                _historySchema.Add(field);

                // Location
                field = new EstResFieldSchema("Location", VarType.String, 50)
                {
                    EditControl = FieldType.DropDownList,
                    KnownFieldType = KnownFieldType.Location,
                    EstDropDownItemCollection = new List<EstDropDownItem>(),
                    AllowAutoPopulate = true,
                    IsDropAllowed = true,
                    AllowTruncate = true
                };
                var locationCollection = new LocationService(EstimateConnectionInfo).ReadLocations().Select(loc => new EstDropDownItem
                {
                    Name = loc.Name, Id = loc.Name
                }).ToList();
                field.EstDropDownItemCollection = locationCollection;
                _historySchema.Add(field);

                // Alternate
                if (IsAssemblyTakeoffSupported())
                {
                    field = new EstResFieldSchema("Alternate", VarType.String, 50)
                    {
                        EditControl = FieldType.DropDownList,
                        EstDropDownItemCollection = new List<EstDropDownItem>(),
                        AllowAutoPopulate = true,
                        IsDropAllowed = true,
                        AllowTruncate = true
                    };
                    // Alternates without a name are left out, and names are trimmed so they match
                    // the trimmed comparisons in SetItemVariableValue.
                    foreach (var alt in AlternateService.ReadAlternates())
                    {
                        if (!string.IsNullOrEmpty(alt.Name))
                        {
                            field.EstDropDownItemCollection.Add(new EstDropDownItem()
                            {
                                Id = alt.Name.Trim(),
                                Name = alt.Name.Trim(),
                                Description = alt.Description
                            });
                        }
                    }
                    _historySchema.Add(field);
                }

                // Wbs
                var wbsDefinitionEntityCollection = GetWbsEstimateDbDefinitionCollection();
                // Only Takeoff and Detail definitions become columns, in collection order. That
                // order is what the WBS fallback in SetItemVariableValue depends on.
                var wbsDefinitionsCount = wbsDefinitionEntityCollection.Count;
                for (int i = 0; i < wbsDefinitionsCount; ++i)
                {
                    var wbsDefinition = wbsDefinitionEntityCollection[i];
                    if (wbsDefinition.WbsType == WbsType.Takeoff || wbsDefinition.WbsType == WbsType.Detail)
                    {
                        var length = wbsDefinition.FormattedWbsValueLength;
                        field = new EstResFieldSchema(wbsDefinition.Description, VarType.String, length)
                        {
                            AllowAutoPopulate = true,
                            EstDropDownItemCollection = new List<EstDropDownItem>(),
                            EditControl = FieldType.DropDownList,
                            IsDropAllowed = true,
                            KnownFieldType = KnownFieldType.Wbs,
                            AllowTruncate = true
                        };
                        foreach (var wbsValue in wbsDefinition.Values)
                        {
                            if (!string.IsNullOrEmpty(wbsValue.Value))
                            {
                                field.EstDropDownItemCollection.Add(new EstDropDownItem() { Id = wbsValue.Value.Trim(), Name = wbsValue.Value.Trim(), Description = wbsValue.Description });
                            }
                        }
                        // A column whose name is already taken gets the count of the same name
                        // appended. For example, a second definition described "Area" becomes the
                        // column "Area1", and SetItemVariableValue then finds it by position.
                        int sameFieldCount = _historySchema.Count(a => a.Name == field.Name);
                        if (sameFieldCount != 0)
                        {
                            field.Name = $"{field.Name}{sameFieldCount}";
                        }
                        _historySchema.Add(field);
                    }
                }
                // The flag is set only after every column has been added, so an exception during
                // the build leads to a fresh build on the next call.
                _isHistorySchemaInitialized = true;
            }

            return _historySchema;
        }

        /// <summary>
        /// Gets the project settings window.
        /// </summary>
        /// <param name="operationMode">The operation mode.</param>
        /// <returns></returns>
        public override ProjectSettings GetProjectSettingsWindow(OperationMode operationMode)
        {
            // Each call creates a new window and stores it in _projectConfigWindow.
            _projectConfigWindow = new ProjectConfig(this);
            // The callback is registered before Load, and it copies the window's metadata back
            // into _projectMetadata whenever the project changes, so later loads start from the
            // latest values.
            _projectConfigWindow.RegisterProjectChangeNotification(() => { _projectMetadata = _projectConfigWindow.ProjectMetadata; });
            _projectConfigWindow.Load(_projectMetadata, operationMode);
            return _projectConfigWindow;
        }

        /// <summary>
        /// Always returns true
        /// </summary>
        /// <returns></returns>
        public override bool IsActive()
        {
            return true;
        }
        /// <summary>
        ///  Saves current assembly description
        /// </summary>
        /// <param name="assemblyId">Assembly id</param>
        /// <param name="description">Assembly description to be set in the description column</param>
        /// <returns>The trimmed description</returns>
        public override string SaveCurrentAssemblyName(string assemblyId, string description)
        {
            // The old description is kept so it can be put back if the new one fails validation.
            var oldDescription = AssemblyTakeoffSession.Assembly.Description;
            if (string.IsNullOrEmpty(description))
            {
                throw new Exception("Assembly description is required.");
            }
            // The description is stored untrimmed. Any error it raises on the assembly restores
            // the old text and is reported as too long.
            AssemblyTakeoffSession.Assembly.Description = description;
            if (!string.IsNullOrEmpty(AssemblyTakeoffSession.Assembly.Error))
            {
                AssemblyTakeoffSession.Assembly.Description = oldDescription;
                throw new Exception("Assembly description is too long.");
            }
            // Only the returned copy is trimmed. The assembly keeps the text as it was given.
            return description.Trim();
        }
        public override AssignmentResult Takeoff()
        {
            // The takeoff itself is carried out entirely by the current takeoff object.
            return _takeoffFactory.Current.Takeoff();
        }
        public override bool LoadAssignment(bool isItem, string context, out string error)
        {
            // Clearing first drops state from the previous assignment. The mode is then set, and
            // the factory is initialized before Current is used, because Current depends on that
            // initialization.
            Clear();
            _isItems = isItem;
            _takeoffFactory.Initialize(isItem);
            return _takeoffFactory.Current.LoadAssignment(context, out error);
        }
        /// <summary>
        /// Reads the Dorrivia settings file
        /// </summary>
        private void ReadSageSQLSettings()
        {
            try
            {
                // The installed version is read from the program settings and also picks the
                // settings folder below. A missing or malformed version throws and ends up in the
                // catch.
                _sageInstalledVersion =  new Version(_bridgeSettings.GetProgramDataSetting("InstallParameters.SAGE_SQL_VERSION"));

                // The settings file is found under the user's application data folder, in a
                // subfolder named with the installed version.
                var path = $"{Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)}\\{$@"Sage\Estimating {_sageInstalledVersion}\estimating.xds"}";
                var xdoc = XDocument.Load(path);
                // Every "Key" element is read as a Name and Value pair, and only the value of the
                // first key named "writezeroquantityassemblyitems" is used.
                var matches = xdoc.Descendants("Key")
                  .Select((XElement node) => new { Name = (string)node.Attribute("Name"), Value = (string)node.Attribute("Value") })
                  .Where(item => item.Name == "writezeroquantityassemblyitems")
                  .Select(x => x.Value);
                
                var firstOrDefault = matches.FirstOrDefault();
                // When the key is missing, FirstOrDefault gives null and Convert.ToBoolean turns
                // null into false. A value that is not "true" or "false" throws.
                _writeZeroQuantityItems = Convert.ToBoolean(firstOrDefault);
            }
            catch (Exception exception)
            {
                // Failures are only logged, so _writeZeroQuantityItems keeps whatever value it had
                // before.
                _logger.LogError(exception);
            }
        }
        /// <summary>
        /// Deletes an item
        /// </summary>
        /// <param name="itemIndex">Item index</param>
        /// <returns></returns>
        public override string DeleteItem(int itemIndex)
        {
            // Deletion is left to the current takeoff object, which returns a string result.
            return _takeoffFactory.Current.DeleteItem(itemIndex);
        }
        /// <summary>
        /// Sets the details on substituted item
        /// </summary>
        /// <param name="itemIndex">Item index</param>
        /// <param name="resourceId">Resource code</param>
        /// <returns></returns>
        public override bool SubstituteItem(int itemIndex,
            string resourceId)
        {
            var service = ServiceLocator.Current.GetInstance<IModalDialogService>();
            var viewmodel = ServiceLocator.Current.GetInstance<SubstituteItemViewModel>();
            var dialog = viewmodel.View as SubstituteItemView;
            // An open resource search is closed before the modal dialog opens.
            var activateResourceSearch = ResourceSearchActivated;
            if (activateResourceSearch)
            {
                CloseResourceSearch();
            }
            viewmodel.Initialize(resourceId, this);
            // The dialog is modal and its close callback does nothing, so the result is read from
            // the view model after ShowDialog returns.
            service.ShowDialog(dialog, viewmodel,
                model => { });
            // The substitution counts as done only when the user left an item selected in the
            // dialog.
            bool isItemSubstituted = viewmodel.SelectedItem != null;
            return isItemSubstituted;
        }

        /// <summary>
        /// Returns true if at least one select at takeoff details are
        /// present on the assembly else false
        /// </summary>
        /// <returns></returns>
        public override bool HasSelectAtTakeoffItems()
        {
            // This returns a stored flag and does not read the assembly again.
            return _hasSelectAtTakeoffItems;
        }

        /// <summary>
        /// Determines whether this instance has select at takeoff items.
        /// </summary>
        /// <param name="assemblyId">The assembly identifier.</param>
        /// <param name="hasDefaultItemsSpecified">If true all  SelectAtTakeoff items have default items specified,else iterating user will be prompted to select an item from resource browser</param>
        /// <returns></returns>
        public override bool HasSelectAtTakeoffItems(string assemblyId, out bool hasDefaultItemsSpecified)
        {
            var assembly = ReadAssembly(assemblyId);
            hasDefaultItemsSpecified = false;
            // The filter compares exact runtime types, so subclasses of
            // StandardDBAssemblySelectAtTakeoffDetailEntity are not counted. An assembly with none
            // of these details returns false and the out flag stays false.
            List<AssemblyDetailEntity> selectAtTakeoffDetailList = assembly.Details.Where(a => a.GetType() == typeof(StandardDBAssemblySelectAtTakeoffDetailEntity)).ToList();
            if (selectAtTakeoffDetailList.Count == 0)
            {
                return false;
            }
            // The flag starts true and becomes false at the first detail missing a default item
            // code or phase code. The loop stops there because one missing default decides the
            // result.
            var allDefaultItemsSpecified = true;
            foreach (var selectAtTakeoffDetail in selectAtTakeoffDetailList)
            {
                if (!(selectAtTakeoffDetail is StandardDBAssemblySelectAtTakeoffDetailEntity detail))
                    continue;
                
                if ((string.IsNullOrEmpty(detail.DefaultItemCode)) || string.IsNullOrEmpty(detail.DefaultPhase.PhaseCode))
                {
                    allDefaultItemsSpecified = false;
                    break;
                }
            }
            // Once any select-at-takeoff detail exists, the result is true, and the out flag tells
            // whether each of them has a default item.
            hasDefaultItemsSpecified = allDefaultItemsSpecified;
            return true;
        }
        #endregion
    }
}
#pragma warning restore 1591
