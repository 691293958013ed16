/*
 * Internal writable link access, holding both the linked entity and its numeric id.
 */
using System;

namespace DorriVia.Data
{
	using System;
	using DorriVia.Data;

	internal interface IStandardDBLinkEntityInternal
	{
		StandardDBLinkEntity StandardDBLinkInternal { get; set; }
		Int32 StandardDBLinkId { get; set; }
	}
}
