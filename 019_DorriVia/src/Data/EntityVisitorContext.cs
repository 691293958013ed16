namespace DorriVia.Data
{
    /// <summary>
    /// Passed to and returned from delegates that EntityVisitor and EntityResolver
    /// uses to visit and resolve entities that make up an object graph.
    /// </summary>
    internal sealed class EntityVisitorContext
    {
        /// <summary>
        /// Gets or sets the current <see cref="Entity"/> instance to visit or resolve.
        /// </summary>
        internal Entity Current { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether related entity instances should be
        /// visited and resolved.
        /// </summary>
        internal bool SkipRelated { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether visiting of the object graph should
        /// continue.
        /// </summary>
        internal bool ContinueVisiting { get; set; } = true;
    }
}
