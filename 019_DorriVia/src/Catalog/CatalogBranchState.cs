/*
 * Holds one catalog tree branch's expanded or collapsed flag, keyed by a Guid. The XML attributes
 * map it for XmlSerializer as an element named SqlCatalogBranchState in no namespace.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;

namespace DorriVia.Catalog
{
    /// <summary>
    /// Persists the expanded or collapsed state of a Catalog tree branch node.
    /// </summary>
    [Serializable]
    [EditorBrowsable( EditorBrowsableState.Never )]
    [XmlRoot( "SqlCatalogBranchState", Namespace = "" )]
    public sealed class CatalogBranchState
    {
        [XmlAttribute( "Id" )]
        public Guid Id { get; set; }

        [XmlAttribute( "IsExpanded" )]
        public bool IsExpanded { get; set; }

        [SuppressMessage( "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Supertype." )]
        public override String ToString()
        {
            // The invariant culture keeps the text the same on every machine, for example
            // Id=<guid>, IsExpanded=True.
            return String.Format( CultureInfo.InvariantCulture, "Id={0}, IsExpanded={1}", Id, IsExpanded );
        }
    }
}
