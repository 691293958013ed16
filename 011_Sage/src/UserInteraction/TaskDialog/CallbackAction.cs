namespace Sage.UserInteraction.TaskDialog
{
	/// <summary>
	/// Notifications a task dialog raises. The values up to 10 are the native TDN_ codes, so a
	/// native notification casts straight to this enum; CollapsedButtonClicked is raised by the
	/// emulated dialog only.
	/// </summary>
	public enum CallbackAction
	{
		Created = 0,
		CommonButtonClicked = 2,
		HyperLinkClicked = 3,
		Timer = 4,
		Destroyed = 5,
		RadioButtonClicked = 6,
		DialogConstructed = 7,
		ExpandedButtonClicked = 10,
		CollapsedButtonClicked = 11
	}
}
