/*
 * Describes one field of a resource schema: its value type, maximum length, alignment, edit
 * control and display flags, plus an optional drop-down list. Edit turns typed text into a value
 * of the field's type, and Format turns a stored value back into text. Index stays -1 until
 * EstResSchema.Add sets it to the field's position in the schema.
 */
using renlaVio.Domain;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace renlaVio.Bridge.DimensionTraceUtility.EstimatingInterface
{
    public class EstResFieldSchema
    {
        private string _title;
        private List<EstDropDownItem> _estDropDownItemCollection;

        public EstResFieldSchema(string name, RVar.VarType type, int maxLen, Justify just = Justify.Left)
        {
            // Empty names are rejected as well as null, because the name is the key EstResSchema
            // looks fields up by.
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            //-1 means it is not set, so the collection will set it when it gets added.
            this.Index = -1;
            this.MaxLength = maxLen;
            this.Type = type;
            this.Just = just;

            this.Name = name;
            // Title starts equal to the name and can be changed later for display.
            this.Title = name;
        }

        public KnownFieldType KnownFieldType { get; set; }

        public string DisplayFormatString { get; set; }

        public int Index { get; set; }

        public int MaxLength { get; set; }

        public bool AllowTruncate { get; set; }

        public RVar.VarType Type { get; set; }

        public FieldType EditControl { get; set; }

        public Justify Just { get; set; }

        public string Name { get; set; }

        public string Title { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsDropAllowed { get; set; }

        public bool AllowAutoPopulate { get; set; }

        public bool IsCalculated { get; set; }

        public bool AllowOverride { get; set; }

        public List<EstDropDownItem> EstDropDownItemCollection
        {
            get
            {
                // The list is created on first read, so callers can add items without a null
                // check, and setting null makes the next read create a new empty list.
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
        /// Parses through a temporary RVar, so the result is null on success with the converted
        /// value copied into rvarOut, or an error message with rvarOut left untouched.
        /// </summary>
        public virtual string Edit(string input, RVar rvarOut)
        {
            string errorMessage = null;

            RVar varTemp = new RVar();
            varTemp.SetString(input);

            if (!varTemp.TypeChange(this.Type))
            {
                errorMessage = "Invalid input";
            }
            else
            {
                rvarOut.SetTo(varTemp);
            }

            return errorMessage;
        }

        /// <summary>
        /// Sets a temporary RVar from input, converts it to the default type and reads it back as a
        /// string.
        /// </summary>
        public virtual string Format(RVar input)
        {
            RVar varTemp = new RVar();
            varTemp.SetTo(input);
            varTemp.TypeChange(RVar.VarType.DefaultType);

            return varTemp.GetString();
        }
    }
}
