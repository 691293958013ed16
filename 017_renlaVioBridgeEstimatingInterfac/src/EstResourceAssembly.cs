using System.Collections.ObjectModel;

namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// EstResourceAssembly class
    /// </summary>
    public class EstResourceAssembly
    {
        /// <summary>
        /// conv constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="description"></param>
        public EstResourceAssembly(string id, string description)
        {
            Id = id;
            Description = description;
            // Starts out empty rather than null; a caller can still replace it through the public
            // setter.
            VariableDefinition = new Collection<EstResVariable>();
        }

        /// <summary>
        /// id of the item
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// description of the item
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// variable collection used for building dialog scripts
        /// </summary>
        public Collection<EstResVariable> VariableDefinition { get; set; }

        public string FormattedFieldString1 { get; set; }
    }
}
