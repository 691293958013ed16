namespace renlaVio.Bridge.EstimatingInterface
{
    public class ItemResource
    {
        public ItemResource() { }

        public ItemResource(string resourceId, string resourceDescription, string resourceVariableName, bool isOneTimeItem = false)
        {
            ResourceId = resourceId;
            Description = resourceDescription;
            ResourceVariableName = resourceVariableName;
            // Defaults to a regular item; OldResourceId is never set here and stays null unless a
            // caller sets it.
            IsOnetimeItem = isOneTimeItem;
        }

        public bool IsOnetimeItem { get; set; }
        /// <summary>
        /// In case of combined, this will hold the resource id 
        /// of the item that is replacing an existing one 
        /// </summary>
        public string OldResourceId { get; set; }

        public string ResourceId { get; set; }

        public string Description { get; set; }

        public string ResourceVariableName { get; set; }
    }
}
