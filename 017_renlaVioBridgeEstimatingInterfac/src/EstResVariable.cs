using System;
using System.Collections.Generic;
using renlaVio.Domain;

namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// Estimating variable definition
    /// </summary>
    [Serializable]
    public class EstResVariable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the EstResVariable class.
        /// </summary>
        public EstResVariable()
        {
            VariableFieldType = FieldType.Text;
            EstDropDownItemCollection = new List<EstDropDownItem>();
            // -1 here means the variable is marked for permanent caching until the cache program
            // sets the index; 0 means it is not cached.
            ItemIdx = -1;
            Value = new RVar();
            MinValue = new RVar();
            MaxValue = new RVar();
        }

        #endregion
        /// <summary>
        /// Is this variable hidden from the script UI
        /// </summary>
        public bool Hidden { get; set; }
        public FieldType VariableFieldType { get; set; }

        /// <summary>
        /// Gets varyper of variable
        /// </summary>
        public RVar.VarType Type { get; set; }

        /// <summary>
        /// Gets DisplayFormatString
        /// </summary>
        public string DisplayFormatString { get; set; }

        /// <summary>
        /// Gets just how should string be justified
        /// </summary>
        public Justify Just { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not these variables are to be placed at the front or end of the pass array
        /// </summary>
        public bool AffectsDisplayOrder { get; set; }

        /// <summary>
        /// Gets the index of the accompanying pass in the db cache. Zero indicates that
        /// this estimate variable does not have an accompanying pass and hence its value 
        /// is not to be cached in the eResourceDb. If the eResource administator
        /// has selected this variable to be permanently cached then this value will be set
        /// to -1.  This value should only be used by the db cache program or during dialog script
        /// creation. Caching sets this member! 
        /// </summary>
        public int ItemIdx { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the reosource grid will break from caching this variable manually.
        /// </summary>
        public bool RestrictCaching { get; set; }


        /// <summary>
        /// Gets Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets Unit of Measure
        /// </summary>
        public string Uom { get; set; }

        /// <summary>
        /// Gets help text used
        /// to describe this item to the end user.
        /// </summary>
        public string Help { get; set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        public RVar Value { get; set; }

        /// <summary>
        /// Gets DefaultValue
        /// </summary>
        public bool DefaultValueExists { get; set; }

        /// <summary>
        /// Gets min value that indiciates the lower bound for this variable
        /// </summary>
        public RVar MinValue { get; set; }

        /// <summary>
        /// Gets max value that indiciates the upper bound for this variable
        /// </summary>
        public RVar MaxValue { get; set; }

        /// <summary>
        ///eSTIMATE drop down item collection.
        /// </summary>
        public List<EstDropDownItem> EstDropDownItemCollection { get; set; }

        #region Methods

        /// <summary>
        /// AssignOk method
        /// </summary>
        /// <param name="qty"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public bool AssignOk(double qty, out string errMsg)
        {
            errMsg = null;
            //RuleForZero
            if (Type == RVar.VarType.Bool)
            {
                //qty = 0 or 1 makes sense, other cannot happen
                if (qty != 0 && qty != 1)
                {
                    errMsg = string.Format(Properties.Messages.W001, Name, qty);
                    return false;
                }

                return true;
            }

            bool isValid = false;
            // A bound takes part only when its RVar holds a double; the default empty RVars impose
            // no limit, so with no bounds any quantity passes.
            if (MinValue.Type == RVar.VarType.Double && qty < this.MinValue.GetDouble())
            {
                // The lower bound is checked first, so when both limits fail only the minimum
                // message is returned; a value equal to a bound is accepted.
                errMsg = string.Format(Properties.Messages.W002, Name, MinValue.GetDouble());
            }
            else if (MaxValue.Type == RVar.VarType.Double && qty > this.MaxValue.GetDouble())
            {
                errMsg = string.Format(Properties.Messages.W003, Name, MaxValue.GetDouble());
            }
            else
            {
                isValid = true;
            }
            return isValid;
        }
        #endregion
    }
}
