/*
 * Direction of a fade: in (0) or out (1).
 */
namespace Sage.UserInteraction.TaskDialog.Internal
{
	public enum FadeOption
	{
		FadeIn = 0,
		FadeOut = 1
	}
}
