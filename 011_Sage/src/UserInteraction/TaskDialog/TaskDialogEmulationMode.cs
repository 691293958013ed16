/*
 * Chooses between an emulated task dialog (0) and the operating system's own (1).
 */
namespace Sage.UserInteraction.TaskDialog
{
	public enum TaskDialogEmulationMode
	{
		Emulate = 0,
		OperatingSystem = 1
	}
}
