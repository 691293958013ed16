using System;
using System.Collections.Generic;
using renlaVio.Domain;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface
{
    /// <summary>
    /// A place to store field names, column name mapping, and special field usage.
    /// FieldInfo is a class unique to RowSpecific classes, which are not available here.
    /// So we will have to describe name, possible values, and most of the stuff that is now in
    /// RVarProperty.
    /// </summary>
    public class EstResFieldSchema
    {
        /// <summary>
        /// The unique field name. This is also the column mapping.
        /// </summary>
        private string _title; 

        /// <summary>
        /// The list of potential values if this field is a drop down.
        /// </summary>
        private List<EstDropDownItem> _estDropDownItemCollection;

        /// <summary>
        /// Constructor for each field schema.
        /// </summary>
        /// <param name="name">Field name.</param>
        /// <param name="type">Variable data type.</param>
        /// <param name="maxLen">Maximum allowed length for a field value.</param>
        /// <param name="just">Text justification.</param>
        public EstResFieldSchema(string name, RVar.VarType type, int maxLen, Justify just = Justify.Left)
        {
            // An empty name is rejected as well as null, both with ArgumentNullException, because
            // Name becomes the key in EstResSchema.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            // Index stays -1 until EstResSchema.Add assigns the field's position.
            Index = -1;
            MaxLength = maxLen;
            Type = type;
            Just = just;
            Name = name;
            // Title starts equal to the internal name until a friendlier title is set.
            Title = name;
        }

        /// <summary>
        /// Gets or sets knownFieldType.
        /// </summary>
        public KnownFieldType KnownFieldType { get; set; }

        /// <summary>
        /// Gets or sets displayFormatString.
        /// </summary>
        public string DisplayFormatString { get; set; }

        /// <summary>
        /// Gets or sets the 0-based index of this field.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Gets or sets maximum allowed length for this field.
        /// </summary>
        public int MaxLength { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether truncations of this value are allowed.
        /// Allow truncate is used by the item description to trigger saving the full description
        /// in an in built field and allowing only a truncated value in the Description field.
        /// </summary>
        public bool AllowTruncate { get; set; }

        /// <summary>
        /// Gets or sets the required underlying variable type: bool, double, int, string.
        /// </summary>
        public RVar.VarType Type { get; set; }

        /// <summary>
        /// Gets or sets the recommended FieldType for a menu.
        /// </summary>
        public FieldType EditControl { get; set; }

        /// <summary>
        /// Gets or sets the text justification for the field.
        /// </summary>
        public Justify Just { get; set; }

        /// <summary>
        /// Gets or sets the internal use field name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the user friendly field name.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets a value setting indicating that the value may not be set; indicating that
        /// the value is a calculated quantity only.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Gets or sets a value setting indicating that the value may be dragged to a palette entry.
        /// </summary>
        public bool IsDropAllowed { get; set; }

        /// <summary>
        /// Gets or sets a value setting indicating whether auto-populated values are allowed automatic assignment.
        /// </summary>
        public bool AllowAutoPopulate { get; set; }

        /// <summary>
        /// Gets or sets a value setting indicating whether values are calculated by a function.
        /// </summary>
        public bool IsCalculated { get; set; }

        /// <summary>
        /// Gets or sets a value setting indicating whether the value of the field can be overridden by the user.
        /// </summary>
        public bool AllowOverride { get; set; }

        /// <summary>
        /// Gets or sets estDropDownItemCollection.
        /// </summary>
        public List<EstDropDownItem> EstDropDownItemCollection
        {
            get
            {
                // The list is created on first read, so the getter never returns null. Setting
                // null only clears it, and the next read returns a new empty list.
                if (_estDropDownItemCollection == null)
                {
                    _estDropDownItemCollection = new List<EstDropDownItem>();
                }

                return _estDropDownItemCollection;
            }

            set
            {
                _estDropDownItemCollection = value;
            }
        }

        /// <summary>
        /// Converts an edited input value to a variable of the proper type.
        /// </summary>
        /// <param name="input">Edit value as a string.</param>
        /// <param name="rvarOut">Variable in which to store the edited value.</param>
        /// <returns>An error string. Note a null value indicates no errors.
        /// Otherwise a trace error is recommended.</returns>
        public virtual string Edit(string input, RVar rvarOut)
        {
            // A null result means success. Any other value is the error text to report.
            string err = null;
            // The input is converted in a scratch RVar, so rvarOut is changed only when the
            // conversion to this field's Type succeeds. On failure rvarOut keeps its previous
            // value.
            RVar rvTemp = new RVar();
            rvTemp.SetString(input);

            if (!rvTemp.TypeChange(this.Type))
            {
                err = "Invalid input";
            }
            else
            {
                rvarOut.SetTo(rvTemp);
            }

            return err;
        }

        /// <summary>
        /// Formats an input variable to the proper string value.  This method should be overridden
        /// by descendant class when a property requires a customised format for display.
        /// </summary>
        /// <param name="input">Variable containing value to be formatted.</param>
        /// <returns>Formatted string.</returns>
        public virtual string Format(RVar input)
        {
            // The value is copied before the string conversion so the caller's RVar keeps its
            // original type. The result of TypeChange is not checked here; whatever GetString
            // yields is returned.
            RVar rvTemp = new RVar();
            rvTemp.SetTo(input);
            rvTemp.TypeChange(RVar.VarType.String);

            return rvTemp.GetString();
        }
    }
}
