namespace renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface
{
    //
    // A list of known column id's
    //
    public enum KnownFieldType
    {
        /// <summary>
        /// None is 0, so an unset field reads as having no known type. The other members run from 1
        /// to 7 in declaration order, and reordering them changes their values.
        /// </summary>
        None,
        /// <summary>
        /// Indicates as field that holds a quantity value
        /// </summary>
        Quantity,
        /// <summary>
        /// Indicates as field that holds a description
        /// </summary>
        Description,
        /// <summary>
        /// Indicates as field that holds a phase
        /// </summary>
        Phase,
        /// <summary>
        /// Indicates as field that holds a unit
        /// </summary>
        Unit,
        /// <summary>
        /// Indicates as field that holds a location
        /// </summary>
        Location,
        /// <summary>
        /// Indicates as field that holds a wbs code
        /// </summary>
        Wbs,
        /// <summary>
        /// Indicates as field that holds item id
        /// </summary>
        Item         
    }
}
