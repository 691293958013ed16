/*
 * Managed callback that receives the sender and TaskDialogEventArgs and returns a bool.
 */
namespace Sage.UserInteraction.TaskDialog
{
	public delegate bool TaskDialogCallback(object sender, TaskDialogEventArgs e);
}
