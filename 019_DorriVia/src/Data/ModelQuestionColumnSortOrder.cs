/*
 * Ordering of model question columns: user order, ascending or descending.
 */
namespace DorriVia.Data
{
	public enum ModelQuestionColumnSortOrder : int
	{
		User = 0, 
		Ascending = 1, 
		Descending = 2
	}
}
