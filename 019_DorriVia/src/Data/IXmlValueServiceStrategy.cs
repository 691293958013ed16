/*
 * Declares internal reads of XML values: all of them, one by name, or their count.
 */
namespace DorriVia.Data
{
	using System;
	using System.Runtime;
	using DorriVia.Data;
	using DorriVia.Data.SqlClient;
	using System.Security.Cryptography;
	using DorriVia.Data.SqlClient;

#line hidden
	#region XML Value Services

	internal interface IXmlValueServiceStrategy : IEntityServiceStrategy
	{
		XmlValueEntityCollection ReadXmlValues();
		XmlValueEntity ReadXmlValue(String name);
		Int32 ReadXmlValueCount();
	}

	#endregion
#line default
}
