/*
 * Internal two-state value for whether the expanded information is showing or hiding.
 */
namespace Sage.UserInteraction.TaskDialog.Internal
{
	internal enum ExpandedInfoState
	{
		Showing = 0,
		Hiding = 1
	}
}
