using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// EstResourceItem class
    /// </summary>
    public class EstResourceItem
    {
        /// <summary>
        /// conv constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="description"></param>
        public EstResourceItem(string id, string description)
        {
            Id = id;
            Description = description;
            // The property is typed as ICollection, so code that needs Collection methods must not
            // assume the concrete type once the setter has replaced it.
            VariableDefinition = new Collection<EstResVariable>();
        }

        /// <summary>
        /// id of the item
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Code (Unique Identification) for item
        /// </summary>
        public string ItemCode { get; set; }

        /// <summary>
        /// Code (Unique Identification) for item
        /// </summary>
        public string PhaseCode { get; set; }

        /// <summary>
        /// Display Name for Item
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// description of the item
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Database user field 2
        /// </summary>
        public string FormattedFieldString2 { get; set; }

        /// <summary>
        /// Database user field 1
        /// </summary>
        public string FormattedFieldString1 { get; set; }

        /// <summary>
        /// Variable List A list of <see cref="EstResVariable"/>
        /// </summary>
        public ICollection<EstResVariable> VariableDefinition { get; set; }
    }
}
