/*
 * Delegate type for show/hide click events carrying ShowHideEventArgs.
 */
namespace Sage.UserInteraction.TaskDialog.Internal
{
	internal delegate void ShowHideClickEventHandler(object sender, ShowHideEventArgs e);
}
