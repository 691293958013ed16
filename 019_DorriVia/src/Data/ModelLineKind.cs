/*
 * Kinds of model line, stored by number; 7 and 11 have no member.
 */
namespace DorriVia.Data
{
	public enum ModelLineKind : int
	{
		None = 0,
		Assembly = 1,
		Image = 2,
		Item = 3,
		QuestionNumber = 4,
		QuestionFile = 5,
		QuestionString = 6,
		QuestionCheckbox = 8,
		Separator = 9,
		Text = 10,
		QuestionDropDownNumber = 12,
		QuestionDropDownText = 13
	}
}
