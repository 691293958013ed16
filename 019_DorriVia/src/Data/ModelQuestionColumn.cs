/*
 * Selects a model question column: header, visible text or value.
 */
namespace DorriVia.Data
{
	public enum ModelQuestionColumn
	{
		Header = 0,
		VisibleText = 1,
		Value = 2
	}
}
