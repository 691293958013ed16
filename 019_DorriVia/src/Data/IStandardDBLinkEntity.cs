/*
 * Exposes a read-only standard database link for entities holding one.
 */
namespace DorriVia.Data
{
	using DorriVia.Data;

	public interface IStandardDBLinkEntity
	{
		StandardDBLinkEntity StandardDBLink { get; }
	}
}
