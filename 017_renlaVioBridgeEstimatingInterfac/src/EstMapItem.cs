using System.Collections.ObjectModel;
using System.ComponentModel;
using renlaVio.Bridge.EstimatingInterface.Properties;

namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// Accosicates an item to an estimate pass.  Note:  a pass is a tally target
    /// (like total cost in a tally) where calculations are stored.  
    /// A pass is represnted as an array of RVar objects.   
    /// A Pass is analygous to a tally.
    /// </summary>
    public class EstMapItem
    {
        /// <summary>
        /// conv constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="description"></param>
        public EstMapItem(string id, string description)
        {
            this.EstItemId = id;
            this.Description = description;
            // Only this constructor sets defaults; the parameterless one leaves VariableCollection
            // and Categories null and LineType at the enum's zero value.
            this.LineType = renlaVio.Bridge.EstimatingInterface.LineType.Item;
            this.VariableCollection = new Collection<EstItemVariable>();
            this.Categories = string.Empty;
        }

        /// <summary>
        /// default constructor used for eServer dll
        /// </summary>
        public EstMapItem()
        {
        }

        public LineType LineType { get; set; }

        /// <summary>
        /// The index of this item is a unqie number in the range of 1 to the number
        /// of actual individual actual assemblies + item pairs the database contains
        /// as well as a ones for single item pairs contained in assemblies
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Description of the item is a text field containing up to 20 characters
        /// used to distinguish items.  This field is displayed to the 
        /// user (e.g. overturned trees)
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// collection of <see cref="EstItemVariable"/>
        /// </summary>
        public Collection<EstItemVariable> VariableCollection { get; set; }

        /// <summary>
        /// Return the variable and pass association results
        /// </summary>
        public double QuantityGenerated { get; set; }

        public string EstItemId { get; set; }

        public string Unit { get; set; }

        public string Categories { get; set; }

        /// <summary>
        /// One-time items match ItemResource.IsOnetimeItem and EstRowData.CanAddOneTimeItem.
        /// </summary>
        public bool IsOneTimeItem { get; set; }
        public bool IsSelectAtTakeoffLineItem { get; set; }

        public string ItemTableName { get; set; }
        public bool IsItemTableLineItem { get; set; }
        public string LineItemRefId { get; set; }
        public string Notes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this item model
        /// represents an add mat item
        /// This flag will be used to control behavious for the resource
        /// grid when trying to delete/undelete this item.
        /// Tag = AM
        /// </summary>
        public bool IsAddAndSubstituteItem { get; set; } 
    }
}
