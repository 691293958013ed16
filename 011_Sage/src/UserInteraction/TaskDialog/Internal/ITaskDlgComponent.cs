/*
 * Contract for task dialog parts: Setup applies configuration, and SetupSizeRequirement reports
 * the extra width and height needed.
 */
namespace Sage.UserInteraction.TaskDialog.Internal
{
	internal interface ITaskDlgComponent
	{
		void Setup(TaskDialogSetup setup);
		void SetupSizeRequirement(System.Windows.Forms.Control owner, out int addedWidth, out int addedHeight);
		void DumpSize();
	}
}
