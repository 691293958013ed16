namespace DorriVia.Data
{
  #region Namespaces

  using System.Diagnostics.CodeAnalysis;

  #endregion

  /// <summary>
  /// A container of database header entities from an Address Book database.
  /// </summary>
  public sealed class AddressBookDBHeaderEntities : EstimateOrStandardDBOrAddressBookDBHeaderEntities
  {
    #region Public Properties

    /// <summary>
    /// Gets the connection information that was used to read this instance or the connection information to use for reading and writing.
    /// </summary>
    public new AddressBookDBConnectionInfo ConnectionInfo
    {
      get
      {
        // The cast assumes the base connection was set through this property; another connection
        // type would throw here.
        return (AddressBookDBConnectionInfo)base.ConnectionInfo;
      }

      internal set
      {
        base.ConnectionInfo = value;
      }
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Subclass hook to read build info.
    /// </summary>
    /// <returns>An instance of <see cref="BuildInfoEntity"/>, or <c>null</c> to return <c>null</c> to the parent class.</returns>
    internal override BuildInfoEntity ReadBuildInfo()
    {
      var service = new AddressBookDBService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
      // Each build info read uses a new service with this container's current read options.
      return service.ReadBuildInfo();
    }

    /// <summary>
    /// Subclass hook to visit entities.
    /// </summary>
    /// <param name="visitor">The visitor that will receive entities.</param>
    internal override void VisitEntitiesInternal(IEntityVisitor visitor)
    {
    }
    #endregion
  }
}
