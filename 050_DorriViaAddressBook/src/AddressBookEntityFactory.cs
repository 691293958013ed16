namespace DorriVia.AddressBook
{
    /// <summary>
    /// Contains methods that create a context instance of the AddressBookEntities class.
    /// </summary>
    public static class AddressBookEntityFactory
    {
        /// <summary>
        /// Create a context instance of the AddressBookEntities class.
        /// </summary>
        /// <param name="connectionInfo">A connection info object for an AddressBook database.</param>
        /// <returns>A context instance.</returns>
        public static AddressBookEntities CreateContext(AddressBookDBConnectionInfo connectionInfo)
        {
            // The converter turns the connection details into the entity connection string this
            // constructor expects. The caller owns the returned context and disposes it.
            return new AddressBookEntities(ConnectionStringConverter.EntityConnectionString(connectionInfo));
        }
    }
}
