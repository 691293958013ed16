using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DorriVia.Catalog
{
	/// <summary>
	/// Catalog Most Recent 
	/// </summary>
	[Serializable,
	XmlRoot("SqlCatalogMostRecentItem", Namespace = "")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class CatalogMostRecentItem
	{
		/// <summary>
		/// Id
		/// </summary>
		/// <value>
		/// The Id.
		/// </value>
		[XmlAttribute("Id")]
		public Guid Id
		{
			// Id is the key that the collection searches on. GlobalRowIdentifier is the value
			// stored under that key.
			get;
			set;
		}

		/// <summary>
		/// Global Row Identifier
		/// </summary>
		/// <value>
		/// The Global Row Identifier.
		/// </value>
		[XmlAttribute("GlobalRowIdentifier")]
		public Guid GlobalRowIdentifier
		{
			get;
			set;
		}
	}
}
