/*
 * Progress of a model, from interview through completion to generation, with or without errors.
 */
namespace DorriVia.Data
{
	public enum ModelStatus
	{
		Interview = 0,
		Complete = 1,
		Generated = 2,
		GeneratedWithErrors = 3
	}
}
