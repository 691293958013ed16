using System;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    /// <summary>
    /// Only Id, Name, DimensionQuantityRefId and ToolTip raise PropertyChanged; changes to the
    /// other properties do not reach bindings.
    /// </summary>
    public class DimensionQuantity : ModelBase
    {
        /// <summary>
        /// This is a unique identifier of a Dimension Quantity.
        /// </summary>
        private int _id;

        /// <summary>
        /// The dimension quantity name.
        /// </summary>
        private string _name;

        private string _tooltip;

        private string _type;

        /// <summary>
        /// Backs DimensionQuantityRefId, and notifications use that property's name rather than
        /// this field's.
        /// </summary>
        private int _dimensionQuantityTypeId;

        public int Id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets or sets the dimension quantity reference identifier.
        /// </summary>
        /// <value>
        /// The dimension quantity reference identifier.
        /// </value>
        public int DimensionQuantityRefId
        {
            get
            {
                return _dimensionQuantityTypeId;
            }

            set
            {
                _dimensionQuantityTypeId = value;
                OnPropertyChanged("DimensionQuantityRefId");
            }
        }

        /// <summary>
        /// Set independently of DimensionQuantityRefId; nothing in this class keeps the two in
        /// agreement.
        /// </summary>
        public DimensionQuantityType DimensionQuantityType { get; set; }

        public string DataType1 { get; set; }

        /// <summary>
        /// Gets or sets the PDF dimension trace identifier.
        /// </summary>
        /// <value>
        /// The dimension trace identifier.
        /// </value>
        public int TraceId { get; set; }

        /// <summary>
        /// Gets or sets the tool tip.
        /// </summary>
        /// <value>
        /// The tool tip.
        /// </value>
        public string ToolTip
        {
            get
            {
                return _tooltip;
            }

            set
            {
                _tooltip = value;
                OnPropertyChanged("ToolTip");
            }
        }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        public string Unit { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether [from standard trace].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [from standard trace]; otherwise, <c>false</c>.
        /// </value>
        public bool FromStandardTrace { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [from database].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [from database]; otherwise, <c>false</c>.
        /// </value>
        public bool FromDatabase { get; set; }

        /// <summary>
        /// Gets or sets the name of the extension.
        /// </summary>
        /// <value>
        /// The name of the extension.
        /// </value>
        public string ExtensionName { get; set; }

        /// <summary>
        /// Gets or sets the name of the extension variable.
        /// </summary>
        /// <value>
        /// The name of the extension variable.
        /// </value>
        public string ExtensionVariableName { get; set; }

        public string ExtensionVariableDescription { get; set; }
        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">Object to compare.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Equal to a DimensionQuantity with the same Id; any other object falls back to base
            // equality.
            if (obj is DimensionQuantity)
            {
                return ((DimensionQuantity)obj).Id == Id;
            }

            return base.Equals(obj);
        }
        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // The hash is Id itself. Changing Id while the object is in a hash set or used as a
            // dictionary key makes it unreachable there.
            return Id;
        }
    }
}
