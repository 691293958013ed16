/*
 * Chooses whether a list allows one selected item or several.
 */
namespace Sage.UserInteraction.InteropServices
{
	public enum ListSelectionMode
	{
		SingleSelection = 0,
		MultiSelection = 1
	};
}
