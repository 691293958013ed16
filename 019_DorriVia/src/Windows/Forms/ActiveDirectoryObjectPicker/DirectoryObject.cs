namespace DorriVia.Windows.Forms.ActiveDirectoryObjectPicker
{
    /// <summary>
    /// Represents a directory object returned by the object picker
    /// </summary>
    public class DirectoryObject
    {
        #region Public Members

        /// <summary>
        /// Initializes a new instance of the DirectoryObject class
        /// </summary>
        /// <param name="name">
        /// The name
        /// </param>
        /// <param name="path">
        /// The path
        /// </param>
        /// <param name="schemaClass">
        /// The schema class
        /// </param>
        /// <param name="upn">
        /// The UPN
        /// </param>
        /// <param name="fetchedAttributes">
        /// The fetched attributes
        /// </param>
        public DirectoryObject(string name, string path, string schemaClass, string upn, object[] fetchedAttributes)
        {
            // Values are stored as given, with no null checks. The private setters keep the object
            // unchanged after construction.
            this.Name = name;
            this.Path = path;
            this.SchemaClassName = schemaClass;
            this.Upn = upn;
            // The array reference is kept, not copied. Changes the caller makes to the array later
            // are seen through this property.
            this.FetchedAttributes = fetchedAttributes;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the fetched attributes of the object
        /// </summary>
        public object[] FetchedAttributes
        {
            get; private set;
        }

        /// <summary>
        /// Gets the name of the object
        /// </summary>
        public string Name
        {
            get; private set;
        }

        /// <summary>
        /// Gets the path of the object
        /// </summary>
        public string Path
        {
            get; private set;
        }

        /// <summary>
        /// Gets the schema class name of the object
        /// </summary>
        public string SchemaClassName
        {
            get; private set;
        }

        /// <summary>
        /// Gets teh Upn of the object
        /// </summary>
        public string Upn
        {
            get; private set;
        }
        #endregion
    }
}
