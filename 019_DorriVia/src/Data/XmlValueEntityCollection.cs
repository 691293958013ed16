namespace DorriVia.Data
{
	#region Using Directives


	#endregion Using Directives

	/// <summary>
	/// A collection of XmlValue entities.
	/// </summary>
	/// <remarks>
	/// <c>XmlValueEntityCollection</c> is a strongly typed collection of <c>XmlValueEntity</c> objects.
	/// Instances of this class are returned by methods on the service classes such as
	/// <see cref="XmlValueService.ReadXmlValues()"/>.
	/// </remarks>
	[EntityCollectionType(typeof(XmlValueEntity))]
	public sealed class XmlValueEntityCollection : EntityCollection<XmlValueEntity>
  {
    /// <summary>
    /// Initializes a new instance of the <c>XmlValueEntityCollection</c> class.
    /// </summary>
    public XmlValueEntityCollection()
		{
		}
	}
}
