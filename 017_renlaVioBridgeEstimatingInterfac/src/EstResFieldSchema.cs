using System;
using System.Collections.Generic;
using renlaVio.Domain;

namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// Estimating resource definition
    /// </summary>
    public class EstResFieldSchema
    {
        private List<EstDropDownItem> _estDropDownItemCollection;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the EstResFieldSchema class.
        /// </summary>
        /// <param name="name">field reference name</param>
        /// <param name="type">occupied by variable this field represents</param>
        /// <param name="maxLen">suggested length of string</param>
        /// <param name="just">when string is being display, how is it to be justified if less than maxLength</param>
        public EstResFieldSchema(string name, RVar.VarType type, int maxLen, Justify just = Justify.Left)
        {
            // An empty name is also rejected, because the name serves as the key in EstResSchema.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            // Index stays at -1 until EstResSchema.Add assigns the field's position.
            Index = -1;
            MaxLength = maxLen;
            Type = type;
            Just = just;
            Name = name;
            // The title starts out equal to the name and can be changed later without changing the
            // key.
            Title = name;
        }

        #endregion

        #region Public Properties

        public KnownFieldType KnownFieldType { get; set; }

        /// <summary>
        /// Gets DisplayFormatString
        /// </summary>
        public string DisplayFormatString { get; set; }

        /// <summary>
        /// Gets Index
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Gets MaxLength suggested max length
        /// </summary>
        public int MaxLength { get; set; }

        /// <summary>
        /// Gets allowTruncate when a RVar is to be string converted, 
        /// should it max length disregarded.
        /// </summary>
        public bool AllowTruncate { get; set; }

        /// <summary>
        /// varyper of variable
        /// </summary>
        public RVar.VarType Type { get; set; }

        /// <summary>
        /// Is this field a check box or a text box
        /// </summary>
        public FieldType EditControl { get; set; }

        /// <summary>
        /// Gets just how should string be justified
        /// </summary>
        public Justify Just { get; set; }

        /// <summary>
        /// Gets Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Field title
        /// </summary>
        public string Title { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsDropAllowed { get; set; }

        public bool AllowAutoPopulate { get; set; }

        public bool IsCalculated { get; set; }

        public bool AllowOverride { get; set; }

        /// <summary>
        /// Gets or sets the est drop down item collection.
        /// </summary>
        /// <value>The est drop down item collection.</value>
        public List<EstDropDownItem> EstDropDownItemCollection
        {
            get
            {
                // Created on first read, so callers never get null, even after the setter has been
                // given null.
                if (this._estDropDownItemCollection == null)
                {
                    this._estDropDownItemCollection = new List<EstDropDownItem>();
                }
                return this._estDropDownItemCollection;
            }
            set { this._estDropDownItemCollection = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Validates input and returns the result in the rvarOut parameter
        /// </summary>
        /// <param name="input">text to convert to RVar</param>
        /// <param name="rvarOut">resulting output</param>
        /// <returns>null means success else error message </returns>
        public virtual string Edit(string input, RVar rvarOut)
        {
            string errMsg = null;
            RVar rvar = new RVar();
            // The input is parsed through a scratch RVar, so rvarOut is left untouched whenever
            // conversion fails.
            rvar.SetString(input);
            if (!rvar.TypeChange(Type))
            {
                // A null return means success; any non-null string is the message to show.
                errMsg = "Invalid input";
            }
            else
            {
                rvarOut.SetTo(rvar);
            }
            return errMsg;
        }

        /// <summary>
        /// formats output
        /// </summary>
        /// <param name="input">variable input to format</param>
        /// <returns>formateed output</returns>
        public virtual string Format(RVar input)
        {
            var rvar = new RVar();
            rvar.SetTo(input);
            // The result of the conversion is ignored, so whatever GetString returns after a
            // failed conversion is passed through as is.
            rvar.TypeChange(RVar.VarType.String);
            return rvar.GetString();
        }

        #endregion
    }

}
