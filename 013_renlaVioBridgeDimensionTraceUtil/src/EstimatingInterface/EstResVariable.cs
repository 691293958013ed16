/*
 * Carries one resource variable: its value and bounds, unit, help text, display and edit settings,
 * and drop-down choices.
 */
using renlaVio.Domain;

using System;
using System.Collections.Generic;

namespace renlaVio.Bridge.DimensionTraceUtility.EstimatingInterface
{
    /// <summary>
    /// Variable Properties
    /// </summary>
    [Serializable]
    public class EstResVariable
    {
        /// <summary>
        /// Defaults are a text edit control, an empty drop-down list, ItemIdx -1, and new RVar
        /// objects for Value, MinValue and MaxValue, so none of these are null until a caller sets
        /// them so.
        /// </summary>
        public EstResVariable()
        {
            VariableFieldType = FieldType.Text;
            EstDropDownItemCollection = new List<EstDropDownItem>();
            ItemIdx = -1;
            Value = new RVar();
            MinValue = new RVar();
            MaxValue = new RVar();
        }

        public bool Hidden { get; set; }
        public FieldType VariableFieldType { get; set; }
        public RVar.VarType Type { get; set; }
        public string DisplayFormatString { get; set; }
        public Justify Just { get; set; }
        public int ItemIdx { get; set; }
        public bool RestrictCaching { get; set; }
        public string Name { get; set; }
        public string Uom { get; set; }
        public string Help { get; set; }
        public RVar Value { get; set; }
        /// <summary>
        /// Stays false after construction even though Value already holds a new RVar.
        /// </summary>
        public bool DefaultValueExists { get; set; }
        public RVar MinValue { get; set; }
        public RVar MaxValue { get; set; }
        public List<EstDropDownItem> EstDropDownItemCollection { get; set; }
        public bool AffectsDisplayOrder { get; set; }
    }
}
