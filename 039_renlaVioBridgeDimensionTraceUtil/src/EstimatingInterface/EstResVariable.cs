using System;
using System.Collections.Generic;
using renlaVio.Domain;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface
{
    /// <summary>
    /// Definition of variable of a resource, assembly or item.
    /// </summary>
    [Serializable]
    public class EstResVariable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public EstResVariable()
        {
            // Every new variable starts as a Text field with an empty drop-down list and ItemIdx
            // of -1.
            VariableFieldType = FieldType.Text;
            EstDropDownItemCollection = new List<EstDropDownItem>();
            ItemIdx = -1;
            // Value, MinValue and MaxValue each get their own RVar, so no two variables share a
            // value instance through these defaults. DefaultValueExists stays false until set, so
            // the presence of a Value object does not by itself mean a default was supplied.
            Value = new RVar();
            MinValue = new RVar();
            MaxValue = new RVar();
        }

        /// <summary>
        /// Gets or sets a value indicating whether the variable is hidden from the takeoff tools.
        /// Hidden variables are only visible from the administrative interface.
        /// </summary>
        public bool Hidden { get; set; }

        /// <summary>
        /// Gets or sets fieldType.
        /// </summary>
        public FieldType VariableFieldType { get; set; }

        /// <summary>
        /// Gets or sets type.
        /// </summary>
        public RVar.VarType Type { get; set; }

        /// <summary>
        /// Gets or sets displayFormatString.
        /// </summary>
        public string DisplayFormatString { get; set; }

        /// <summary>
        /// Gets or sets just.
        /// </summary>
        public Justify Just { get; set; }

        /// <summary>
        /// Gets or sets itemIdx.
        /// </summary>
        public int ItemIdx { get; set; }

        /// <summary>
        /// Gets or sets restrict Caching option. Intended for complex resources that should NOT attempt
        /// to use or store the results of calculations.  Each access will should a new lookup.
        /// This prevents previously cached values from being pulled when the database is updated and should
        /// be in all cases that the resource expects to be able to access database updates (on every access)
        /// </summary>
        public bool RestrictCaching { get; set; }

        /// <summary>
        /// Gets or sets variable name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets unit of measurement.
        /// </summary>
        public string Uom { get; set; }

        /// <summary>
        /// Gets or sets help.
        /// </summary>
        public string Help { get; set; }

        /// <summary>
        /// Gets or sets value.
        /// </summary>
        public RVar Value { get; set; }

        /// <summary>
        /// Gets or sets if the default value exists or not.
        /// </summary>
        public bool DefaultValueExists { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether gets or sets minValue.
        /// </summary>
        public RVar MinValue { get; set; }

        /// <summary>
        /// Gets or sets maxValue.
        /// </summary>
        public RVar MaxValue { get; set; }

        /// <summary>
        /// Gets or sets estDropDownItemCollection.
        /// </summary>
        public List<EstDropDownItem> EstDropDownItemCollection { get; set; }

        /// <summary>
        /// Gets or sets AffectsDisplayOrder.
        /// </summary>
        public bool AffectsDisplayOrder { get; set; }
    }
}
