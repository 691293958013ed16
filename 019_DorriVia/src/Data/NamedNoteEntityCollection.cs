using DorriVia.Data.EntityValues;

namespace DorriVia.Data {
    /// <summary>
    /// Allows Sage ERP users to add multiple notes to a subcontractor book on the Notes tab in DorriVia, and share one note with all connected users.
    /// </summary>
    [EntityCollectionType(typeof(NamedNoteEntity))]
    public sealed class NamedNoteEntityCollection : EntityCollection<NamedNoteEntity> {
        /// <summary>
        /// Initializes a new instance of the NamedNoteEntityCollection class.
        /// </summary>
        public NamedNoteEntityCollection() {}
    }
}
