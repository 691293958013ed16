/*
 * Kind of answer a model line question holds: none, number, text or checkbox.
 */
namespace DorriVia.Data
{
	public enum ModelLineQuestionAnswerKind
	{
		None = 0,
		Number = 1,
		Text = 2,
		Checkbox = 3
	}
}
