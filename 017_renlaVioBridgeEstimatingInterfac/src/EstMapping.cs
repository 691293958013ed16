namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// Describes how an resource id and its variables are to be mapped 
    /// to an resource pass within the resource data used to calculate this item.
    /// When the user takes off the item, 
    /// a "map" is embedded within the estimate telling the engine how it is to 
    /// calculate the ultimate result (estimated cost).
    /// What the engine actually does is combine the 
    /// user input variables and assemblies within an item
    /// into a pass whose result represents a cost.  
    /// A pass is represnted as an array of RVar objects and analygous to a tally.
    /// </summary>
    public abstract class EstMapping
    {
        /// <summary>
        /// Id and description are fixed by subclasses; outside code can read them but cannot change
        /// them.
        /// </summary>
        protected EstMapping(string estResId, string estResDesc)
        {
            EstResId = estResId;
            EstResDesc = estResDesc;
        }

        public string EstResDesc { get; protected set; }

        public string EstResId { get; protected set; }
    }
}
