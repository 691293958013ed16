/*
 * Three modes for showing a dialog, with fixed values 0, 1 and 2.
 */
namespace Sage.UserInteraction.InteropServices
{
	public enum ShowDialogMode
	{
		ViewOnly = 0,
		Selection = 1,
		SelectionStayOpen = 2
	};
}
