/*
 * Bridges standard-database items to the estimating interface. It builds the column schemas used
 * to list assemblies and items, and looks items up by a phase|item id split through Helper. It
 * also checks a takeoff quantity against a variable definition's limits and copies resource
 * variable collections field by field. The lookup helpers catch any exception and report it as
 * false or null, so callers cannot tell a missing item from a malformed id.
 */
namespace renlaVio.Bridge.DorriVia.SQL
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using global::DorriVia.Data;
    using global::DorriVia.Takeoff;
    using Bridge.EstimatingInterface;
    using Domain;

    /// <summary>
    /// The estimate extensions.
    /// </summary>
    internal static class EstimateExtensions
    {
        #region Static Methods

        /// <summary>
        /// The build assembly resource schema.
        /// </summary>
        /// <returns>
        /// The DorriVia.Data.ResourceSchema.
        /// </returns>
        internal static EstResSchema BuildAssemblyResourceSchema()
        {
            // Two left-justified string columns: Assembly, then Description, which is tagged as
            // the known description field.
            var schema = new EstResSchema();

            var field = new EstResFieldSchema("Assembly", RVar.VarType.String, 20, Justify.Left);
            schema.Add(field);

            field = new EstResFieldSchema("Description", RVar.VarType.String, 70, Justify.Left)
            {
                KnownFieldType = KnownFieldType.Description
            };
            schema.Add(field);

            return schema;
        }

        /// <summary>
        /// The build item resource schema.
        /// </summary>
        /// <returns>
        /// The DorriVia.Data.ResourceSchema.
        /// </returns>
        internal static EstResSchema BuildItemResourceSchema(string sortOrder = "")
        {
            var schema = new EstResSchema();
            EstResFieldSchema field;

            // Phase and Item columns come first unless sortOrder is "Description" in any letter
            // case. Example: null, "" or "Phase" give Phase, Item, Description; "description"
            // gives Description alone.
            if (string.IsNullOrWhiteSpace(sortOrder) || !sortOrder.Equals("Description", StringComparison.InvariantCultureIgnoreCase))
            {
                field = new EstResFieldSchema("Phase", RVar.VarType.String, 9, Justify.Left);
                schema.Add(field);

                field = new EstResFieldSchema("Item", RVar.VarType.String, 4, Justify.Left);
                schema.Add(field);
            }

            field = new EstResFieldSchema("Description", RVar.VarType.String, 70, Justify.Left)
            {
                KnownFieldType = KnownFieldType.Description
            };
            schema.Add(field);
            return schema;
        }

        internal static bool IsResourceAvailable(this SageEstimateContext context, string estResId)
        {
            try
            {
                // Helper splits the id on '|': "03|100" gives phase "03" and item "100". An id
                // with no '|' makes GetItemCode throw, which the catch turns into false.
                var standardDbItem = context.GetItem(Helper.GetPhase(estResId), Helper.GetItemCode(estResId));
                return standardDbItem != null;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The get resource.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="itemId">
        /// The item id.
        /// </param>
        /// <returns>
        /// The Bridge.EstimatingInterface.EstResourceItem.
        /// </returns>
        internal static EstResourceItem GetResource(this SageEstimateContext context, string itemId)
        {
            try
            {
                var standardDbItem = context.GetItem(Helper.GetPhase(itemId), Helper.GetItemCode(itemId));
                // Builds the display text as trimmed phase, underscore, item code, space,
                // description: PhaseCode "03 ", ItemCode "100", Description "Concrete " give
                // "03_100 Concrete". The trimmed parts also fill ItemCode, PhaseCode and
                // DisplayName.
                return new EstResourceItem(itemId, string.Format("{0}_{1} {2}", standardDbItem.Phase.PhaseCode.Trim(), standardDbItem.ItemCode.Trim(), standardDbItem.Description.Trim())) { ItemCode = standardDbItem.ItemCode.Trim(), PhaseCode = standardDbItem.Phase.PhaseCode.Trim(), DisplayName = standardDbItem.Description.Trim() };
            }
            catch
            {
                // Also reached when GetItem returns null, because dereferencing the missing item
                // throws; callers get null both for an absent item and for a bad id.
                return null;
            }
        }

        /// <summary>
        /// The is assign ok.
        /// </summary>
        /// <param name="variable">
        /// The variable.
        /// </param>
        /// <param name="qty">
        /// The qty.
        /// </param>
        /// <param name="variableDefinition">
        /// The definition.
        /// </param>
        /// <param name="error">
        /// The error.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        internal static bool IsAssignOK(this TakeoffVariable variable, double qty, VariableEntity variableDefinition, out string error)
        {
            // error stays null on success and holds a user-facing message on failure.
            error = null;
            if (variableDefinition.IsBoolean)
            {
                // Boolean variables accept exactly 0 or 1 and skip the range checks; 0.5 or 2 is
                // rejected.
                if (qty != 1 && qty != 0)
                {
                    error = string.Format(
                        "The variable '{0}' cannot accept value {1}.Please specify 1 for 'Yes' and 0 for 'No'.",
                        variableDefinition.Name,
                        qty);

                    return false;
                }

                return true;
            }

         
             var min = variableDefinition.MinimumValue;

            // Bounds are inclusive: with minimum 1 and maximum 10, both 1 and 10 pass, 0.9 fails
            // here and 10.1 fails below. The {1:0.###} format shows at most three decimals, so a
            // minimum of 0.12345 prints as 0.123.
            if(qty < (double)min)
            {
                error = string.Format("The minimum value for '{0}' is {1:0.###}. The number you have entered is too small.", variableDefinition.Name, min);
                return false;
            }

             var max = variableDefinition.MaximumValue;

            if (qty > (double)max)
            {
                error = string.Format("The maximum value for '{0}' is {1:0.###}. The number you have entered is too large.", variableDefinition.Name, max);
                return false;
            }

            return true;
        }


        internal static ICollection<EstResVariable> Clone(this ICollection<EstResVariable> data)
        {
            // Builds a new collection of new EstResVariable objects in the source order; a null
            // source throws at the foreach.
            Collection<EstResVariable> estResVariableCollection = new Collection<EstResVariable>();
            foreach (var item in data)
            {
                EstResVariable estResVariable = new EstResVariable()
                                                    {
                                                        VariableFieldType = item.VariableFieldType,
                                                        Type = item.Type,
                                                        DisplayFormatString = item.DisplayFormatString,
                                                        Just = item.Just,
                                                        ItemIdx = item.ItemIdx,
                                                        RestrictCaching = item.RestrictCaching,
                                                        Name = item.Name,
                                                        Uom = item.Uom,
                                                        Help = item.Help,
                                                        DefaultValueExists = item.DefaultValueExists,
                                                        MinValue = item.MinValue,
                                                        MaxValue = item.MaxValue,
                                                        EstDropDownItemCollection = item.EstDropDownItemCollection,
                                                        AffectsDisplayOrder = item.AffectsDisplayOrder
                                                    };
                // The number is carried over by reading the double from the source and calling
                // SetDouble on the new object's own Value, rather than by assigning the Value
                // property.
                estResVariable.Value.SetDouble(item.Value.GetDouble());
                estResVariableCollection.Add(estResVariable);
            }

            return estResVariableCollection;
        }
        #endregion

    }
}
